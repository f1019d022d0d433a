using System;
using System.Runtime.InteropServices;
using System.Drawing;

namespace CyviVo
{
	/// <summary>
	/// 動的ライブラリのエントリ・ポイントファンクションを定義しているクラスです。
	/// </summary>
	public sealed class NativeMethods
	{
        #region dwmapi.dll

        public NativeMethods() { }

		/// <summary>
		/// With PreserveSig false, a failing HRESULT is thrown as an exception instead of returned,
		/// which IsDwmSupported relies on.
		/// </summary>
		[DllImport("dwmapi.dll", PreserveSig = false)]
		public static extern void DwmEnableComposition(bool fEnable);

		[DllImport("dwmapi.dll", PreserveSig = false)]
		public static extern bool DwmIsCompositionEnabled();
        #endregion

        #region user32.dll

        [DllImport("user32.dll")]
		public static extern IntPtr WindowFromPoint(Point point);

        [DllImport("user32.dll")]
        public static extern bool ScreenToClient(IntPtr handle, ref Point point);

        [DllImport("user32.dll")]
        public static extern IntPtr ChildWindowFromPointEx(IntPtr hWndParent, Point pt, uint uFlags);

        [DllImport("user32.dll")]
        public static extern bool ClientToScreen(IntPtr hwnd, ref Point lpPoint);

        [DllImport("user32.dll")]
        public static extern bool IsChild(IntPtr hWndParent, IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetParent(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindow(IntPtr hWnd, uint uCmd);

        [DllImport("user32.dll")]
        public static extern bool GetWindowRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// Wraps the Win32 call, throwing on failure and giving the result as a width and height.
        /// </summary>
        public static System.Drawing.Rectangle GetWindowRect(IntPtr hWnd)
        {
            RECT rectRes = new RECT();
            if (!GetWindowRect(hWnd, ref rectRes))
            {
                throw new Exception("GetWindowRect failed");
            }

            return rectRes.ToRectangle();
        }



        [DllImport("user32.dll")]
        public static extern bool GetClientRect(IntPtr hWnd, ref RECT lpRect);

        /// <summary>
        /// The client rectangle is in client coordinates, so X and Y are always 0 here.
        /// </summary>
        public static System.Drawing.Rectangle GetClientRect(IntPtr hWnd)
        {
            RECT rectRes = new RECT();
            if (!GetClientRect(hWnd, ref rectRes))
            {
                throw new Exception("GetWindowRect failed");
            }

            return rectRes.ToRectangle();
        }

        [DllImport("user32.dll")]
        public static extern IntPtr GetWindowDC(IntPtr hWnd);

        [DllImport("user32.dll")]
        public static extern int ReleaseDC(IntPtr hWnd, IntPtr hdc);

        [DllImport("user32.dll")]
        public static extern int GetSystemMetrics(int smIndex);

		/// <summary>
		/// ウィンドウの境界RECTを表します
		/// </summary>
		public struct RECT
		{
			public int Left;//(x coordinate of upper-left corner) 
			public int Top;//(y coordinate of upper-left corner) 
			public int Right;//(x coordinate of lower-right corner) 
			public int Bottom;//(y coordinate of lower-right corner) 

			/// <summary>
			/// ウィンドウの境界を表現しているRECTを矩形に変換します(Left,TopからWidth,Heightへ)
			/// </summary>
			/// <returns></returns>
			public System.Drawing.Rectangle ToRectangle()
			{
				// Win32 RECT stores a right and bottom edge that are not inside the area, so
				// subtracting gives the size directly: Left 10 and Right 110 give a width of 100.
				return new Rectangle(Left, Top,Right-Left,Bottom - Top);
			}
		}

		/// <summary>
		/// GetWindow 第2引数
		/// </summary>
		public enum GetWindow_Cmd : uint
		{
			GW_HWNDFIRST = 0,
			GW_HWNDLAST = 1,
			GW_HWNDNEXT = 2,
			GW_HWNDPREV = 3,
			GW_OWNER = 4,
			GW_CHILD = 5,
			GW_ENABLEDPOPUP = 6
		}
		
		/// <summary>
		/// GetSystemMetricsの引数
		/// </summary>
		public enum GetSystem_Metrics : int
		{
			SM_CXFULLSCREEN = 16,//Width of client area for a full-screen window on the primary display monitor, in pixels. To get the coordinates of the portion of the screen not obscured by the system taskbar or by application desktop toolbars, call the SystemParametersInfo function with the SPI_GETWORKAREA value.
			SM_CYFULLSCREEN = 17,//Height of client area for a full-screen window on the primary display monitor, in pixels.
			SM_CXBORDER = 5 //Width of border, in pixels. This is equivalent to the SM_CXEDGE value for windows with the 3-D look
		}

		[DllImport("gdi32.dll")]
		public static extern int SetROP2(IntPtr hdc, int fnDrawMode);

		/// <summary>
		/// SetROP2の引数
		/// </summary>
		public enum RopMode
		{
			R2_NOT = 6
		}


		[DllImport("gdi32.dll")]
		public static extern IntPtr CreatePen(int fnPenStyle, int nWidth, uint crColor);

		/// <summary>
		/// CreatePenの引数
		/// </summary>
		public enum PenStyles
		{
			PS_INSIDEFRAME = 6
		}

		[DllImport("gdi32.dll")]
		public static extern IntPtr SelectObject(IntPtr hdc, IntPtr hgdiobj);


		[DllImport("gdi32.dll")]
		public static extern IntPtr GetStockObject(int fnObject);

		/// <summary>
		/// GetStockObjectの引数
		/// </summary>
		public enum StockObjects
		{
			NULL_BRUSH = 5
		}

		[DllImport("gdi32.dll")]
		public static extern uint Rectangle(IntPtr hdc, int nLeftRect, int nTopRect, int nRightRect, int nBottomRect);

		[DllImport("gdi32.dll")]
		public static extern bool DeleteObject(IntPtr hObject);
		#endregion
	}
}
