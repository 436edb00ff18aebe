/*
 * Identifies the running player platform from Unity's Application.platform and gives its short
 * code string.
 */
using UnityEngine;

public class Platform {
	public static bool IsX64() {
		return Application.platform == RuntimePlatform.WindowsPlayer;
	}

	public static bool IsPS4() {
		return Application.platform == RuntimePlatform.PS4Player;
	}

	public static bool IsXB1() {
		return Application.platform == RuntimePlatform.XboxOnePlayer;
	}

	public static string GetPlatformString() {
		if (IsPS4()) {
			return "PS4";
		} else if (IsXB1()) {
			return "XB1";
		} else if (IsX64()) {
			return "X64";
		}

		// Any other runtime, including the editor, yields an empty string.
		return string.Empty;
	}
}
