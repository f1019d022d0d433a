/*
 * Code-behind for a page that lets the user pick an image file through a Windows Forms open-file
 * dialog and passes the chosen path to the page's view model.
 */
using System.Windows;
using System.Windows.Controls;
using CyviVo.ViewModel.Console;

using System.Windows.Forms;

namespace CyviVo.View.Console
{
    /// <summary>
    /// PictureFile.xaml の相互作用ロジック
    /// </summary>
    public partial class PictureFile : Page
    {
        public PictureFile()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            //OpenFileDialog
            OpenFileDialog dlg = new OpenFileDialog();

            //ダイアログのタイトルを設定する
            dlg.Title = "画像ファイルの選択";
            //bmp, jpeg, png
            dlg.Filter = "画像ファイル|*.bmp;*.jpg;*.png|すべてのファイル|*.*";

            // If the dialog is cancelled, the view model is left unchanged.
            if (dlg.ShowDialog() == System.Windows.Forms.DialogResult.OK)
            {
                // DataContext must already be a PictureFileVM when the button is clicked.
                var vm = (PictureFileVM)this.DataContext;
                vm.DecidePictureFile(dlg.FileName);
            }
        }
    }
}
