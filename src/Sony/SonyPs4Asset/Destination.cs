/*
 * Reports the build's region by comparing the constant destination code with each fixed region
 * string.
 */
using UnityEngine;

public class Destination {

	// リリースパック時、サーバーに存在するビルド時はCHANGE書き換え スクリプトにより自動で行われます
	public const string m_dest = "JP";
	
	public static bool IsJP()
	{
		return ( m_dest.CompareTo ( "JP" ) == 0 );
	}

	public static bool IsUS()
	{
		return ( m_dest.CompareTo ( "US" ) == 0 );
	}

	public static bool IsEU()
	{
		return ( m_dest.CompareTo ( "EU" ) == 0 );
	}

}
