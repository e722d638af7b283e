/*
 * Sends a JSON string as a stream message and returns an int.
 */
namespace Selrevio.Rtc
{
    public interface ISelrevioRtcDataSync
    {
        int SendStreamMessage(string json);
    }
}
