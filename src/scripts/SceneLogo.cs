/*
 * Plays the startup logos before the title scene. A caution logo is shown when the language check
 * passes, then the company logo; each is held for its time and swapped after a fade-out, with the
 * camera background set to each entry's colour. Awake also creates the save system and network
 * objects, and Update handles suspend/resume, sequences and the error popup before advancing the
 * logos. After the last logo the scene changes to TOP.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;


// ロゴ情報.
struct LogoProperty
{
	public string fileName;
	public float second;
	public bool isSkip;
	public Color backGround;


	// イニシャライザ.
	public LogoProperty(string name, float sec, bool skip, Color color)
	{
		fileName = name;
		second = sec;
		isSkip = skip;
		backGround = color;
	}
}


public class SceneLogo : MonoBehaviour
{
	private List<LogoProperty> m_logoProperty = new List<LogoProperty>();
	private const float TIME_CAUTION = 3.0f;
	private const float TIME_COMPANY = 1.0f;

	private float m_timer;
	private int m_current;

	private ConfirmError m_confirmError;


	// 前にだすのは日本のみ.
	private bool IsOnlyJP()
	{
		return Language.IsJ(true);
	}//IsOnlyJP()


	// 初期化.
	private void Awake()
	{
		FPS.SetFrameRate();

		ConvertInput.Init();
		HistoryInput.Init();

		SaveLoad.Create();

		m_confirmError = GetComponent<ConfirmError>();

		// 表示切替.
		bool isSkip = false;

		RawImage image = GameObject.Find("LogoCaution").GetComponentInChildren<RawImage>();
		TextureSize.AdjustXY(image, TextureSize.eType.FullHD);
		image.enabled = false;
		if (IsOnlyJP())
		{
			image.enabled = true;
			// Added first so the caution screen comes before the company logo. Otherwise its image
			// stays hidden.
			m_logoProperty.Add(new LogoProperty("LogoCaution", TIME_CAUTION, isSkip, new Color(0.122f, 0.122f, 0.122f)));
		}
		image = GameObject.Find("LogoCompany").GetComponentInChildren<RawImage>();
		TextureSize.AdjustXY(image, TextureSize.eType.FullHD);
		image.enabled = true;

		m_logoProperty.Add(new LogoProperty("LogoCompany", TIME_COMPANY, isSkip, new Color(0.122f, 0.122f, 0.122f)));

		// 最初の背景色.
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		// The first entry's colour is applied here, and ChangeNextLogo sets each later one.
		mainCamera.GetComponent<Camera>().backgroundColor = m_logoProperty[0].backGround;

		CommonSceneNetwork.CreateAll();
		Screenshot.SetClassicsParam();
	}//Awake()

	// ゲーム初期化.
	private void Start()
	{
		m_current = 0;
		m_timer = 0.0f;
	}//Start()

	// 終了時.
	private void OnDestroy()
	{
		m_logoProperty.Clear();
	}//OnDestroy()

	private void Update()
	{
		SaveLoad.Update();

		SuspendAndResume.eState state = SuspendAndResume.eState.NONE;
		bool isChange = SuspendAndResume.IsSusupendOrResume(ref state);
		if (isChange)
		{
			if (state == SuspendAndResume.eState.SUSPEND)
			{
				AppStatus.ReadyToSuspend();
				AppStatus.Update();

				Debug.Log("suspend");
				return;
			}
			else if (state == SuspendAndResume.eState.RESUME)
			{
				var profile = new UserProfile();
				if (ProfileManager.GetCurrent(ref profile))
				{
					CommonSceneNetwork.GetNetSystem().RequestParentalControl(profile.m_name);
				}
				// レジューム処理をします.
				Debug.Log("resume");
				SuspendAndResume.ProcessResume();
			}
		}

		AppStatus.Update();

		ItemScreen.UpdateScreenFullResolution();

		// シーケンス中はメインループを動かしたくない.
		bool isEndSequence = SequenceManager.Update();
		if (isEndSequence) { return; }

		if (m_confirmError.IsWorking()) { return; }

		// フェードが終わるまで何もできない.
		if (Fade.IsFadeOut()) { return; }
		if (Fade.IsFadeIn()) { return; }
		// フェードが終了したのでロゴを切り替える.
		if (Fade.IsEndFadeOut())
		{
			// A finished fade-out moves to the next logo and fades it in. Past the last entry, the
			// check below switches to TOP.
			int preLogo = m_current;
			m_current++;
			if (m_current < m_logoProperty.Count)
			{
				ChangeNextLogo(preLogo, true);
			}
		}

		// ロゴは最後まで表示したら次のシーンへ.
		if (m_current >= m_logoProperty.Count)
		{
			SequenceManager.SetScene(eScene.TOP);
			return;
		}

		// 最終入力から0.05f秒は入力ができない、50%速度変更ができるゲームのため.
		bool isNotHistoryCount = HistoryInput.Update(Time.deltaTime);
		// An early return here also skips HistoryInput.Reset for the frame.
		if (!isNotHistoryCount) { return; }

		// 時間経過してたらロゴフェードを始める前段階.
		m_timer += Time.deltaTime;
		// Example: the company entry is held until more than 1.0 s of deltaTime has accumulated
		// before its fade-out starts. ChangeNextLogo sets m_timer back to 0.
		if (m_timer > m_logoProperty[m_current].second)
		{
			Fade.SetFadeOut();
		}
		// 待てない処理中.
		else
		{
			// スキップがおすと即時切り替え.
			bool isSubmit = PadInput.IsInput("Submit", false);
			if (m_logoProperty[m_current].isSkip)
			{
				if (isSubmit)
				{
					int preLogo = m_current;
					m_current++;
					if (m_current < m_logoProperty.Count)
					{
						ChangeNextLogo(preLogo, false);
					}
				}
			}
		}//isWait

		HistoryInput.Reset();
	}//Update()

	// ロゴ切替.
	private void ChangeNextLogo(int preLogo, bool isFadeIn)
	{
		// ロゴ切替.
		LogoProperty prevProperty = m_logoProperty[preLogo];
		GameObject preLogoCompany = GameObject.Find(prevProperty.fileName);
		// The previous logo is found by its fileName, so the scene object must carry exactly that
		// name.
		preLogoCompany.SetActive(false);

		m_timer = 0.0f;
		if (isFadeIn)
		{
			Fade.SetFadeIn();
		}

		// 背景色.
		GameObject mainCamera = GameObject.FindGameObjectWithTag("MainCamera");
		mainCamera.GetComponent<Camera>().backgroundColor = m_logoProperty[m_current].backGround;
	}//ChangeNextLogo()

	public ConfirmError GetConfirmError()
	{
		return m_confirmError;
	}
}//SceneLogo
