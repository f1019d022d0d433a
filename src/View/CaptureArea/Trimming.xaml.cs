/*
 * Shows a borderless window over the primary screen in which the user drags out a capture
 * rectangle. Mouse-down and mouse-move pass the global cursor position to CTrimmingHelper, which
 * turns the anchor point and current point into captureArea, and the window copies that area onto
 * rectangle1. Releasing the left button raises ScreenAreaDecided when the area has both width and
 * height, then closes the window. Deactivation and Escape also close it. Holding Shift locks the
 * rectangle to 4:3.
 */
using System;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Input;
using System.Windows.Media;
using System.Drawing;
using System.Windows.Shapes;
using CyviVo.Model;

namespace CyviVo.View.CaptureArea
{
  /// <summary>
  /// Trimming.xaml の相互作用ロジック
  /// </summary>
  public partial class Trimming : Window
  {
    public delegate void ScreenAreaEventHandler( object sender , ScreenAreaEventArgs e );
    public event ScreenAreaEventHandler ScreenAreaDecided;

    private CTrimmingHelper helper;
    /// <summary>
    /// Set by the first SafeClose call so that later closing paths, such as button-up, Escape or
    /// deactivation, do not call Close again.
    /// </summary>
    private bool IsClosing = false;

    public Trimming( )
    {
      InitializeComponent( );
      Left = 0;
      Top = 0;
      // Sized from the WinForms primary-screen bounds, the same source as the Cursor.Position
      // values that are later drawn on the canvas at these coordinates.
      Width = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Width;
      Height = System.Windows.Forms.Screen.PrimaryScreen.Bounds.Height;
      canvas1.Width = Width;
      canvas1.Height = Height;
      helper = new CTrimmingHelper( );
    }

    private void Window_Deactivated( object sender , EventArgs e )
    {
      SafeClose();
    }

    private void Window_MouseMove( object sender , System.Windows.Input.MouseEventArgs e )
    {
      if( e.LeftButton == System.Windows.Input.MouseButtonState.Pressed )
      {
        // Uses the global cursor position, not e.GetPosition; this matches canvas coordinates
        // because the window sits at Left 0, Top 0.
        helper.SetNowPoint( System.Windows.Forms.Cursor.Position );
        SetRectangleTorectangle1( helper.captureArea );
      }
    }

    private void SetRectangleTorectangle1( System.Drawing.Rectangle r )
    {
      Canvas.SetLeft( rectangle1 , r.X );
      Canvas.SetTop( rectangle1 , r.Y );
      rectangle1.Width = r.Width;
      rectangle1.Height = r.Height;
    }

    private void Window_MouseLeftButtonDown( object sender , System.Windows.Input.MouseButtonEventArgs e )
    {
      // SetFirstPoint moves only the rectangle's origin, so the size drawn here is whatever
      // captureArea already had, which is zero on the first press.
      helper.SetFirstPoint( System.Windows.Forms.Cursor.Position );
      SetRectangleTorectangle1( helper.captureArea );
      rectangle1.Visibility = Visibility.Visible;
    }

    private void Window_MouseLeftButtonUp( object sender , System.Windows.Input.MouseButtonEventArgs e )
    {
      // Raised before closing, and only when the drag spans an area; with no subscriber this
      // throws, so a caller must attach a handler before showing the window.
      if( helper.captureArea.Width > 0 && helper.captureArea.Height > 0 )
        ScreenAreaDecided( this , new ScreenAreaEventArgs( helper.captureArea ) );
      SafeClose();
    }

    private void SafeClose()
    {
      if( IsClosing )
        return;
      IsClosing = true;
      Close();
    }

    private void Window_KeyDown( object sender , System.Windows.Input.KeyEventArgs e )
    {
      if( e.Key == Key.Escape )
        SafeClose();
      // Any key other than Shift, including Escape, turns the lock off.
      helper.SetAspectLock( e.Key == Key.LeftShift || e.Key == Key.RightShift );
    }

    private void Window_KeyUp( object sender , System.Windows.Input.KeyEventArgs e )
    {
      // Releasing any key drops the lock, even if Shift is still held down.
      helper.SetAspectLock( false );
    }
  }
}

namespace CyviVo.Model
{
  /// <summary>
  /// Keeps the drag's anchor point and rebuilds captureArea on each move, with a non-negative size
  /// whichever way the drag goes.
  /// </summary>
  class CTrimmingHelper : IDisposable
  {

    public System.Drawing.Rectangle captureArea;
    protected System.Drawing.Point p1;

    public void SetFirstPoint( System.Drawing.Point p1 ){
      this.p1 = p1;
      captureArea.X = p1.X;
      captureArea.Y = p1.Y;
    }
    /// <summary>
    /// Example: p1=(100,100), p2=(20,110) gives r=(20,100,80,10); with aspect, 40&gt;240 is false
    /// so width=10*4/3=13, and since p1.X&gt;p2.X, X=20+80-13=87, so the box still ends at the
    /// anchor's X of 100.
    /// </summary>
    public void SetNowPoint( System.Drawing.Point p2 ){
      System.Drawing.Rectangle r = new System.Drawing.Rectangle( );
      r.X = Math.Min( p1.X , p2.X );
      r.Y = Math.Min( p1.Y , p2.Y );
      r.Width = Math.Abs( p2.X - p1.X );
      r.Height = Math.Abs( p2.Y - p1.Y );
      if( aspect )
      {
        System.Drawing.Size s = new System.Drawing.Size( r.Width , r.Height );
        // Shrinks whichever side is too long so the 4:3 box fits inside the dragged box; integer
        // division truncates.
        if( s.Height * 4 > s.Width * 3 )
          s.Height = s.Width * 3 / 4;
        else
          s.Width = s.Height * 4 / 3;
        // When dragging left or up, shifts the shrunk box so it stays against the first point
        // rather than the rectangle's top-left corner.
        if( p1.X > p2.X )
          r.X += r.Width - s.Width;
        if( p1.Y > p2.Y )
          r.Y += r.Height - s.Height;
        r.Width = s.Width;
        r.Height = s.Height;
      }
      captureArea = r;
    }

    private bool aspect = false;
    public void SetAspectLock( bool alock )
    {
      aspect = alock;
    }

    #region IDisposable メンバ

    public void Dispose(){  }

    #endregion
  }
}
