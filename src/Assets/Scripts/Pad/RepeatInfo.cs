/*
 * Turns a held pad status into one-frame pulses for key repeat. Update reports true on the first
 * held frame. After that it pulses each time the held time crosses a threshold: 0.3 seconds for
 * the first repeat when waiting is on, then 0.15 seconds. Releasing resets the timer. The name and
 * the direction pick which PadInput status is read.
 */
using UnityEngine;

public class RepeatInfo
{
	private string m_name;
	private bool m_isPositive;
	private bool m_isStart;
	private bool m_isButton;
	private bool m_isWait = true;
	
	private const float REPEAT_START_TIME = 0.3f;	// 最初にオンオフ判定が入るタイミング
	private const float SHRESHOLD_TIME    = 0.15f;	// 押し続けている間の一定周期

	
	public RepeatInfo( string str,bool isPositive,bool isWait,bool isButton=false ){
		m_name = str;
		m_isPositive = isPositive;
		m_timer = 0.0f;
		m_isOn = false;
		m_isStart = false;
		m_isWait = isWait;
		m_isButton = isButton;
	}
	
	/// <summary> 経過時間(このクラスでのupdate呼び出し間隔) </summary>
	public float m_timer{
		get;
		set;
	}
	
	/// <summary> 真偽判定 </summary>
	public bool m_isOn{
		get;
		set;
	}

	// 反応
	public void Update( float time )
	{
		m_isOn = false;

		// オンオフ状態によって経過時間を加味する
		bool isOn = false;
		// プラスなら正、マイナスなら逆の値のときに押しっぱなし判定
		if(( m_isPositive  && PadInput.IsPositiveStatus(m_name))
		|| (!m_isPositive && PadInput.IsNegativeStatus(m_name)) ){
			isOn = true;
		}

		// 押した瞬間のときか押しっぱなし判定
		if(isOn){

			// After a release the timer is 0, so the first held frame pulses at once.
			if(m_timer<=0.0f){
				m_isOn = true;
			}

			m_timer += time;		// ここでオンオフになっている時間を加算
			float th = SHRESHOLD_TIME;
			// Example with 0.2-second frames and waiting on: frame 1 pulses at timer 0 and reaches
			// 0.2. Frame 2 reaches 0.4, pulses, keeps 0.1 and switches to 0.15. Frame 3 reaches
			// 0.25, pulses and keeps 0.1.
			if(m_isWait && !m_isStart){
				th = REPEAT_START_TIME;
			}

			// 最初の判定判定を出力する時間より多くオンになっているとき
			if(m_timer >= th){

				m_timer -= th;					// 判定時間から定数を引いた残りの時間を入れ
				m_isOn = true;					// 出力をオンにする
				m_isStart = true;				// 一回出力を出したので 以下オンにしなくていい 出力を出すのは
												// オンオフの切り替わりだけの判定でいい
			}
		}
		else{
			m_timer = 0.0f;
			m_isStart = false;
		}
	}

}
