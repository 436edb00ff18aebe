/*
 * Shows a spinning save indicator on the RawImage found on the object named PanelSaving. Begin and
 * End toggle it, and SetSize resizes it.
 */
using UnityEngine;
using UnityEngine.UI;

public class SavingIcon : MonoBehaviour {

	RawImage m_icon = null;

	/// <summary>
	/// Start must have run first, since m_icon is null until then; the same holds for End and
	/// SetSize.
	/// </summary>
	public void Begin()
	{
		m_icon.enabled = true;
	}

	public void End()
	{
		m_icon.enabled = false;
	}

	public void SetSize(bool isSmall)
	{
		if(isSmall)
		{
			// 小さく
			m_icon.rectTransform.sizeDelta = new Vector2( 50 , 50 );

			const float posX = 230f;
			const float posY = -71;
			m_icon.rectTransform.anchoredPosition = new Vector2( posX , posY );
		}
		else
		{
			// 大きく
			m_icon.rectTransform.sizeDelta = new Vector2( 100 , 100 );
			m_icon.rectTransform.anchoredPosition = new Vector2( 0, 0 );
		}
	}


	void Start()
	{
		m_icon = GameObject.Find( "PanelSaving" ).GetComponent<RawImage>();
		m_icon.color = new Color32( 0x00, 0xB2, 0xFF, 0xFF );
	}
	void Update () {
		if( m_icon.enabled )
		{
			// Turns 30 degrees clockwise every frame while shown.
			m_icon.transform.Rotate (0, 0, -30);
		}
	}

}
