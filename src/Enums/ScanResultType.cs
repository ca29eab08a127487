/*
 * Lists the categories a scan result can fall into.
 */
namespace DrameRel.Enums
{
    public enum ScanResultType { URI, WIFI, PLAIN_TEXT, PHONE, EMAIL, UNKNOWN }
}
