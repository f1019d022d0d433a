/*
 * Code-behind for a page with no logic beyond loading its XAML.
 */
using System.Windows.Controls;
using System;

namespace CyviVo.View.Console
{
    /// <summary>
    /// Welcome.xaml の相互作用ロジック
    /// </summary>
    public partial class Welcome : Page
    {
        public Welcome()
        {
            InitializeComponent();
        }
    }
}
