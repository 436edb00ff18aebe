/*
 * テクスチャフォーマット識別子
 */
public enum GT_TEXTURE_FORMAT
{
    /// <summary>
    /// Because this is the zero value, it is also the default for any GT_TEXTURE_FORMAT field left
    /// unset.
    /// </summary>
    GT_TEXTURE_FORMAT_R8G8B8A8_UNORM = 0,         // R8G8B8A8形式テクスチャ（※Unityで仕様）
    GT_TEXTURE_FORMAT_B8G8R8A8_UNORM              // B8G8R8A8形式テクスチャ（※DirectXで仕様）
};
