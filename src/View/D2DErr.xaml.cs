/*
 * Code-behind for a window whose only logic is a button that closes it.
 */
using System.Windows;

namespace CyviVo.View
{
    /// <summary>
    /// D2DErr.xaml の相互作用ロジック
    /// </summary>
    public partial class D2DErr : Window
    {
        public D2DErr()
        {
            InitializeComponent();
        }

        private void button1_Click(object sender, RoutedEventArgs e)
        {
            this.Close();
        }
    }
}
