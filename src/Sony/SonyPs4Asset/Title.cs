/*
 * Holds the build's title index and looks up the internal and display names for it from parallel
 * arrays.
 */
using UnityEngine;

public class Title
{
	// リリースパック時、サーバーに存在するビルド時はCHANGE書き換え スクリプトにより自動で行われます
	public const string m_index = "1";
	// リリースパック時、サーバーに存在するビルド時はCHANGE書き換え スクリプトにより自動で行われます
	public const string m_dll = "Release_1";
	// サーバーに存在するビルド時はCHANGE書き換え スクリプトにより自動で行われます
	public const int MAX = 4;

	static string[] m_name = {
		"Digdug",
		"Galaga",
		"Mspacman",
		"Pacman"
	};

	static string[] m_officialName = {
		"DIG DUG",
		"GALAGA",
		"Ms. PAC-MAN",
		"PAC-MAN"
	};

	public static string GetName()
	{
		return m_name [GetIndex ()];
	}

	/// <summary>
	/// The constant "1" parses to 1, which selects the second entry of both name arrays.
	/// </summary>
	public static int GetIndex()
	{
		return int.Parse (Title.m_index);
	}

	public static string GetOfficialFullName()
	{
		return "ARCADE GAME SERIES: " + GetOfficialTitleName ();
	}

	public static string GetOfficialTitleName()
	{
		return m_officialName [GetIndex ()];
	}
}
