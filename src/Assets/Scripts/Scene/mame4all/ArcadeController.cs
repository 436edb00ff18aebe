/*
 * Drives an emulated arcade game through DllInterface each frame and draws its output onto a
 * textured quad. Start initializes the emulator and sizes a texture at twice the emulator frame in
 * each direction. It also fits the quad's UVs and scale to the visible rectangle and loads
 * settings and save data. Each Update feeds pad input, runs and renders the emulator, copies its
 * pixels into the texture and passes audio to AudioController. When play ends, the game is saved
 * and the score is uploaded to a leaderboard. Network errors route to dialogs that can retry the
 * upload through SetReUpload.
 */
using System;

using UnityEngine;
using UnityEngine.UI;

public class ArcadeController {

    /// <summary>
    /// Each emulator pixel becomes a 2x2 block of texture pixels.
    /// </summary>
    const int TEXTURE_ZOOM = 2;
    /// <summary>
    /// Bytes per pixel in the frame read from the emulator; UpdateColorBuffer uses the first three
    /// and skips the fourth.
    /// </summary>
    const int COLOR_BYTE_SIZE = 4;

    int m_textureW = 512;
    int m_textureH = 256;

    /// <summary>
    /// True while a score upload is in flight or waiting for a retry; during that time Update stops
    /// running the game and only polls for network errors.
    /// </summary>
    bool m_isUploadScore;
    /// <summary>
    /// Score kept so that SetReUpload can send it again.
    /// </summary>
    int m_uploadPoint;
    /// <summary>
    /// Board id passed to UploadPoint: Start sets it to 2 when the network system is not on a
    /// public branch, otherwise it stays 0.
    /// </summary>
    int m_boardId;

    GameObject m_ArcadeScreenQuad;

    int m_rectW;
    int m_rectH;

    byte[] m_screenData;
    Color32[] m_colors;

    Color32[] m_scanLineColors;
    /// <summary>
    /// Scan line strength; Render turns it into the alpha value 255 - s_scanLine written into the
    /// quad's vertex colors.
    /// </summary>
    public static int s_scanLine;

    /// <summary>
    /// True when no game is being played; StartGame acts only while this is set.
    /// </summary>
    bool m_isWaitingScreen;

    bool m_isPause;

    private bool[] m_achievements = new bool[AchievementManager.ACHIEVEMENT_MAX];

    /// <summary>
    /// Set by SetSuspendStart. A game started from suspend data is not uploaded to the leaderboard,
    /// and UploadScore clears the flag afterwards.
    /// </summary>
    bool m_isUseSuspendData;

    /// <summary>
    /// Static, so the save buffer outlives each controller; it is sized once from the emulator's
    /// save data size.
    /// </summary>
    static byte[] m_gameData;

    SceneGame m_sceneGame;
    int m_arrivalRound;

    //originalScale
    public static Vector3 m_originalScale { get; set; }

    /// <summary>
    /// Zeroes the buffer in place instead of reallocating it, so the same array stays in use.
    /// </summary>
    static void ResetGameDataMemory()
    {
        if (m_gameData != null && m_gameData.Length > 0)
        {
            for (int i = 0; i < m_gameData.Length; i++)
            {
                m_gameData[i] = 0;
            }
        }
    }

    /// <summary>
    /// Allocates the buffer on first use, using the size reported by the emulator.
    /// </summary>
    static byte[] GetGameDataMemory()
    {
        if (m_gameData == null)
        {
            ulong saveDataSize = DllInterface.AccessGetSaveDataSize();
            m_gameData = new byte[saveDataSize];
        }
        return m_gameData;
    }

    public void SetGameData(byte[] data)
    {
        GetGameDataMemory();
        // Copies data over the start of the buffer, so data must be no longer than the emulator's
        // save data size.
        for (int i = 0; i < data.Length; i++){
            m_gameData[i] = data[i];
        }
        DllInterface.AccessSetSaveDataMemory(GetGameDataMemory());
    }

    /// <summary>
    /// Makes the emulator refresh its save memory, copies that memory into the buffer, then wraps
    /// it through SaveLoad as a game save file. SaveGame passes this method to SaveLoad.Save as the
    /// data source.
    /// </summary>
    static byte[] GetGameData()
    {
        DllInterface.AccessUpdateSaveDataMemory();
        DllInterface.AccessGetSaveDataMemory(GetGameDataMemory());
        return SaveLoad.GetData(GetGameDataMemory(), true, SaveLoad.eSaveFileType.SAVEFILE_GAME);
    }

    public void SetSuspendStart()
    {
        m_isUseSuspendData = true;
    }

    public void SetAfterStartSettings(bool isStart)
    {
        // A failed start leaves the controller waiting, so another StartGame call can try again.
        m_isWaitingScreen = !isStart;
        if (isStart)
        {
            CommonSceneNetwork.SetPresence(true);
        }
    }

    public void Start(GameObject arcadeScreenQuad)
    {
        m_ArcadeScreenQuad = arcadeScreenQuad;

        //初期化
        bool isInit;
        isInit = DllInterface.AccessInitialize();
        // On failure Start returns before creating the buffers, texture or scene references, so
        // they stay null.
        if (isInit == false){
            //失敗した時は中断させる
            Debug.LogError("game initialize failed");
            return;
        }
        Debug.Log("game initialize success");

        ResetGameDataMemory();

        TextureInfo info;
        DllInterface.getTextureInfoWrap(out info);

        m_textureW = (int)info._textureW;
        m_textureH = (int)info._textureH;
        m_rectW = info._rectW;
        m_rectH = info._rectH;

        // Example: a 512x256 emulator texture gives 512*256*4 = 524288 bytes of frame data and a
        // 1024x512 Color32 buffer.
        m_screenData = new byte[m_textureW * m_textureH * COLOR_BYTE_SIZE];
        m_colors = new Color32[(m_textureW * TEXTURE_ZOOM) * (m_textureH * TEXTURE_ZOOM)];
        m_scanLineColors = new Color32[4];

        Texture2D texture = new Texture2D(m_textureW * TEXTURE_ZOOM, m_textureH * TEXTURE_ZOOM, TextureFormat.RGBA32, false);
        texture.filterMode = FilterMode.Point;
        texture.wrapMode = TextureWrapMode.Clamp;
        // Fills the texture with black so the quad shows nothing before the first rendered frame.
        for (int y = 0; y < m_textureH * TEXTURE_ZOOM; y++)
        {
            for (int x = 0; x < m_textureW * TEXTURE_ZOOM; x++)
            {
                texture.SetPixel(x, y, UnityEngine.Color.black);
            }
        }
        texture.Apply();

        m_ArcadeScreenQuad.GetComponent<MeshRenderer>().material.mainTexture = texture;

        //uv.
        float x_t0, y_t0, x_t1, y_t1;
        //Lower left
        x_t0 = 1.0f - ((float)(info._rectX + m_rectW) / (float)m_textureW);
        y_t0 = (float)info._rectY / (float)(info._textureH);
        //Upper right
        x_t1 = 1.0f - ((float)(info._rectX) / (float)m_textureW);
        y_t1 = ((float)(info._rectY + m_rectH) / (float)(info._textureH));

        // The four UVs pair with the mesh's vertices by index: lower-left, upper-right,
        // lower-right, upper-left.
        m_ArcadeScreenQuad.GetComponent<MeshFilter>().mesh.uv = new Vector2[] {
            new Vector2(x_t0, y_t0), new Vector2(x_t1, y_t1), new Vector2(x_t1, y_t0), new Vector2(x_t0, y_t1) };

        //set scale.

        int maxRect = m_rectW;
        if (m_rectH > m_rectW)
        {
            maxRect = m_rectH;
        }

        // An integer zoom keeps the longer side at a whole multiple that fits 1080. Example: a
        // 288x224 rect gives maxRect 288, zoom 3, baseScale 864 and h_scale 224/288 ≈ 0.78, so the
        // scale is (864, 672, 1).
        int zoom = 1080 / maxRect;
        float baseScale = (float)(maxRect * zoom);
        float h_scale = (float)(m_rectH) / (float)m_rectW;
        
        m_originalScale = new Vector3(0.5f * 2.0f * baseScale, h_scale * baseScale, 1.0f);
        m_ArcadeScreenQuad.GetComponent<MeshFilter>().transform.localScale = m_originalScale;

        ItemScreen.Initialize();
        RotateScreen(0);

        DllInterface.AccessReset();
        UserSettingsManager.Initialize(Title.GetName(), false);
        AchievementManager.Initialize(Title.GetName());

        // ディップスイッチ設定
        DllInterface.SetAllGameSettings(DipswManager.GetDipswAll());

        if (DllInterface.AccessGetPlayStatus() == false)
        {
            m_isWaitingScreen = true;
        }

        //セーブデータをアクセスメモリにセットして、ゲームにセーブデータを読み出させる
        DllInterface.AccessSetSaveDataMemory(GetGameDataMemory());

        m_sceneGame = GameObject.Find("Scene").GetComponentInChildren<SceneGame>();
        m_arrivalRound = DllInterface.AccessGetArrivalRound();
        Debug.Log("in Start arrivalRound : " + m_arrivalRound);

        m_isUseSuspendData = false;
        m_isUploadScore = false;
        // SceneGame calls SetUploadEnd when a leaderboard upload finishes.
        m_sceneGame.SetDelegateUL(new funcSetError(SetUploadEnd));

        if (m_gameData == null){
            ulong saveDataSize = DllInterface.AccessGetSaveDataSize();
            m_gameData = new byte[saveDataSize];
        }
        if (CommonSceneNetwork.GetNetSystem().IsPublicBranch() == false)
        {
            m_boardId = 2;
        }
    }

    public void OnDestroy()
    {
        DllInterface.AccessFinalize();
    }

    public void Update()
    {
        // While an upload is pending the emulator is not run; Render still runs, so the screen and
        // audio keep updating.
        if (m_isUploadScore == false) {
            Run();
            UploadGameProgress();
        }
        else
        {
            // With both checks off this can only return 0, 1 or 3. Connection errors (1) and
            // sign-in errors (3) end the wait and offer a retry; 0 keeps waiting for SetUploadEnd.
            int errNo = GetNetworkError(false, false);
            if (errNo > 0)
            {
                m_isUploadScore = false;
                if (errNo == 1)
                {
                    m_sceneGame.GetConfirm2().Open("game_opti_conf_008", SetReUpload);
                }
                else if (errNo == 3)
                {
                    m_sceneGame.GetConfirm2().Open("game_rank_conf_004", SetReUpload);
                }
            }
        }
        Render();
    }
        
    public void StartGame(int round)
    {
        if (m_isWaitingScreen){

            bool isStart = false;
            // A negative round starts a full game. Otherwise round select is tried, and if the
            // emulator rejects the round, a full game starts instead.
            if (round < 0){
                //ゲーム全体の初期化
                System.GC.Collect();
                HistoryInput.Init();
                isStart = DllInterface.AccessGameStart(0);
            }else{
                isStart = DllInterface.AccessSetStartRound(0, (uint)round);
                if (isStart){
                    isStart = DllInterface.AccessRoundselectGameStart(0);
                }else{
                    //ゲーム全体の初期化
                    System.GC.Collect();
                    HistoryInput.Init();
                    isStart = DllInterface.AccessGameStart(0);
                }
            }

            SetAfterStartSettings(isStart);
        }
    }

    void Run()
    {
        if (m_isPause == false)
        {
            ulong input = PadInput.GetGameInput();
            DllInterface.AccessInput(input);

            // Game over is when the emulator stops reporting play while a game was running. The
            // game is then saved, presence is cleared, the score is uploaded, and the controller
            // waits for the next StartGame.
            if (!m_isWaitingScreen && DllInterface.AccessGetPlayStatus() == false)
            {
                SaveGame(null, null);
                CommonSceneNetwork.SetPresence(false);
                UploadScore();
                m_isWaitingScreen = true;
            }
        }

        // The emulator runs every frame; pausing only skips input and achievement checks here.
        DllInterface.AccessRun();

        if (m_isPause == false)
        {
            AchievementManager.Update(ref m_achievements, Time.deltaTime);
        }
    }

    void Render()
    {
        DllInterface.AccessRender();

        m_ArcadeScreenQuad.GetComponentInChildren<AudioController>().UpdateAudio(Time.deltaTime);

        DllInterface.AccessGetRenderingData(m_screenData);

        int start = 0x0e0;

        // Scan line settings are written into the quad's vertex colors. Alpha is 255 - s_scanLine.
        // Blue is 1 unless alpha is 255, i.e. unless s_scanLine is 0. Green is 0xE0 (224). Red is
        // the quad's y-scale / 3 - 224, so a y-scale of 768 gives 32.
        byte bColor = (byte)(255 - s_scanLine);

        byte bColGrr = (byte)(bColor >= 255 ? 0 : 1);

        for (int i = 0; i < 4; i++)
        {
            m_scanLineColors[i].a = bColor;
            m_scanLineColors[i].b = bColGrr;

            m_scanLineColors[i].g = (byte)start;
            m_scanLineColors[i].r = (byte)(m_ArcadeScreenQuad.GetComponentInChildren<Transform>().transform.localScale.y/3.0f- start);
        }
        m_ArcadeScreenQuad.GetComponent<MeshFilter>().mesh.colors32 = m_scanLineColors;

        Texture2D texture = (Texture2D)m_ArcadeScreenQuad.GetComponent<MeshRenderer>().material.mainTexture;
        texture.filterMode = FilterMode.Bilinear;

        UpdateColorBuffer(ref m_colors, m_screenData, m_textureW, m_textureH, TEXTURE_ZOOM, bColor);

        texture.SetPixels32(m_colors);

        texture.Apply();
    }

    public void SetPause(bool isPause, bool isInGame)
    {
        // Only a change is applied, and the emulator is told about it only when isInGame is true.
        if (m_isPause != isPause)
        {
            m_isPause = isPause;
            if (isInGame){
                DllInterface.AccessPause(m_isPause);
            }
        }
    }

    /// <summary>
    /// Expands each source pixel (bytes B, G, R, then one skipped) into a 2x2 block and writes each
    /// row from right to left. offset is one destination row, and arrayPos = (j + i*offset)*2
    /// points to column 2j of destination row 2i. Example: texW 512, i=1, j=0 gives offset 1024 and
    /// arrayPos 2048, which is row 2, column 0.
    /// </summary>
    void UpdateColorBuffer(ref Color32[] colors, byte[] screen, int texW, int texH, int scale, int scanLine)
    {
        int offset = m_textureW * scale;
        int arrayPos = 0;
        int index = 0;
        Color32 pixel;

        pixel.a = 0xff;
        for (int i = 0; i < texH; ++i)
        {
            for (int j = texW - 1; j >= 0; --j)
            {
                pixel.b = screen[index++];
                pixel.g = screen[index++];
                pixel.r = screen[index];
                index += 2;

                arrayPos = (j + i * offset) << 1;
                colors[arrayPos] = pixel;
                colors[arrayPos + 1] = pixel;
                colors[arrayPos + offset] = pixel;
                colors[arrayPos + offset + 1] = pixel;
            }
        }
        if (scanLine <= 0)
        {
            return;
        }
    }
    public static void SetScaneLineValue(int scanLine){
        s_scanLine = scanLine;
    }


    /// <summary>
    /// The '_yoko' suffix uses pattern 0 (90° and 0°) or pattern 2 (270° and 180°), and any other
    /// pattern leaves both at 0. Other suffixes use 180° and 0° for pattern 1, and 0° and 180°
    /// otherwise. screenRotationArcade is applied to PanelBG and screenRotationPanel to
    /// ArcadeScreenQuad.
    /// </summary>
    public static void RotateScreen(int pattern)
    {
        //画面表示回転

        //Rotate Screen
        GameObject panelBG = GameObject.Find("PanelBG");
        RawImage[] images = panelBG.GetComponentsInChildren<RawImage>();

        //get the string part of screen suffix_rot.
        String rotationFileName = ItemScreen.GetScreenRotationFileName(pattern);

        float screenRotationPanel = 0;
        float screenRotationArcade = 0;

        if (rotationFileName.CompareTo("_yoko") == 0)
        {
            if (pattern == 0)
            {
                screenRotationPanel = 90.0f;
                screenRotationArcade = 0.0f;
            }
            else if (pattern == 2)
            {
                screenRotationPanel = 270.0f;
                screenRotationArcade = 180.0f;
            }
        }
        else
        {
            if (pattern == 1)
            {
                screenRotationPanel = 180.0f;
                screenRotationArcade = 0.0f;
            }
            else
            {
                screenRotationPanel = 0.0f;
                screenRotationArcade = 180.0f;
            }
        }
        panelBG.transform.rotation = Quaternion.Euler(0.0f, 0.0f, screenRotationArcade);
        GameObject.Find("ArcadeScreenQuad").GetComponent<MeshFilter>().transform.rotation = Quaternion.Euler(0.0f, 0.0f, screenRotationPanel);

        //Load rotated image for BG.
        if (images != null)
        {
            for(int i = 0; i < images.Length; ++i)
            {
                // Backgrounds are picked by child index, so image 0 loads game_n_bg_001 plus the
                // rotation suffix.
                string bgXRotatedString = "game_n_bg_00" + (i + 1) + rotationFileName;
                images[i].texture
                    = Resources.Load(FilePath.ConvertTextures(Title.GetName(), bgXRotatedString)) as Texture2D;
                TextureSize.AdjustXY(images[i], TextureSize.eType.BG);
            }
        }
    }

    public Boolean IsWaitScreen()
    {
        return m_isWaitingScreen;
    }

    /// <summary>
    /// Reinitializes the emulator's save data and refreshes its save memory; the static buffer
    /// picks this up on the next GetGameData.
    /// </summary>
    public static void ResetScores()
    {
        DllInterface.AccessInitSaveData();
        DllInterface.AccessUpdateSaveDataMemory();
        Debug.Log("in ResetScores");
    }

    /// <summary>
    /// Game data and settings go to separate files, each with its own optional completion callback.
    /// </summary>
    public static void SaveGame(SaveLoadControllerBase.SetSaveFunc funcGame = null, SaveLoadControllerBase.SetSaveFunc funcSettings = null)
    {
        SaveLoad.Save(SaveLoad.GetGameFileName(), GetGameData, funcGame);
        SaveLoad.Save(SaveLoad.GetSettingsFileName(), SceneGame.GetSettingParameterData, funcSettings);
    }

    /// <summary>
    /// Stats are recorded for the current profile. Uploads happen only when advantage settings are
    /// off and the game did not start from suspend data.
    /// </summary>
    void UploadScore()
    {
        m_uploadPoint = 0;

        ulong score = DllInterface.AccessGetLatestScore();
        // The ulong score is cast to int for the leaderboard.
        int scoreInLB = (int)score;

        bool isCurrent = ProfileManager.IsCurrent();
        bool isEnable = IsEnableUploadToLeaderboard();
        Debug.Log("score upload  isCurrent:" + isCurrent + "  enable:" + isEnable + "  suspend:" + m_isUseSuspendData);
        if (isCurrent)
        {
            m_sceneGame.SetStatsPlayCount();
            m_sceneGame.SetStatsScore(score);

            if (isEnable && !m_isUseSuspendData)
            {
                Debug.Log("score upload : " + scoreInLB);

                bool isUpload = true;
                bool isReupload = false;
                // Errors 1 (connection) and 3 (not signed in) keep the score for a retry prompt.
                // Errors 2 (patch needed) and 4 (age restricted) show an error and drop the
                // upload.
                int errNo = GetNetworkError(true, true);
                if (errNo > 0)
                {
                    if (errNo == 1 || errNo == 3)
                    {
                        isUpload = false;
                        isReupload = true;
                    }
                    else if (errNo == 2 || errNo == 4)
                    {
                        isUpload = false;
                        if (errNo == 2)
                        {
                            m_sceneGame.GetConfirmError().Open(ConfirmError.eType.PATCHUPDATE_NEEDED, null);
                        }
                        else if (errNo == 4)
                        {
                            m_sceneGame.GetConfirmError().Open(ConfirmError.eType.AGE_RESTRICTED, null);
                        }
                    }
                }

                // Setting m_isUploadScore without uploading makes the next Update see the same
                // error and open the retry prompt.
                if (isReupload)
                {
                    m_uploadPoint = scoreInLB;
                    m_isUploadScore = true;
                }
                if (isUpload)
                {
                    m_uploadPoint = scoreInLB;
                    m_isUploadScore = true;
                    m_sceneGame.UploadPoint(m_boardId, m_uploadPoint);
                }
            }
        }
        // Cleared here so that the next game is uploaded normally.
        m_isUseSuspendData = false;

        //スコアアップロードと実績リプレイスは関連付けしない
        AchievementManager.ResetUnlockedFlag();
    }

    void UploadGameProgress()
    {
        int arrivalRound = DllInterface.AccessGetArrivalRound();
        // Acts only when the round changes, so progress stats are sent once per new round.
        if (m_arrivalRound != arrivalRound)
        {
            m_arrivalRound = arrivalRound;

            // Progress is measured against 256 - 1 = 255 rounds using the 1-based display round.
            // Arrival round 50 gives 51/255 = 20%, and any round from 254 upward gives 100%.
            int roundMax = GetRoundDisplayMax() - 1;
            int displayRound = arrivalRound + 1;
            float progress = 0.0f;

            if (displayRound >= roundMax)
            {
                progress = 100.0f;
            }
            else
            {
                progress = ((float)displayRound / (float)roundMax) * 100.0f;
            }

            Debug.Log("Arrival Round update "+ arrivalRound + "  " + displayRound + "/" + roundMax + " = " + progress);
            m_sceneGame.SetStatsGameProgress(progress);
        }
    }

    public static int GetRoundDisplayMax()
    {
        return 256;
    }

    public delegate void funcSetError(Leaderboard.ControllerBase.ErrorId errorId);

    /// <summary>
    /// Dialog callback. On OK, the network is checked again. A patch or age error shows a message
    /// and ends the upload. Any other result, including connection or sign-in errors, sends the
    /// score again. If the network is still failing, Update leads back to the prompt.
    /// </summary>
    public void SetReUpload(bool isOk)
    {
        if (isOk)
        {
            m_isUploadScore = false;

            int errNo = GetNetworkError(true, true);
            if(errNo == 2)
            {
                m_sceneGame.GetConfirmError().Open(ConfirmError.eType.PATCHUPDATE_NEEDED, null);
            }
            else if (errNo == 4)
            {
                m_sceneGame.GetConfirmError().Open(ConfirmError.eType.AGE_RESTRICTED, null);
            }
            else
            {
                m_isUploadScore = true;
                m_sceneGame.UploadPoint(m_boardId, m_uploadPoint);
            }
        }
        else
        {
            m_isUploadScore = false;
        }
    }

    /// <summary>
    /// Does nothing unless an upload is pending. Network errors take precedence over errorId. A
    /// timeout offers a retry, and the other listed failures only show an error. OK or any unlisted
    /// id ends the upload silently.
    /// </summary>
    public void SetUploadEnd(Leaderboard.ControllerBase.ErrorId errorId)
    {
        if (m_isUploadScore)
        {
            m_isUploadScore = false;

            Debug.Log("in upload end  erroId: " + errorId);

            int errNo = GetNetworkError(false, false);
            if (errNo > 0)
            {
                if (errNo == 1)
                {
                    m_sceneGame.GetConfirm2().Open("game_opti_conf_008", SetReUpload);
                }
                else if (errNo == 3)
                {
                    m_sceneGame.GetConfirm2().Open("game_rank_conf_004", SetReUpload);
                }
            }
            else
            {
                if (errorId != Leaderboard.ControllerBase.ErrorId.OK)
                {
                    if (errorId == Leaderboard.ControllerBase.ErrorId.API_TIMEOUT)
                    {
                        m_sceneGame.GetConfirm2().Open("game_rank_conf_005", SetReUpload);
                    }
                    else if (errorId == Leaderboard.ControllerBase.ErrorId.REGISTER_API_FAILURE
                                || errorId == Leaderboard.ControllerBase.ErrorId.API_FAILURE
                                || errorId == Leaderboard.ControllerBase.ErrorId.INVALID_BOARD_ID)
                    {
                        m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_ACCESSFAILED, null);
                    }
                    else if (errorId == Leaderboard.ControllerBase.ErrorId.BEFORE)
                    {
                        m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_BEFORE, null);
                    }
                    else if (errorId == Leaderboard.ControllerBase.ErrorId.SERVICE_END)
                    {
                        m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_SERVICEEND, null);
                    }
                    else if (errorId == Leaderboard.ControllerBase.ErrorId.MAINTENANCE)
                    {
                        m_sceneGame.GetConfirmError().Open(ConfirmError.eType.LEADERBOARD_MAINTENANCE, null);
                    }
                }
            }
        }
    }

    public bool IsEnableUploadToLeaderboard()
    {
        // Uploads are allowed only when neither the DIP switches nor the user settings are flagged
        // as advantage settings.
        bool isEnable = !DipswManager.IsAdvantageSettings()     // ディップスイッチ有利設定
                            && !UserSettingsManager.IsAdvantageSettings();  // ユーザ設定有利設定

        return isEnable;
    }

    /// <summary>
    /// Checks run in a fixed order and the first failure is returned: 1 connection error, 2 patch
    /// needed (only if isPatch), 3 not signed in, 4 age restricted (only if isRestricted), 0 none.
    /// </summary>
    int GetNetworkError(bool isPatch, bool isRestricted)
    {
        bool isConnectionError = CommonSceneNetwork.GetNetSystem().IsConnectionError();
        if (isConnectionError)
        {
            Debug.Log("in Upload isConnectionError : " + isConnectionError);
            return 1;
        }

        bool isNeedPatch;
        if (isPatch)
        {
            isNeedPatch = CommonSceneNetwork.GetNetSystem().IsNeedPatch();
            if(isNeedPatch)
            {
                Debug.Log("in UploadScore  isNeedPatch : " + isNeedPatch);
                return 2;
            }
        }

        bool isSignedIn = CommonSceneNetwork.GetNetSystem().IsSignedIn();
        if (!isSignedIn)
        {
            Debug.Log("in Upload isSignedIn : " + isSignedIn);
            return 3;
        }

        if (isRestricted)
        {
            bool isAgeRestricted = CommonSceneNetwork.GetNetSystem().IsAgeRestricted();
            if (isAgeRestricted)
            {
                Debug.Log("in UploadScore  isAgeRestricted : " + isAgeRestricted);
                return 4;
            }
        }

        return 0;
    }
    
}
