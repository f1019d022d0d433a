/*
 * Runs the main console window: a frame that hosts the option, desktop, picture, telop and welcome
 * pages, three video source buttons, and a context menu for Aero and topmost. The constructor
 * queues loadThread, which builds MainWindowVM, loads settings and places the window.
 * Window_Loaded then starts a one-second timer that keeps calling ConnectAX until it succeeds.
 * Page changes go through changeConsole, and ConsoleSpace_Navigated gives each new page its view
 * model. Closing restores desktop composition and writes the window and AX state back to the
 * settings.
 */
namespace CyviVo.View
{
    using Settings;
    using System;
    using System.Diagnostics;
    using System.IO;
    using System.Reflection;
    using System.Threading;
    using System.Windows;
    using System.Windows.Controls;
    using System.Windows.Data;
    using System.Windows.Input;
    using System.Windows.Media;
    using System.Windows.Navigation;
    using System.Windows.Shell;
    using Utility;
    using View.Console;
    using ViewModel;


    /// <summary>
    /// メインウィンドウ
    /// </summary>
    public partial class MainWindow : Window
    {
        /// <summary>
        /// System.Threading.Timer raises its callback on thread-pool threads, not on the UI thread.
        /// </summary>
        System.Threading.Timer m_Timer;

        /// <summary>
        /// コンソールページ識別子列挙体
        /// </summary>
        enum ConsolePages
        {
            /// <summary>
            /// デスクトップ画像
            /// </summary>
            Desktop,
            /// <summary>
            /// 画像ファイル
            /// </summary>
            PictureFile,
            /// <summary>
            /// ようこそページ
            /// </summary>
            Welcome,
            /// <summary>
            /// NDCテロップ
            /// </summary>
            IxdevoTelop,
            /// <summary>
            /// 動作設定
            /// </summary>
            OptionPage,
        };

        // 使い回し
        MainWindowVM _vm;
        /// <summary>
        /// Holds 0 when free and 1 while a tick is connecting, so two overlapping ticks never run
        /// ConnectAX at the same time.
        /// </summary>
        int usingResource = 0;              // リソース占有フラグ
        /// <summary>
        /// Starts as Error, so the first click on Desktop or Image never matches it and does not
        /// switch the source.
        /// </summary>
        CyviVo.Model.VideoSource beforePushed = Model.VideoSource.Error;    // 直近で押された映像ソース切り替えボタン

        /// <summary>
        /// loadThread is queued with BeginInvoke, so it runs on the UI thread after the constructor
        /// has returned.
        /// </summary>
        public MainWindow()
        {
            InitializeComponent();

            // ロード処理
            this.Dispatcher.BeginInvoke((Action)(loadThread));
        }

        private void loadThread()
        {
            // ViewModel
            _vm = new MainWindowVM();
            this.DataContext = _vm;
            // Source changes reported by the view model reach the buttons through
            // OnVideoSourceChanged.
            _vm.VideoSourceChanged += new Accessor.VideoSourceEventHandler(OnVideoSourceChanged);

            // /nosettingオプション
            string[] args = System.Environment.GetCommandLineArgs();
            // The match ignores case and looks at every argument, so both "/nosetting" and
            // "/NoSetting" skip loading the settings file.
            var noSetting = 
                Array.Exists(args, (string s) => { return s.ToLower() == "/nosetting"; });

            // 設定値を呼びだし
            try
            {
                // An InvalidOperationException is ignored with no message; any other exception is
                // shown as a possibly broken settings file. In both cases startup goes on.
                if(!noSetting)
                    CyviVo.Settings.GeneralSettings.Load();
            }
            catch (InvalidOperationException) { }
            catch (Exception ex)
            {
                // JSONファイルが壊れてる可能性
                ErrorMessageBox.Show("設定ファイルの読み込み", ex);
            }

            // 情報ファイルが無い or 壊れていたらウィンドウを右下へ
            if (CyviVo.Settings.GeneralSettings.Settings == null)
            {
                // Fresh defaults are created and the window is moved to the bottom-right corner.
                CyviVo.Settings.GeneralSettings.Settings = new CyviVo.Settings.GeneralSettings();
                CyviVo.Settings.SettingHelper.InitialSetting();
                initialPosition();
            }
            else
            {
                // 位置と大きさ
                this.Left = CyviVo.Settings.GeneralSettings.Settings.WindowX;
                this.Top = CyviVo.Settings.GeneralSettings.Settings.WindowY;
                this.Topmost = CyviVo.Settings.GeneralSettings.Settings.WindowTopMost;

                if (GeneralHelper.Instance.IsDwmSupported())
                {
                    // The composition state saved at the last exit is applied again, so Aero stays
                    // off across runs if it was off.
                    NativeMethods.DwmEnableComposition(!Settings.GeneralSettings.Settings.TurnOffDesktopComposition);
                }
            }

            // モニタが有効な領域か判定
            if (!GeneralHelper.Instance.IsWindowInDisplays(Convert.ToInt32(this.Left), Convert.ToInt32(this.Top), Convert.ToInt32(this.Width), Convert.ToInt32(this.Height)))
            {
                // 領域外ならデフォルト位置に戻す
                initialPosition();
            }

            // contextMenueの状態をセット
            ContextMenu cm = this.FindResource("MyContextMenu") as ContextMenu;
            // Menu items are found by position: item 0 is the Aero toggle and item 1 is topmost,
            // so reordering the menu in XAML breaks these lines.
            MenuItem aeroOff = cm.Items[0] as MenuItem;
            if (GeneralHelper.Instance.IsDwmSupported())
            {
                // The check mark means composition is off, so it shows the inverse of the current
                // DWM state.
                aeroOff.IsChecked = !NativeMethods.DwmIsCompositionEnabled();
            }
            else
            {
                aeroOff.IsEnabled = false; // Aero・DWM非対応
            }

            (cm.Items[1] as MenuItem).IsChecked = this.Topmost;
        }

        private void Window_Loaded(object sender, RoutedEventArgs e)
        {
            // update version
            var ver = Assembly.GetExecutingAssembly().GetName().Version;
            this.Title = string.Format("ニコ生デスクトップキャプチャー　コンソール　(Ver {0}.{1})", ver.Major, ver.Minor);

            // AXアクセスチェック開始
            m_Timer = new Timer(AxCheckTimer_Tick, null, 0, 1000);

            // A timer period of 1000 ms with a due time of 0 makes the first connection attempt
            // start at once.
            changeConsole(ConsolePages.Welcome);

            // ジャンプリスト作成
            var jt = new JumpTask
            {
                Title = "設定リセット",
                Arguments = "/nosetting",    // 引数
                Description = "設定ファイルの存在を無視して起動します。",
                CustomCategory = "起動オプション",    // カテゴリ
                ApplicationPath = System.Reflection.Assembly.GetEntryAssembly().Location,   //アプリケーションのパス
                WorkingDirectory = Environment.CurrentDirectory
            };
            var jmp = new JumpList();
            jmp.JumpItems.Add(jt);
            // Adds a task that starts this same executable with /nosetting, so the user can start
            // without the saved settings.
            JumpList.SetJumpList(App.Current, jmp);
        }

        /// <summary>
        /// Shows the copy cursor only for a drop that GetSingleFile accepts; Handled stops the
        /// default handling from changing Effects afterwards.
        /// </summary>
        private void Window_PreviewDragOver(object sender, DragEventArgs e)
        {
            if (GetSingleFile(e) != null)
            {
                e.Effects = DragDropEffects.Copy;
            }
            else
            {
                e.Effects = DragDropEffects.None;
            }

            e.Handled = true;
        }

        private void Window_PreviewDrop(object sender, DragEventArgs e)
        {
            // The event is marked handled first, so even a rejected drop goes no further.
            e.Handled = true;

            // 特定のファイル以外はスルー
            var filename = GetSingleFile(e);
            if (filename == null)
            {
                return;
            }

            // パスを渡す
            var vm = (MainWindowVM)this.DataContext;        // mainwindowに紐づくデータコンテキストはmainwindowvmのクラス。固定
            // The PictureFile view model decides what to do with the path.
            vm.PictureFile.DecidePictureFile(filename);     // 画像ファイルのViewModel
        }

        /// <summary>
        /// Returns the path only when exactly one item is dropped and it is an existing file. A
        /// folder fails File.Exists, and two files fail the count; both give null.
        /// </summary>
        private string GetSingleFile(DragEventArgs args)
        {
            if (args.Data.GetDataPresent(DataFormats.FileDrop, true))
            {
                var dropfiles = args.Data.GetData(DataFormats.FileDrop, true) as string[];
                if (dropfiles.Length == 1 && File.Exists(dropfiles[0]))
                {
                    return dropfiles[0];
                }
            }

            return null;
        }

        /// <summary>
        /// MainWindowVMのAXAccess有効を監視
        /// </summary>
        private void AxCheckTimer_Tick(object o)
        {
            // Ticks can arrive before loadThread has created the view model; those ticks do
            // nothing and wait for the next one.
            if (_vm == null)
            {
                return;
            }

            // Exchange returns the old value, so only the tick that sees 0 goes on; a tick that
            // finds 1 returns at once.
            if (Interlocked.Exchange(ref usingResource, 1) == 0)
            {
                // ConnectAX returns false both when opening fails and when already connected, so
                // the timer keeps running until a connection is made.
                if (_vm.ConnectAX() == true)
                {
                    // 成功したら初期値反映＆タイマー停止
                    if (CyviVo.Settings.GeneralSettings.Settings != null)
                    {
                        // Saved values are pushed into the newly opened AX settings, unless no
                        // settings object exists.
                        CyviVo.Settings.SettingHelper.SetAXSettingFromSaveData(App.AxAccess, CyviVo.Settings.GeneralSettings.Settings);
                    }

                    // Disposing the timer stops further polling once connected.
                    m_Timer.Dispose();
                }

                // Releases the gate taken above, whether or not the connection was made.
                Interlocked.Exchange(ref usingResource, 0);
            }
        }

        /// <summary>
        /// Naviheteした時 ... 初めて実行された所ではViewModelが設定されていなかった物の設定
        /// </summary>
        private void ConsoleSpace_Navigated(object sender, NavigationEventArgs e)
        {
            // Frame navigation by URI creates a new page each time, so the DataContext is set
            // again on every navigation. The view models come from MainWindowVM's cached
            // properties, so a page keeps its state across visits.
            var frame = (Frame)sender;
            var page = (Page)frame.Content;

            if (page is OptionPage)
            {
                page.DataContext = _vm.OptionPage;
            }
            else if (page is PictureFile)
            {
                page.DataContext = _vm.PictureFile;
            }
            else if (page is DesktopCapture)
            {
                page.DataContext = _vm.DesktopCaptureVM;
            }
            else if (page is Telop)
            {
                page.DataContext = _vm.TelopVM;
            }
            else if (page is Welcome)
            {
                page.DataContext = _vm;
            }
        }

        /// <summary>
        /// AX映像ソース切り替わりイベント受理
        /// </summary>
        private void OnVideoSourceChanged(object sender, Accessor.VideoSourceChangedEventArgs e)
        {
            // The AX event may be raised off the UI thread, so the button update is marshalled
            // through the dispatcher. The new source is passed as an argument, which keeps the
            // value from the time of the event.
            this.Dispatcher.BeginInvoke((Action<Model.VideoSource>)delegate(Model.VideoSource p)
            {
                updateButtonColor(p);
            }, e.NewVideoSource);
        }

        /// <summary>
        /// 終了時　設定保存
        /// </summary>
        private void Window_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Aeroを元に戻す
            var turnOffComposition = true;
            if (GeneralHelper.Instance.IsDwmSupported())
            {
                // If Aero was off, it is turned back on for the rest of the desktop, and true is
                // stored so that loadThread turns it off again at next start.
                turnOffComposition = !NativeMethods.DwmIsCompositionEnabled(); // Aeroオフになってたならtrueで終了
                if (turnOffComposition)             // 切っているようならつける
                {
                    NativeMethods.DwmEnableComposition(true);
                }
            }

            var set = CyviVo.Settings.GeneralSettings.Settings;
            if (set == null) {
                // With /nosetting or a failed load no settings object may exist yet, so one is
                // made here to hold the values being saved.
                set = new CyviVo.Settings.GeneralSettings();
                CyviVo.Settings.GeneralSettings.Settings = set;
            }

            // AX使えるなら大体の値を取得
            if (_vm.AXReady)
            {
                // AX values are copied only while connected; otherwise the fields already in the
                // settings object are saved unchanged.
                CyviVo.Settings.SettingHelper.SetSaveDataFromAXSetting(set, App.AxAccess);
            }

            // ついでにこっちもトップの値を取得
            set.WindowX = Convert.ToInt32(this.Left);
            set.WindowY = Convert.ToInt32(this.Top);
            set.WindowTopMost = this.Topmost;
            set.TurnOffDesktopComposition = turnOffComposition;

            // データを保存 
            try
            {
                // A failed save is only reported; the close goes on because e.Cancel is never set.
                CyviVo.Settings.GeneralSettings.Save();
            }
            catch (Exception ex)
            {
                ErrorMessageBox.Show("設定ファイルの保存", ex);
            }
        }

        /// <summary>
        /// 上部から出るコンテキストメニューを開く。
        /// </summary>
        private void clFile_MouseDown(object sender, MouseButtonEventArgs e)
        {
            ContextMenu cm = this.Resources["MyContextMenu"] as ContextMenu;
            // The menu opens against the clicked element.
            cm.PlacementTarget = sender as UIElement;
            cm.IsOpen = true;
        }

        /// <summary>
        /// テロップパネル変更
        /// </summary>
        private void label2_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            // The telop page opens only when Direct2D has been checked and found available;
            // otherwise a modal D2DErr dialog is shown instead.
            if(_vm.AvailableD2D)
            {
                changeConsole(ConsolePages.IxdevoTelop);
            }
            else
            {
                var window = new D2DErr();
                window.Owner = this;
                window.ShowDialog();
            }
        }

        /// <summary>
        /// オプション
        /// </summary>
        private void clOption_MouseLeftButtonDown(object sender, MouseButtonEventArgs e)
        {
            changeConsole(ConsolePages.OptionPage);
        }

        /// <summary>
        /// 映像ソース切替動作
        /// ダブルクリックしたときに2回Clickイベントが発生してしまいややこしいので
        /// 「押したボタン」と「直近で押されたボタン」が違う場合だけ切替に移るように調整
        /// </summary>
        private void VideoSourceButtons_Click(object sender, RoutedEventArgs e)
        {
            // Every click navigates to the matching page, but the source is written to AX only
            // under the condition below.
            Model.VideoSource vs = Model.VideoSource.Error;

            if(sender == this.VSButton1)
            {
                changeConsole(ConsolePages.Desktop);
                vs = Model.VideoSource.Desktop;
            }
            else if(sender == this.VSButton2)
            {
                changeConsole(ConsolePages.PictureFile);
                vs = Model.VideoSource.Image;
            }
            else if(sender == this.VSButton3)
            {
                changeConsole(ConsolePages.Welcome);
                vs = Model.VideoSource.Start;
            }
            else
            {
                // An unknown sender leaves vs as Error.
                ErrorMessageBox.Show("映像ソースの選択", new Exception( "想定されてないコードです。"));
            }

            // AXがREADYでない場合は代入は控えめに
            if (vs == Model.VideoSource.Start || beforePushed == vs)
            {
                // Start applies on the first click. Desktop or Image apply only when the same
                // button is clicked twice in a row: after Start, one click on Desktop only changes
                // the page, and a second click on Desktop switches the source, as a double-click
                // does.
                _vm.VideoSource = vs;
                updateButtonColor(vs);
            }

            // Every click updates this value, so clicking a different button resets the pair.
            beforePushed = vs;
        }

        /// <summary>
        /// 上部コンテキスト：終了黙秒
        /// </summary>
        private void Exit_Click(object sender, RoutedEventArgs e)
        {
            // Close raises Window_Closing, which saves the settings.
            Close();
        }

        /// <summary>
        /// 上部コンテキスト：ホームページ開く
        /// </summary>
        private void Homepage_Click(object sender, RoutedEventArgs e)
        {
            System.Diagnostics.Process.Start("http://homepage.example/ndcxp/");
        }

        /// <summary>
        /// 上部コンテキスト：AeroOFF
        /// </summary>
        private void AeroOff_Click(object sender, RoutedEventArgs e)
        {
            if (GeneralHelper.Instance.IsDwmSupported())
            {
                // A checked item means Aero off, so composition is enabled with the inverse of
                // IsChecked.
                NativeMethods.DwmEnableComposition(!((MenuItem)sender).IsChecked);
            }
        }

        /// <summary>
        /// 上部コンテキスト：最前面表示切替
        /// </summary>
        private void Topmost_Click(object sender, RoutedEventArgs e)
        {
            var mi = (MenuItem)sender;

            // The new topmost state is written to the settings at close.
            this.Topmost = mi.IsChecked;
        }

        /// <summary>
        /// 映像ソースボタンの色を現在VideoSourceEventに併せて更新
        /// </summary>
        private void updateButtonColor(Model.VideoSource vs)
        {
            // The current source's button turns green and the others gray; Error or an unknown
            // source leaves all three gray.
            this.VSButton1.Background = (vs == Model.VideoSource.Desktop ? Brushes.Green : Brushes.Gray);
            this.VSButton2.Background = (vs == Model.VideoSource.Image ? Brushes.Green : Brushes.Gray);
            this.VSButton3.Background = (vs == Model.VideoSource.Start ? Brushes.Green : Brushes.Gray);
        }

        /// <summary>
        /// コンソールフレーム内のコンテンツページ切り替え ... 実際にページ切替後、ページ内のviewmodelC付加がNavigatedイベントを画さいクトして行われる
        /// </summary>
        private void changeConsole(ConsolePages page)
        {
            // Navigation finishes later, and ConsoleSpace_Navigated then gives the new page its
            // view model.
            switch (page)
            {
                case ConsolePages.Desktop:
                    this.ConsoleFrame.Navigate(new Uri("pack://application:,,,/View/Console/DesktopCapture.xaml"));
                    break;
                case ConsolePages.PictureFile:
                    this.ConsoleFrame.Navigate(new Uri("pack://application:,,,/View/Console/PictureFile.xaml"));
                    break;
                case ConsolePages.Welcome:
                    this.ConsoleFrame.Navigate(new Uri("pack://application:,,,/View/Console/Welcome.xaml"));
                    break;
                case ConsolePages.IxdevoTelop:
                    this.ConsoleFrame.Navigate(new Uri("pack://application:,,,/View/Console/Telop.xaml"));
                    break;
                case ConsolePages.OptionPage:
                    this.ConsoleFrame.Navigate(new Uri("pack://application:,,,/View/Console/OptionPage.xaml"));
                    break;
                default:
                    // nothing
                    break;
            }
        }

        /// <summary>
        /// 初期位置に指定
        /// </summary>
        private void initialPosition()
        {
            // WorkingArea is in device pixels, and 96/dpi converts it to WPF units. At 144 dpi, a
            // 2880-pixel-wide area is 1920 units, and subtracting the window width puts the right
            // edge there.
            var dpi = GeneralHelper.Instance.GetDpi();
            this.Left = GeneralHelper.Instance.PrimaryScreen.WorkingArea.Width * (96f / dpi) - this.Width;
            this.Top = GeneralHelper.Instance.PrimaryScreen.WorkingArea.Height * (96f / dpi) - this.Height;
        }
    }

    /// <summary>
    /// 列挙体を値としてラジオボタンを操る
    /// </summary>
    /// <see cref="http://stackoverflow.com/questions/397556/how-to-bind-radiobuttons-to-an-enum"/>
    public class EnumRadioConverter : IValueConverter
    {
        /// <summary>
        /// Returns true when the bound enum value equals the member named by the parameter, false
        /// when it does not, and UnsetValue when the parameter is missing or names no member. The
        /// name is matched with its exact case.
        /// </summary>
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string checkValue = parameter as string;
            if (checkValue == null)
            {
                return DependencyProperty.UnsetValue;
            }

            if (!Enum.IsDefined(value.GetType(), checkValue))
            {
                return DependencyProperty.UnsetValue;
            }

            object valuer = Enum.Parse(value.GetType(), checkValue);
            return value.Equals(valuer);
        }

        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        {
            string checkValue = parameter as string;
            if (checkValue == null)
            {
                return DependencyProperty.UnsetValue;
            }

            // Only the radio button being checked writes back; the one being unchecked returns
            // UnsetValue, so the source keeps the value just set.
            bool useValue = (bool)value;
            if (!useValue)
            {
                return DependencyProperty.UnsetValue;
            }

            return Enum.Parse(targetType, checkValue);
        }
    }
}
