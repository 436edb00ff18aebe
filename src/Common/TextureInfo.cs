/*
 * Describes a texture by its pixel size and format, a rectangle to cut out of it, and a rotate
 * flag. The size fields are unsigned, while the rectangle fields are signed Int32.
 */
using System;
using UnityEngine;

// テクスチャ構造体
public struct TextureInfo
{
	public UInt32 _textureW;						// テクスチャ幅（px）
	public UInt32 _textureH;                       // テクスチャ高さ（px）
	
	public GT_TEXTURE_FORMAT _format;              // テクスチャフォーマット

	public Int32 _rectX;                           // 切り出し開始left（px）
	public Int32 _rectY;                           // 切り出し開始top（px）
	public Int32 _rectW;                           // 切り出し幅（px）
	public Int32 _rectH;                           // 切り出し高さ（px）
	public int _rotate;                           // 回転フラグ
};
