/*
 * Lists pad inputs with consecutive values from 0. It covers the four directions of two sticks,
 * eight buttons, eight fixed buttons, coin and start, then repeat variants of buttons 1–8 and edge
 * variants of buttons 1–8, coin and start.
 */
using UnityEngine;

public class PadDefine
{
	public enum Button
	{
		lUp = 0,         lRight,         lDown,         lLeft,
		rUp,             rRight,         rDown,         rLeft,
		button1,         button2,        button3,       button4,
		button5,         button6,        button7,       button8,
		buttonFix1,      buttonFix2,     buttonFix3,    buttonFix4,
		buttonFix5,      buttonFix6,     buttonFix7,    buttonFix8,
		/// <summary>
		/// start is 25, so button1Repeat is 26, button1Edge is 34 and startEdge is 43.
		/// </summary>
		coin,            start,

		// ここから下の順番を入れ替えるとゲーム内の絵文字の設定と合わなくなるっす。
		button1Repeat, button2Repeat, button3Repeat, button4Repeat,
		button5Repeat, button6Repeat, button7Repeat, button8Repeat,

		button1Edge, button2Edge, button3Edge, button4Edge,
		button5Edge, button6Edge, button7Edge, button8Edge,

		coinEdge, startEdge,

	}
}
