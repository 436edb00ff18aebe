/// <summary>
/// A static pass-through to ScreenshotImpl. It covers setup and teardown of screenshot support, an
/// overlay image with offsets, photo and game title metadata or the default set, and turning
/// capture on or off. The int results are ScreenshotImpl's own return codes.
/// </summary>
public static class Screenshot
{
	// スクリーンショット機能を初期化する
	public static int Initialize()
	{
		return ScreenshotImpl.Initialize();
	}

	// スクリーンショット機能の後始末
	public static int Term()
	{
		return ScreenshotImpl.Term();
	}

	// 使用するオーバーレイ画像の登録
	public static int SetOverlayImage(string filePath, int offsetX, int offsetY)
	{
		return ScreenshotImpl.SetOverlayImage( filePath, offsetX, offsetY );
	}

	public static int SetParam(string photoTitle, string gameTitle, string gameComment)
	{
		return ScreenshotImpl.SetParam( photoTitle, gameTitle, gameComment );
	}

	// クラシックス用のデフォルトメタデータを設定する
	public static void SetClassicsParam()
	{
		ScreenshotImpl.SetClassicsParam();
	}

	// スクリーンショットテイクを有効化する
	public static int SetEnable()
	{
		return ScreenshotImpl.SetEnable();
	}

	// スクリーンショットテイクを無効化する
	public static int SetDisable()
	{
		return ScreenshotImpl.SetDisable();
	}
}
