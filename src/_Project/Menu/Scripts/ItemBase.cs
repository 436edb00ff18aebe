/*
 * Base for the menu item kinds, holding the menu manager and the explanation image file name read
 * from the item's data. It manages the ExplainImage and GradationImage pair, which are always
 * enabled or disabled together. Its virtual hooks are empty defaults, and Begin loads the
 * explanation texture and then shows it.
 */
using UnityEngine;
using UnityEngine.UI;

public class ItemBase
{
    protected MenuManager m_menuManager;

    string m_explainFileName;

    /// <summary>
    /// Field initializers run before the constructor body, so each new item looks up both objects
    /// when it is created.
    /// </summary>
    RawImage m_explainImage = GameObject.Find("ExplainImage").GetComponent<RawImage>();
    RawImage m_gradationImage = GameObject.Find("GradationImage").GetComponent<RawImage>();

    /// <summary>
    /// Creating an item hides both images until Begin shows them.
    /// </summary>
    public ItemBase(string[] data, MenuManager menuManager)
    {
        m_menuManager = menuManager;

        m_explainImage.enabled = false;
        m_gradationImage.enabled = false;

        m_explainFileName = ItemType.Get(data, ItemType.eType.explain);
    }

    public virtual void Update(Item item)
    {
    }

    public virtual void Init()
    {
    }

    public virtual void Begin()
    {
        // SetDisplayExplainImage runs after loading and enables both images whenever the file name
        // is non-empty, whether or not the texture loaded.
        SetExplainImage();
        SetDisplayExplainImage(true);
    }

    // next: 次の状態.
    public virtual void End(int next)
    {
    }

	// ボタン表示アニメーションが終了したら呼ばれる
	public virtual void OnAnimationEnd()
	{
	}

	public virtual void SetLivesChanged(bool isOther)
	{
	}

	public virtual void UpdateText()
	{
	}

    public void SetDisplayExplainImage(bool isDisplay)
    {
        // An empty file name keeps both images hidden even when display is requested.
        if (isDisplay && (m_explainFileName.CompareTo(string.Empty) != 0))
        {
            m_explainImage.enabled = true;
            m_gradationImage.enabled = true;
        }
        else
        {
            m_explainImage.enabled = false;
            m_gradationImage.enabled = false;
        }
    }

    void SetExplainImage()
    {
        if (m_explainFileName.CompareTo(string.Empty) != 0)
        {
            string path = FilePath.ConvertTextures(Title.GetName(), m_explainFileName);
            Texture2D texture = Resources.Load(path) as Texture2D;

            if (texture != null)
            {
                m_explainImage.texture = texture;
                TextureSize.AdjustXY(m_explainImage, TextureSize.eType.MenuExplain);
            }
            else
            {
                m_explainImage.enabled = false;
                m_gradationImage.enabled = false;
            }
        }
        else
        {
            m_explainImage.enabled = false;
            m_gradationImage.enabled = false;
        }
    }
}
