/*
 * Base class that raises PropertyChanged once for each name given, in the order the names are
 * given.
 */
using System.ComponentModel;

namespace CyviVo.ViewModel
{
    /// <summary>
    /// ビューモデルの基底クラス。プロパティ変更通知を行う
    /// </summary>
    public class ViewModelBase : INotifyPropertyChanged
    {
        public event PropertyChangedEventHandler PropertyChanged;

        /// <summary>
        /// 指定された名前ごとに変更を通知する
        /// </summary>
        protected void OnPropertyChanged(params string[] names)
        {
            // The delegate is read once, so a handler removed between the null check and the calls
            // cannot leave a null delegate to invoke.
            var handler = PropertyChanged;
            if (handler == null)
            {
                return;
            }

            foreach (var name in names)
            {
                handler(this, new PropertyChangedEventArgs(name));
            }
        }
    }
}
