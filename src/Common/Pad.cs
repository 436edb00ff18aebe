/*
 * One controller's input state: a 64-bit buttons value and four unsigned 16-bit analog stick axes.
 */
using System;
using UnityEngine;

public struct Pad
{
	public UInt64 _buttons;

	public UInt16 _analogLX;
	public UInt16 _analogLY;
	public UInt16 _analogRX;
	public UInt16 _analogRY;
}
