/*
 * Fills the telop font dialog's combo boxes with installed font family names, a fixed list of
 * point sizes, and two color lists that share one preset array. Font names and colors are read on
 * the first construction into static arrays, and later dialogs reuse those arrays.
 * ColorToBrushConverter turns the Color values into brushes so the color lists can show them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Data;
using System.Windows.Media;
using System.Xml;

namespace CyviVo.View.Dialog
{
    /// <summary>
    /// テロップのフォント設定ダイアログ
    /// </summary>
    public partial class TelopFontDialog : Window
    {
        /// <summary>
        /// インストールされたフォントのリスト
        /// </summary>
        static string[] fontList = null;
        /// <summary>
        /// プリセットの色
        /// </summary>
        static System.Windows.Media.Color[] colorTemp = null;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public TelopFontDialog()
        {
            InitializeComponent();

            // 名前50文字以下のフォント名を取得
            if (fontList == null)
            {
                // Families whose names are 51 or more characters long are left out of the list.
                var pfc = new System.Drawing.Text.InstalledFontCollection();
                var collection = from family in pfc.Families
                                 where family.Name.Length < 51
                                 select family.Name;
                fontList = collection.ToArray();
            }
            this.fontComboBox.ItemsSource = fontList;

            // フォントサイズの初期値
            this.sizeComboBox.ItemsSource = new int[] { 8, 9, 10, 11, 12, 14, 16, 18, 20, 22, 24, 26, 28, 36, 48, 72 };

            // 色テンプレートは定数をここで渡す
            if (colorTemp == null)
            {
                var list = new List<Color>();               // 色リスト

                // The file is loaded by a relative path, so it is looked up from the process's
                // current directory; with XmlResolver set to null, external resources it
                // references are not resolved.
                var xdoc = new XmlDocument();                    // ここから色
                xdoc.XmlResolver = null;
                try
                {
                    xdoc.Load("ColorTemplate.xml");
                }
                catch( Exception ) {
                    // After a failed load the document stays empty, the loop below finds no nodes,
                    // and an empty array is cached, so later dialogs do not try the file again.
                    Utility.ErrorMessageBox.Show("ColorTemplate.xmlの読み込みに失敗しました。");
                }
                foreach (XmlNode node in xdoc.SelectNodes("/ColorTemplate/*")) {
                    var name = node.LocalName;
                    switch (name)
                    {
                        case "Color":
                            // Only Color children of the root element are used. ColorConverter
                            // accepts names or hex forms such as #FF0000, and text it cannot
                            // convert throws out of the constructor.
                            list.Add((Color)ColorConverter.ConvertFromString(node.InnerText));
                            break;
                        default:
                            break;
                    }
                }
                colorTemp = list.ToArray();    // 配列ならIEなので入る
            }
            this.colorComboBox0.ItemsSource = this.colorComboBox1.ItemsSource = colorTemp;
        }
    }

    /// <summary>
    /// 色から色を生成するコンバータ
    /// </summary>
    public class ColorToBrushConverter : IValueConverter
    { 
        public object Convert(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        { 
            // A new brush is made on each call; the converter is one-way, and ConvertBack throws.
            return new SolidColorBrush((System.Windows.Media.Color)value);
        } 
    
        public object ConvertBack(object value, Type targetType, object parameter, System.Globalization.CultureInfo culture)
        { 
            throw new NotImplementedException();
        } 
    }
}
