using DrameRel.Enums;
using DrameRel.Models;
using System;
using System.Collections.Generic;
using System.Text;

namespace DrameRel.Parsers
{
    /// <summary>
    /// Sorts a decoded text into a ScanResultType by its prefix, and reads the fields of a Wi-Fi code.
    /// </summary>
    public static class ScanResultParser
    {
        private static readonly (string Prefix, ScanResultType Type)[] Prefixes =
        {
            ("WIFI:", ScanResultType.WIFI),
            ("tel:", ScanResultType.PHONE),
            ("mailto:", ScanResultType.EMAIL),
            ("http://", ScanResultType.URI),
            ("https://", ScanResultType.URI)
        };

        public static ScanResultType GetResultType(string text)
        {
            if (string.IsNullOrEmpty(text))
                return ScanResultType.UNKNOWN;
            foreach ((string prefix, ScanResultType type) in Prefixes)
            {
                if (text.StartsWith(prefix, StringComparison.OrdinalIgnoreCase))
                    return type;
            }
            return ScanResultType.PLAIN_TEXT;
        }

        /// <summary>
        /// Reads a code such as WIFI:T:WPA;S:Home;P:secret;H:true;; with its fields in any order. A backslash
        /// keeps the character after it, so that ; and : may stand in a value. A missing field is null.
        /// </summary>
        public static WifiAccessPoint ParseWifi(string text)
        {
            var fields = new Dictionary<string, string>();
            string key = null;
            var value = new StringBuilder();
            for (int i = "WIFI:".Length; i < text.Length; i++)
            {
                if (text[i] == '\\' && i + 1 < text.Length)
                {
                    value.Append(text[++i]);
                }
                else if (text[i] == ':' && key == null)
                {
                    key = value.ToString();
                    value.Clear();
                }
                else if (text[i] == ';')
                {
                    if (key != null)
                        fields[key] = value.ToString();
                    key = null;
                    value.Clear();
                }
                else
                {
                    value.Append(text[i]);
                }
            }
            if (key != null)
                fields[key] = value.ToString();
            return new WifiAccessPoint(fields.GetValueOrDefault("S"), fields.GetValueOrDefault("P"),
                fields.GetValueOrDefault("T"), fields.GetValueOrDefault("H") == "true");
        }
    }
}
