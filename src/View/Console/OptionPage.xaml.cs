/*
 * Pulls label2's bound Content from its source once a second through a DispatcherTimer started in
 * the constructor, until Page_Unloaded stops the timer.
 */
using System;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Threading;

namespace CyviVo.View.Console {
	/// <summary>
	/// OptionPage.xaml の相互作用ロジック
	/// </summary>
	public partial class OptionPage : Page {
		private DispatcherTimer m_Timer;
		public OptionPage() {
			InitializeComponent();
			m_Timer = new DispatcherTimer();
			m_Timer.Interval = TimeSpan.FromSeconds(1);
			m_Timer.Tick += new EventHandler(m_Timer_Tick);
			m_Timer.Start();
		}

		void m_Timer_Tick(object sender, EventArgs e) {
			var ex = label2.GetBindingExpression(Label.ContentProperty);

			// Without a binding on label2 the tick does nothing.
			if (ex != null) {
				ex.UpdateTarget();
			}
		}

		private void Page_Unloaded(object sender, RoutedEventArgs e) {
			if (m_Timer != null) {
				m_Timer.Stop();
			}
		}
	}
}
