/*
 * Binds the picture file tab to the shared accessor. Choosing a file records the name, marks it as
 * updated and switches the video source to the image.
 */
using System;
using CyviVo.Accessor;
using CyviVo.Model;

namespace CyviVo.ViewModel.Console
{
  /// <summary>
  /// 画像ファイルタブのバインド用クラス
  /// </summary>
  public class PictureFileVM : ViewModelBase
  {
    private AXAccessor AxAccessor;

    public PictureFileVM()
    {
      AxAccessor = App.AxAccess;
    }

    public string PictureFileName
    {
      get
      {
        return AxAccessor.ImageFileName;
      }
      set
      {
        AxAccessor.ImageFileName = value;
        this.OnPropertyChanged( "PictureFileName" );
      }
    }

    public int ViewMode
    {
      get
      {
        // The enum is exposed as an int for binding, and the setter casts it back.
        return ( int )AxAccessor.ViewMode2;
      }
      set
      {
        AxAccessor.ViewMode2 = ( CyviVo.Model.ViewMode )value;
      }
    }

    /// <summary>
    /// The updated flag is set before the name and the source, so the image is flagged as new once
    /// it becomes the source.
    /// </summary>
    public void DecidePictureFile( string filename )
    {
      AxAccessor.ImageFileNameUpdated = true;
      PictureFileName = filename;
      AxAccessor.Sources = VideoSource.Image;
    }
  }
}
