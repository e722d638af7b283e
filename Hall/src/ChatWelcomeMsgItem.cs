/*
 * Welcome-speech chat row that shows the message's string payload at font size 26. The text wraps
 * at a width of 630.
 */
using IxsaRa;
using TMPro;
using Selrevio.Proto;
using UnityEngine;
using UnityEngine.UI;

public class ChatWelcomeMsgItem : ChatWindow.MsgItem
{
    private const int fontSize = 26;
    private const float defaultLimitWidth = 630;
    public UITextMeshPro msgText { get; private set; }


    protected override void OnInit()
    {
        msgText = uiItem.relatedGameObject[0].GetComponent<UITextMeshPro>();
    }

    protected override void OnSetData()
    {
        var limitWidth = defaultLimitWidth;
        // When the current room's Typeid is 40, the wrap width drops to 400.
        if (TW_RoomMod.Inst.RoomInfo.Typeid == 40)
        {
            limitWidth -= 230;
        }

        msgText.fontSize = fontSize;
        msgText.controlWidth = limitWidth;
        var str = msgData.data as string;
        msgText.SetText(str);
    }
}
