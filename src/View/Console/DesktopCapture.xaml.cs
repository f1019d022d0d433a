/*
 * Lets the user choose what desktop capture records: the entire screen, one window picked by
 * dragging from rectangle1, or an area set through a resizable area window, a trimming window or
 * typed text. Every area path ends in decideCaptureArea, which writes the rectangle to the view
 * model held in DataContext and to GeneralSettings. Window picking runs across mouse down, move
 * and up on rectangle1: each hovered window gets an inverted outline, and drawing the same outline
 * again erases it. Saved area strings are ordered in the combo box by ScrenAreaAComparer.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;
using System.Windows.Input;
using System.Windows.Media;
using System.Media;

using System.Drawing;
using CyviVo.Model;
using CyviVo.Settings;
using CyviVo.Properties;
using CyviVo.View.CaptureArea;
using AreaWindow = CyviVo.View.Tool.AreaWindow;
using CyviVo.ViewModel.Console;

namespace CyviVo.View.Console {
	/// <summary>
	/// DesktopCapture.xaml の相互作用ロジック
	/// </summary>
	public partial class DesktopCapture : Page {
		public DesktopCapture() {
			InitializeComponent();
			this.updateTextBox(GeneralSettings.Settings.CaptureArea);
			this.AreaListComboBox.ItemsSource = GeneralSettings.Settings.ScreenAreaList;
            (CollectionViewSource.GetDefaultView(AreaListComboBox.ItemsSource) as ListCollectionView).CustomSort =new ScrenAreaAComparer();
			this.button2.IsEnabled = (GeneralHelper.Instance.GetDpi() == 96);
		}

		private AreaWindow areaWindow;
		/// <summary>
		/// Tracks whether areaWindow is open, so a second click on button1 closes it instead of
		/// opening another; the decided and Closed handlers clear it.
		/// </summary>
		private bool IscapAreaShow = false;
		private void button1_Click(object sender, RoutedEventArgs e) {
			if (this.IscapAreaShow) {
				this.areaWindow.Close();
				return;
			}
			Rectangle r = GeneralSettings.Settings.CaptureAreaWindow;
			// Rectangle is a struct, so only this copy is widened: a stored 20x300 opens as 50x300
			// while the setting keeps 20x300.
			if (r.Width < 50) r.Width = 50;
			if (r.Height < 50) r.Height = 50;
			this.areaWindow = new AreaWindow();
			this.areaWindow.ScreenAreaDecided +=
				new AreaWindow.ScreenAreaEventHandler((object s1, ScreenAreaEventArgs e1) => {
					this.decideCaptureArea(e1.ScreenArea);
					// The decided area is also kept as the window's bounds for its next opening.
					GeneralSettings.Settings.CaptureAreaWindow = e1.ScreenArea;
					this.IscapAreaShow = false;
				});
			this.areaWindow.Closed +=
				new EventHandler((object s1, EventArgs e1) => {
					this.IscapAreaShow = false;
				});
			this.areaWindow.DesktopBounds = r;
			// Collects distinct sizes from saved strings that have both width and height; two
			// entries of 640x480 at different positions yield one size.
			List<System.Drawing.Size> sizeList = new List<System.Drawing.Size>();
			foreach (String s in Settings.GeneralSettings.Settings.ScreenAreaList) {
				ScreenAreaA sa = ScreenAreaA.Parse(s);
				if (sa.Width.HasValue && sa.Height.HasValue) {
					System.Drawing.Size size = new System.Drawing.Size(sa.Width.Value, sa.Height.Value);
					if (!sizeList.Contains(size)) {
						sizeList.Add(size);
					}
				}
			}
			this.areaWindow.SetSizeList(sizeList.ToArray());
			this.areaWindow.Show();
			this.IscapAreaShow = true;
		}
		private Trimming capTrimming;
		private void button2_Click(object sender, RoutedEventArgs e) {
			// Each click creates a new Trimming window; no flag limits it to one.
			this.capTrimming = new Trimming();
			this.capTrimming.ScreenAreaDecided +=
				new Trimming.ScreenAreaEventHandler((object o, ScreenAreaEventArgs ca) => {
					this.decideCaptureArea(ca.ScreenArea);
				});
			this.capTrimming.Show();
		}
		private void button4_Click(object sender, RoutedEventArgs e) {
			this.getVM.VideoSource = VideoSource.Desktop;
			this.getVM.CaptureTarget = (int)CaptureTarget.EntireScreen;
		}

		/// <summary>
		/// The window whose outline is currently drawn; IntPtr.Zero means none, which
		/// ShowInvertRectTracker ignores.
		/// </summary>
		private IntPtr LastWindow = IntPtr.Zero;
		private bool WindowFinding = false;

		private void rectangle1_MouseLeftButtonDown(object sender, MouseButtonEventArgs e) {
			// Capturing the mouse keeps move and up events coming to rectangle1 while the pointer
			// is over other windows.
			this.rectangle1.CaptureMouse();
			WindowFinding = true;
		}

		private void rectangle1_MouseMove(object sender, MouseEventArgs e) {
			if (this.WindowFinding) {
				IntPtr window = DesktopCapture.ChildWindowFromPoint(System.Windows.Forms.Cursor.Position);
				if (window != LastWindow) {
					// The first call erases the old outline by inverting it again, the second
					// draws the new one.
					ShowInvertRectTracker(LastWindow, checkBox4.IsChecked.Value);
					LastWindow = window;
					ShowInvertRectTracker(LastWindow, checkBox4.IsChecked.Value);
				}
			}
		}

		private void rectangle1_MouseLeftButtonUp(object sender, MouseButtonEventArgs e) {
			if (this.WindowFinding) {
				rectangle1.ReleaseMouseCapture();
				// This last inversion erases the outline before the handle goes to the view model.
				ShowInvertRectTracker(LastWindow, checkBox4.IsChecked.Value);
				getVM.WindowTargetHandle = LastWindow;
				getVM.VideoSource = VideoSource.Desktop;
				getVM.CaptureTarget = (int)CaptureTarget.SpecifiedWindow;
				LastWindow = IntPtr.Zero;
				WindowFinding = false;
			}
		}

		/// <summary>
		/// Finds the most specific window under a screen point: the window from WindowFromPoint,
		/// then its child there, then among that child and its following siblings containing the
		/// point, the one with the smallest area.
		/// </summary>
		private static IntPtr ChildWindowFromPoint(System.Drawing.Point point) {
			IntPtr wnd = NativeMethods.WindowFromPoint(point);

			if (wnd == IntPtr.Zero) {
				return IntPtr.Zero;
			}
			// ChildWindowFromPointEx takes client coordinates, so the point is converted first.
			if (!NativeMethods.ScreenToClient(wnd, ref point)) {
				throw new Exception("ScreenToClient failed");
			}

			// Flag 0 skips no windows, so hidden and disabled children are found too.
			IntPtr child = NativeMethods.ChildWindowFromPointEx(wnd, point, 0);
			if (child == IntPtr.Zero) {
				return wnd;
			}
			// Back to screen coordinates, since GetWindowRect rectangles are tested against the
			// point.
			if (!NativeMethods.ClientToScreen(wnd, ref point)) {
				throw new Exception("ClientToScreen failed");
			}
			if (!NativeMethods.IsChild(NativeMethods.GetParent(child), child)) {
				return child;
			}
			ArrayList windows = new ArrayList();
			// Walks the following siblings and keeps those whose screen rectangle contains the
			// point.
			for (; child != IntPtr.Zero; child = NativeMethods.GetWindow(child, (uint)NativeMethods.GetWindow_Cmd.GW_HWNDNEXT)) {
				if (NativeMethods.GetWindowRect(child).Contains(point))
					windows.Add(child);
			}
			// Starts at the full-screen client area, e.g. 1920x1040 = 1996800; an 800x600 window
			// (480000) then beats a 1024x768 one. If none is smaller, child is still IntPtr.Zero
			// from the loop and that is returned.
			int minArea = NativeMethods.GetSystemMetrics((int)NativeMethods.GetSystem_Metrics.SM_CXFULLSCREEN) * NativeMethods.GetSystemMetrics((int)NativeMethods.GetSystem_Metrics.SM_CYFULLSCREEN);
			for (int i = 0; i < windows.Count; i++) {
				Rectangle r = NativeMethods.GetWindowRect((IntPtr)windows[i]);
				int area = r.Width * r.Height;

				if (area < minArea) {
					minArea = area;
					child = (IntPtr)windows[i];
				}
			}
			return child;
		}

		/// <summary>
		/// Draws on the window DC, whose origin is the window's top-left corner including its
		/// frame.
		/// </summary>
		private static void ShowInvertRectTracker(IntPtr window, bool clientRect) {
			if (window != IntPtr.Zero) {
				Rectangle r = NativeMethods.GetWindowRect(window);
				Rectangle c = NativeMethods.GetClientRect(window);
				IntPtr hDC = NativeMethods.GetWindowDC(window);
				// R2_NOT draws by inverting, so a second identical draw restores the pixels.
				NativeMethods.SetROP2(hDC, (int)NativeMethods.RopMode.R2_NOT);

				// Under R2_NOT the pixels are inverted whatever this colour is.
				System.Drawing.Color color = System.Drawing.Color.FromArgb(0, 255, 0);
				// Pen width is three times the border width.
				IntPtr lpPen = NativeMethods.CreatePen((int)NativeMethods.PenStyles.PS_INSIDEFRAME, (3 * NativeMethods.GetSystemMetrics((int)NativeMethods.GetSystem_Metrics.SM_CXBORDER)), (uint)color.ToArgb());
				IntPtr obj1 = NativeMethods.SelectObject(hDC, lpPen);
				// The null brush is selected so the rectangle is drawn unfilled, outline only.
				IntPtr obj2 = NativeMethods.SelectObject(hDC, NativeMethods.GetStockObject((int)NativeMethods.StockObjects.NULL_BRUSH));

				if (clientRect) {
					System.Drawing.Point p = new System.Drawing.Point();
					NativeMethods.ClientToScreen(window, ref p);
					// Client origin in window-DC coordinates: a window at (100,100) whose client
					// starts at screen (108,131) gives x=8, y=31.
					int x = p.X - r.X;
					int y = p.Y - r.Y;
					NativeMethods.Rectangle(hDC, x, y, c.Width + x, c.Height + y);
				}
				else {
					NativeMethods.Rectangle(hDC, 0, 0, r.Width, r.Height);
				}
				// The original brush and pen are selected back so the pen is free when
				// DeleteObject releases it.
				NativeMethods.SelectObject(hDC, obj2);
				NativeMethods.SelectObject(hDC, obj1);
				NativeMethods.ReleaseDC(window, hDC);
				NativeMethods.DeleteObject(lpPen);
			}
		}

		private void updateTextBox(Rectangle r) {
			// Writes the area as X,Y,Width,Height, e.g. 10,20,640,480.
			this.AreaListComboBox.Text = string.Format("{0},{1},{2},{3}", r.X, r.Y, r.Width, r.Height);
		}

		/// <summary>
		/// Shared endpoint for the area window, trimming and typed text.
		/// </summary>
		private void decideCaptureArea(Rectangle r) {
			this.updateTextBox(r);
			this.getVM.CaptureArea = r;
			this.getVM.VideoSource = VideoSource.Desktop;
			this.getVM.CaptureTarget = (int)CaptureTarget.SpecifiedArea;
			GeneralSettings.Settings.CaptureArea = r;
		}

		/// <summary>
		/// DataContext must be a DesktopCaptureVM, or the cast throws.
		/// </summary>
		DesktopCaptureVM getVM { get { return (DesktopCaptureVM)DataContext; } }

		private void decideButton_Click(object sender, RoutedEventArgs e) {
			ScreenAreaA sa = ScreenAreaA.Parse(this.AreaListComboBox.Text);
			// Parse returns null for text it rejects; the user only hears a beep.
			if (sa == null) {
				SystemSounds.Beep.Play();
				return;
			}
			this.decideCaptureArea(sa.ToRectangle(this.getVM.CaptureArea));
		}

		private void addButton_Click(object sender, RoutedEventArgs e) {
			// The duplicate test is an exact string match against the saved list.
			if (ScreenAreaA.Parse(this.AreaListComboBox.Text) == null ||
			            GeneralSettings.Settings.ScreenAreaList.Contains(this.AreaListComboBox.Text)) {
				SystemSounds.Beep.Play();
				return;
			}
			GeneralSettings.Settings.ScreenAreaList.Add(this.AreaListComboBox.Text);
		}

		private void AreaListComboBox_KeyDown(object sender, KeyEventArgs e) {
			if (e.Key == Key.Enter) {
				// Passes null sender and args, which decideButton_Click does not read.
				this.decideButton_Click(null,null);
			}
		}

		private void removeButton_Click(object sender, RoutedEventArgs e) {
			// Each list item's remove button carries its area string as DataContext.
			GeneralSettings.Settings.ScreenAreaList.Remove((sender as Button).DataContext as String);
		}
	}
	/// <summary>
	/// Orders area strings first by which fields they have, scored X 1000, Y 100, Width 10, Height
	/// 1, so a width-and-height-only entry (11) precedes a full one (1111); ties go by X, Y, Width,
	/// then Height.
	/// </summary>
	public class ScrenAreaAComparer : IComparer {
		public int Compare(object x, object y) {
			ScreenAreaA a = ScreenAreaA.Parse(x as String);
			ScreenAreaA b = ScreenAreaA.Parse(y as String);
			int ac = (a.X.HasValue ? 1000 : 0) + (a.Y.HasValue ? 100 : 0) + (a.Width.HasValue ? 10 : 0) + (a.Height.HasValue ? 1 : 0);
			int bc = (b.X.HasValue ? 1000 : 0) + (b.Y.HasValue ? 100 : 0) + (b.Width.HasValue ? 10 : 0) + (b.Height.HasValue ? 1 : 0);
			if (ac != bc) return ac - bc;
			// Equal scores mean both have the same fields, so any field that differs has a value
			// on both sides.
			if (a.X != b.X) return a.X.Value - b.X.Value;
			if (a.Y != b.Y) return a.Y.Value - b.Y.Value;
			if (a.Width != b.Width) return a.Width.Value - b.Width.Value;
			if (a.Height != b.Height) return a.Height.Value - b.Height.Value;
			return 0;
		}
	}
}
