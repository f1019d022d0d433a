/*
 * Holds the persisted application settings as public fields, which XmlSerializer writes to and
 * reads from a Settings.config file under the user's application data folder. The static Settings
 * field is the one shared instance: Load replaces it from the file when the file exists, and Save
 * writes it back. XmlSerializer runs the constructor before applying file values, so elements
 * missing from the file keep the constructor defaults.
 */
using System;
using System.IO;
using System.Xml.Serialization;
using System.Collections.ObjectModel;
using System.Drawing;
using CyviVo.Model;

namespace CyviVo.Settings
{
	/// <summary>
	/// DCXのシャットダウンと共に自動的に保存され、起動時に読み込む保存ファイルのモデルです。
	/// </summary>
	public class GeneralSettings
	{
        #region シリアライズされる値　保存対象

		/// <summary>
		/// 設定を保存する場合はこのクラスを初期化してSave()を呼び出します
		/// </summary>
		public static GeneralSettings Settings;

        /// <summary>
        /// キャプチャ対象の領域（スクリーンあるいはリージョン）
        /// AXSettings.Xはこの値のプロキシです
        /// </summary>
        public Rectangle CaptureArea;

        /// <summary>
        /// キャプチャ対象のウィンドウ領域
        /// </summary>
        public Rectangle CaptureAreaWindow;

		/// <summary>
		/// オーバーレイウィンドウを使用するか
		/// </summary>
		public bool ViewLayeredWindow;

		/// <summary>
		/// マウスカーソルを追跡するかどうか
		/// </summary>
		public bool ChaseMouseCursor;

		/// <summary>
		/// マウスカーソルを表示するかどうか
		/// </summary>
		public bool ShowMouseCursor;

        #region VideoSourceモード設定変更GetterSetter

		public ViewMode ViewMode1;

		public ImageProcessingMode Processing;

		#endregion

        #region ウィンドウキャプチャ設定GetterSetter

        public bool targetWindowClient;

		#endregion

        #region 静止画設定GetterSetter

        public string ImageFileName;

        public ViewMode ViewMode2;

		#endregion

        #region 透かしの設定
        public bool StampWatermark;
        #endregion

        public bool TurnOffDesktopComposition;

		/// <summary>
		/// FPSの設定値
		/// </summary>
		public double FrameRate = 0;

		/// <summary>
		/// メインウィンドウのX座標
		/// </summary>
		public int WindowX;

		/// <summary>
		/// メインウィンドウのY座標
		/// </summary>
		public int WindowY;

		/// <summary>
		/// メインウィンドウの「常に最前面に表示する」の設定
		/// </summary>
		public bool WindowTopMost;

		/// <summary>
		/// テロップ（受け取ったもの）
		/// </summary>
		public string TelopText;

		public TelopSetting Telop;

		public MOVING_AREA MovingArea;

		/// <summary>
		/// キャプチャするエリアの情報を保存
		/// </summary>
		public ObservableCollection<string> ScreenAreaList = new ObservableCollection<string>();

		public bool FpsSliderExtended;

		#endregion

		static private XmlSerializer _se;


		/// <summary>
		/// Defaults for a new instance and for any element absent from a loaded file: 640 by 480
		/// areas at the origin and a visible cursor.
		/// </summary>
		public GeneralSettings()
		{
			this.CaptureArea = new System.Drawing.Rectangle(0, 0, 640, 480);
			this.CaptureAreaWindow = new System.Drawing.Rectangle(0, 0, 640, 480);

			this.ShowMouseCursor = true;
		}

		#region ロード・セーブ機能

		/// <summary>
		/// シリアライズの保存先パスを返します
		/// </summary>
		/// <returns></returns>
		static private string getFilePath()
		{
            return System.IO.Path.Combine (
                System.Environment.GetFolderPath( System.Environment.SpecialFolder.ApplicationData ),
                @"Calmeza\NDCXP\Settings.config" );
		}

		/// <summary>
		/// シリアライザ
		/// </summary>
		static private XmlSerializer serializer
		{
			get
			{
				if (_se == null)
				{
					// Built once and cached, because constructing an XmlSerializer for a type
					// generates serialization code.
					_se = new System.Xml.Serialization.XmlSerializer(typeof(GeneralSettings));
				}

				return _se;
			}
		}

		/// <summary>
		/// ロード
		/// </summary>
		public static void Load()
		{
			// Without a file, Settings is left as it was, which is null if nothing has assigned
			// it.
			if (File.Exists(getFilePath()))
			{
				FileStream fs = null;
				try
				{
					fs = new FileStream(getFilePath(), FileMode.Open);
					// A malformed file throws out of Load; the finally block still closes the
					// stream.
					Settings = (GeneralSettings)serializer.Deserialize(fs);
				}
				finally
				{
					if (fs != null)
					{
						fs.Close();
					}
				}
			}
		}

		/// <summary>
		/// セーブ
		/// </summary>
		public static void Save()
		{
			string dir = Directory.GetParent(getFilePath()).FullName;

			if (!Directory.Exists(dir))
			{
				Directory.CreateDirectory(dir);
			}

			// FileMode.Create truncates an existing file, so each save fully replaces the previous
			// one.
			FileStream fs = new FileStream(getFilePath(), FileMode.Create);

			// Writes whatever the static Settings field refers to.
			serializer.Serialize(fs, Settings);
			fs.Close();
		}
		#endregion
	}

	/// <summary>
	/// Serialized as a nested element of GeneralSettings through the Telop field.
	/// </summary>
	public class TelopSetting
	{
		public string FontName;
		public int FontSize;
		public bool Bold;
		public bool Italic;
		public int Style;// 0=none, 1=outline, 2=shadow
		public int Alignment;// 0=topleft, 1=top, 2=topright,  3=left, 4=center, 5=right, 6=bottomleft, 7=bottom, 8=bottomright
		public int Color0;
		public int Color1;
	}

	/// <summary>
	/// 領域ウィンドウの移動制限
	/// </summary>
	public enum MOVING_AREA
	{
		/// <summary>
		/// PrimaryScreen and WorkingArea follow as 1 and 2 in memory, while XmlSerializer writes
		/// the member names to the file.
		/// </summary>
		Unlimited = 0,
		PrimaryScreen,
		WorkingArea,
	}
}
