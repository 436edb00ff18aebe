/*
 * A Steam rich presence controller whose initialize and upload steps both call EndProcess at once,
 * so each ends on its first update without any Steam call.
 */
using UnityEngine;

using Steamworks;

//----------------------------------------------
// Rich Presence コントローラ
public class PresenceController : PresenceControllerBase
{
	// コンストラクタ
	public PresenceController() { }

	//------------------
	// 初期化

	// 初期化
	protected override void UpdateInitialize()
	{
		// Steamの場合はクリアできない。公式で不要と言われている。
		EndProcess();
	}
	
	
	//------------------
	// アップロード
	
	protected override void UpdateUpload()
	{
		EndProcess();
	}

}
