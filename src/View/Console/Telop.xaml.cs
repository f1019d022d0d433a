/*
 * Code-behind for a page where the user edits telop text. The text reaches the view model only
 * when the apply button is clicked or Ctrl+Enter is pressed. A label shows the live character
 * count. Two further buttons open modal dialogs built on the view model's ax.
 */
using System.Windows;
using System.Windows.Controls;
using CyviVo.ViewModel.Dialog;
using CyviVo.View.Dialog;
using CyviVo.ViewModel.Console;
using System.Windows.Input;

namespace CyviVo.View.Console
{
    /// <summary>
    /// Telop.xaml の相互作用ロジック
    /// </summary>
    public partial class Telop : Page
    {
        /// <summary>
        /// Reads DataContext on every access, so it always follows the view model currently set.
        /// </summary>
        private TelopVM _vm {
            get {
                return (TelopVM)this.DataContext;
            }
        }

        public Telop()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            _vm.TelopText = textBox1.Text;
        }

        private void textBox1_TextChanged(object sender, TextChangedEventArgs e)
        {
            // Length counts UTF-16 code units, and it updates on every edit, even ones not yet
            // applied.
            this.label4.Content = this.textBox1.Text.Length;
        }

        private void textBox1_PreviewKeyDown(object sender, KeyEventArgs e)
        {
            // Fires only when Control is the sole modifier held, so Ctrl+Shift+Enter does not
            // apply the text.
            if (e.Key == Key.Enter && Keyboard.Modifiers == ModifierKeys.Control)
            {
                this.button1_Click(null, null);
            }
        }

        private void button2_Click(object sender, RoutedEventArgs e)
        {
            this.textBox1.Clear();
            // Both the box and the view model are cleared, so the two stay in step.
            _vm.TelopText = "";
        }

        private void button3_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new TelopFontDialog();
            dlg.Owner = Application.Current.MainWindow;
            // Both dialogs edit this view model's same accessor.
            dlg.DataContext = new TelopFontDialogVM(_vm.ax);
            dlg.ShowDialog();
        }

        private void button4_Click(object sender, RoutedEventArgs e)
        {
            var dlg = new PlacementDialog();
            dlg.Owner = Application.Current.MainWindow;
            dlg.DataContext = new PlacementDialogVM(_vm.ax);
            dlg.ShowDialog();
        }
    }
}
