/*
 * Exposes the desktop capture tab's settings for binding. Each property reads and writes state of
 * the same meaning on the shared AXAccessor. None of these setters raise PropertyChanged, so a
 * value changed directly on the accessor is not pushed to the view.
 */
using System;
using CyviVo.Model;
using CyviVo.Accessor;
using CyviVo.View.CaptureArea;
using System.Windows;

namespace CyviVo.ViewModel.Console
{
  /// <summary>
  /// デスクトップキャプチャタブのバインド用クラス
  /// </summary>
  public class DesktopCaptureVM : ViewModelBase
  {
    AXAccessor _axa;

    public DesktopCaptureVM( ){
      // Keeps the accessor that App.AxAccess holds at construction time; if App.AxAccess is later
      // replaced, this view model does not follow.
      _axa = App.AxAccess;
    }

    /// <summary>
    /// 指定キャプチャ範囲のラジオボタン選択状態を取得・設定
    /// </summary>
    public int CaptureTarget
    {
      get
      {
        return _axa.DesktopCaptureTarget;
      }
      set
      {
        _axa.DesktopCaptureTarget = value;
      }
    }

    /// <summary>
    /// ソース選択状態を取得・設定
    /// </summary>
    public VideoSource VideoSource
    { 
      get
      {
        return _axa.Sources;
      }
      set
      {
        _axa.Sources = value;
      }
    }

    /// <summary>
    /// キャプチャ画面を取得・設定
    /// </summary>
    public System.Drawing.Rectangle CaptureArea
    {
      get
      {
        return _axa.CaptureArea;
      }
      set
      {
        _axa.CaptureArea = value;
      }
    }

    /// <summary>
    /// ウィンドウを指定する場合のウィンドウハンドルを取得・設定
    /// </summary>
    public IntPtr WindowTargetHandle
    {
      set
      {
        _axa.TargetWindow = value;
      }
      get
      {
        return _axa.TargetWindow;
      }
    }

    /// <summary>
    /// 追加オプションのうち、FPSに追尾チェックボックス選択状態を取得・設定
    /// </summary>
    public bool ChaseCursor
    {
      get
      {
        return _axa.ChaseMouseCursor;
      }
      set
      {
        _axa.ChaseMouseCursor = value;
      }
    }

    /// <summary>
    /// 追加オプションのうち、FPSにカーソルを表示を取得・設定
    /// </summary>
    public bool ShowCursor{
      get
      {
        return _axa.ShowMouseCursor;
      }
      set
      {
        _axa.ShowMouseCursor = value;
      }
    }

    public bool ViewLayeredWindow
    {
      get
      {
        return _axa.ViewLayeredWindow;
      }
      set
      {
        _axa.ViewLayeredWindow = value;
      }
    }

    /// <summary>
    /// プレイ中の仮想キャンバスの表示について設定
    /// </summary>
    public ViewMode DesktopViewMode
    {
      get
      {
        // Desktop capture uses ViewMode1, while the picture file tab uses ViewMode2, so each tab
        // keeps its own mode.
        return _axa.ViewMode1;
      }
      set
      {
        _axa.ViewMode1 = value;
      }
    }

    /// <summary>
    /// 実キャプチャ画像を表示するときの縦横比
    /// </summary>
    public ImageProcessingMode ProcessMode
    {
      get
      {
        return _axa.Processing;
      }
      set
      {
        _axa.Processing = value;
      }
    }

    public bool WindowTargetClient
    {
      get
      {
        return _axa.targetWindowClient;
      }
      set
      {
        _axa.targetWindowClient = value;
      }
    }

    /// <summary>
    /// 出力先画像の解像度
    /// </summary>
    public int OutputWidth
    {
      // Returns 0 unless outLock is set, so 0 here means no fixed output size rather than a real
      // width.
      get { return _axa.outLock ? _axa.outWidth : 0; }
    }
    public int OutputHeight
    {
      get { return _axa.outLock ? _axa.outHeight : 0; }
    }
  }
}
