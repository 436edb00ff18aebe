/*
 * Carries emulator audio to Unity through a ring buffer. For each rendered frame, UpdateAudio
 * pulls about a sixtieth of a second of interleaved stereo samples from the DLL and writes them
 * into StreamBuffer. Unity's audio thread then drains the buffer in OnAudioFilterRead. The
 * per-frame sample count is nudged up or down to keep the buffered amount between two thresholds.
 * StreamBuffer's Write and Read are synchronized because they are called from these two threads.
 */
using UnityEngine;
using System.Runtime.CompilerServices;

public class StreamBuffer
{
    const int BUFFER_SIZE_RATE = 2;  // バッファサイズは 32768×2=65536 サンプル
    const int ONE_STEP_SIZE = 32768;
    /// <summary>
    /// 65536 floats; all counts are in floats, so one stereo frame takes two.
    /// </summary>
    const int BUFFER_SIZE = ONE_STEP_SIZE * BUFFER_SIZE_RATE;
    int m_cursorWrite;
    int m_cursorRead;
    /// <summary>
    /// Both cursors wrap modulo BUFFER_SIZE. m_bufferedSize is the unread count, and it keeps Write
    /// from overrunning data that has not been read.
    /// </summary>
    int m_bufferedSize;
    public bool m_isAdjusted;

    float[] m_buffer = new float[BUFFER_SIZE];

    public StreamBuffer() { }

    public int GetBufferedSize()
    {
        return m_bufferedSize;
    }

    //float(-1.0～1.0の型のデータを書き込み)
    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Write(float[] data, int length)
    {
        // Data beyond the free space is dropped rather than overwriting unread data: with 65000
        // floats buffered, only 536 of a 1600-float write are kept.
        if (length > (BUFFER_SIZE - m_bufferedSize))
        {
            length = BUFFER_SIZE - m_bufferedSize;
        }

        int index = m_cursorWrite;

        for (int i = 0; i < length; i++)
        {
            m_buffer[index] = data[i];
            index = (index + 1) % BUFFER_SIZE;
        }

        //書き込んだ分のデータ量をクッションのサイズに加算
        m_bufferedSize += length;
        m_cursorWrite = index;
    }

    [MethodImpl(MethodImplOptions.Synchronized)]
    public void Read(ref float[] data)
    {
        bool adjust = false;

        int length = data.Length;

        // Only the buffered samples are copied, and the rest of data keeps whatever the caller put
        // there.
        if (length > m_bufferedSize)
        {
            // 足りない分は後で無音で補う。
            length = m_bufferedSize;
        }

        if (length <= 0)
        {
            return;
        }

        if (adjust)
        {
            int pos = m_cursorWrite - length;
            if (pos < 0)
            {
                pos = BUFFER_SIZE + pos;
            }
            m_cursorRead = pos;
            m_isAdjusted = true; // for debug...
        }

        // 読み書きポインタの重複部分のサンプル数を求める。
        int len = 0;
        int readEndPos = (m_cursorRead + length) % BUFFER_SIZE;

        if (m_cursorRead < m_cursorWrite)
        {
            if (m_cursorRead + length >= m_cursorWrite)
            {
                len = m_cursorRead + length - m_cursorWrite;
            }
        }
        else if (m_cursorRead > readEndPos && m_cursorRead > m_cursorWrite
            && readEndPos > m_cursorWrite)
        {
            len = readEndPos - m_cursorWrite;
        }

        // 重複部分が発生している場合
        int posR = m_cursorRead;
        int posW = 0;
        // The two copy loops move firstPartLength and len samples, which together always add up to
        // length, so every sample is copied in order starting at m_cursorRead.
        int firstPartLength = length - len;
        if (firstPartLength > 0)
        {
            // まず前段
            for (int i = 0; i < firstPartLength; i++)
            {
                data[posW] = m_buffer[posR];
                posR = (posR + 1) % BUFFER_SIZE;
                posW++;
            }
            length -= firstPartLength;
        }

        // 後段
        for (int i = 0; i < length; i++)
        {
            data[posW] = m_buffer[posR];
            posR = (posR + 1) % BUFFER_SIZE;
            posW++;
        }

        // posW equals the number of samples copied, so the buffered count drops by exactly that
        // amount.
        m_bufferedSize = m_bufferedSize - posW;
        m_cursorRead = posR;
    }
}

public class AudioController : MonoBehaviour
{
    // 定数
    const int samplerate = 48000;
    const int STEREO_CHANNELS = 2;

    AudioClip m_arcadePCM;
    AudioSource m_audioSource;
    int m_samplesRequiredToGame;
    int m_samplesRequiredFromUnity;
    bool m_isPause;
    bool m_isMute;
    bool m_isEnableStream = false;

    StreamBuffer m_streamBuffer = new StreamBuffer();

    //GC Prevent for DLL -> Unity.
    float[] m_bufferDllToUnity = new float[400 * 2 * 8];//8 is a little bit High Speed. 4 is lower.

    public void SetEnableStream()
    {
        m_isEnableStream = true;
    }

    public bool IsMute()
    {
        return m_isMute;
    }

    public void SetMute(bool isMute)
    {
        m_isMute = isMute;
    }

    void Awake()
    {
        // クリップと再生準備
        //クリップの作成(簡単な)
        //テンポラリで1secに設定しておく。
        m_arcadePCM = AudioClip.Create("ArcadePCM", samplerate * STEREO_CHANNELS, STEREO_CHANNELS, samplerate, false);
        m_audioSource = GetComponent<AudioSource>();

        m_audioSource.clip = m_arcadePCM;
    }

	void Start()
    {
        m_isPause = false;
        m_isMute = false;
    }

    void Update()
    {
    }

    public void UpdateAudio(float elapsedSeconds)
    {
        // 経過秒がゼロだったら処理をしない
        if ((elapsedSeconds > 0.0f))
        {
            // 48000/60 = 800 stereo frames per call. Below 1600 buffered floats it asks for 808
            // frames, and above 12800 it asks for 792, which keeps the buffer roughly between
            // those bounds.
            int sampleCount = samplerate / 60;

            const int correctSize = 12800;
            const int thresholdLower = 1600;
            const int thresholdUpper = correctSize;
            const int diff = 8;

            int bufferedSize = m_streamBuffer.GetBufferedSize();
            if (bufferedSize < thresholdLower)
            {
                sampleCount += diff;
            }
            else if (bufferedSize > thresholdUpper)
            {
                sampleCount -= diff;
            }

            if (sampleCount > 0.0f)
            {
                int length = sampleCount * STEREO_CHANNELS;

                //Prevent GC.
                float[] data = m_bufferDllToUnity;
                // 808 frames need 1616 floats, which fits the reusable buffer, so a new array is
                // only made for larger requests.
                if (length > m_bufferDllToUnity.Length)
                {
                    data = new float[length];
                }

                // ゲームからサウンドデータを取得する
                GetSoundData(data, sampleCount);

                // ゲームから取得した処理をしたサンプルをRequestedに足しこむ
                m_samplesRequiredToGame += sampleCount;

                // While muted, samples are still pulled from the emulator but are discarded.
                if (!m_isMute)
                {
                    m_streamBuffer.Write(data, length);
                    if (!m_audioSource.isPlaying)
                    {
                        m_audioSource.Play();
                    }
                }
            }
        }
    }

    void OnAudioFilterRead(float[] data, int channels)
    {
        int diff = data.Length / channels;
        m_samplesRequiredFromUnity += diff;

        // 配列を無音で初期化する
        for (int i = 0; i < data.Length; ++i)
        {
            // Zeroing first turns any shortfall from StreamBuffer.Read, and every early return,
            // into silence.
            data[i] = 0;
        }

        if (m_isMute)
        {
            return;
        }

        // 音切れ防止のためにRead enableが来てない限りoutputするな!
        if (!m_isEnableStream)
        {
            return;
        }
        m_isEnableStream = true;

        if (channels > STEREO_CHANNELS)
        {
            // With more than two output channels, stereo samples are read into a temporary buffer
            // and placed in the first two channels of each frame, while the other channels stay
            // silent. For example, 6 channels with 6144 floats read 2048 floats.
            float[] src = new float[data.Length / channels * STEREO_CHANNELS];
            m_streamBuffer.Read(ref src);
            int posDst = 0;
            int posSrc = 0;

            while (posSrc < src.Length)
            {
                data[posDst] = src[posSrc++];
                data[posDst + 1] = src[posSrc++];
                posDst += channels;
            }
        }
        else
        {
            m_streamBuffer.Read(ref data);
        }
    }

    private void GetSoundData(float[] data, int sampleCount)
    {
        DllInterface.requireAudioDataFWrap(data, sampleCount);
    }

    public void SetPause(bool isPause)
    {
        // Leaving pause clears the buffer's m_isAdjusted flag.
        if (m_isPause && !isPause)
        {
            // 休止させていたが、休止解除に変更する際
            m_streamBuffer.m_isAdjusted = false;
        }
        else if (!m_isPause && isPause)
        {
            // 動作中だったが、休止に変更する際
        }

        m_isPause = isPause;
    }
}
