/*
 * Records one clip from the first listed microphone for a set number of seconds and writes it as a
 * 16-bit PCM WAV file under the persistent data path. A caller arms a recording with
 * SetRecordState. The next Update starts the microphone, then counts outTime down each frame and
 * calls StopRecording when it reaches zero. StopRecording ends the microphone and saves the clip,
 * and it can also be called directly to stop early. The static inst points at whichever instance
 * ran Awake last.
 */
using UnityEngine;

public class AudioRecorder : MonoBehaviour
{
    public static AudioRecorder inst { get; private set; }
    AudioClip recordedAudioClip;
    string microphoneDevice = "";
    bool isRecording = false;
    /// <summary>
    /// Request flag set by SetRecordState; Update turns it into a StartRecording call, so recording
    /// begins on a later frame, not inside the caller.
    /// </summary>
    bool needRecord = false;
    bool needUpload = false;
    int sampleRate = 44100;
    /// <summary>
    /// Seconds left in the current recording. Truncated to int, it is also the clip length passed
    /// to Microphone.Start.
    /// </summary>
    private float outTime;
    string recordFilePath;

    private System.Action<string> onRecordFinished;
    public bool IsRecording => isRecording;

    void Awake()
    {
        inst = this;
    }
    void Start()
    {
        // 设置录音文件保存路径
        recordFilePath = System.IO.Path.Combine(Application.persistentDataPath, "recordedAudio.wav");
    }

    void Update()
    {
        if (needRecord && !isRecording)
        {
            needRecord = false;
            StartRecording();
        }
        if (isRecording)
        {
            outTime -= Time.deltaTime;
            if (outTime <= 0)
            {
                Debugger.Log("结束录音");
                StopRecording();
            }
        }
    }

    /// <summary>
    /// Arms a recording of `second` seconds and does nothing while one is in progress. Two calls
    /// before the next frame keep the later duration and callback.
    /// </summary>
    public void SetRecordState(System.Action<string> callback, int second)
    {
        if (!isRecording)
        {
            needRecord = true;
            outTime = second;
            onRecordFinished = callback;
        }
    }

    /// <summary>
    /// With no microphone, needRecord is already cleared and isRecording stays false, so the
    /// request is dropped and nothing is saved. The clip does not loop and holds (int)outTime
    /// seconds, e.g. 5.0 gives 5 s at 44100 Hz.
    /// </summary>
    void StartRecording()
    {
        if (Microphone.devices.Length > 0)
        {
            microphoneDevice = Microphone.devices[0];
        }
        else
        {
            microphoneDevice = null;
        }
        // 检查麦克风是否可用
        if (microphoneDevice == null)
        {
            Debugger.LogWarning("No microphone found.", LogChannel.Default);
            return;
        }
        if (microphoneDevice == null)
        {
            Debugger.Log("设备不支持录音");
            return;
        }

        if (!isRecording)
        {
            isRecording = true;
            Debugger.Log("开始录音");
            recordedAudioClip = Microphone.Start(microphoneDevice, false, (int)outTime, sampleRate);
        }
    }

    /// <summary>
    /// Does nothing unless recording, so a timeout and a manual stop cannot save the same clip
    /// twice.
    /// </summary>
    public void StopRecording()
    {
        if (isRecording)
        {
            Microphone.End(microphoneDevice);
            isRecording = false;
            SaveAudioClip(recordedAudioClip);
        }
    }

    void SaveAudioClip(AudioClip clip)
    {
        // 获取音频数据
        int sampleCount = clip.samples;
        int channelCount = clip.channels;
        int frequency = clip.frequency;
        // 计算音频文件的总大小
        int wavFileLength = 44 + sampleCount * channelCount * 2; // 16位PCM需要2字节每采样

        // 创建WAV文件头
        byte[] wavData = new byte[wavFileLength - 44];
        float[] samples = new float[sampleCount];
        clip.GetData(samples, 0);

        // 转换成16位PCM并写入数据
        short[] intData = new short[sampleCount * channelCount];
        for (int i = 0; i < sampleCount * channelCount; i++)
        {
            // Floats in [-1, 1] scale to the short range: 1.0 becomes 32767 and -0.5 becomes
            // -16383.
            intData[i] = (short)(samples[i / channelCount] * 32767);
        }

        // 将intData写入wavData
        for (int i = 0; i < intData.Length; i++)
        {
            // Low byte first, as WAV sample data is little-endian.
            wavData[i * 2] = (byte)(intData[i] & 0xFF);
            wavData[i * 2 + 1] = (byte)((intData[i] >> 8) & 0xFF);
        }

        // 创建WAV文件头
        byte[] header = new byte[44];
        System.Array.Copy(System.Text.Encoding.UTF8.GetBytes("RIFF"), 0, header, 0, 4);
        // The RIFF size counts everything after this field, hence total length minus 8.
        System.Array.Copy(System.BitConverter.GetBytes(wavFileLength - 8), 0, header, 4, 4);
        System.Array.Copy(System.Text.Encoding.UTF8.GetBytes("WAVE"), 0, header, 8, 4);
        System.Array.Copy(System.Text.Encoding.UTF8.GetBytes("fmt "), 0, header, 12, 4);
        // The fmt chunk size of 16 and format tag 1 mean plain PCM. The two-byte fields take the
        // first two bytes of each int from BitConverter.
        System.Array.Copy(System.BitConverter.GetBytes(16), 0, header, 16, 4);
        System.Array.Copy(System.BitConverter.GetBytes(1), 0, header, 20, 2);
        System.Array.Copy(System.BitConverter.GetBytes(channelCount), 0, header, 22, 2);
        System.Array.Copy(System.BitConverter.GetBytes(frequency), 0, header, 24, 4);
        // Byte rate is frequency × channels × 2, e.g. 44100 × 1 × 2 = 88200; block align is
        // channels × 2.
        System.Array.Copy(System.BitConverter.GetBytes(frequency * channelCount * 2), 0, header, 28, 4);
        System.Array.Copy(System.BitConverter.GetBytes(channelCount * 2), 0, header, 32, 2);
        System.Array.Copy(System.BitConverter.GetBytes(16), 0, header, 34, 2);
        System.Array.Copy(System.Text.Encoding.UTF8.GetBytes("data"), 0, header, 36, 4);
        System.Array.Copy(System.BitConverter.GetBytes(sampleCount * channelCount * 2), 0, header, 40, 4);

        // 将头和数据合并并保存
        byte[] finalWavData = new byte[header.Length + wavData.Length];
        System.Array.Copy(header, finalWavData, header.Length);
        System.Array.Copy(wavData, 0, finalWavData, header.Length, wavData.Length);

        // 如果已存在文件，删除它
        if (System.IO.File.Exists(recordFilePath))
        {
            System.IO.File.Delete(recordFilePath);
        }

        // 保存WAV文件
        System.IO.File.WriteAllBytes(recordFilePath, finalWavData);
        Debug.Log("Audio saved to: " + recordFilePath);
        needUpload = true;
    }
}
