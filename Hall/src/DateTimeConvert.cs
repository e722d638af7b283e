// The hall's chat time labels, under the name its callers use (NimUtility.DateTimeConvert): the
// same class as WolfKill's WKDateTimeConvert, which Common holds for both parts.
namespace NimUtility
{
    public class DateTimeConvert : WKDateTimeConvert
    {
    }
}
