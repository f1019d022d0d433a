/*
 * Serves as the main window's view model around the shared App.AxAccess accessor, which its
 * constructor creates and replaces. Source changes from the accessor are passed on as a
 * PropertyChanged for VideoSource and through this class's own VideoSourceChanged event. ConnectAX
 * opens the accessor, then announces readiness and the current source and hides the welcome
 * message. The page view models are created on first read and then kept for the life of this
 * object.
 */
namespace CyviVo.ViewModel
{
    using CyviVo.Accessor;
    using CyviVo.Utility;
    using CyviVo.ViewModel.Console;
    using System;
    using System.Windows;

    /// <summary>
    /// メインウィンドウの画面処理
    /// </summary>
    public class MainWindowVM : ViewModelBase
    {
        public event VideoSourceEventHandler VideoSourceChanged;

        public CyviVo.Model.VideoSource VideoSource
        {
            get
            {
                // While AX is not open, reads give Error instead of touching the accessor's
                // source.
                if (App.AxAccess.IsAvailable())
                    return App.AxAccess.Sources;

                return CyviVo.Model.VideoSource.Error;
            }
            set
            {
                // The write goes straight to the accessor; any resulting change comes back through
                // axset_VideoSourceChanged.
                App.AxAccess.Sources = value;
            }
        }

        public bool AXReady
        {
            get
            {
                return App.AxAccess.IsAvailable();
            }
            // The assigned value is ignored; setting it only raises PropertyChanged so bindings
            // read IsAvailable again.
            set
            {
                OnPropertyChanged("AXReady");
            }
        }

        /// <summary>
        /// AXアクセスのViewModelを作成
        /// </summary>
        public MainWindowVM()
        {
            // axアクセスクラスを作成
            App.AxAccess = new AXAccessor();
            // Constructing a second MainWindowVM replaces the shared accessor that other code
            // reads through App.AxAccess.
            App.AxAccess.VideoSourceChanged += new VideoSourceEventHandler(axset_VideoSourceChanged);
        }

        /// <summary>
        /// AX映像ソースが変わった
        /// </summary>
        private void axset_VideoSourceChanged(object sender, VideoSourceChangedEventArgs e)
        {
            // プロパティ更新通知
            OnPropertyChanged("VideoSource");

            if (VideoSourceChanged != null)
            {
                // The original sender and arguments are passed through unchanged to MainWindow.
                VideoSourceChanged(sender, e);
            }
        }

        /// <summary>
        /// AXとつなぐ
        /// </summary>
        public bool ConnectAX()
        {
            // When already connected, the message is shown and nothing is opened again.
            if (App.AxAccess.IsAvailable())     // 共有メモリ接続済みだが状況
            {
                ErrorMessageBox.Show("共有メモリへの接続", new Exception("既に接続しています。"));
                return false;
            }

            // Returns whether the shared settings could be opened; on false nothing is changed and
            // the caller may try again.
            var isOpenAXShare = App.AxAccess.OpenAXSetting();     // アクセス可能判定
            if (isOpenAXShare)  // 接続成功
            {
                AXReady = true;
                // Raised with the current source right after connecting, so the buttons show the
                // state AX already has.
                VideoSourceChanged(null, new VideoSourceChangedEventArgs(VideoSource));

                // ようこそメッセージを消す
                _WelcomeMessage = Visibility.Hidden;
                OnPropertyChanged("WelcomeMessage");
            }

            return isOpenAXShare;
        }

        public bool AvailableD2D
        {
            get
            {
                // Both flags must be true: Direct2D has been checked and found available.
                return App.AxAccess.Direct2DChecked && App.AxAccess.Direct2DAvailable;
            }
        }

        /// <summary>
        /// ようこそメッセージの表示を切り替え
        /// </summary>
        private Visibility _WelcomeMessage = Visibility.Visible;     // Welcomeページ表示フラグ
        public Visibility WelcomeMessage
        {
            get { return _WelcomeMessage; }
        }

        /// <summary>
        /// 画像ファイルViewModel
        /// </summary>
        private PictureFileVM _PictureFileViewModel = null;          // 画像ファイルのviewmodel
        public PictureFileVM PictureFile
        {
            get
            {
                // Created on first read and cached, so each page visit gets the same instance.
                if (_PictureFileViewModel == null)
                {
                    _PictureFileViewModel = new PictureFileVM();
                }

                return _PictureFileViewModel;
            }
        }

        /// <summary>
        /// 動作オプションのViewModel
        /// </summary>
        private OptionPageVM _OptionPageViewModel = null;            // オプションページのビューモデル
        
        public OptionPageVM OptionPage
        {
            get
            {
                if (_OptionPageViewModel == null)
                {
                    _OptionPageViewModel = new OptionPageVM();
                }

                return _OptionPageViewModel;
            }
        }

        /// <summary>
        /// デスクトップキャプチャ 設定のViewModel
        /// </summary>
        private DesktopCaptureVM _DesktopCaptureViewModel = null;   // デスクトップキャプチャのビューモデル
        public DesktopCaptureVM DesktopCaptureVM
        {
            get
            {
                if (_DesktopCaptureViewModel == null)
                {
                    _DesktopCaptureViewModel = new DesktopCaptureVM();
                }

                return _DesktopCaptureViewModel;
            }
        }

        /// <summary>
        /// テロップViewModel
        /// </summary>
        private TelopVM _TelopVM = null;   // テロップ
        public TelopVM TelopVM
        {
            get
            {
                if (_TelopVM == null)
                {
                    _TelopVM = new TelopVM();
                }

                return _TelopVM;
            }
        }
    }
}
