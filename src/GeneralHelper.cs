/*
 * Shared helpers that probe the desktop compositor API, read the main window's DPI and test
 * whether a rectangle touches any display, reached through one lazily created instance.
 */
using System;
using System.Windows;
using System.Windows.Interop;
using System.Drawing;


namespace CyviVo
{
	public sealed class GeneralHelper
	{
		static GeneralHelper _inst;
		public static GeneralHelper Instance{
			get
			{
				if (_inst == null)
				{
					_inst = new GeneralHelper();
				}

				return _inst;
			}
		}

		/// <summary>
		/// DWMがサポートされているか
		/// </summary>
		/// <returns></returns>
		public bool IsDwmSupported()
		{
			try
			{
				// The result is discarded: PreserveSig false turns a failing HRESULT into an
				// exception, and a missing dwmapi.dll also throws, so true means only that the
				// call worked, not that composition is on.
				NativeMethods.DwmIsCompositionEnabled();
			}
			catch(Exception)
			{
				return false;
			}

			return true;
		}


		public System.Windows.Forms.Screen PrimaryScreen
		{
			get
			{
				return System.Windows.Forms.Screen.PrimaryScreen;
			}
		}

		/// <summary>
		/// DPIの取得
		/// </summary>
		/// <returns></returns>
		public float GetDpi()
		{
			WindowInteropHelper wh = new WindowInteropHelper(Application.Current.MainWindow);
			using (Graphics g = Graphics.FromHwnd(wh.Handle))
			{
				if (g.DpiX != g.DpiY)
				{
					throw (new Exception("縦横のDpiが一致しません。"));
				}
				return g.DpiX;
			}
		}

		public bool IsWindowInDisplays(int x, int y, int width, int height)
		{
			foreach (System.Windows.Forms.Screen scrn in System.Windows.Forms.Screen.AllScreens)
			{
				if (scrn.Bounds.IntersectsWith(new System.Drawing.Rectangle(x, y, width, height)))
				{
					return true;
				}
			}

			return false;
		}
	}
}
