using System.Windows;

namespace CyviVo
{
    /// <summary>
    /// App.xaml の相互作用ロジック
    /// </summary>
    public partial class App : Application
    {
        /// <summary>
        /// キャプチャエンジンとの共有メモリのアクセサ。MainWindowVMが作成する
        /// </summary>
        public static Accessor.AXAccessor AxAccess;
    }
}
