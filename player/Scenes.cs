// The scenes: the objects and components that each scene's scripts look up, as the Unity
// editor would have laid them out (names and children in the order the code indexes them).
using System;
using UnityEngine;
using UnityEngine.UI;

static class Scenes
{
    static GameObject Obj(string name, GameObject parent, params Type[] components)
    {
        GameObject go = new GameObject(name, components);
        if (parent != null) go.transform.SetParent(parent.transform);
        foreach (RawImage image in go.GetComponents<RawImage>()) image.enabled = false;
        return go;
    }

    static GameObject Image(string name, GameObject parent = null)
    {
        return Obj(name, parent, typeof(RawImage));
    }

    public static void Build(string scene)
    {
        switch (scene)
        {
            case "SceneLogo": BuildLogo(); break;
            case "SceneTop": BuildTop(); break;
            case "SceneGame": BuildGame(); break;
            case "NetDebug": BuildNetDebug(); break;
            default: throw new ArgumentException("no scene " + scene);
        }
    }

    static void Confirm()
    {
        Image("ConfirmBg");
        Image("ConfirmText");
    }

    static void Audio(params string[] names)
    {
        GameObject player = Obj("AudioPlayer", null, typeof(AudioPlayer));
        foreach (string name in names) Obj(name, player, typeof(AudioSource));
    }

    static void BuildLogo()
    {
        Obj("SceneLogo", null, typeof(SceneLogo), typeof(ConfirmError));
        Confirm();
        Image("LogoCautionImage", Obj("LogoCaution", null));
        Image("LogoCompanyImage", Obj("LogoCompany", null));
        Obj("Main Camera", null, typeof(Camera)).tag = "MainCamera";
        Obj("Fade", null, typeof(Fade));
        Image("PanelFade");
    }

    static void BuildTop()
    {
        Obj("SceneTop", null, typeof(SceneTop), typeof(ConfirmError));
        Confirm();
        Obj("PanelSaving", null, typeof(RawImage), typeof(SavingIcon));
        Obj("PanelLoading", null, typeof(RawImage), typeof(LoadingIcon));
        foreach (string name in new[] { "TopImage", "RightsImage", "IndicatorImage", "PushAImage", "AccountImage" }) Image(name);
        Obj("AccountText", null, typeof(Text));
        Audio("BGM", "SE_Decide");
    }

    static void BuildGame()
    {
        Obj("Scene", null, typeof(SceneGame), typeof(ConfirmError), typeof(WindowFocus));
        Obj("PanelLoading", null, typeof(RawImage), typeof(LoadingIcon));
        Obj("PanelSaving", null, typeof(RawImage), typeof(SavingIcon));
        Image("IndicatorImage");
        Obj("ArcadeScreenQuad", null, typeof(MeshRenderer), typeof(MeshFilter), typeof(AudioController), typeof(AudioSource));
        GameObject bg = Obj("PanelBG", null);
        for (int i = 0; i < 3; i++) Image("BG" + i, bg);

        GameObject pause = Image("PanelPause");
        foreach (string name in new[] { "OptionImage", "ItemsImage", "ItemsImageBack", "ItemsImageBackR", "ExplainImage", "GradationImage" }) Image(name, pause);
        GameObject page = Obj("PanelPage", pause);
        for (int i = 0; i < 8; i++) Obj("Text", Obj("Button" + i, page, typeof(Button), typeof(Item)), typeof(Text));
        GameObject select = Obj("PanelSelect", pause);
        for (int i = 0; i < 5; i++) Image("Select" + i, select);
        Obj("CursorLImage", pause, typeof(RawImage), typeof(Animator));
        foreach (string name in new[] { "CursorRImage", "SelectArrowL", "SelectArrowR" }) Image(name, pause);
        Obj("NumberText", pause, typeof(Text));
        Obj("BlackImage", pause, typeof(Image)).GetComponent<Image>().enabled = false;
        foreach (string name in new[] { "Picture", "ArrowL", "ArrowR" }) Image(name, pause);
        GameObject board = Obj("PanelLeaderboard", pause);
        foreach (string name in new[] { "LeaderboardWindow", "LeaderboardCursorRank", "LeaderboardCursorGenre", "LeaderboardText", "RankArrowL", "RankArrowR" }) Image(name, board);
        for (int i = 0; i < 15; i++)
        {
            GameObject row = Obj("LeaderboardButton" + i, board);
            foreach (string name in new[] { "Rank", "Name", "Score" }) Obj(name, row, typeof(Text));
        }
        Obj("Text", Obj("LeaderboardButton", board), typeof(Text));

        GameObject confirm2 = Obj("PanelConfirm2", null, typeof(Confirm2Manager));
        Image("Confirm2Bg", confirm2);
        Obj("Confirm2Cursor", confirm2, typeof(RawImage), typeof(Animator)).GetComponent<RawImage>().enabled = false;
        Image("Confirm2Text", confirm2);
        Confirm();
        Audio("BGM", "BGMMenu", "SE_Decide", "SE_Param", "SE_Cancel", "SE_Move", "SE_Picture", "SE_Screen");
    }

    static void BuildNetDebug()
    {
        GameObject root = Obj("NetDebug", null, typeof(NetDebugMenu));
        NetDebugMenu menu = root.GetComponent<NetDebugMenu>();
        Text Label(string name) { return Obj(name, root, typeof(Text)).GetComponent<Text>(); }
        menu.m_WorkingStatusTextLabel = Label("WorkingStatus");
        menu.m_AchievementIdLabel = Label("AchievementId");
        menu.m_UplaodRankingPointLabel = Label("RankingPoint");
        menu.m_DownloadTotalRankingPageLabel = Label("TotalRankingPage");
        menu.m_DownloadMyRankingPageLabel = Label("MyRankingPage");
        menu.m_DownloadFriendRankingPageLabel = Label("FriendRankingPage");
        menu.m_GameProgressValueLabel = Label("GameProgress");
        menu.m_StatsScoreValueLabel = Label("StatsScore");
        menu.m_UploadPresenceIdLabel = Label("PresenceId");
    }
}
