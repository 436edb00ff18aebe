/**
 * <summary>
 * スクリーンショット撮影管理クラス
 * </summary>
 */
public static class ScreenshotImpl
{
	/**
	 * <summary>
	 * 初期化処理
	 * 初期化結果を返却
	 * <result>0で成功 0以外で失敗(エラーコード返却)</result> 
	 * </summary>
	 */
	public static int Initialize()
	{
		// Does nothing and always returns 0, so callers always see success.
		return 0;
	}
	
	/**
	 * <summary>
	 * 終了処理
	 * 処理結果を返却
	 * <result>0で成功 0以外で失敗(エラーコード返却)</result> 
	 * </summary>
	 */
	public static int Term()
	{
		return 0;
	}

	/**
	 * <summary>
	 * 画像指定
	 * 画像設定処理
	 * <param name="filePath">画像パス</param>
	 * <param name="offsetX">画像表示オフセットX</param>
	 * <param name="offsetY">画像表示オフセットY</param>
	 * <result>0で成功 0以外で失敗</result> 
	 * </summary>
	 */
	public static int SetOverlayImage(string filePath, int offsetX, int offsetY)
	{
		// The arguments are not used; always returns 0.
		return 0;
	}
	
	/**
	 *  <summary>
	 * スクリーンショット情報記録
	 * ゲーム名、画像名、コメントを記録する
	 * <param name="photoTitle">写真のタイトル</param>
	 * <param name="gameTitle">ゲーム名</param>
	 * <param name="gameComment">画像に付加するコメント</param>
	 * <result>0で成功 0以外で失敗</result> 
	 * </summary>
	 */
	public static int SetParam(string photoTitle, string gameTitle, string gameComment)
	{
		// Nothing is recorded; always returns 0.
		return 0;
	}
	
	
	/**
	 * <summary>
	 * クラシックスに表示するタイトル名と画像に付加するコメント記録
	 * ゲーム名、画像名、コメントを記録する
	 * </summary>
	 */
	public static void SetClassicsParam()
	{
	}
	
	
	/**
	 * <summary>
	 * スクリーンショット機能を有効にする
	 * <result>0で成功 0以外で失敗</result> 
	 * </summary>
	 */
	public static int SetEnable()
	{
		// Changes no state; always returns 0.
		return 0;
	}
	
	/**
	 * <summary>
	 * スクリーンショット機能を無効にする
	 * <result>0で成功 0以外で失敗</result> 
	 * </summary>
	 */
	public static int SetDisable()
	{
		// Changes no state; always returns 0.
		return 0;
	}
}
