/*
 * Holds the scene switch as static state. SetScene reserves a target, and an Update call made each
 * frame (as SceneTop does) loads it once SaveLoad is idle. Cancel drops the reservation and
 * restores the previous target.
 */
using UnityEngine;

/// <summary>
/// ゲーム中のシーン
/// </summary>
public enum eScene
{
	NONE = -1,	// なし
    LOGO = 0,	// ロゴ
    TOP,        // 初期シーン画面。 Guest とか、何者かのアカウント名が表示される。
    GAME,		// ゲーム中
    QUIT,		// 終了
};

/// <summary>
/// シーン切り替え管理クラス
/// </summary>
public class SequenceManager
{

    private static bool m_isReserveChangeScene;		// シーン切り替えフラグ
    private static eScene m_scene;					// どっちのシーンを切り替えたいか
	private static eScene m_preScene;				// 一個てまえまでシーン

	// change scene
    // 切り替え予約中なら true を返す
	public static bool Update()
    {
		// The flag is read before it is cleared, so the frame that starts the load still returns
		// true.
		bool ret = m_isReserveChangeScene;
		// A reservation waits for SaveLoad to become idle; targets such as NONE only log.
		if( m_isReserveChangeScene == true && SaveLoad.IsWorking() == false )
		{
			m_isReserveChangeScene = false;
			if(m_scene == eScene.LOGO)		
			{
				Application.LoadLevel("SceneLogo");
            }
			else if(m_scene == eScene.TOP)
            {
                Application.LoadLevel("SceneTop");
            }
            else if(m_scene == eScene.GAME)			// 本ゲーム
			{
				Application.LoadLevel("SceneGame");
			}
			else if(m_scene == eScene.QUIT)
			{
				Application.Quit();
            }
			else
			{
				Debug.Log ("no scene type : " + m_scene + " pre : " + m_preScene);
			}
		}
		return ret;
	}
	// シーンを切り替える関数。
	public static void SetScene(eScene scene)
	{
		Debug.Log ("set scene is : " + m_scene);
		m_preScene = m_scene;
		m_scene = scene;
		m_isReserveChangeScene = true;
	}

	public static eScene GetScene()
	{
		return m_scene;
	}

	public static void Cancel()
	{
		Debug.Log ("cancel");
		// Restores the target from before the last SetScene. Only one step back is kept.
		m_scene = m_preScene;
		m_isReserveChangeScene = false;
	}
}
