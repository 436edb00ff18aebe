/*
 * NetTimerBase.cs
 *
 * ネット関係で使用するタイマークラスの基底クラス
 * 
*/

using System;

public abstract class NetTimerBase : INetTimer
{
    #region プロパティ

    /// <summary> 計測開始時間 </summary>
    protected ulong StartTime { get; set; }

    /// <summary> 計測判定 </summary>
    protected bool IsWorking { get; set; }
    #endregion

	/// <summary> 
	/// コンストラクタ   
	/// </summary>
	public NetTimerBase()
	{ 
		StartTime = 0;
        IsWorking = false;
	}

    #region ローカル関数

    /// <summary>
    /// 現在時間の取得
    /// </summary>
    protected ulong GetTimeMSec()
    {
        // エポック時間の取得
        DateTime Epoch = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);
        // Wall-clock UTC is used, so a change to the system clock changes the measured interval.
        DateTime lTime = DateTime.UtcNow;
        // Fractional milliseconds are truncated by the cast.
        return (ulong)lTime.Subtract(Epoch).TotalMilliseconds;
    }
    #endregion

    #region パブリック関数

    /// <summary>
    /// 時間計測終了判定
    /// </summary>
    /// <param name="msec">時間</param>
    public bool IsTimeout(uint msec)
    {
        // Returns false before Start and after Reset, whatever msec is.
        if (!IsWorking)
        {
            // 時間計測していない場合はOFF
            return false;
        }

        // 現在時間取得
        ulong currentTime = GetTimeMSec();

        // The comparison is strict. With msec = 1000, the timeout reports only once more than 1000
        // ms have elapsed.
        if ((currentTime - StartTime) > msec)
        {
            return true;
        }

        return false;
    }

    /// <summary>
    /// 時間計測の開始
    /// </summary>
    public void Start()
    {
        // Calling Start again restarts measurement from now.
        StartTime = GetTimeMSec();
        IsWorking = true;
    }

    /// <summary>
    /// 時間計測の中断
    /// </summary>
    public void Reset()
    {
        StartTime = 0;
        IsWorking = false;
    }
    #endregion
}
