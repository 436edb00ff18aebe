/*
 * Runs a two-choice Cancel/Ok confirmation on the "PanelConfirm2" panel and reports the choice
 * through a callback. Open loads the message texture, shows the panel's images, selects Cancel and
 * enables the dialog. Update then reads pad input each frame until a choice is decided. Deciding
 * fires the cursor animator's "start" trigger. Once that animation has finished, Update calls the
 * callback with true for Ok and closes the panel. SetEnableControl lets another component, such as
 * ConfirmError, freeze input while it sits on top without cancelling a decision already made.
 */
using UnityEngine;
using UnityEngine.UI;

public class Confirm2Manager : MonoBehaviour
{
    public enum eResult {
		Cancel,
		Ok
	};

	/// <summary>
	/// Receives true when Ok was decided and false for Cancel; it is stored by Open and called from
	/// Update without a null check, so Open needs a non-null callback.
	/// </summary>
	public delegate void funcSetResult(bool isOk);
	private funcSetResult m_funcSetResult;

    private eResult m_select;
	private bool m_isEnable;
	private bool m_isDecided;

    private RawImage m_imageCursor;

    /// <summary>
    /// Gates only the input-reading branch of Update, so a decision already made still completes
    /// while control is disabled.
    /// </summary>
    private bool m_isEnableControl = true;

    public void SetClose()
    {
        this.Close();
    }

    public void SetEnableControl(bool isEnable)
    {
        m_isEnableControl = isEnable;
    }

	public bool IsWorking()
	{
		return m_isEnable;
	}

    void SetTexture(string confirmFileName)
	{
        // The code relies on at least three RawImages in hierarchy order: index 0 background, 1
        // cursor, 2 message text.
        RawImage[] images = GameObject.Find("PanelConfirm2").GetComponentsInChildren<RawImage>();
        foreach (RawImage image in images)
        {
            image.enabled = true;
        }

		Texture2D texture = Resources.Load(FilePath.ConvertTextures(Title.GetName(), confirmFileName)) as Texture2D;
        images[2].texture = texture;

        // 大きさ調整.
        TextureSize.AdjustXY(images[0], TextureSize.eType.MenuItem_ConfirmBg);
        // The cursor starts on the Cancel preset, matching the Cancel selection that Open sets.
        TextureSize.AdjustXY(images[1], TextureSize.eType.MenuItem_ConfirmCursorCancel);
        TextureSize.AdjustXY(images[2], TextureSize.eType.MenuItem_ConfirmText);

        m_imageCursor = images[1];
	}
	
    private void Close()
	{
        // This is the same input-history reset that ConfirmError uses to stop repeated decide
        // presses.
        HistoryInput.Reset();

        RawImage[] images = GameObject.Find("PanelConfirm2").GetComponentsInChildren<RawImage>();
        foreach (RawImage image in images)
        {
            image.enabled = false;
        }

		m_isEnable = false;
	}

    /// <summary>
    /// SetTexture runs before m_isEnable turns true, so the images and cursor are ready before
    /// Update reads any input.
    /// </summary>
    public void Open(string fileName, funcSetResult func)
	{
		m_funcSetResult = func;
		SetTexture(fileName);

        m_select = eResult.Cancel;
		m_isEnable = true;
		m_isDecided = false;
	}

	// Use this for initialization
	void Start ()
	{
		m_select = eResult.Cancel;
		m_isEnable = false;
        m_isEnableControl = true;
	}

	// Update is called once per frame
	void Update ()
	{
		if (m_isEnable) {
			if (!m_isDecided) {
                if (m_isEnableControl)
                {
                    bool isSubmit = PadInput.IsInput("Submit", false);
                    bool isCancel = PadInput.IsInput("Cancel", false);

                    bool isLeft = PadInput.IsNegativeStatus("Horizontal");
                    bool isRight = PadInput.IsPositiveStatus("Horizontal");

                    // The else-if chain handles only one input per frame, with priority Submit,
                    // Cancel, left, right.
                    if (isSubmit)
                    {
                        Debug.Log("decide : " + m_select);
                        Decided(m_select);
                    }
                    else if (isCancel)
                    {
                        // Cancel forces the Cancel choice and moves the cursor there before
                        // deciding, even if Ok was highlighted.
                        m_select = eResult.Cancel;
                        Selected(m_select);
                        Decided(m_select);
                    }
                    else if (isLeft)
                    {
                        // The move sound plays only when the selection actually changes. Pressing
                        // left on Cancel plays it and switches to Ok; pressing left again on Ok
                        // stays silent.
                        if (m_select == eResult.Cancel)
                        {
                            AudioPlayer.Param();
                        }
                        m_select = eResult.Ok;
                        Selected(m_select);
                    }
                    else if (isRight)
                    {
                        if (m_select == eResult.Ok)
                        {
                            AudioPlayer.Param();
                        }
                        m_select = eResult.Cancel;
                        Selected(m_select);
                    }
                }
			} else {
                // After a decision, Update waits until the animator is neither in a transition nor
                // in the blink state.
                Animator anim = GameObject.Find("Confirm2Cursor").GetComponent<Animator>();
                if (!anim.IsInTransition(0)) {
					if (!anim.GetCurrentAnimatorStateInfo(0).IsName("CursorAnimation.CursorBlink")) {
						// Close clears m_isEnable, so the callback fires once per Open.
						m_funcSetResult(m_select == eResult.Ok);
						this.Close();
                    }
				}
			}
		}
	}

    /// <summary>
    /// Setting m_isDecided switches Update from reading input to waiting for the cursor animation.
    /// </summary>
    private void Decided(eResult result)
	{
		m_isDecided = true;
        Animator anim = GameObject.Find("Confirm2Cursor").GetComponent<Animator>();
		anim.SetTrigger("start");
		if(result == eResult.Cancel){
            AudioPlayer.Cancel();
        }else if (result == eResult.Ok) {
            AudioPlayer.Decide();
        }
	}
    /// <summary>
    /// One cursor image is shared by both choices; it is moved between them by applying the Ok or
    /// Cancel size preset.
    /// </summary>
    private void Selected(eResult select)
	{
        if (select == eResult.Cancel) {
            TextureSize.AdjustXY(m_imageCursor, TextureSize.eType.MenuItem_ConfirmCursorCancel);
        } else if (select == eResult.Ok) {
            TextureSize.AdjustXY(m_imageCursor, TextureSize.eType.MenuItem_ConfirmCursorOk);
		}
	}
}
