/*
 * Holds one Wi-Fi network's name, password, security type and hidden flag; the constructor sets
 * all four, and their private setters mean only code inside the class can change them afterwards.
 */
using System;

namespace DrameRel.Models
{
    public class WifiAccessPoint
    {
        public string Ssid { get; private set; }
        public string Password { get; private set; }
        public string SecurityType { get; private set; }
        public Boolean IsHidden { get; private set; }
        public WifiAccessPoint(string ssid, string password, string securityType, Boolean isHidden)
        {
            this.Ssid = ssid;
            this.Password = password;
            this.SecurityType = securityType;
            this.IsHidden = isHidden;
        }
    }
}
