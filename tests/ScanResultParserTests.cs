/*
 * Pins how ScanResultParser sorts decoded texts by prefix and reads the fields of a Wi-Fi code.
 */
using DrameRel.Enums;
using DrameRel.Models;
using DrameRel.Parsers;
using Xunit;

namespace DrameRel.Tests
{
    public class ScanResultParserTests
    {
        [Fact]
        public void SortsATextByItsPrefixInAnyCase()
        {
            Assert.Equal(ScanResultType.WIFI, ScanResultParser.GetResultType("wifi:S:Home;;"));
            Assert.Equal(ScanResultType.PHONE, ScanResultParser.GetResultType("TEL:+15550100"));
            Assert.Equal(ScanResultType.EMAIL, ScanResultParser.GetResultType("mailto:a@example.com"));
            Assert.Equal(ScanResultType.URI, ScanResultParser.GetResultType("http://example.com"));
            Assert.Equal(ScanResultType.URI, ScanResultParser.GetResultType("HTTPS://example.com"));
            // A host without a scheme matches no known prefix and so counts as plain text, while
            // empty and null both give UNKNOWN.
            Assert.Equal(ScanResultType.PLAIN_TEXT, ScanResultParser.GetResultType("example.com"));
            Assert.Equal(ScanResultType.UNKNOWN, ScanResultParser.GetResultType(""));
            Assert.Equal(ScanResultType.UNKNOWN, ScanResultParser.GetResultType(null));
        }

        [Fact]
        public void ReadsAWifiCodeWithEscapesFieldsOutOfOrderAndAMissingField()
        {
            // The escaped semicolon, backslash and colon in the password come out literal, and the
            // fields may come in any order. Because the T field is absent, SecurityType stays
            // null.
            WifiAccessPoint wifi = ScanResultParser.ParseWifi(@"WIFI:H:true;P:a\;b\\c\:d;S:Home;;");

            Assert.Equal(("Home", @"a;b\c:d", null, true), (wifi.Ssid, wifi.Password, wifi.SecurityType, wifi.IsHidden));
            // Hidden is only true for lowercase true, so True reads as false.
            Assert.False(ScanResultParser.ParseWifi("WIFI:S:Home;H:True;;").IsHidden);
        }
    }
}
