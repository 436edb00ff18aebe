/*
 * A menu entry that wraps one ItemBase subclass, chosen in Add from the entry's type string.
 * Lifecycle, text and display calls are forwarded to that item, and each forwarding method does
 * nothing when no item was created. IsInAnimation checks the cursor animator on CursorLImage. When
 * it sees the animation go from running to stopped, it tells the item through OnAnimationEnd, so
 * that notice only arrives if IsInAnimation is polled.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class Item : MonoBehaviour
{
	Animator m_animatorCursor;

	ItemBase m_item;

	bool m_preIsInAnimation;

	// Use this for initialization
	void Awake ()
	{
		GameObject obj = GameObject.Find("CursorLImage");
        // GetComponent returns null when CursorLImage has no Animator; the warning is logged but
        // the methods that use the animator do not check for it.
        m_animatorCursor = obj.GetComponent<Animator>();
        if (m_animatorCursor == null)
        {
            Debug.LogWarning("null animator");
        }

		m_preIsInAnimation = false;
	}

	// Use this for initialization
	void Start ()
	{
	}
	
	// Update is called once per frame
	void Update ()
	{
    }

    public void InitItem()
    {
        if (m_item != null)
        {
            m_item.Init();
        }
    }

    public void UpdateItem()
    {
		if (m_item != null)
		{
			m_item.Update(this);            
		}
    }

	public void EndItem()
	{
		if (m_item != null)
		{
			m_item.End(-1);
		}
	}

    /// <summary>
    /// Edge detection across calls: if one call finds the blink state and the next finds neither
    /// blink nor a transition, the second call fires OnEventDecideAnimationEnd once.
    /// </summary>
    public bool IsInAnimation()
    {
		bool preIsInAnimation = m_preIsInAnimation;

		bool isInAnim = m_animatorCursor.IsInTransition(0);
		isInAnim = isInAnim || m_animatorCursor.GetCurrentAnimatorStateInfo(0).IsName("CursorAnimation.CursorBlink");

		m_preIsInAnimation = isInAnim;

		// 決定してカーソルの点滅が終わったら通知する.
		if (preIsInAnimation && !isInAnim) {
			OnEventDecideAnimationEnd();
		}

        return isInAnim;
    }



    public void SetDisplayExplainImage(bool isDisplay)
    {
        if (m_item != null)
        {
            m_item.SetDisplayExplainImage(isDisplay);
        }
    }

	public void SetLivesChanged(bool isOther)
	{
		if (m_item != null) {
			m_item.SetLivesChanged(isOther);
		}
	}

	public void UpdateText()
	{
		if (m_item != null) {
			m_item.UpdateText();
		}
	}

    /// <summary>
    /// Fires the blink on the cursor animator; its end is reported later through IsInAnimation.
    /// </summary>
    public void OnDecide()
	{
		AudioPlayer.Decide();
		m_animatorCursor.SetTrigger("start");
	}

    public void OnSelect()
	{
        if (m_item != null)
        {
            m_item.Begin();
        }
	}

    public void OnDeselect()
	{
	}

	public void OnEventDecideAnimationEnd()
	{
		if (m_item != null) {
			m_item.OnAnimationEnd();
		}
	}

	/// <summary>
	/// If the type is missing or not in the dictionary, m_item is left as it was. The no argument
	/// is passed only to the select and selectround types.
	/// </summary>
	public void Add(string[] data, int no, MenuManager menuManager)
	{
		string itemType = ItemType.Get(data, ItemType.eType.type);
		if (itemType != null) {
			// Maps the type string to the case number used by the switch below.
			Dictionary<string, int> itemTypeDictionary = new Dictionary<string, int>(7)
			{
				{"link", 		0},
				{"select", 		1}, 
				{"selectround", 2}, 
				{"screen",		3}, 
				{"picture",		4}, 
				{"exec",		5}, 
				{"leaderboard", 6}
			};
			int itemTypeID = 0;
			if (itemTypeDictionary.TryGetValue(itemType, out itemTypeID)) {

				switch (itemTypeID) {
				    case 0: m_item = new ItemLink(data, menuManager);			break;
				    case 1: m_item = new ItemSelect(data, no, menuManager);			break;
				    case 2: m_item = new ItemSelectRound(data, no, menuManager);	break;
				    case 3: m_item = new ItemScreen(data, menuManager);			break;
				    case 4: m_item = new ItemPicture(data, menuManager);			break;
				    case 5: m_item = new ItemExec(data, menuManager);				break;
				    case 6: m_item = new ItemLeaderboard(data, menuManager);		break;
				}
			}
		}
	}
}
