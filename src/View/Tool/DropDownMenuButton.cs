/*
 * A WPF toggle button that opens and closes an attached context menu below itself, with its
 * checked state following whether that menu is open.
 */
using System.Windows.Controls.Primitives;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Data;

namespace CyviVo.View.Tool
{
    /// <summary>
    /// ドロップダウンメニューボタンを表す型
    /// </summary>
    internal sealed class DropDownMenuButton : ToggleButton
    {
        /// <summary>
        /// ドロップダウンコンテキストメニューの依存プロパティ
        /// </summary>
        public static readonly DependencyProperty DropDownContextMenuProperty = DependencyProperty.Register("DropDownContextMenu",
           typeof(ContextMenu), typeof(DropDownMenuButton), new UIPropertyMetadata(null));

        /// <summary>
        /// 既定のコンストラクタ
        /// </summary>
        public DropDownMenuButton()
        {
            // Binding IsChecked to the menu's IsOpen keeps the check in step when the menu closes
            // by other means, such as a click elsewhere; while DropDownContextMenu is null, the
            // path yields no value.
            Binding binding = new Binding("DropDownContextMenu.IsOpen") { Source = this };
            SetBinding(IsCheckedProperty, binding);
        }

        /// <summary>
        /// ドロップダウンコンテキストメニューを取得または設定する
        /// </summary>
        public ContextMenu DropDownContextMenu
        {
            get
            {
                return GetValue(DropDownContextMenuProperty) as ContextMenu;
            }

            set
            {
                SetValue(DropDownContextMenuProperty, value);
            }
        }

        /// <summary>
        /// クリック時に実行される処理
        /// </summary>
        protected override void OnClick()
        {
            // The base OnClick is not called, so the button never flips IsChecked itself and
            // raises no Click event; with no menu set, a click does nothing.
            if (DropDownContextMenu == null)
            {
                return;
            }

            DropDownContextMenu.PlacementTarget = this;
            DropDownContextMenu.Placement = PlacementMode.Bottom;
            DropDownContextMenu.IsOpen =
                !DropDownContextMenu.IsOpen;
        }
    }
}
