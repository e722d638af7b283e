using System.Collections.Generic;
using Xunit;

/// <summary>
/// Part 002 (WolfKill), the root-level files: the jobs they bring in beyond Part002Tests.
/// </summary>
public class Part002bTests
{
    // A private voice message as the IM log holds it is read the way the private-chat dialog reads
    // it: first as a plain message for its kind, then as that kind with its attachment.
    [Fact]
    public void VoiceMessageIsReadWithItsKindSenderAndAttachment()
    {
        const string json = "{\"msg_type\":2,\"to_type\":0,\"from_id\":\"11\",\"talk_id\":\"22\",\"time\":1700,"
            + "\"client_msg_id\":\"c1\",\"log_status\":1,"
            + "\"msg_attach\":{\"dur\":3000,\"url\":\"http://127.0.0.1/a.aac\",\"md5\":\"m5\",\"ext\":\"aac\"}}";

        WKNIMConcreteMessage plain = WKJsonParser.Deserialize<WKNIMConcreteMessage>(json);
        Assert.Equal(WKNIMMessageType.kNIMMessageTypeAudio, plain.MessageType);

        WKNIMAudioMessage audio = WKJsonParser.Deserialize<WKNIMAudioMessage>(json);
        Assert.Equal("11", audio.SenderID);
        Assert.Equal("22", audio.ReceiverID);
        Assert.Equal(WKNIMMsgLogStatus.kNIMMsgLogStatusUnread, audio.MsgLogStatus);
        Assert.Equal(3000, audio.AudioAttachment.Duration);
        Assert.Equal("aac", audio.AudioAttachment.FileExtension);
        Assert.Equal("m5", audio.AudioAttachment.MD5);

        // A broken log entry reads as nothing rather than failing the chat.
        Assert.Null(WKJsonParser.Deserialize<WKNIMAudioMessage>("{\"msg_type\":"));
    }

    // The JSON helper's loose read keeps every key, nested pairs included, and gives null for bad input.
    [Fact]
    public void LooseJsonReadKeepsKeysAndRefusesBrokenInput()
    {
        IDictionary<string, object> dict = WKJsonParser.FromJson("{\"uid\":7,\"name\":\"wolf\",\"pair\":{\"Key\":\"a\",\"Value\":1}}");
        Assert.Equal(7L, dict["uid"]);
        Assert.Equal("wolf", dict["name"]);
        Assert.True(dict.ContainsKey("pair"));

        Assert.Null(WKJsonParser.FromJson("{\"uid\":"));
    }

    // The shop's daily red dot: a day is new until the next midnight is stored, then not again
    // before that midnight.
    [Fact]
    public void DailyMarkHoldsUntilTheNextMidnight()
    {
        using (var engine = new TestEngine())
        {
            Assert.True(WKDateTimeConvert.GetIsNewDay("shop_icon"));
            PlayerPDHelper.SetIntTime("shop_icon", WKDateTimeConvert.GetMidNightTimestamp());
            Assert.False(WKDateTimeConvert.GetIsNewDay("shop_icon"));
        }
    }
}
