/*
 * Event data carrying one rectangle, set only by the constructor; the parameterless form leaves it
 * empty.
 */
using System;
using System.Drawing;

namespace CyviVo.Model
{
	/// <summary>
	/// ScreenArea側でメインウィンドウを呼ぶときの引数をイベント送信のListに渡す。
	/// </summary>
	public class ScreenAreaEventArgs : EventArgs
	{
		public ScreenAreaEventArgs()
		        : base()
		{
		}

		public ScreenAreaEventArgs(Rectangle area)
			: base()
		{
			this.ScreenArea = area;
		}

		public Rectangle ScreenArea { get; private set; }
	}
}
