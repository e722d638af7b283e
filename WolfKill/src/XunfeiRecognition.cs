/*
 * Records up to 60 seconds at 16 kHz from the first microphone and streams it over a WebSocket,
 * whose URL comes from Script.XunfeiAuth, to a speech-dictation service, then collects the
 * recognized text. StartSpeech starts the mic and opens the socket, and a coroutine on
 * Boot.instance then sends a new chunk as 16-bit PCM in a base64 JSON frame every 40 ms. When the
 * mic stops advancing, the coroutine sends a closing status-2 frame. Incoming messages are queued,
 * and something must call Update each frame so they are parsed, appended to a shared StringBuilder
 * and, on the final result, dispatched as "SendXunFeiMsg".
 */
using UnityEngine;
using System;
using System.Text;
using System.Security.Cryptography;
using System.Collections.Generic;
using BestHTTP.WebSocket;
using System.Collections;
using Newtonsoft.Json;

public class XunfeiRecognition
{
    /// <summary>
    /// Shared instance; the status, socket and builder state below are per instance, but the
    /// message queue is static.
    /// </summary>
    public static XunfeiRecognition ins = new XunfeiRecognition();

    private string micphoneName = string.Empty;

    public AudioClip RecordedClip;
    private WebSocket speechWebSocket;
    /// <summary>
    /// Selects which frame shape SendData builds next: first frame, continuation frame or last
    /// frame.
    /// </summary>
    private int status;
    private const int StatusFirstFrame = 0;
    private const int StatusContinueFrame = 1;
    private const int StatusLastFrame = 2;
    /// <summary>
    /// Accumulates text across every result message of one session. StartSpeech clears it, and the
    /// same object is what gets dispatched.
    /// </summary>
    private StringBuilder stringBuilder = new StringBuilder();
    /// <summary>
    /// Static, so queued messages are shared by all instances. StartSpeech clears it once a
    /// microphone is found, dropping leftovers from a previous session.
    /// </summary>
    private static Queue<string> messageQueue = new Queue<string>();

    #region 语音听写

    public void StartSpeech()
    {
        // A true result from Stop aborts the start before any state is reset or the mic is
        // touched.
        if (Script.XunfeiAuth.Instance.Stop())
        {
            UnityEngine.Debug.LogError("StartSpeech err !!!!!!!!!!  XunfeiAuth.Instance.Stop()=true");
            return;
        }


        // Only one session at a time. A socket still open or connecting means a previous recording
        // is still streaming.
        if (speechWebSocket != null && (speechWebSocket.State == WebSocketStates.Open || speechWebSocket.State == WebSocketStates.Connecting))
        {
            UnityEngine.Debug.LogWarning("StartSpeech  fail");
            return;
        }
        // Status and accumulated text are reset only once the open-socket check above has passed.
        status = StatusFirstFrame;
        stringBuilder.Clear();



        // Status and text have already been reset by the time this check can still return.
        if (Microphone.devices.Length == 0)
        {
            UnityEngine.Debug.LogWarning("NO Mic");
            return;
        }

        messageQueue.Clear();
        // Always the first listed device; there is no way to pick another.
        micphoneName = Microphone.devices[0];
        try
        {
            // Non-looping 60 s clip at 16000 Hz, so RecordedClip.samples is 960000, which caps how
            // far the send loop can run.
            RecordedClip = Microphone.Start(micphoneName, false, 60, 16000);
            ConnectSpeechWebSocket();
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
        }
    }

    /// <summary>
    /// Ending the mic makes IsRecording false, so the coroutine stops advancing position. On its
    /// next tick position &lt;= lastPosition holds and the last frame is sent.
    /// </summary>
    public void StopSpeech()
    {
        Microphone.End(micphoneName);
        UnityEngine.Debug.Log("StopSpeech");
    }

    #region AIsK短连接方式

    /// <summary>
    /// If building the URL or socket throws, the method returns before the coroutine starts, and
    /// the mic keeps recording until StopSpeech.
    /// </summary>
    private void ConnectSpeechWebSocket()
    {
        try
        {
            var url = Script.XunfeiAuth.Instance.GetAuthUrl();
            speechWebSocket = new WebSocket(new Uri(url));
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
            return;
        }
        speechWebSocket.OnOpen += (sender) =>
        {
            UnityEngine.Debug.Log("OnOpen");
            // The close handler is attached only after a successful open, so a socket that never
            // opens logs no close.
            speechWebSocket.OnClosed += OnWebSocketClose;
        };
        speechWebSocket.OnMessage += OnInitMessage;
        speechWebSocket.OnError += OnError;
        speechWebSocket.Open();
        // Started right after Open() returns, while the socket may still be connecting;
        // SendVoiceData waits for that itself.
        Boot.instance.StartCoroutine(SendVoiceData());
    }

    private void OnWebSocketClose(WebSocket webSocket, ushort code, string message)
    {
        UnityEngine.Debug.Log("OnWebSocketClose");
    }

    /// <summary>
    /// Only queues the raw text; parsing and event dispatch happen later, when Update dequeues it.
    /// </summary>
    private void OnInitMessage(WebSocket webSocket, string message)
    {
        UnityEngine.Debug.Log("WebSocket数据返回：" + message);
        messageQueue.Enqueue(message);
    }

    private void MainThreadOnMessage(string message)
    {
        try
        {
            RecongnitionResult result = GetResultData(message);
            stringBuilder.Append(result.GetResultText());
            Debug.LogError("stringBuilder==="+ stringBuilder);

            UnityEngine.Debug.LogError("result.data.status==="+ result.data.status);
            // Status 2 marks the service's final result. The socket is closed first, then the
            // StringBuilder object itself, not a string copy, is dispatched.
            if (result.data.status == 2)
            {
                OnFinish();
                LE_Event_Mgr.Get().DispatchEvent("SendXunFeiMsg", stringBuilder);
            }
        }
        catch (Exception e)
        {
            UnityEngine.Debug.LogError(e.Message);
            UnityEngine.Debug.Log(message);
        }
    }

    private void OnFinish()
    {
        speechWebSocket.Close();
    }

    private void OnError(WebSocket webSocket, string reason)
    {
        UnityEngine.Debug.Log("WebSoclet:发生错误:" + reason);
    }

    /// <summary>
    /// A null buffer forces the last-frame shape whatever the current status, so
    /// Convert.ToBase64String is never called on null.
    /// </summary>
    private void SendData(byte[] buffer)
    {
        if (buffer == null)
        {
            status = StatusLastFrame;

        }

        switch (status)
        {

            case StatusFirstFrame:
                {
                    // Only the first frame carries the app id and the language settings; later
                    // frames carry just data.
                    var common = new
                    {
                        app_id = Script.XunfeiAuth.Instance.appId
                    };
                    var business = new
                    {
                        language = "zh_cn",
                        domain = "iat",
                        accent = "mandarin"
                    };
                    var data = new
                    {
                        status = 0,
                        format = "audio/L16;rate=16000",
                        audio = Convert.ToBase64String(buffer),
                        encoding = "raw"
                    };


                    var frame = JsonConvert.SerializeObject(new
                    {
                        common = common,
                        business = business,
                        data = data
                    });

                    UnityEngine.Debug.Log("jsonframe=====" + frame);
                    var binaryData = Encoding.UTF8.GetBytes(frame);
                    speechWebSocket.Send(binaryData);
                    // Every following non-null buffer goes out as a continuation frame.
                    status = StatusContinueFrame;
                }
                break;
            case StatusContinueFrame:
                {
                    var data = new
                    {
                        status = 1,
                        format = "audio/L16;rate=16000",
                        audio = Convert.ToBase64String(buffer),
                        encoding = "raw"
                    };

                    var frame = JsonConvert.SerializeObject(new
                    {
                        data = data
                    });

                    UnityEngine.Debug.Log("jsonframe1=====" + frame);
                    var binaryData = Encoding.UTF8.GetBytes(frame);
                    speechWebSocket.Send(binaryData);
                }
                break;
            // The closing frame holds no audio, only status 2.
            case StatusLastFrame:
                {
                    var data = new
                    {
                        status = 2
                    };

                    var frame = JsonConvert.SerializeObject(new
                    {
                        data = data
                    });

                    UnityEngine.Debug.Log("jsonframe2=====" + frame);
                    var binaryData = Encoding.UTF8.GetBytes(frame);
                    speechWebSocket.Send(binaryData);
                }
                break;
        }
    }


    private IEnumerator SendVoiceData()
    {
        UnityEngine.Debug.LogError("-------------------SendVoiceData");
        // Stops waiting once the socket leaves Connecting, whether it became Open or Closed. A
        // closed socket then fails the loop condition, so no audio is sent.
        yield return new WaitUntil(() =>
        {
            return speechWebSocket.State != WebSocketStates.Connecting;
        });

        // Waits until the mic has written at least one sample, so the first read is not empty.
        yield return new WaitWhile(() =>
        {
            return Microphone.GetPosition(micphoneName) <= 0;
        });

        float time = 0;
        int position = Microphone.GetPosition(micphoneName);

        UnityEngine.Debug.LogError("position==="+ position);
        UnityEngine.Debug.LogError("RecordedClip.samples==="+ RecordedClip.samples);


        int lastPosition = 0;
        while (position < RecordedClip.samples && speechWebSocket.State == WebSocketStates.Open)
        {
            time += 0.04f;
            yield return new WaitForSecondsRealtime(0.04f);
            if (Microphone.IsRecording(micphoneName))
            {
                position = Microphone.GetPosition(micphoneName);
            }
            UnityEngine.Debug.LogError("MIC tIME：" + time + "position=" + position + ",lastPosition=" + lastPosition);
            // No new samples since the last tick means recording ended or the clip filled, so the
            // final frame is sent and the loop exits.
            if (position <= lastPosition)
            {
                SendData(null);
                UnityEngine.Debug.LogError("SendVoiceData Compete");
                break;
            }

            // Caps a chunk at 1024 samples (2048 bytes). For example, position 5000 and
            // lastPosition 3500 give 1500 > 1024, so 1024 samples are sent and lastPosition
            // becomes 4524, and the rest follows on later ticks.
            var length = position - lastPosition > 1024 ? 1024 : position - lastPosition;
            var data = GetClipData(lastPosition, length, RecordedClip);
            SendData(data);
            lastPosition += length;
        }
        // The short pause before ending the mic comes after the last frame has been sent or the
        // socket has closed.
        yield return new WaitForSecondsRealtime(0.04f);
        Microphone.End(micphoneName);
    }

    /// <summary>
    /// Reads length float samples from star and scales each by 32767 to a 16-bit value, so 0.5
    /// becomes 16383. The two bytes follow BitConverter's machine byte order, which is low byte
    /// first on little-endian platforms.
    /// </summary>
    public byte[] GetClipData(int star, int length, AudioClip recordedClip)
    {
        var soundata = new float[length];
        recordedClip.GetData(soundata, star);
        int rescaleFactor = 32767; //to convert float to Int16  

        byte[] outData = new byte[soundata.Length * 2];
        for (int i = 0; i < soundata.Length; i++)
        {
            byte[] bytes = BitConverter.GetBytes((short)(soundata[i] * rescaleFactor));
            outData[i * 2] = bytes[0];
            outData[i * 2 + 1] = bytes[1];
        }
        return outData;
    }


    /// <summary>
    /// Handles at most one queued message per call, so a burst of replies is spread over several
    /// frames.
    /// </summary>
    public void Update()
    {
        if (messageQueue.Count > 0)
        {
            MainThreadOnMessage(messageQueue.Dequeue());
        }
    }
    #endregion
    #endregion
    #region 结果解析

    /// <summary>
    /// 从传入的字符串ReceviceStr 中获取识别结果
    /// </summary>
    /// <param name="ReceviceStr">返回识别结果的字符串,格式是Json，一般在OnReceive 事件中返回</param>
    /// <returns></returns>
    public static RecongnitionResult GetResultData(string ReceviceStr)
    {
        // Copies the deserialized service reply field by field into the serializable result
        // classes.
        RecongnitionResult RecongnResult = new RecongnitionResult();
        ReaponseDataInfo DataInfo = new ReaponseDataInfo();
        ResponseResultInfo ResultInfo = new ResponseResultInfo();

       
        // If the JSON lacks data, data.result or ws, a NullReferenceException is thrown here or
        // below. MainThreadOnMessage catches it and logs the raw message.
        RootXunfei xf = JsonConvert.DeserializeObject<RootXunfei>(ReceviceStr);
        RecongnResult.code = xf.code;
        RecongnResult.message = xf.message;
        RecongnResult.sid = xf.sid;

        XunfeiData xunfei = xf.data;
        DataInfo.status = xunfei.status;

        XunfeiResult _xf = xunfei.result;
        ResultInfo.bg = _xf.bg;
        ResultInfo.ed = _xf.ed;
        ResultInfo.sn = _xf.sn;
        ResultInfo.ls = _xf.ls;

        List<WXunfei> _ws = _xf.ws;
        List<Ws> wslist = new List<Ws>();
        for (int i = 0; i < _ws.Count; i++)
        {
            Ws ws = new Ws();
            ws.bg = _ws[i].bg;
            List<XunfeiCw> _cw = _ws[i].cw;
            List<Cw> cwlist = new List<Cw>();
            for (int j = 0; j < _cw.Count; j++)
            {
                Cw cw = new Cw();
                cw.sc = _cw[j].sc;
                cw.w = _cw[j].w;
                cwlist.Add(cw);
            }
            ws.cw = cwlist.ToArray();
            wslist.Add(ws);
        }
        ResultInfo.ws = wslist.ToArray();

        DataInfo.result = ResultInfo;
        RecongnResult.data = DataInfo;

        return RecongnResult;
    }

    #endregion
}

[Serializable]
public class RecongnitionResult
{
    public int code;
    public string message;
    public string sid;
    public ReaponseDataInfo data;

    /// <summary>
    /// 从本结果中获取识别出的字符串结果
    /// </summary>
    /// <returns>识别的字符串结果</returns>
    public string GetResultText()
    {
        //据说接口提供的格式太乱，需要自行用发音汉字对应的结果，所以需要自用以下方式转换一次
        Ws[] wslist = data.result.ws;
        // Takes only the first candidate (cw[0]) of each word segment and concatenates them in
        // order. An empty cw array would throw IndexOutOfRangeException.
        StringBuilder Reasult=new StringBuilder();
        for (int i = 0; i < wslist.Length; i++)
        {
            Reasult.Append(wslist[i].cw[0].w);
        }
        return Reasult.ToString();
    }
}

[Serializable]
public class ReaponseDataInfo
{
    public int status;
    public ResponseResultInfo result; 
}
[Serializable]
public class ResponseResultInfo
{
    public int bg;
    public int ed;
    public string pgs;
    public int[] rg;
    public int sn;
    public bool ls;
    public Ws[] ws;
}
[Serializable]
public class Ws
{
    public Cw[] cw;
    public int bg;
    public int ed;
}
[Serializable]
public class Cw
{
    public int sc;//分词的得分
    public string w;//成功识别的字符串
}
