/*
 * A menu item that, when submitted, runs one configured action: restoring default settings,
 * resetting scores, suspending, restarting, returning to the top scene or quitting. Update reads
 * pad input while in Exec. If a confirm file name is set, it opens the scene's confirm dialog, and
 * OnDecideConfirm performs the action once the player answers. Otherwise only the default sound,
 * control and game actions run straight away. Both paths set Exit, and the next Update reselects
 * the item and returns to Exec.
 */
using UnityEngine;

public class ItemExec : ItemBase
{
	public enum eState
	{
		Exec = 0,
		Confirm,
		Exit
	}
	
	public enum eType
	{
		ResetAllSettings = 0,
		DefaultSound,
		DefaultControl,
		ResetScores,
		DefaultGame,
		SuspendGame,
		ResetGame,
		ToTopMenu,
		Quit,
	}
	
	/// <summary>
	/// Matched against eType names with CompareTo, so a value that spells no eType name runs
	/// nothing and the item only exits.
	/// </summary>
	string m_execType;
	string m_confirmFileName;
	eState m_state;

	/// <summary>
	/// Stays null when no object named "Scene" exists, so every call on it is guarded.
	/// </summary>
	SceneGame m_sceneGame = null;

	/// <summary>
	/// Static, so one buffer is shared by every ItemExec. It is sized from the DLL's state size
	/// only on the first construction.
	/// </summary>
	static byte[] m_stateData = null;
	
	public ItemExec( string[] data, MenuManager menuManager )
	: base( data, menuManager )
	{
		m_execType = ItemType.Get( data, ItemType.eType.exec_type );
		m_confirmFileName = ItemType.Get( data, ItemType.eType.exec_confirm );

		GameObject sceneGame = GameObject.Find( "Scene" );
		if( sceneGame )
		{
			m_sceneGame = sceneGame.GetComponentInChildren<SceneGame>();
		}

		ulong size = DllInterface.AccessGetStateSize();
		if( m_stateData == null ) m_stateData = new byte[size];
	}

	public void OnDecideConfirm( bool isOk )
	{
		if( isOk )
		{
			if( m_execType.CompareTo( eType.ResetAllSettings.ToString() ) == 0 )
			{
				// With play status false, every user setting and dip switch goes back to default.
				// Otherwise only screen, sound and control are restored.
				bool isBooting = DllInterface.AccessGetPlayStatus();
				//リセットと全ての設定リセットで分ける
				if( !isBooting )
				{
					UserSettingsManager.SetDefault(true);
					DipswManager.SetDefault();
				}
				else
				{
					UserSettingsManager.SetDefaultScreen();
					UserSettingsManager.SetDefaultSound();
					UserSettingsManager.SetDefaultControl();
					DipswManager.SetDefaultControllerSettings();
					DipswManager.SetDefaultSoundSettings();
				}
				// Pushes the updated dip switch values to the DLL so the game uses them.
				DllInterface.SetAllGameSettings( DipswManager.GetDipswAll() );
				
				if( m_sceneGame ){ m_sceneGame.SetDisplayBG(false); }			
			}
			else if( m_execType.CompareTo( eType.ResetScores.ToString() ) == 0 )
			{
				ArcadeController.ResetScores();
				ArcadeController.SaveGame(null, null);
				// Scores are cleared and saved before the DLL is reset.
				DllInterface.AccessReset();
			}
			else if( m_execType.CompareTo( eType.SuspendGame.ToString() ) == 0 ) 
			{				
				CommonSceneNetwork.SetPresence(false);				
				if( m_sceneGame ){ m_sceneGame.SetTopScene(); }  //TOPへ
			
				ArcadeController.SaveGame( new SaveLoadControllerBase.SetSaveFunc(SetSaveResult), new SaveLoadControllerBase.SetSaveFunc(SetSaveResult) );
				// GetSuspendData is handed over as the source of the suspend file's bytes, with
				// SetSaveResult as the result callback.
				SaveLoad.Save( SaveLoad.GetSuspendFileName(), GetSuspendData, new SaveLoadControllerBase.SetSaveFunc(SetSaveResult) );
			}
			else if( m_execType.CompareTo( eType.ResetGame.ToString() ) == 0 )
			{
				ArcadeController.SaveGame(null, null);
				CommonSceneNetwork.SetPresence(false);
				
				if( m_sceneGame ){ m_sceneGame.SetGameScene(); }
			}	
			else if( m_execType.CompareTo( eType.ToTopMenu.ToString() ) == 0 )
			{
				ArcadeController.SaveGame( new SaveLoadControllerBase.SetSaveFunc(SetSaveResult), new SaveLoadControllerBase.SetSaveFunc(SetSaveResult) );
				CommonSceneNetwork.SetPresence(false);
				
				if( m_sceneGame ){ m_sceneGame.SetTopScene(); }  //TOPへ	
			}
			else if( m_execType.CompareTo( eType.Quit.ToString() ) == 0 )
			{
				CommonSceneNetwork.SetPresence(false);
				ArcadeController.SaveGame( new SaveLoadControllerBase.SetSaveFunc(SetSaveResult), new SaveLoadControllerBase.SetSaveFunc(SetSaveResult) );
				if( m_sceneGame ){ m_sceneGame.SetQuitScene(); } //終了へ	
			}
			
			// Exit is set whether or not the type matched, so Update reselects the item next
			// frame.
			m_state = eState.Exit;
		}
		else
		{
			m_state = eState.Exit;
		}
	}
	
	//DLLからのゲット状態をデータ配列に
	byte[] GetSuspendData()
	{
		byte[] stateData = m_stateData;
		int size = (int)DllInterface.AccessGetStateSize();

		// Reuses the shared buffer unless the DLL now reports more state than it holds. A larger
		// buffer is then allocated for this call only, and the shared one stays the same.
		if( size > m_stateData.Length ){
			stateData = new byte[size];
		}

		bool result = DllInterface.AccessGetStateData( stateData );
		if( result == false ){
			Debug.LogWarning( "suspend failed" );
			// Returning null leaves nothing to write to the suspend file.
			return null;
		}

		//アチーブのフラグ
		byte[] flags = AchievementManager.GetFlags();

		//追加データ用に1024確保しておく
		int sizeEx = 1024;
		byte[] dataEx = new byte[sizeEx];

		// Layout is state bytes, then achievement flags, then 1024 reserved zero bytes. Example: a
		// 4096-byte state and 64 flag bytes give 5184 bytes, with flags at offset 4096 and the
		// reserved block at 4160. The state part uses the whole buffer length, which can exceed
		// the reported size.
		byte[] stateAllData = new byte[stateData.Length + flags.Length + dataEx.Length];
		stateData.CopyTo( stateAllData, 0 );
		flags.CopyTo( stateAllData, stateData.Length );
		dataEx.CopyTo( stateAllData, stateData.Length + flags.Length );

		return SaveLoad.GetData( stateAllData, true, SaveLoad.eSaveFileType.SAVEFILE_SUSPEND );
	}
	
	//セーブ終了
	void SetSaveResult( int result ){
		Debug.Log( "SetSaveResult : " + result );

		// Any nonzero result cancels the running sequence.
		if( result != 0 )
		{
			SequenceManager.Cancel(); 
		}
	}
	
	//更新処理
	public override void Update( Item item )
	{
		// Input is ignored while the item animates.
		if( item.IsInAnimation() ) return;
		
		bool isCancel = PadInput.IsInput( "Cancel", false );
		// Cancel backs out a page only in Exec.
		if( isCancel && m_state == eState.Exec )
		{
			AudioPlayer.Cancel();
			m_menuManager.SetNextPage( -1, true );
			return;
		}
		
		bool isSubmit = PadInput.IsInput( "Submit", false );
		bool isUp = PadInput.IsRepeatU();
		bool isDown = PadInput.IsRepeatD();
		if( m_state == eState.Exec )
		{
			if( isSubmit )
			{
				if( m_execType.CompareTo( eType.SuspendGame.ToString() ) == 0 )
				{
					bool isCurrent = ProfileManager.IsCurrent();
					bool isSave = SaveLoad.bEnableSaving;
					// Suspend is refused silently unless the profile is current and saving is
					// enabled.
					if( !isCurrent || !isSave ) return;
				}
				
				if( m_confirmFileName.CompareTo(string.Empty) != 0)
				{
					AudioPlayer.Decide();
					if( m_sceneGame ){ m_sceneGame.GetConfirm2().Open( m_confirmFileName, OnDecideConfirm ); }
				}
				else
				{
					// Without a confirm file, only these three types do any work. SetUpdateText
					// refreshes the displayed values.
					if( m_execType.CompareTo( eType.DefaultSound.ToString() ) == 0 )
					{
						UserSettingsManager.SetDefaultSound();
						DipswManager.SetDefaultSoundSettings();
						DllInterface.SetAllGameSettings( DipswManager.GetDipswAll() );
						m_menuManager.SetUpdateText();
					}
					else if( m_execType.CompareTo( eType.DefaultControl.ToString() ) == 0 )
					{
						UserSettingsManager.SetDefaultControl();
						DipswManager.SetDefaultControllerSettings();
						DllInterface.SetAllGameSettings( DipswManager.GetDipswAll() );
						m_menuManager.SetUpdateText();
					}
					else if( m_execType.CompareTo( eType.DefaultGame.ToString() ) == 0 )
					{
						UserSettingsManager.SetDefaultGame();
						DipswManager.SetDefaultGameSettings();
						DllInterface.SetAllGameSettings( DipswManager.GetDipswAll() );
						m_menuManager.SetUpdateText();
					}
					
					m_state = eState.Exit;
					item.OnDecide();
				}
			}
			else if( isDown )
			{
				m_menuManager.SetNextItem();
			}
			else if( isUp )
			{
				m_menuManager.SetPrevItem();
			}
		}
		else if( m_state == eState.Exit )
		{
			// Exit lasts one Update: the item is reselected and accepts input again.
			item.OnSelect();
			m_state = eState.Exec;
		}
	}
}
