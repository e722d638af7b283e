/**
 * 聊天接收器
 */

using System;
using System.Collections.Generic;
using Selrevio.Proto;
using SimpleJSON;
using LitJson;
using Debug = Debugger;

/// <summary>
/// One queued chat entry: msgType selects the kind, data holds the event payload unchanged, and
/// other is set only by the gift handlers, as a recipient index or a {gift, user} index pair.
/// </summary>
public class MsgData
{
    public ChatMsgType msgType;
    public System.Object data;
    public System.Object other;
}

/// <summary>
/// Gathers chat-room events into a capped list of MsgData while running and raises onReceive for
/// each entry added; reached through the lazily created instance.
/// </summary>
public class ChatReceiver
{
    private static ChatReceiver _instance;

    /// <summary>
    /// 单例
    /// </summary>
    public static ChatReceiver instance
    {
        get
        {
            // The constructor subscribes the event handlers, so they are registered once, on the
            // first read of instance.
            if (_instance == null) _instance = new ChatReceiver();
            return _instance;
        }
    }

    /// <summary>
    /// 最大聊天消息数量
    /// </summary>
    public int maxMsgCount = 200;

    /// <summary>
    /// 每次清理的聊天消息数量
    /// </summary>
    public int onceDelMsgCount = 50;

    /// <summary>
    /// 聊天消息数据列表
    /// </summary>
    protected List<MsgData> msgDatas { get; private set; }

    /// <summary>
    /// 聊天消息数量
    /// </summary>
    public int msgCount
    {
        get
        {
            if (msgDatas != null) return msgDatas.Count;
            return 0;
        }
    }

    /// <summary>
    /// 是否正在运行
    /// </summary>
    public bool isRuning = false;

    /// <summary>
    /// 事件：接收到新的聊天消息
    /// </summary>
    public event System.Action<MsgData> onReceive;



    /// <summary>
    /// 构造方法
    /// </summary>
    public ChatReceiver()
    {
        // The list exists before InitEvents subscribes, so an event that arrives at once has a
        // list to go into.
        msgDatas = new List<MsgData>();
        // Handlers stay subscribed after Stop; AddMsgData drops whatever arrives while isRuning is
        // false.
        InitEvents();
    }



    /// <summary>
    /// 初始化事件
    /// </summary>
    private void InitEvents()
    {
        LE_Event_Mgr eventMgr = LE_Single<LE_Event_Mgr>.Get();
        // Each event name maps to a handler that wraps the payload in MsgData with a fixed
        // msgType; the two gift handlers can add several entries for one event.
        eventMgr.AddEvent("UI_CHAT_ENTER", AddChatEnterMsg);
        eventMgr.AddEvent("UI_CHAT_TEXT", AddChatTextMsg);
        eventMgr.AddEvent("UI_CHAT_IMAGE", AddChatImageMsg);
        eventMgr.AddEvent("UI_CHAT_LUCKYMONEY_MSG", AddChatMaxPackageMsg);
        eventMgr.AddEvent("UI_CHAT_WELCOME_MSG", AddWelcomMsgData);
        eventMgr.AddEvent("UI_CHAT_ORDERSONG_MSG", AddOrderSongMsgData);
        eventMgr.AddEvent("UI_CHAT_UP_WHEAT", AddUpChatWheatMsg);
        eventMgr.AddEvent("UI_CHAT_DOWN_WHEAT", AddDownChatWheatMsg);
        eventMgr.AddEvent("UI_CHAT_GIFT_TO_OTHER", AddChatGiftToOtherMsg);
        eventMgr.AddEvent("UI_CHAT_GIFT_TO_SELF", AddChatGiftToSelfMsg);
        eventMgr.AddEvent("UI_CHAT_CREATE_TEAM", AddChatCreateTeamMsg);
        eventMgr.AddEvent("CHAT_WOLF_INVATE_MSG", AddChatWolfInvateMsg);
        eventMgr.AddEvent("UI_HAT_PET_EXCHANGE_GIFT", AddPetExchangeMsg);
        eventMgr.AddEvent("UI_CHAT_CONFESSION", AddChatConfessionMsg);
    }



    /// <summary>
    /// 获取消息数据
    /// </summary>
    /// <param name="index">序号</param>
    public MsgData GetMsgData(int index)
    {
        // Returns null for any out-of-range index, including when the list is empty.
        if (index < 0 || index >= msgCount) return null;
        return msgDatas[index];
    }



    /// <summary>
    /// 运行
    /// </summary>
    public void Run()
    {
        // A second Run without a Stop in between is refused with an error log.
        if (isRuning)
        {
            Debug.LogError("ChatWindow上一个接收流程未结束！");
            return;
        }

        // isRuning is set before the welcome message is added, because AddMsgData ignores messages
        // while not running. The welcome entry becomes index 0, which trimming keeps.
        isRuning = true;
        AddWelcomMsgData(TW_RoomMod.Inst.RoomInfo.Desc);
        TW_RoomMod.Inst.GetChatRoomChat();
    }



    /// <summary>
    /// 停止
    /// </summary>
    public void Stop()
    {
        if (!isRuning) return;
        isRuning = false;
        // Stop discards all messages, so the next Run starts fresh with a new welcome entry.
        msgDatas.Clear();
    }


    /// <summary>
    /// 添加消息到队列
    /// </summary>
    /// <param name="msgData"></param>
    protected void AddMsgData(MsgData msgData)
    {
        //是否为运行状态
        if (!isRuning)
        {
            Debug.LogWarning("接收到消息，但ChatReceiver为未运行状态！", LogChannel.UI);
            return;
        }

        //超出限制，清理消息
        if (msgCount >= maxMsgCount)
        {
            // Trims from index 1 so the first entry survives. At 200 entries, the old entries 1 to
            // 50 go, leaving 150, and the new message makes 151. The count check stops trimming
            // before the list drops below one entry.
            for (int i = 0; i < onceDelMsgCount; i++)
            {
                if (msgCount <= 1) break;
                msgDatas.RemoveAt(1);
            }
        }

        //添加消息到队列
        msgDatas.Add(msgData);

        //触发消息事件
        if (onReceive != null) onReceive(msgData);
    }


    /// <summary>
    /// 添加进入聊天室通知消息
    /// </summary>
    private void AddChatEnterMsg(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.Enter;
        msgData.data = b;
        AddMsgData(msgData);
    }



    /// <summary>
    /// 添加文本消息
    /// </summary>
    private void AddChatTextMsg(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.Text;
        msgData.data = b;
        AddMsgData(msgData);
    }


    /// <summary>
    /// 添加图片消息
    /// <summary>
    private void AddChatImageMsg(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.Image;
        msgData.data = b;
        AddMsgData(msgData);
    }


    /// <summary>
    /// 添加欢迎消息
    /// </summary>
    private void AddWelcomMsgData(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.WelcomingSpeech;
        msgData.data = b;
        AddMsgData(msgData);
    }


    /// <summary>
    /// 点歌台消息
    /// </summary>
    private void AddOrderSongMsgData(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.OrderSong;
        msgData.data = b;
        AddMsgData(msgData);
    }


    /// <summary>
    /// 上麦消息
    /// </summary>
    private void AddUpChatWheatMsg(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.UpWheat;
        msgData.data = b;
        AddMsgData(msgData);
    }

    /// <summary>
    /// 下麦消息
    /// </summary>
    private void AddDownChatWheatMsg(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.DownWheat;
        msgData.data = b;
        AddMsgData(msgData);
    }

    /// <summary>
    /// 赠送给其他人消息
    /// </summary>
    private void AddChatGiftToOtherMsg(System.Object b = null)
    {
        ShowGiftResponse sgr = b as ShowGiftResponse;
        // Events with boxnum equal to 1, or with no recipients, add nothing. Otherwise there is
        // one entry per recipient, all sharing the same payload, with other holding that
        // recipient's index.
        if (sgr.boxnum == 1)
            return;
        if (sgr.touserinfo == null || sgr.touserinfo.Count < 1)
            return;
        for (int index = 0; index < sgr.touserinfo.Count; index++)
        {
            int curIndex = index;
            MsgData msgData = new MsgData();
            msgData.msgType = ChatMsgType.GiftToOther;
            msgData.data = b;
            msgData.other = curIndex;
            AddMsgData(msgData);
        }
    }


    /// <summary>
    /// 自己开箱子
    /// </summary>
    /// <param name="b"></param>
    private void AddChatGiftToSelfMsg(System.Object b = null)
    {
        SelfOpenBoxMsgData msg = b as SelfOpenBoxMsgData;

        if (msg.giftinfo == null || msg.giftinfo.Count < 1)
            return;
        // One entry per user of each gift, with other holding {gift index, user index}; two gifts
        // with 3 and 1 users add 4 entries.
        for (int i = 0; i < msg.giftinfo.Count; i++)
        {
            for (int j = 0; j < msg.giftinfo[i].users.Count; j++)
            {
                MsgData msgData = new MsgData();
                msgData.msgType = ChatMsgType.GiftToSelf;
                msgData.data = b;
                msgData.other = new object[] { i, j };
                AddMsgData(msgData);
            }
        }
    }


    /// <summary>
    /// 添加创建组队消息
    /// </summary>
    /// <param name="b"></param>
    private void AddChatCreateTeamMsg(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.CreateTeam;
        msgData.data = b;
        AddMsgData(msgData);
    }


    /// <summary>
    /// 添加狼人杀邀请消息
    /// </summary>
    /// <param name="b"></param>
    private void AddChatWolfInvateMsg(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.WolfInvate;
        msgData.data = b;
        AddMsgData(msgData);
    }

    /// <summary>
    /// 添加数人领证盖章公屏消息
    /// </summary>
    /// <param name="b"></param>
    private void AddChatConfessionMsg(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.Confession;
        msgData.data = b;
        AddMsgData(msgData);
    }

    /// <summary>
    /// 添加最大红包通知
    /// <param name="b"></param>
    private void AddChatMaxPackageMsg(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.MaxRedPackage;
        msgData.data = b;
        AddMsgData(msgData);
    }
    /// <summary>
    /// 添加萌宠兑换通知
    /// <param name="b"></param>
    private void AddPetExchangeMsg(System.Object b = null)
    {
        MsgData msgData = new MsgData();
        msgData.msgType = ChatMsgType.PetExchangeGift;
        msgData.data = b;
        AddMsgData(msgData);
    }
}
