/*
 * Runs a two-button Cancel/Ok confirmation built from the Confirm components on ButtonCancel and
 * ButtonOk. Reset loads the message texture, resets both buttons, highlights Cancel and enables
 * input. Update ignores input while either button animates, moves the highlight with left and
 * right, and on Submit or Cancel disables input and starts the chosen button's decide animation.
 * Callers poll IsOk and IsCancel, which turn true only once the chosen button reports its
 * animation has ended.
 */
using UnityEngine;
using UnityEngine.UI;

public class ConfirmManager : MonoBehaviour
{
	Confirm m_confirmCancel;
	Confirm m_confirmOk;

	string m_fileName;

	public enum eResult{
		Cancel,
		Ok
	};

	eResult m_select;
	bool m_isEnable;

	/// <summary>
	/// True only when Cancel is the choice and the Cancel button's own Confirm component reports
	/// its animation ended.
	/// </summary>
	public bool IsCancel()
	{
		return (m_select == eResult.Cancel && m_confirmCancel.IsAnimationEnd());
	}

	public bool IsOk()
	{
		return (m_select == eResult.Ok && m_confirmOk.IsAnimationEnd());
	}

	/// <summary>
	/// Must be called before any input is read, since Awake leaves m_isEnable false.
	/// </summary>
	public void Reset(string name)
	{
        Debug.Log("in ConfirmManager Reset");

        m_fileName = name;
		SetTexture(m_fileName);
		m_confirmCancel.Reset();
		m_confirmOk.Reset();
		m_select = eResult.Cancel;
		Selected(m_select);
		m_isEnable = true;
	}

	public bool IsInAnimation()
	{
		return m_confirmCancel.IsInAnimation() || m_confirmOk.IsInAnimation();
	}

	// Use this for initialization
	void Awake ()
	{
		// ボタン.
		GameObject obj = GameObject.Find("ButtonCancel");
		// Button textures and size presets are set once in Awake; only the message text changes
		// per Reset.
		m_confirmCancel = obj.GetComponent<Confirm>();
		RawImage image = obj.GetComponent<RawImage>();
		image.texture = Resources.Load(FilePath.ConvertTextures(Title.GetName(), "game_opti_conf_003")) as Texture2D;
        TextureSize.AdjustXY(image, TextureSize.eType.MenuItem_ConfirmCursorCancel);
		
		obj = GameObject.Find("ButtonOk");
		m_confirmOk = obj.GetComponent<Confirm>();
		image = obj.GetComponent<RawImage>();
		image.texture = Resources.Load(FilePath.ConvertTextures(Title.GetName(), "game_opti_conf_002")) as Texture2D;
        TextureSize.AdjustXY(image, TextureSize.eType.MenuItem_ConfirmCursorOk);

		m_isEnable = false;
	}

	// Use this for initialization
	void Start ()
	{
	}

	private void Update ()
	{
		// This also blocks input while the decide animation plays after a choice.
		if (IsInAnimation()) {
			// ボタン連打防止.
			return;
		}

		if (m_isEnable) {
            bool isSubmit = PadInput.IsInput("Submit", false);
            bool isCancel = PadInput.IsInput("Cancel", false);


            bool isLeft = PadInput.IsNegativeStatus("Horizontal");
            bool isRight = PadInput.IsPositiveStatus("Horizontal");

			// 決定
            if (isSubmit) {
				Debug.Log("decide : " + m_select);
				Decided(m_select);

            } else if (isCancel) {
				// Cancel decides Cancel directly without moving the highlight first.
				m_select = eResult.Cancel;
				Decided(m_select);

            } else if (isLeft) {
                // Left selects Ok and right selects Cancel, the same layout as Confirm2Manager.
                m_select = eResult.Ok;
                Selected(m_select);

            } else if (isRight) {
                m_select = eResult.Cancel;
                Selected(m_select);

            }
		}
	}

    private void Decided(eResult result)
	{
		// Input stays off until the next Reset, so only one decision is made per Reset.
		m_isEnable = false;
		if(result == eResult.Cancel){
            AudioPlayer.Cancel();
			m_confirmCancel.OnDecide();
        }else if (result == eResult.Ok) {
            AudioPlayer.Decide();
            m_confirmOk.OnDecide();
        }
	}

    private void Selected(eResult select)
	{
        if (select == eResult.Cancel) {
            m_confirmCancel.OnSelect();
            m_confirmOk.OnDeselect();
        } else if (select == eResult.Ok) {
            m_confirmCancel.OnDeselect();
            m_confirmOk.OnSelect();
		}
	}

	private void SetTexture(string fileName)
	{
		string path = FilePath.ConvertTextures(Title.GetName(), fileName);
		Texture2D texture = Resources.Load(path) as Texture2D;

		// GetComponentInChildren also checks ConfirmImage itself, not only its children.
		RawImage image = GameObject.Find("ConfirmImage").GetComponentInChildren<RawImage>();
		
		image.texture = texture;
        TextureSize.AdjustXY(image, TextureSize.eType.MenuItem_ConfirmText);
	}



}
