/*
 * Exposes telop text for binding, forwarding each edit to the shared accessor and raising its
 * TelopUpdated flag only after the text is written.
 */
using System;

namespace CyviVo.ViewModel.Console
{
	/// <summary>
	/// テロップ編集のための入力受付ビューモデル
	/// </summary>
	public class TelopVM : ViewModelBase
	{
		public Accessor.AXAccessor ax;

		public TelopVM()
			: base()
		{
			this.ax = App.AxAccess;
		}

		public string TelopText
		{
			get{ return this.ax.TelopText; }
			set
			{	//値が変更された場合は、受け取った文字列をAXsettingに渡してTelopUpdateもTrueに
				this.ax.TelopText = value;
				this.ax.TelopUpdated = true;
			}
		}
	}
}
