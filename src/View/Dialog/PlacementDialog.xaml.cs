/*
 * Code-behind for a dialog whose AlignBox toggle buttons act as one single choice of alignment.
 * Each button's Tag holds the alignment number as text, and the view model's Alignment holds that
 * number.
 */
using System.Windows;
using CyviVo.ViewModel.Dialog;
using System.Windows.Controls;
using System.Windows.Controls.Primitives;

namespace CyviVo.View.Dialog
{
    /// <summary>
    /// PlacementDialog.xaml の相互作用ロジック
    /// </summary>
    public partial class PlacementDialog : Window
    {
        private PlacementDialogVM _vm
        {
            get
            {
                return (PlacementDialogVM)this.DataContext;
            }
        }

        public PlacementDialog()
        {
            InitializeComponent();
        }

        private void AlignmentTB_Checked(object sender, RoutedEventArgs e)
        {
            var tb = (ToggleButton)sender;
            // The Tag must be an integer string, or int.Parse throws.
            _vm.Alignment = int.Parse((string)tb.Tag);
            setAlignment(tb.Tag as string);
        }

        private void setAlignment(string align)
        {
            foreach (ToggleButton child in this.AlignBox.Children)
            {
                // Compares text, so an Alignment of 4 checks only the button tagged "4" and
                // unchecks all the others.
                child.IsChecked = child.Tag as string == align;
            }
        }

        private void Window_DataContextChanged(object sender, DependencyPropertyChangedEventArgs e)
        {
            setAlignment(_vm.Alignment.ToString());
        }
    }
}
