/*
 * Runs the in-game scene. It wires up UI pieces and the arcade, and loads the settings, game and
 * suspend save files through callbacks. A single per-frame Update then drives everything in a
 * fixed order of gates: pending save/load, platform suspend/resume, network and leaderboard
 * traffic, window focus, menu animation, confirm windows, sequences and input history. Only after
 * those does it read pause, indicator and start input and tick the arcade and menu. SetPause is
 * the one place that changes m_isPause and keeps the menu, arcade, audio, background and indicator
 * in step. Corrupt save files lead to a popup, deletion and, for settings and game data, a fresh
 * save.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Start caches the UI components and controllers. Update, SetPause and the save callbacks
/// dereference them, so every named scene object looked up in Start has to exist.
/// </summary>
public class SceneGame : MonoBehaviour
{
    // ロードマーク.
    private LoadingIcon m_loadingIcon;
    // セーブマーク.
    private SavingIcon m_savingIcon;
    // エラー表示する.
    private ConfirmError m_confirmError;
    // 電源オフ確認用ウィンドウ.
    private Confirm2Manager m_confirm2;
    // インジケーターイメージ.
    private RawImage m_indicatorImage;
    // アーケード.
    private ArcadeController m_arcadeController;
    // オーディオ.
    private AudioController m_audioController;
    // メニュー.
    private MenuManager m_menuManager;
    // ポーズパネル.
    private GameObject m_panelPause;

    // セーブ待ちのタイムアウト時間.
    private const int TIME_OUT = 300;

    // ポーズ中か.
    private bool m_isPause;
    // ラウンドを選択中か.
    private bool m_isSelectedRound;
    // 背景を一度だけ表示したか.
    private bool m_isDisplayBgOnce;
    // エラー時間.
    private int m_errorTime;
    // エラーメッセージ.
    private string m_errorMsg;
    // オーディオソース.
    private AudioSource[] m_listAudioSource;
    // ウィンドウ管理
    private WindowFocus m_windowFocus;
    // ランキング取得関数
    private ItemLeaderboard.funcEndDL m_delegateLeaderboardDL;
    // アップロード関数.
    private ArcadeController.funcSetError m_delegateUploadScore;

    // 選択時のラウンド番号.
    public static int m_round = -1;

    // ランキング取得する関数.
    public void SetDelegateDL(ItemLeaderboard.funcEndDL func)
    {
        // Update calls the stored delegate with the leaderboard controller's ErrorCode on every
        // frame that gets past the leaderboard and focus checks. Storing null stops the calls.
        m_delegateLeaderboardDL = func;
    }

    // アップロードする関数.
    public void SetDelegateUL(ArcadeController.funcSetError func)
    {
        // Called the same way as the download delegate, every frame that gets past the leaderboard
        // and focus checks, until null is stored.
        m_delegateUploadScore = func;
    }

    // ポーズにする関数.
    public void PauseOn(bool isConnected)
    {
        // ポーズでなければ.
        if (!m_isPause)
        {
            // InGameであれば.
            if (DllInterface.AccessGetPlayStatus())
            {
                // ポーズにする.
                SetPause(true, false);
            }
        }
        // The controller error opens whether or not a pause happened. PauseOn only pauses while
        // AccessGetPlayStatus reports play and the game is not already paused.
        if (!isConnected)
        {
            GetConfirmError().Open(ConfirmError.eType.UNCONNECTED_CONTROLLER);
        }
    }

    // 設定を取得する関数.
    public static byte[] GetSettingParameterData()
    {
        // Serialises all user settings as a settings-type save file. It is handed to SaveLoad.Save
        // as a provider method rather than as ready-made bytes.
        return SaveLoad.GetData(UserSettingsManager.GetParamAll(), true, SaveLoad.eSaveFileType.SAVEFILE_SETTINGS);
    }

    // ファイルを削除後に設定を保存.
    private void DisplayDeletedMessageAndSaveSettings(int result)
    {
        // Receives SaveLoad.Delete's result. Only a result of 0 shows the notice, and the settings
        // are saved again from the popup's callback.
        if (result == 0)
        {
            // 壊れている、新たに保存した旨をポップアップ.
            m_confirmError.Open(ConfirmError.eType.BROKEN_SAVEDATA2, () =>
            {
                SaveLoad.Save(SaveLoad.GetSettingsFileName(), GetSettingParameterData, SetSaveResult);
            });
        }
    }

    // ファイルを削除後にゲームデータを保存.
    private void DisplayDeletedMessageAndSaveSettingsGame(int result)
    {
        // Same flow as the settings version, but the popup's callback writes game data through
        // ArcadeController.SaveGame.
        if (result == 0)
        {
            // 新たに保存した旨をポップアップ.
            m_confirmError.Open(ConfirmError.eType.BROKEN_SAVEDATA2, () =>
            {
                ArcadeController.SaveGame(SetSaveResult);
            });
        }
    }

    // ファイルを削除したメッセージを表示する関数.
    private void DisplayDeletedMessage(int result)
    {
        // Used for the suspend file, which only gets the notice and is not recreated.
        if (result == 0)
        {
            // 壊れている、新たに保存した旨をポップアップ.
            m_confirmError.Open(ConfirmError.eType.BROKEN_SAVEDATA2);
        }
    }

    // セーブした後の処理.
    private void SetSaveResult(int result)
    {
        Debug.Log("SetSaveResult : " + result);
        // Any non-zero result cancels the running sequence. Only the NO_SPACE error code then asks
        // the user anything.
        if (result != 0)
        {
            SequenceManager.Cancel();
            var errorCode = SaveLoad.GetErrorCode();
            if (errorCode == SaveLoadControllerBase.eErrorCode.NO_SPACE)
            {
                string title = "game_n_conf_000";
                GetConfirm2().Open(title,
                    (bool isOk) =>
                    {
                        // 保存を不許可にして、次の処理に流す.
                        if (isOk)
                        {
                            // Accepting keeps the game running with saving turned off. Declining
                            // goes to the title scene.
                            SaveLoad.bEnableSaving = false;
                        }
                        // 保存せずにタイトルへ.
                        else
                        {
                            SequenceManager.SetScene(eScene.TOP);
                        }
                    }
                );
            }
        }
    }

    // 設定のセーブデータを受け取る関数
    private void SetSettingsData(byte[] data, int result)
    {
        Debug.Log("SetSettingData result " + result);
        // There are three outcomes. Decoded data is applied. Corrupt data (GetData returns null)
        // or a FILE_BROKEN error shows a popup, then deletes the file and resaves via
        // DisplayDeletedMessageAndSaveSettings. Anything else writes the current settings as a new
        // file.
        bool isLoaded = false;
        bool isError = false;
        if (result == 0 && data != null)
        {
            Debug.Log("SetSettingParameterData length " + data.Length);
            byte[] loaded = SaveLoad.GetData(data, false, SaveLoad.eSaveFileType.SAVEFILE_SETTINGS);
            if (loaded != null)
            {
                isLoaded = true;
                UserSettingsManager.SetParamAll(loaded, false);
            }
            else
            {
                isError = true;
                // 壊れている、新たに保存した旨をポップアップ.
                m_confirmError.Open(ConfirmError.eType.BROKEN_SAVEDATA1, () =>
                {
                    SaveLoad.Delete(SaveLoad.GetSettingsFileName(), DisplayDeletedMessageAndSaveSettings);
                });
            }
        }
        // ファイルの不整合.
        else if (SaveLoad.GetErrorCode() == SaveLoadControllerBase.eErrorCode.FILE_BROKEN)
        {
            isError = true;
            // 壊れている、新たに保存した旨をポップアップ.
            m_confirmError.Open(ConfirmError.eType.BROKEN_SAVEDATA1, () =>
            {
                SaveLoad.Delete(SaveLoad.GetSettingsFileName(), DisplayDeletedMessageAndSaveSettings);
            });
        }

        // ロードできずエラーもなければ新たに保存する.
        Debug.Log("SetSettingData result " + result + " error: " + SaveLoad.GetErrorCode());
        // Example: result 1 with an error code other than FILE_BROKEN leaves both flags false, so
        // the current settings are saved as a new file.
        if (!isLoaded && !isError)
        {
            SaveLoad.Save(SaveLoad.GetSettingsFileName(), GetSettingParameterData, SetSaveResult);
        }
    }

    // ゲームのセーブデータを受け取る関数
    private void SetGameData(byte[] data, int result)
    {
        Debug.Log("SetGameData result " + result);
        // Mirrors SetSettingsData. Decoded bytes go to the arcade controller, and fresh saves go
        // through ArcadeController.SaveGame.
        bool isLoaded = false;
        bool isError = false;
        if (result == 0 && data != null)
        {
            byte[] loaded = SaveLoad.GetData(data, false, SaveLoad.eSaveFileType.SAVEFILE_GAME);
            if (loaded != null)
            {
                isLoaded = true;
                m_arcadeController.SetGameData(loaded);
            }
            else
            {
                isError = true;
                // 壊れている、新たに保存した旨をポップアップ.
                m_confirmError.Open(ConfirmError.eType.BROKEN_SAVEDATA1, () =>
                {
                    SaveLoad.Delete(SaveLoad.GetGameFileName(), DisplayDeletedMessageAndSaveSettingsGame);
                });
            }
        }
        // ファイルの不整合.
        else if (SaveLoad.GetErrorCode() == SaveLoadControllerBase.eErrorCode.FILE_BROKEN)
        {
            isError = true;
            // 壊れている、新たに保存した旨をポップアップ.
            m_confirmError.Open(ConfirmError.eType.BROKEN_SAVEDATA1, () =>
            {
                SaveLoad.Delete(SaveLoad.GetGameFileName(), DisplayDeletedMessageAndSaveSettingsGame);
            });
        }
        // ロードできずエラーもなければ新たに保存する.
        Debug.Log("SetGameData result " + result + " error: " + SaveLoad.GetErrorCode());
        if (!isLoaded && !isError)
        {
            ArcadeController.SaveGame(SetSaveResult);
        }
    }

    // サスペンドデータを受け取る関数
    private void SetSuspendData(byte[] data, int result)
    {
        Debug.Log("SetSuspendData result " + result + " error: " + SaveLoad.GetErrorCode());
        // Loads the out-of-game indicator picture first. It is switched to the in-game picture
        // only when a suspend state is restored below.
        SetIndicator(false);
        // サスペンドデータがあるかどうか.
        bool isCompleted = false;
        bool isError = false;
        // isCompleted means the file was read or found broken. A failed load with any other error
        // code touches neither the file nor the isSuspend setting.
        if (result == 0 && data != null)
        {
            byte[] loadedData = SaveLoad.GetData(data, false, SaveLoad.eSaveFileType.SAVEFILE_SUSPEND);
            if (loadedData != null)
            {
                // ゲームのステートのサイズを取得.
                ulong length = DllInterface.AccessGetStateSize();

                // このサイズ分が、ゲームのメインサスペンドデータ.
                byte[] gameSuspendData = new byte[length];
                for (int index = 0; index < gameSuspendData.Length; index++)
                {
                    gameSuspendData[index] = loadedData[index];
                }
                // SetSusupendData後でも変更できるので、
                // 値を取得しておく.
                bool isSuspend = DllInterface.AccessSetStateData(gameSuspendData);

                int achievementStartPos = gameSuspendData.Length;

                Debug.Log("in SetSuspendData  achievement : " + achievementStartPos + " " + BitConverter.ToInt32(loadedData, achievementStartPos));
                AchievementManager.SetFlags(loadedData, achievementStartPos);

                // The restore result captured above decides the post-start settings before the run
                // is flagged as a continue.
                m_arcadeController.SetAfterStartSettings(isSuspend);
                // コンティニューあり.
                m_arcadeController.SetSuspendStart();

                // 画面描画開始.
                SetIndicator(true);
                isCompleted = true;
            }
            else
            {
                isError = true;
                // エラーウィンドウ.
                isCompleted = true;
            }
        }
        // ファイルの不整合.
        else if (SaveLoad.GetErrorCode() == SaveLoadControllerBase.eErrorCode.FILE_BROKEN)
        {
            isError = true;
            // エラーウィンドウ.
            isCompleted = true;
        }

        if (isCompleted)
        {
            if (!isError)
            {
                // 一度だけ復帰してほしいので、
                // 復帰後に削除する.
                SaveLoad.Delete(SaveLoad.GetSuspendFileName());
                // The setting is cleared together with the file so that both agree the suspend
                // data is gone.
                UserSettingsManager.SetParam("isSuspend", 0);
            }
            else
            {
                // エラー画面を出力する.
                m_confirmError.Open(ConfirmError.eType.BROKEN_SAVEDATA1, () =>
                {
                    // On the error path the setting reset and the deletion wait until the popup's
                    // callback runs.
                    UserSettingsManager.SetParam("isSuspend", 0);
                    SaveLoad.Delete(SaveLoad.GetSuspendFileName(), DisplayDeletedMessage);
                });
            }
        }
    }

    // 初期化.
    private void Awake()
    {
        FPS.SetFrameRate();

        ConvertInput.Init();
        HistoryInput.Init();

        // m_round is static and keeps its value across scene loads, so it is reset here.
        m_round = -1;
        m_errorTime = 0;
        m_errorMsg = string.Empty;

        // Registers PauseOn as the callback ProfileManager uses to request a pause.
        ProfileManager.SetPauseOn(PauseOn);
        CommonSceneNetwork.CreateAll();
    }

    // ゲーム初期化.
    private void Start()
    {
        // ロードマーク取得.
        m_loadingIcon = GameObject.Find("PanelLoading").GetComponent<LoadingIcon>();
        m_savingIcon = GameObject.Find("PanelSaving").GetComponent<SavingIcon>();

        // インジケーターイメージ取得.
        m_indicatorImage = GameObject.Find("IndicatorImage").GetComponent<RawImage>();
        // Stays hidden until SetIndicator or the Indicator button enables it.
        m_indicatorImage.enabled = false;
        // アーケードの初期化.
        GameObject arcade = GameObject.Find("ArcadeScreenQuad");
        m_arcadeController = new ArcadeController();
        // The audio component is taken from the same quad object, so that object must carry an
        // AudioController.
        m_arcadeController.Start(arcade);

        // オーディオの初期化.
        m_audioController = arcade.GetComponent<AudioController>();

        // メニューの初期化.
        m_menuManager = new MenuManager();
        m_menuManager.Start(this);
        MenuManager.SetDefaultValue();

        // ポーズパネル取得.
        m_panelPause = GameObject.Find("PanelPause");

        //背景画像の設定(背景なし)
        string name0 = "game_n_bg_001_yoko";
        // The three backgrounds, BG0–BG2, are indexed by the bg user setting in SetDisplayBG, and
        // all start hidden.
        string path0 = FilePath.ConvertTextures(Title.GetName(), name0);
        Texture2D image0 = Resources.Load(path0) as Texture2D;
        RawImage bg0 = GameObject.Find("BG0").GetComponent<RawImage>();
        TextureSize.AdjustXY(bg0, TextureSize.eType.BG);
        bg0.texture = image0;
        bg0.enabled = false;

        //背景画像の設定(背景１)
        string name1 = "game_n_bg_002_yoko";
        string path1 = FilePath.ConvertTextures(Title.GetName(), name1);
        Texture2D image1 = Resources.Load(path1) as Texture2D;
        RawImage bg1 = GameObject.Find("BG1").GetComponent<RawImage>();
        TextureSize.AdjustXY(bg1, TextureSize.eType.BG);
        bg1.texture = image1;
        bg1.enabled = false;


        //背景画像の設定(背景２)
        string name2 = "game_n_bg_003_yoko";
        string path2 = FilePath.ConvertTextures(Title.GetName(), name2);
        Texture2D image2 = Resources.Load(path2) as Texture2D;
        RawImage bg2 = GameObject.Find("BG2").GetComponent<RawImage>();
        TextureSize.AdjustXY(bg2, TextureSize.eType.BG);
        bg2.texture = image2;
        bg2.enabled = false;


        // 一度だけ背景表示する.
        m_isDisplayBgOnce = false;
        SetDisplayBG(false);

        // 設定の読み込み.
        SaveLoad.Load(SaveLoad.GetSettingsFileName(), SetSettingsData);
        // Each file's result arrives in its own Set...Data callback, and those callbacks may open
        // popups or start saves.
        SaveLoad.Load(SaveLoad.GetGameFileName(), SetGameData);
        SaveLoad.Load(SaveLoad.GetSuspendFileName(), SetSuspendData);

        // ポーズは最初に行うので背景はない.
        m_isPause = false;
        // m_isPause is already false, so this plays no transition sounds and saves nothing. It
        // only puts the menu, arcade and audio into the unpaused state.
        SetPause(m_isPause, false);

        // SetPause(false) shows a background, so it is hidden again here. Update shows it once
        // later through m_isDisplayBgOnce.
        SetDisplayBG(false);

        // ポーズアイコン.
        m_indicatorImage.enabled = false;

        m_confirmError = GetComponent<ConfirmError>();
        // 確認ウィンドウ用.
        m_confirm2 = GameObject.Find("PanelConfirm2").GetComponent<Confirm2Manager>();

        // Snapshot of the AudioSources present at Start. Sources created later are not muted by
        // the focus or suspend handling.
        m_listAudioSource = FindObjectsOfType(typeof(AudioSource)) as AudioSource[];
        m_windowFocus = GetComponent<WindowFocus>();

    }// Start()

    // 毎フレーム.
    void Update()
    {
        // セーブデータを更新.
        SaveLoad.Update();
        // セーブ中は何もできない.
        if (SaveLoad.IsWorking())
        {
            // While saving or loading, the matching icon is shown and the rest of the frame is
            // skipped.
            if (SaveLoad.IsSaving())
            {
                m_loadingIcon.End();
                m_savingIcon.Begin();
            }
            else
            {
                m_savingIcon.End();
                m_loadingIcon.Begin();
            }
            // m_errorTime counts waiting frames. After more than TIME_OUT (300) it only logs and
            // restarts the count; the save is not aborted.
            m_errorTime++;
            if (m_errorTime > TIME_OUT)
            {
                m_errorMsg = "Save";
                Debug.Log(m_errorMsg);
                m_errorTime = 0;
            }
            return;
        }
        m_savingIcon.End();
        // サスペンド処理をします
        SuspendAndResume.eState state = SuspendAndResume.eState.NONE;
        // On suspend, the game pauses, all audio mutes and the frame ends. On resume, audio
        // unmutes, a changed account shows a popup, parental control is requested for the current
        // profile, and the frame carries on.
        bool isChange = SuspendAndResume.IsSusupendOrResume(ref state);
        if (isChange)
        {
            if (state == SuspendAndResume.eState.SUSPEND)
            {
                AppStatus.ReadyToSuspend();
                AppStatus.Update();

                // Passing true means no controller error is raised, and the pause only happens
                // during play.
                PauseOn(true);
                m_audioController.SetMute(true);
                // wavファイル
                if (m_listAudioSource != null)
                {
                    foreach (AudioSource audio in m_listAudioSource)
                    {
                        audio.mute = true;
                    }
                }

                Debug.Log("suspend");
                return;
            }
            else if (state == SuspendAndResume.eState.RESUME)
            {
                // レジューム処理をします.
                bool isLoginWell = SuspendAndResume.ProcessResume();
                // プロフィールが変更されたとき、
                if (!isLoginWell)
                {
                    ConfirmError confirmError = GetComponent<ConfirmError>();
                    if (confirmError != null)
                    {
                        confirmError.Open(ConfirmError.eType.CHANGED_ACCOUNT);
                    }
                }
                m_audioController.SetMute(false);

                // wavファイル
                if (m_listAudioSource != null)
                {
                    foreach (AudioSource audio in m_listAudioSource)
                    {
                        audio.mute = false;
                    }
                }

                {
                    var profile = new UserProfile();
                    if (ProfileManager.GetCurrent(ref profile))
                    {
                        CommonSceneNetwork.GetNetSystem().RequestParentalControl(profile.m_name);
                    }
                }
                Debug.Log("resume");
            }
        }

        AppStatus.Update();

        ItemScreen.UpdateScreenFullResolution();

        // 背景はInGame開始時におく.
        if (!m_isDisplayBgOnce)
        {
            // Backgrounds appear on the first Update that gets past the save/load check.
            m_isDisplayBgOnce = true;
            SetDisplayBG(true);
        }

        // ネットワーク更新.
        CommonSceneNetwork.GetNetSystem().Update();
        CommonSceneNetwork.GetAchievementController().Update();
        CommonSceneNetwork.GetLeaderboardController().Update();
        CommonSceneNetwork.GetPresenceController().Update();

        // ネットワーク更新中なので、これ以上呼ばない.
        if (CommonSceneNetwork.GetLeaderboardController().IsWorking())
        {
            // While leaderboard work is pending, the loading icon stays and the frame is skipped.
            // After more than 600 frames, ItemLeaderboard.SetTimeOut receives the error code and
            // counting restarts. The counter is shared with the save wait.
            m_loadingIcon.Begin();
            m_errorTime++;
            if (m_errorTime > 600)
            {
                var id = CommonSceneNetwork.GetLeaderboardController().ErrorCode;
                m_errorMsg = "Leaderboard " + id;
                Debug.Log(m_errorMsg);
                m_errorTime = 0;
                // ランキング取得できなかった、といっている.
                ItemLeaderboard.SetTimeOut(id);
            }
            return;
        }
        // Losing focus pauses, mutes once (the IsMute check avoids repeating it) and skips the
        // frame. Regaining focus unmutes but leaves the game paused.
        if (!m_windowFocus.isEnable)
        {
            PauseOn(true);
            if (!m_audioController.IsMute())
            {
                m_audioController.SetMute(true);
                // wavファイル
                if (m_listAudioSource != null)
                {
                    foreach (AudioSource audio in m_listAudioSource)
                    {
                        audio.mute = true;
                    }
                }
            }
            return;
        }
        else if (m_audioController.IsMute())
        {
            m_audioController.SetMute(false);
            // wavファイル
            if (m_listAudioSource != null)
            {
                foreach (AudioSource audio in m_listAudioSource)
                {
                    audio.mute = false;
                }
            }
        }

        // ランキング取得.
        if (m_delegateLeaderboardDL != null)
        {
            var id = CommonSceneNetwork.GetLeaderboardController().ErrorCode;
            m_delegateLeaderboardDL(id);
        }

        m_loadingIcon.End();
        // Neither save nor leaderboard work is pending, so the shared frame counter restarts.
        m_errorTime = 0;

        if (m_delegateUploadScore != null)
        {
            var id = CommonSceneNetwork.GetLeaderboardController().ErrorCode;
            m_delegateUploadScore(id);
        }

        // 履歴.
        bool isNotHistoryCount = HistoryInput.Update(Time.deltaTime);

        // 処理前に待ち.
        if (m_menuManager.IsInAnimation()) { return; }
        // 警告中はメインループを動かしたくない.
        if (GetConfirmError().IsWorking()) { return; }
        // These early returns, like the earlier ones, skip HistoryInput.Reset at the end of Update
        // for that frame.
        if (GetConfirm2().IsWorking()) { return; }
        // シーケンス中はメインループおよび入力を行わない.
        if (SequenceManager.Update()) { return; }

        // 二重入力防止.
        if (!isNotHistoryCount) { return; }

        m_audioController.SetEnableStream();

        PadInput.Update(Time.deltaTime);

        // ポーズの入力.
        bool isPauseInput = PadInput.IsInputPause();
        // Pause input is ignored during round selection. Leaving pause first calls
        // AudioPlayer.Cancel, and SetPause with isSave true then saves game data.
        if (isPauseInput && !m_isSelectedRound)
        {
            if (m_isPause)
            {
                AudioPlayer.Cancel();
            }
            SetPause(!m_isPause, true);
        }

        if (!m_isPause && PadInput.IsInput("Indicator", false))
        {
            // The Indicator button flips isNotDisplayIndicators between 0 and 1, and the image
            // shows only when the new value is 0. For example, 0 becomes 1 and the image hides.
            var isDisplayIndicatorNumber = UserSettingsManager.GetParam(UserSettings.eCommon.isNotDisplayIndicators) == 0;
            if (isDisplayIndicatorNumber)
            {
                UserSettingsManager.SetParam("isNotDisplayIndicators", 1);
            }
            else
            {
                UserSettingsManager.SetParam("isNotDisplayIndicators", 0);
            }
            isDisplayIndicatorNumber = UserSettingsManager.GetParam(UserSettings.eCommon.isNotDisplayIndicators) == 0;
            m_indicatorImage.enabled = isDisplayIndicatorNumber;
        }

        // Sampled before the arcade updates, so a wait-screen change during this frame can be
        // detected below.
        bool isWait = m_arcadeController.IsWaitScreen();

        // アーケード更新.
        m_arcadeController.Update();
        // メニュー更新.
        m_menuManager.Update();

        // ポーズ中でなければ、次へ.
        if (!m_isPause && m_arcadeController.IsWaitScreen())
        {
            if (PadInput.IsInput("Submit", false))
            {
                // With round select off, Submit starts the game at round 0. With it on, the first
                // Submit opens the round-select menu and the next one starts the game with the
                // current m_round.
                bool isRoundSelect = UserSettingsManager.GetParam(UserSettings.eCommon.isRoundSelect) > 0;

                if (!isRoundSelect)
                {
                    // ラウンド選択できないなら初期ラウンドが0.
                    m_round = 0;
                }

                if (isRoundSelect && !m_isSelectedRound)
                {
                    // ラウンド選択する.
                    m_isSelectedRound = true;
                    m_menuManager.SetStart(true, CSVReader.eMenuType.RoundSelect);
                }
                else
                {
                    // ラウンド選択しない.
                    m_menuManager.SetStart(false, CSVReader.eMenuType.Game);
                    m_isSelectedRound = false;
                    m_arcadeController.StartGame(m_round);
                }
            }
        }
        bool isStart = m_arcadeController.IsWaitScreen();
        // Leaving the wait screen loads the in-game indicator, and returning to it loads the
        // out-of-game one.
        if (isStart != isWait)
        {
            if (isStart)
            {
                SetIndicator(false);
            }
            else
            {
                SetIndicator(true);
            }
        }
        HistoryInput.Reset();
    }// Update()


    // ポーズの切り替え関数.
    public void SetPause(bool isPause, bool isSave = true)
    {
        // The background is shown only while not paused.
        if (isPause)
        {
            SetDisplayBG(false);
        }
        else if (!isPause)
        {
            SetDisplayBG(true);
        }

        bool isPlay = DllInterface.AccessGetPlayStatus();
        CSVReader.eMenuType menuType = CSVReader.eMenuType.Game;

        // The menu offers game options during play and title options otherwise.
        if (!isPlay)
        {
            menuType = CSVReader.eMenuType.Title;
        }
        // メニュー表示.
        m_menuManager.SetStart(isPause, menuType);
        // アーケードはポーズ以外も受け入れるらしい.
        m_arcadeController.SetPause(isPause, isPlay);
        // 音量を下げるフラグを立てる.
        m_audioController.SetPause(isPause);

        // ポーズパネル表示.
        SetPanelAlpha(isPause);
        // Transitions are found by comparing against m_isPause before it is updated, so that
        // assignment must stay last. Repeating the current state plays no sounds.
        if (isPause && !m_isPause)
        {
            AudioPlayer.Decide();
            AudioPlayer.BGMMenuPlay();
        }
        else if (!isPause && m_isPause)
        {
            AudioPlayer.BGMMenuStop();
            // Picks the in-game indicator unless the arcade sits on its wait screen.
            SetIndicator(!m_arcadeController.IsWaitScreen());
            // エラー表示.
            if (m_arcadeController.IsWaitScreen() && !m_arcadeController.IsEnableUploadToLeaderboard())
            {
                GetConfirmError().Open(ConfirmError.eType.DISABLE_UPLOADSCORE);
            }
        }

        // ゲームデータを保存する.
        if (isSave && !isPause && !m_isSelectedRound)
        {
            // Saves only when leaving pause with isSave set and no round selection in progress.
            // The pause button passes true; Start and PauseOn pass false.
            ArcadeController.SaveGame();
        }

        m_isPause = isPause;
    }//SetPause()

    // 終了時.
    void OnDestroy()
    {
        // アーケード終了処理.
        m_arcadeController.OnDestroy();
    }

    public void SetPanelAlpha(bool isEnable)
    {
        // With true nothing changes. With false, every RawImage under the pause panel, plus the
        // panel's own, is disabled.
        if (isEnable) { return; }

        RawImage[] images = m_panelPause.GetComponentsInChildren<RawImage>();
        foreach (RawImage i in images)
        {
            i.enabled = isEnable;
        }
        RawImage image = m_panelPause.GetComponent<RawImage>();
        if (image != null)
        {
            image.enabled = isEnable;
        }
    }


    // タイトルへ
    public void SetTopScene()
    {
        SequenceManager.SetScene(eScene.TOP);
    }

    // ゲームメインへ
    public void SetGameScene()
    {
        SequenceManager.SetScene(eScene.GAME);
    }

    // ゲーム終了へ
    public void SetQuitScene()
    {
        SequenceManager.SetScene(eScene.QUIT);
    }

    // バグが発生しましたエラーポップアップを取得する関数.
    public ConfirmError GetConfirmError()
    {
        return m_confirmError;
    }

    // 問い合わせポップアップを取得する関数.
    public Confirm2Manager GetConfirm2()
    {
        return m_confirm2;
    }




    /****************
    * フレンズ実績 *
    ****************/
    // 実績を解除.
    public void UnlockAchievement(int no)
    {
        CommonSceneNetwork.GetAchievementController().Unlock(no);
    }


    /****************
    * フレンズ対戦 *
    ****************/
    // リストをリセット.
    public void ResetLeaderboardList()
    {
        GetLeaderboardController().ResetLeaderBoardList();
    }
    // 指定した順位を取得後、リスト追加する.
    public void DownloadLeaderboardTotalRanking(int boardId, int page)
    {
        GetLeaderboardController().StartDownloadTotalRankingList(boardId, page);
    }
    public void DownloadLeaderboardMyRanking(int boardId, int page)
    {
        GetLeaderboardController().StartDownloadMyRankingList(boardId, page);
    }
    public void DownloadLeaderboardFriendRanking(int boardId, int page)
    {
        GetLeaderboardController().StartDownloadFriendRankingList(boardId, page);
    }
    // ランキングにアップロードする.
    public void UploadPoint(int boardId, int point)
    {
        GetLeaderboardController().StartUploadPoint(boardId, point);
    }
    // リストを取得(0:全体 1:自分 2:フレンド).
    public List<Leaderboard.ScoreParam> GetRankingList(int genre)
    {
        if (genre == 0)
        {
            return CommonSceneNetwork.GetLeaderboardController().TotalRankingList;
        }
        else if (genre == 1)
        {
            return CommonSceneNetwork.GetLeaderboardController().MyRankingList;
        }
        else if (genre == 2)
        {
            return CommonSceneNetwork.GetLeaderboardController().FriendRankingList;
        }
        // Any genre other than 0, 1 or 2 gives null.
        return null;
    }
    // ユーザープロフィールを開く.
    public void OpenUserProfile(Leaderboard.ScoreParam param)
    {
        Leaderboard.ScoreParam sp = param;
        // The ref argument is a local copy, so any reassignment by the controller does not reach
        // the caller's variable.
        CommonSceneNetwork.GetLeaderboardController().StartOpenUserProfileGui(ref sp);
    }
    // リーダーボードのコントローラーを取得する.
    private Leaderboard.Controller GetLeaderboardController()
    {
        return CommonSceneNetwork.GetLeaderboardController();
    }

    /***********
    * ゲーム仕様拡張 *
    ***********/
    // 条件を満たしたとき、スコアに進捗状況を送る.
    public void SetStatsGameProgress(float progress)
    {
        StatsController.SendGameProgress(progress);
    }
    // プレイヤー情報に使ったプレー回数を送る.
    public void SetStatsPlayCount()
    {
        StatsController.SendPlayCount();
    }
    // プレー終了時にスコアを送る.
    public void SetStatsScore(UInt64 score)
    {
        StatsController.SendScore(score);
    }
    // タイトル毎に依存した処理を送る.
    public void SetStatsDependTitle()
    {
        string titleName = Title.GetName();
        if (titleName != null)
        {
            // Maps title names to a stat. Mspacman and Pacman share the same one, and a null or
            // unlisted title sends nothing.
            Dictionary<string, int> dictionaryGame = new Dictionary<string, int>()
            {
                {"Digdug",0},
                {"Galaga",1},
                {"Mspacman",2},
                {"Pacman",2},

            };
            int value = 0;
            if (dictionaryGame.TryGetValue(titleName, out value))
            {
                switch (value)
                {
                    case 0:
                        StatsController.SendCrush4Enemies();
                        break;
                    case 1:
                        StatsController.SendPerfectChallenge();
                        break;
                    case 2:
                        StatsController.SendEat4Ghosts();
                        break;
                }
            }
        }
    }

    /************
    * 背景切替 *
    ************/
    // 背景表示.
    public void SetDisplayBG(bool isDisplay)
    {
        // Looks up BG0–BG2 by name on every call and hides all three. When isDisplay is true it
        // shows the one indexed by the bg setting, which must be 0, 1 or 2 for the array access.
        RawImage[] bgs = new RawImage[3];
        bgs[0] = GameObject.Find("BG0").GetComponent<RawImage>();
        bgs[0].enabled = false;
        bgs[1] = GameObject.Find("BG1").GetComponent<RawImage>();
        bgs[1].enabled = false;
        bgs[2] = GameObject.Find("BG2").GetComponent<RawImage>();
        bgs[2].enabled = false;
        if (isDisplay)
        {
            int value = UserSettingsManager.GetParam(UserSettings.eCommon.bg);
            bgs[value].enabled = true;
        }
    }
    /**********
    * インジケーター切替 *
    **********/
    // インジケーター画像を切り替える関数.
    private void SetIndicator(bool isInGame)
    {

        // In play the 003 picture is used, otherwise 001, with a _JP variant only on PS4 for the
        // JP destination.
        string name = "game_play_indi_003";
        if (isInGame)
        {
            // InGame.
            if (Platform.IsPS4() && Destination.IsJP())
            {
                name = "game_play_indi_003_JP";
            }
        }
        else
        {
            name = "game_play_indi_001";
            if (Platform.IsPS4() && Destination.IsJP())
            {
                name = "game_play_indi_001_JP";
            }
        }

        m_indicatorImage.texture = Resources.Load(FilePath.ConvertTextures(Title.GetName(), name)) as Texture2D;

        // Only ever enables the image. When indicators are turned off, it keeps whatever enabled
        // state it already has.
        bool isDisplayIndicatorNumber = UserSettingsManager.GetParam(UserSettings.eCommon.isNotDisplayIndicators) == 0;
        if (isDisplayIndicatorNumber)
        {
            m_indicatorImage.enabled = true;
        }
        TextureSize.AdjustXY(m_indicatorImage, TextureSize.eType.MenuIndicator);
    }

    // ロード状態.
    private enum eLoadStatus
    {
        NONE = 0,
        WAIT = 1,
        LOADED = 2,
    }
}//SceneGame
