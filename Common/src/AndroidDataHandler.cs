/*
 * Collects a set of Android device identifiers through SDK message replies and reports them over
 * HTTP GET to an activation endpoint, separately for a register event and a launch event. A
 * singleton that is created on first use and kept across scenes asks the SDK for any identifier
 * still missing every 31 frames. OnAndroidData stores each reply and recomputes isLoaded.
 * UploadAndroidData only raises a request flag: Update sends it once isLoaded is true, or
 * UpdateData sends it with whatever was gathered after polling gives up. Per-event in-flight flags
 * keep at most one request of each kind outstanding.
 */
using LitJson;
using Selrevio;
using UnityEngine;
using UnityEngine.Networking;

public class AndroidDataHandler : MonoBehaviour
{
    private static AndroidDataHandler _instance;

    public static AndroidDataHandler instance
    {
        get
        {
            // Built on first access; the hidden GameObject survives scene loads, so every caller
            // shares one handler and its gathered fields.
            if (_instance == null)
            {
                GameObject obj = new GameObject("AndroidDataHandler");
                GameObject.DontDestroyOnLoad(obj);
                obj.hideFlags = HideFlags.HideInHierarchy;
                _instance = obj.AddComponent<AndroidDataHandler>();
            }

            return _instance;
        }
    }

    private bool isLoaded = false;
    public string imei;
    public string android_id;
    public string mac;
    public string oaid;
    public string subChannel;
    public string ipv6;
    /// <summary>
    /// Polling cadence: one request batch every updateSpace + 1 frames, and at most maxUpdateCount
    /// + 1 batches (11) before giving up.
    /// </summary>
    private int updateSpace = 30;
    private int curSpace = 0;
    private int maxUpdateCount = 10;
    private int updateCount = 0;

    /// <summary>
    /// The need flags mean an upload was requested; the in-flight flags mean one was started (or
    /// skipped with no data) and block a second send of that kind.
    /// </summary>
    private bool needUploadRigister = false;
    private bool needUploadLanuch = false;
    private bool uploadRigistering = false;
    private bool uploadLanuching = false;

    private void Start()
    {
        Debugger.Log("AndroidDataHandler Start");
        // Replies to the GetAndroidData calls arrive here through the message hub, keyed by
        // GetHashCode of the SDK type.
        AMessageProcess.AddMessageListenerStr(SDKType.GetAndroidUniqueInfo.GetHashCode(), OnAndroidData);
    }

    private void Update()
    {
        UpdateData();
        // Sends only after every identifier has arrived; the in-flight check stops a resend on
        // each frame while the request is pending.
        if (isLoaded && needUploadRigister && !uploadRigistering)
        {
            Upload(true);
        }

        if (isLoaded && needUploadLanuch && !uploadLanuching)
        {
            Upload(false);
        }
    }

    private void UpdateData()
    {
        if (isLoaded)
            return;

        // After 11 batches it stops asking and uploads with whatever fields it has; this branch
        // then runs every frame, but the in-flight flags prevent repeats.
        if (updateCount > maxUpdateCount)
        {
            if (needUploadRigister && !uploadRigistering)
            {
                Upload(true);
            }

            if (needUploadLanuch && !uploadLanuching)
            {
                Upload(false);
            }

            return;
        }

        // Example: curSpace climbs from 0 to 30 over 30 frames, so the first batch fires on the
        // 31st call and then every 31 frames.
        if (curSpace < updateSpace)
        {
            curSpace++;
            return;
        }

        curSpace = 0;
        
        // Only missing identifiers are requested; imei, mac and subChannel count as present once
        // non-null even if empty, while the others must be non-empty.
        if (imei == null)
            RALBETOR_Common.GetAndroidData((int)AndroidUniqueInfoType.IMEI);
        if (string.IsNullOrEmpty(android_id))
            RALBETOR_Common.GetAndroidData((int)AndroidUniqueInfoType.AndroidId);
        if (mac == null)
            RALBETOR_Common.GetAndroidData((int)AndroidUniqueInfoType.Mac);
        if (string.IsNullOrEmpty(oaid))
            RALBETOR_Common.GetAndroidData((int)AndroidUniqueInfoType.Oaid);
        if (subChannel == null)
            RALBETOR_Common.GetAndroidData((int)AndroidUniqueInfoType.SubChannel);
        if (string.IsNullOrEmpty(ipv6))
            RALBETOR_Common.GetAndroidData((int)AndroidUniqueInfoType.Ipv6);
        updateCount++;
    }

    private void Upload(bool isRigister)
    {
        // This check tests null only: with all six null, nothing is sent and both in-flight flags
        // stay set, so neither event is tried again.
        if (imei == null && android_id == null && mac == null && oaid == null && subChannel == null && ipv6 == null) //都没获取到
        {
            uploadRigistering = true;
            uploadLanuching = true;
            return;
        }

        // Marked in flight before sending so that the next frame's Update does not start a
        // duplicate.
        if (isRigister)
        {
            uploadRigistering = true;
        }
        else
        {
            uploadLanuching = true;
        }

        Debugger.Log("开始Upload:" + isRigister);
        // Null fields concatenate as empty values; actid is 2 for register and 1 for launch, and
        // android_id fills both android_id and adv_android_id.
        var request = "https://yapi-report.selrevio.com/Api/activate?format=json&imei=" + imei + "&oaid=" + oaid +
                      "&android_id=" + android_id + "&adv_android_id=" + android_id + "&mac=" + mac + "&pkg=" +
                      Application.identifier + "&channel=2208&sub_channel=" + subChannel + "&ipv6=" + ipv6 + "&actid=" +
                      (isRigister ? "2" : "1");
        HttpRequestUtil.AsyncGet(request, (json) =>
        {
            // Clearing both flags completes the event; a later UploadAndroidData call can request
            // it again.
            if (isRigister)
            {
                uploadRigistering = false;
                needUploadRigister = false;
            }
            else
            {
                uploadLanuching = false;
                needUploadLanuch = false;
            }

            Debugger.Log("Android 上报信息：" + request + ":\n" + json);
        });
    }

    public void OnAndroidData(string json)
    {
        Debugger.Log("Android 信息:" + json);
        var data = JsonMapper.ToObject(json);
        int code = (int)data["code"];
        int subType = (int)data["subType"];
        // A non-zero code leaves the field unset, so the next batch asks for it again; a subType
        // outside the six cases is ignored.
        if (code == 0)
        {
            string result = (string)data["result"];
            switch (subType)
            {
                case (int)AndroidUniqueInfoType.IMEI:
                    imei = result;
                    break;
                case (int)AndroidUniqueInfoType.AndroidId:
                    android_id = result;
                    break;
                case (int)AndroidUniqueInfoType.Mac:
                    mac = result;
                    break;
                case (int)AndroidUniqueInfoType.Oaid:
                    oaid = result;
                    break;
                case (int)AndroidUniqueInfoType.SubChannel:
                    subChannel = result;
                    break;
                case (int)AndroidUniqueInfoType.Ipv6:
                    ipv6 = result;
                    break;
            }
        }



        // Recomputed after every reply, failed ones included.
        RefreshIsLoaded();
    }

    private void RefreshIsLoaded()
    {
        // Uses the same presence rules as UpdateData, so isLoaded turns true exactly when no
        // identifier request is left to send.
        isLoaded = imei != null && !string.IsNullOrEmpty(android_id) && mac != null &&
                   !string.IsNullOrEmpty(oaid) && subChannel != null && !string.IsNullOrEmpty(ipv6);
        Debugger.Log("imei=" + imei + "&oaid=" + oaid +
                     "&android_id=" + android_id + "&adv_android_id=" + android_id + "&mac=" + mac + "&pkg=" +
                     Application.identifier + "&channel=" + AppConst.umengcode + "&sub_channel=" + subChannel + "&ipv6=" + ipv6);
    }


    /// <summary>
    /// Only records the request; the send happens later from Update or UpdateData, so it may be
    /// called before any identifier has arrived.
    /// </summary>
    public void UploadAndroidData(bool isRegister)
    {
        Debugger.Log("AndroidDataHandler UploadAndroidData:" + isRegister);
        if (isRegister)
        {
            needUploadRigister = true;
        }
        else
        {
            needUploadLanuch = true;
        }
    }
}
