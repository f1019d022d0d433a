using System;
using System.IO;
using System.Reflection;
using System.Windows;

namespace CyviVo.Utility {

	/**
	*	<summary>メッセージボックスを表示するクラス。WPF対応</summary>
	*/
	public class ErrorMessageBox {
		/**
		*	<summary>エラー情報を表示</summary>
		*	<param name="errPos">エラーなど個別情報の内容</param>
		*	<param name="e">投げられた例外</param>
		*/
		public static void Show(string errPos, Exception e) {
			// Keeps every frame up to and including the last consecutive run of CyviVo frames;
			// once a CyviVo frame is seen, any later frame not containing CyviVo is
			// dropped.
			String stackTrace = "";
			if (!String.IsNullOrEmpty(e.StackTrace)) {
				StringReader reader = new StringReader(e.StackTrace);
				bool isCutLine = false;
				for (; reader.Peek() > -1; ) {
					String line = reader.ReadLine();
					if (line.Contains("CyviVo")) {
						isCutLine = true;
					}
					else {
						if (isCutLine) {
							continue;
						}
					}
					stackTrace += (line + "\n");
				}
			}

			// Prefixes the exception type and message, then the trimmed trace, and passes the
			// result to the single-argument overload for version and OS details.
			ErrorMessageBox.Show(String.Format(
				"{0}でエラーが発生しました。内容はCtrl+Cでコピーできます。\n" +
				"\n詳細情報:\n{1}:{2}\n{3}",
				errPos,
				e.GetType().FullName,
				e.Message,
				stackTrace
			));
		}

		/**
		*	<summary>エラー情報を表示</summary>
		*	<param name="message">message</param>
		*/
		public static void Show(String message) {
			// Throws if the executing assembly has no AssemblyTitleAttribute, because title is
			// dereferenced below for the caption.
			AssemblyTitleAttribute title = (AssemblyTitleAttribute)Attribute.GetCustomAttribute(Assembly.GetExecutingAssembly(), typeof(AssemblyTitleAttribute));
			Version ver = Assembly.GetExecutingAssembly().GetName().Version;
			OperatingSystem os = Environment.OSVersion;
			MessageBox.Show(
				String.Format("{0}\n\n" +
					"NDCのバージョン:{1}.{2}\n" +
					"OS:{3} ({4})",
					message,
					ver.Major,
					ver.Minor,
					os.VersionString,
					(Environment.Is64BitOperatingSystem ? "64ビット" : "32ビット")),
				title.Title,
				MessageBoxButton.OK,
				MessageBoxImage.Hand
			);
		}
	}

}
