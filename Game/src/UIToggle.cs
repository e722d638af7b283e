/*
 * A Toggle that reports to a parent UIMod with its controlID. Awake saves the starting state and
 * listens for value changes. OnValueChange sends event 21 only when the value really changes, and
 * shows the child object or the exclude object. A left click sends event 24 or event 22 and can
 * request a sound through an IL message. OnEnable and RefreshRed pass the red object to
 * UIMod.OnRedEvent.
 */
using TMPro;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;
using Selrevio;

public class UIToggle : Toggle
{
    public int controlID = 0;
    public int value = 0;
    public UIMod uiMod;
    public string soundPath;
    public bool m_ChnageEvenet = false;
    public string redName;
    public Transform red;
    /// <summary>
    /// Holds the last reported state, so a repeated value does not send event 21 again.
    /// </summary>
    bool _lastValue;
    
    public Transform child; //当该toggle被设置为true时显示的Gameobject
    public Transform exclude;//当该toggle被设置为false时显示的Gameobject
    protected override void Awake()
    {
        base.Awake();

        _lastValue = isOn;
        onValueChanged.AddListener(OnValueChange);
    }
    
    public void SetMode()
    {
        if (uiMod == null)
        {
            uiMod = gameObject.GetComponentInParent<UIMod>();
        }
    }
    private void OnValueChange(bool value0)
    {
        // Returns before _lastValue is updated, so changes made before a UIMod is found are not
        // recorded.
        if (uiMod == null)
            return;
        if (_lastValue == value0) 
            return;
        _lastValue = value0;
        uiMod.OnEvent(21,controlID,value0);

        if (child != null)
        {
            if (value0)
                child.gameObject.SetActive(true);
            else
                child.gameObject.SetActive(false);
        }
        if(exclude!=null)
        {
            if (value0)
                exclude.gameObject.SetActive(false);
            else
                exclude.gameObject.SetActive(true);
        }
    }
    protected override void  Start()
    {
        base.Start();

        if (uiMod == null)
        {
            uiMod = gameObject.GetComponentInParent<UIMod>();
        }
    }
    public override void OnPointerClick(PointerEventData eventData)
    {
        // The base call runs first, so isOn already holds the new state when event 24 is sent.
        base.OnPointerClick(eventData);
        if (!IsInteractable() || eventData.button != PointerEventData.InputButton.Left || uiMod == null)
            return;
        //上报消息事件
        if(m_ChnageEvenet)
        {
            uiMod.OnEvent(24, controlID, value, isOn) ;
        }
        else
        {
            uiMod.OnEvent(22, controlID, value);
        }
        if (!string.IsNullOrEmpty(soundPath))
        {

            // The sound URL is built from soundPath plus ".mp3" and passed as a RecvMsg through
            // ILParams to the "DoMsg" function.
            string url = "https://audio-host.example/Audio/WFAudio/" + soundPath+".mp3";
            NetResponse netResponse = new NetResponse();
            netResponse.data = url;
            RecvMsg recvMsg = new RecvMsg();
            recvMsg.ID = -100001;
            recvMsg.m_Data = netResponse;
            ILParams.Clear();
            ILParams.ms_SysParamList.Add(recvMsg);
            ILCodeHelper.Get().DoFunc("DoMsg");
        }
    }
    protected override void OnDestroy()
    {
        base.OnDestroy();
        onValueChanged.RemoveListener(OnValueChange);
    }

    protected override void OnEnable()
    {
        base.OnEnable();

        // SetMode is called here because OnEnable can run before Start, and uiMod has to be set
        // before OnRedEvent is called.
        SetMode();
        if (redName != "" && red != null)
        {
            uiMod.OnRedEvent(redName, red.gameObject);
        }
    }


    public void RefreshRed()
    {
        if (redName != "" && red != null)
        {
            uiMod.OnRedEvent(redName, red.gameObject);
        }
    }

}
