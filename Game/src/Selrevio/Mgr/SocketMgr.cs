/*
 * Maintains one WebSocket connection to the server, frames outgoing messages and forwards incoming
 * ones to a script-side handler. Connect opens a socket at AppConst.GetServerURL and wires the
 * open, binary, close and error callbacks. Every one of these callbacks ends in AddEvent, which
 * hands a RecvMsg to the DoMsg function through ILCodeHelper. Frames in both directions carry a
 * 12-byte header of three Int32 values (body length, message ID, user ID) followed by a
 * MessagePack body. Closes other than code 1001, and any error, trigger one delayed reconnect
 * guarded by lockReconnect.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Text;

using UnityEngine;

using BestHTTP.WebSocket;
using MessagePack;
using Newtonsoft.Json;


namespace Selrevio.Mgr
{
    public class SocketMgr : MonoBehaviour
    {
        private static volatile SocketMgr m_instance;
        private Coroutine _pingCor;
        private Coroutine _clientPing;
        private Coroutine _serverPing;
        
        
        public static SocketMgr inst { get => m_instance;}

        /// <summary>
        /// DontDestroyOnLoad keeps the connection alive across scene changes.
        /// </summary>
        private void Awake()
        {
            m_instance = this;
            DontDestroyOnLoad(this.gameObject);
        }

        /// <summary>
        /// Closes the socket once the component goes away.
        /// </summary>
        private void OnDestroy()
        {
            if (webSocket != null)
            {
                webSocket.Close();
                webSocket = null;
            }
        }
        
        /// <summary>
        /// Existing handlers are detached first so repeated calls do not attach them twice.
        /// </summary>
        private void RegisterEvent()
        {
            UnRegisterEvent();
            if (webSocket != null)
            {
                webSocket.StartPingThread = true;
                // Start sending ping messages
                webSocket.StartPingThread = true;
                webSocket.OnOpen += OnOpen;
                // Client message callback
                webSocket.OnBinary += this.OnMessage;
                // Closed callback
                webSocket.OnClosed += OnClosed;
                // Error callback
                webSocket.OnError += OnError;
            }
        }

        private void UnRegisterEvent()
        {
            if (webSocket != null)
            {
                webSocket.OnOpen -= OnOpen;
                webSocket.OnBinary -= OnMessage;
                webSocket.OnClosed -= OnClosed;
                webSocket.OnError -= OnError;
            }
        }
        /// <summary>
        /// Passed to WaitForSeconds, so the reconnect delay is 3 seconds.
        /// </summary>
        private readonly int autoReconnectWaitMilli = 3;
        
        
        private string _address = "";
        
        /// <summary>
        /// Set while a reconnect is pending or after a forced close, so ReConnect starts at most
        /// one delayed attempt.
        /// </summary>
        bool lockReconnect = false;
        private BestHTTP.WebSocket.WebSocket webSocket=null;

        /// <summary>
        /// Creates a new socket on every call and clears lockReconnect, so a later failure can
        /// schedule a reconnect again.
        /// </summary>
        public void Connect()
        {
            var address = AppConst.GetServerURL();
            lockReconnect = false;
            _address = address;
            webSocket = null;
            webSocket = new BestHTTP.WebSocket.WebSocket(new Uri(address));
            RegisterEvent();
            webSocket.Open();
        }

        /// <summary>
        /// A forced close sends code 1001 and locks reconnection; OnClosed also skips reconnecting
        /// for code 1001.
        /// </summary>
        public void Close(bool isforce = false)
        {
            if (webSocket != null)
            {
                if (isforce)
                {
                    lockReconnect = true;
                    webSocket.Close(1001,"force close!");
                }
                else
                {
                    webSocket.Close();
                }
               
            }
        }

        ///////////websocket callbacks////////////////
        private void OnOpen(BestHTTP.WebSocket.WebSocket ws)
        {
            Debugger.Log("On Socket OnOpen");
            AddEvent(0,"");
        }

        /// <summary>
        /// Messages shorter than the 12-byte header are dropped. IDs 2 and 3 carry no body, and for
        /// 3 the user ID in bytes 8-11 is forwarded as a decimal string. Other messages have their
        /// body converted from MessagePack to JSON and read as S_BaseData. A nonzero Code logs Desc
        /// and drops the message; otherwise MID and Data's string form are forwarded, with an empty
        /// string when Data is null.
        /// </summary>
        private void OnMessage(BestHTTP.WebSocket.WebSocket ws, byte[] b_message)
        {
            if (b_message.Length < 12)
            {
                Debugger.Log("length invaile.");
                return;
            }
            int packageid = getPackageId(b_message);
            if (packageid == 2)
            {
                AddEvent(2, "");
                return;
            }
            else if (packageid == 3)
            {
                AddEvent(3, getPackageUid(b_message).ToString());
                return;
            }
            byte[] bytes = getJSONData(b_message);
            if (bytes == null)
            {
                return;
            }
            string _strLog = MessagePackSerializer.ConvertToJson(bytes);
            Debugger.Log("On Message Recv:" + _strLog);
            S_BaseData s_Data = JsonConvert.DeserializeObject<S_BaseData>(_strLog);
            if (CheckServerErrorCode(s_Data.Code))
            {
                Debugger.Log("On Server Error:" + s_Data.Desc);
                return;
            }
            AddEvent(s_Data.MID, s_Data.Data==null?"":s_Data.Data.ToString());
        }
        /// <summary>
        /// 对接热更脚本
        /// </summary>
        /// <param name="id">协议ID</param>
        /// <param name="data">json字符串</param>
        public void AddEvent(int id,string data)
        {
            // ILParams is cleared before adding, so the DoMsg handler sees exactly this one
            // RecvMsg; Tp is always 1. OnOpen uses id 0, and close and error both use -1.
            RecvMsg recvMsg = new RecvMsg();
            recvMsg.ID = id;
            recvMsg.Tp = 1;
            recvMsg.Data = data;
            ILParams.Clear();
            ILParams.ms_SysParamList.Add(recvMsg);
            ILCodeHelper.Get().DoFunc("DoMsg");
        }

        //服务器返回的错误码
        private bool CheckServerErrorCode(int code)
        {
            // Any nonzero code counts as a server error.
            if (code==0)
            {
                return false;
            }
            return true;
        }

        /// <summary>
        /// Header fields are Int32 values read by BitConverter in the platform's byte order: length
        /// at offset 0, ID at 4 and user ID at 8.
        /// </summary>
        private int getPackageId(byte[] b_message)
        {
            return BitConverter.ToInt32(b_message, 4);
        }

        private int getPackageUid(byte[] b_message)
        {
            return BitConverter.ToInt32(b_message, 8);
        }

        private int getPackageLength(byte[] b_message)
        {
            return BitConverter.ToInt32(b_message, 0);
        }

        /// <summary>
        /// The frame must hold the full declared body: a header giving 20 needs at least 32 bytes,
        /// otherwise null is returned and OnMessage drops the message.
        /// </summary>
        private byte[] getJSONData(byte[] b_message)
        {
            var length = getPackageLength(b_message);
            if (b_message.Length < length + 12)
            {
                Debugger.Log("length invaile.");
                return null;
            }
            var p_data = new byte[length];
            Array.Copy(b_message, 12, p_data, 0, length);

            return p_data;
        }
        
        /// <summary>
        /// Every close is reported as event -1 first. A 1001 close stops there, and any other code
        /// schedules a reconnect.
        /// </summary>
        private void OnClosed(BestHTTP.WebSocket.WebSocket ws, UInt16 code, string message)
        {
            Debugger.Log("On Message OnClosed:" + code);
            AddEvent(-1, "");
            if (code == 1001)
            {
                webSocket = null;
                UnRegisterEvent();
            }
            else
            {
                webSocket = null;
                ReConnect();
            }
        }

        /// <summary>
        /// An error is handled like a non-1001 close: -1 is reported and a reconnect is attempted.
        /// </summary>
        private void OnError(BestHTTP.WebSocket.WebSocket ws, string error)
        {
            Debugger.Log("On Message OnError:" + error);
            AddEvent(-1, "");
            webSocket = null;
            ReConnect();
        }
        void ReConnect()
        {
            if (lockReconnect) return;
            lockReconnect = true;
            StartCoroutine(SetReConnect());
        }
        /// <summary>
        /// Waits, reconnects, then releases the lock so a later failure can schedule another
        /// attempt.
        /// </summary>
        private IEnumerator SetReConnect()
        {
            Debugger.Log("正在重连websocket");
            yield return new WaitForSeconds(autoReconnectWaitMilli);
            Connect();
            lockReconnect = false;
        }
        /// <summary>
        /// Messages are dropped silently when there is no socket, msg is null or the socket is not
        /// open. msg must be a C_BaseData because its MID is read after the cast, and MID 2 is not
        /// logged. A frame with an empty body is exactly 12 bytes and is not sent.
        /// </summary>
        public void Send(object msg)
        {
            if (webSocket == null)
                return;
            if (msg == null)
                return;
            if (webSocket.IsOpen)
            {
                C_BaseData d = msg as C_BaseData;
                if (d.MID != 2)
                {
                    var _msgstr = Newtonsoft.Json.JsonConvert.SerializeObject(msg);
                    Debugger.Log("On Message Send:" + _msgstr);
                }


                byte[] _encodeMsg = Encode(msg);
                if (_encodeMsg.Length > 12)
                {
                    webSocket.Send(_encodeMsg);
                }
            }

        }

        /// <summary>
        /// Reads from the current position to the end of the stream, then rewinds so the stream can
        /// be read again.
        /// </summary>
        public byte[] StreamToBytes(Stream stream)
        {
            byte[] bytes = new byte[stream.Length];
            stream.Read(bytes, 0, bytes.Length);
            // 设置当前流的位置为流的开始 
            stream.Seek(0, SeekOrigin.Begin);
            return bytes;
        }

        /// <summary>
        /// Builds the frame that OnMessage parses: body length, MID and UID as 4-byte BitConverter
        /// values, then the MessagePack body. For example, a 5-byte body with MID 7 and UID 42
        /// gives 17 bytes, with 5, 7 and 42 in bytes 0-11 and the body in bytes 12-16.
        /// </summary>
        private byte[] Encode(object data)
        {
            C_BaseData msg = data as C_BaseData;
            byte[] realmsg=new byte[0];
            using (MemoryStream mstream = new MemoryStream())
            {
                GameDevWare.Serialization.MsgPack.Serialize(data, mstream);
                mstream.Position = 0;
                realmsg = StreamToBytes(mstream);
            }
            int headlength = 12 ;
            byte[] sends = new byte[realmsg.Length + headlength];
            using (MemoryStream sendstream = new MemoryStream(sends))
            {
                using (BinaryWriter stringWriter = new BinaryWriter(sendstream))
                {
                    stringWriter.Write(BitConverter.GetBytes(realmsg.Length), 0, 4);
                    stringWriter.Write(BitConverter.GetBytes(msg.MID), 0, 4);
                    stringWriter.Write(BitConverter.GetBytes(msg.UID), 0, 4);

                    for (int i = headlength; i < realmsg.Length + headlength; i++)
                        stringWriter.Write(realmsg[i - headlength]);
                }
            }
            return sends;
        }
    }
}
