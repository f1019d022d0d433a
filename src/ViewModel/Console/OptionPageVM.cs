/*
 * Binds the options tab. The frame rate is stored on the accessor, and the 60 FPS extension is
 * stored in the general settings. Turning the extension on or off re-rounds the current rate or
 * clamps it to the new maximum.
 */
using System;
using CyviVo.Accessor;

namespace CyviVo.ViewModel.Console
{
  /// <summary>
  /// オプションタブのバインド用クラス
  /// </summary>
  public class OptionPageVM : ViewModelBase
  {
    private AXAccessor _ax;

    public OptionPageVM()
    {
      _ax = App.AxAccess;
    }

    /// <summary>
    /// テキストベースでの透かし表示を設定・取得
    /// </summary>
    public bool ShowWatermark
    {
      get
      {
        return _ax.StampWatermark;
      }
      set
      {
        _ax.StampWatermark = value;
      }
    }

    public double FrameRate
    {
      get
      {
        return _ax.FPS;
      }
      set
      {
        // Rounds to whole numbers when extended, otherwise to one decimal: 24.44 becomes 24 or
        // 24.4.
        _ax.FPS = Math.Round( value , ExtendTo60Fps ? 0 : 1 );
        this.OnPropertyChanged( "FrameRate" );
      }
    }

    public bool ExtendTo60Fps
    {
      get
      {
        return Settings.GeneralSettings.Settings.FpsSliderExtended;
      }
      set
      {
        Settings.GeneralSettings.Settings.FpsSliderExtended = value;
        // SliderMax is derived from this flag, so it is notified together with it.
        this.OnPropertyChanged( "ExtendTo60Fps" , "SliderMax" );
        OnExtendTo60Changed( );
      }
    }

    /// <summary>
    /// FPSの最大値
    /// </summary>
    public int SliderMax
    {
      get
      {
         if( ExtendTo60Fps )
            return 60;
         else
            return 30;
      }
    }

    public string VideoOutInfo
    {
      get
      {
        // Formats as "WxH" only when the output is locked with a non-negative width; otherwise it
        // shows the unavailable text.
        return _ax.outLock && _ax.outWidth >= 0
          ? _ax.outWidth + "x" + _ax.outHeight
          : "利用不可";
      }
    }

    void OnExtendTo60Changed()
    {
      if( ExtendTo60Fps )
      {
        // Assigning the rate to itself re-runs the setter, which rounds it to a whole number and
        // raises the change.
        FrameRate = FrameRate;
      }
      else
      {
        // Leaving the extended range clamps rates above 30 down to the new slider maximum.
        if( FrameRate > 30 )
        {
          FrameRate = 30;
        }
      }
    }
  }
}
