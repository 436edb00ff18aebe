/*
 * Static store for the screen transform, its original position and scale, and the background
 * images, filled by ItemScreen.Initialize.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public static class ScreenInfo
{
			public static Transform m_screenTransform = null;
			public static Vector3   m_posOriginal     = new Vector3 ();
			public static Vector3   m_scaleOriginal   = new Vector3 ();
			public static readonly List<RawImage> m_bgImage = new List<RawImage> (2);
}
