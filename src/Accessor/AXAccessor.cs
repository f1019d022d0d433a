/*
 * Gives typed read and write access to a settings block shared through a named memory-mapped file
 * that must already exist. OpenAXSetting opens the mapping and keeps a raw pointer to its view,
 * read as an AXSettings record. It then writes default telop values. Every property dereferences
 * that pointer, converting colors, window handles and frame rate on the way. OpenAXSetting must
 * therefore return true before any property is touched, and IsAvailable reports whether it has.
 */
using System;
using System.IO;
using System.IO.MemoryMappedFiles;
using System.Windows.Media;
using CyviVo.Model;
using Rectangle = System.Drawing.Rectangle;

namespace CyviVo.Accessor
{
	public partial class AXAccessor : ViewModel.ViewModelBase
	{
		const int NUMBER_OF_VIDEO_SOURCES = 3;

		/// <summary>
		/// Name passed to OpenExisting; the shared block has to have been created under exactly
		/// this name before OpenAXSetting can succeed.
		/// </summary>
		public const string MEMORY_MAP_NAME = "Niconama DesktopCapture(XP)";

		private MemoryMappedFile m_mmf = null;

		MemoryMappedViewAccessor m_access = null;

		/// <summary>
		/// Raw pointer into the mapped view, null until OpenAXSetting succeeds; all property
		/// accessors read and write through it.
		/// </summary>
		unsafe AXSettings* shareData = null;

		public unsafe AXAccessor()
		{
		}

		public unsafe bool OpenAXSetting()
		{
			// A second call throws rather than opening another view, so the accessor can be opened
			// only once.
			if (m_mmf != null)
			{
				throw (new Exception("既にMemoryMappedFileが存在します。"));
			}

			try
			{
				m_mmf = MemoryMappedFile.OpenExisting(MEMORY_MAP_NAME, System.IO.MemoryMappedFiles.MemoryMappedFileRights.ReadWrite);
			}
			catch (System.IO.FileNotFoundException)
			{
                // The mapping is absent, so the fields stay null, IsAvailable stays false and the
                // call may be tried again later; other failures from OpenExisting propagate.
                return false;
			}

			m_access = m_mmf.CreateViewAccessor();
			byte* p_ch = null;
			m_access.SafeMemoryMappedViewHandle.AcquirePointer(ref p_ch);
			shareData = (AXSettings*)p_ch;

			// These defaults go straight into shared memory through the property setters,
			// overwriting whatever the block held for these telop fields.
			this.TelopFont = "メイリオ";
			this.TelopSize = 23;
			this.TelopAllignment = 8;
			this.TelopColor0 = Colors.White;
			this.TelopColor1 = Colors.Black;
			this.TelopOutlineSize = 0;

			return true;
		}

		/// <summary>
		///  dll側で生成されるMappedMemoryを開けているかどうか
		/// </summary>
		/// <returns>true：開けており利用可能/false:開けておらず利用不可</returns>
		public unsafe bool IsAvailable()
		{
			bool ret = false;
			if (shareData != null)
			{
				ret = true;
			}

			return ret;
		}

		#region キャプチャ領域設定GetterSetter

		public unsafe VideoSource Sources
		{
			get { return (VideoSource)shareData->Sources; }
			set
			{
                // The shared value is written before subscribers are notified, so a handler that
                // reads Sources sees the new source.
                shareData->Sources = (int)value;
				if (this.VideoSourceChanged != null)
				{
                    this.VideoSourceChanged(this, new VideoSourceChangedEventArgs(value));
				}
			}
		}

		public event VideoSourceEventHandler VideoSourceChanged;

		/// <summary>
		/// キャプチャ領域のX座標
		/// </summary>
		public unsafe int X
		{
			get { return shareData->X; }
			set { shareData->X = value; }
		}

		/// <summary>
		/// キャプチャ領域のY座標
		/// </summary>
		public unsafe int Y
		{
			get { return shareData->Y; }
			set { shareData->Y = value; }
		}

		/// <summary>
		/// キャプチャ領域の幅
		/// </summary>
		public unsafe int Width
		{
			get { return shareData->Width; }
			set { shareData->Width = value; }
		}
		

		/// <summary>  
		/// キャプチャ領域の高さ
		/// </summary>  
		public unsafe int Height
		{
			get { return shareData->Height; }
			set { shareData->Height = value; }
		}

		public unsafe int DesktopCaptureTarget
		{
			get { return shareData->DesktopCaptureTarget; }
			set { shareData->DesktopCaptureTarget = value; }
		}


		/// <summary>
		/// キャプチャ領域の矩形
		/// </summary>
		public Rectangle CaptureArea
		{
			set
			{
				this.X = value.X;
				this.Y = value.Y;
				this.Width = value.Width;
				this.Height = value.Height;
			}
			get
			{
				return new Rectangle(this.X, this.Y, this.Width, this.Height);
			}
		}

		#endregion

		/// <summary>
		/// オーバーレイを使用するか
		/// </summary>
		public unsafe bool ViewLayeredWindow
		{
			get { return shareData->ViewLayeredWindow; }
			set { shareData->ViewLayeredWindow = value; }
		}

		/// <summary>
		/// マウスカーソルを追跡するかどうか
		/// </summary>
		public unsafe bool ChaseMouseCursor
		{
			get { return shareData->ChaseMouseCursor; }
			set { shareData->ChaseMouseCursor = value; }
		}

		/// <summary>
		/// マウスカーソルを表示するかどうか
		/// </summary>
		public unsafe bool ShowMouseCursor
		{
			get { return shareData->ShowMouseCursor; }
			set { shareData->ShowMouseCursor = value; }
		}

		#region VideoSourceモード設定変更GetterSetter

		/// <summary>
		/// 映像ソースの表示モード
		/// </summary>
		public unsafe ViewMode ViewMode1
		{
			get { return shareData->ViewMode1; }
			set { shareData->ViewMode1 = value; }
		}

		/// <summary>
		/// 映像ソースの画質調整
		/// </summary>
		public unsafe ImageProcessingMode Processing
		{
			get { return shareData->Processing; }
			set { shareData->Processing = value; }
		}

        #endregion

		#region ウィンドウキャプチャ設定GetterSetter

		/// <summary>
		/// キャプチャするウィンドウのハンドル
		/// </summary>
		public unsafe IntPtr TargetWindow
		{
			// The handle is held in a 64-bit unsigned field; casting through long keeps its bit
			// pattern, so a handle survives the round trip unchanged.
			get { return (IntPtr)(long)shareData->TargetWindow; }
			set { shareData->TargetWindow = unchecked((ulong)(long)value); }
		}

		/// <summary>
		/// キャプチャサイズをウィンドウサイズにするかクライアント領域にするか
		/// </summary>
		public unsafe bool targetWindowClient
		{
			get { return shareData->targetWindowClient; }
			set { shareData->targetWindowClient = value; }
		}

		#endregion

		#region 静止画設定GetterSetter

		/// <summary>
		/// 静止画の更新あれ
		/// </summary>
		public unsafe bool ImageFileNameUpdated
		{
			get { return shareData->ImageFileNameUpdated; }
			set { shareData->ImageFileNameUpdated = value; }
		}

		/// <summary>
		/// 静止画表示モード
		/// </summary>
		public unsafe ViewMode ViewMode2
		{
			get { return shareData->ViewMode2; }
			set { shareData->ViewMode2 = value; }
		}

		#endregion

		#region 透かしの設定

		/// <summary>
		/// 透かしを刻むかどうか
		/// </summary>
		public unsafe bool StampWatermark
		{
			get { return shareData->StampWatermark; }
			set { shareData->StampWatermark = value; }
		}

		#endregion

		/// <summary>
		/// キャプチャフレームレート(fps)
		/// </summary>
		public unsafe double FPS
		{
			get
			{
				// Shared memory holds the interval between frames rather than a rate, so 30 fps is
				// stored as about 0.0333 and read back as 30; a zero interval reads as positive
				// infinity, since double division does not throw.
				return 1.0 / shareData->FrameInterval;
			}
			set
			{
				// Setting 0 stores an infinite interval; SettingHelper skips a saved FrameRate of
				// 0, which would otherwise land here.
				shareData->FrameInterval = 1.0 / value;	
			}
		}
		


		/// <summary>
		/// DCX側動作ステータス
		/// </summary>
		public unsafe bool outLock
		{
			// Like outWidth, outHeight, Direct2DChecked and Direct2DAvailable, this has no setter:
			// the value is only read from the shared block.
			get { return shareData->outLock; }
		}

		/// <summary>
		/// DCX解像度-幅
		/// </summary>
		public unsafe int outWidth
		{
			get { return shareData->outWidth; }
		}

		/// <summary>
		/// DCX解像度-高さ
		/// </summary>
		public unsafe int outHeight
		{
			get { return shareData->outHeight; }
		}

		public unsafe bool TelopUpdated
		{
			get { return shareData->TelopUpdated; }
			set { shareData->TelopUpdated = value; }
		}

		public unsafe int TelopSize
		{
			get { return shareData->TelopSize; }
			set { shareData->TelopSize = value; }
		}

		public unsafe bool TelopBold
		{
			get { return shareData->TelopBold; }
			set { shareData->TelopBold = value; }
		}

		public unsafe bool TelopItalic
		{
			get { return shareData->TelopItalic; }
			set { shareData->TelopItalic = value; }
		}

		public unsafe Color TelopColor0
		{
			get { return _IntToColor(shareData->TelopColor0); }
			set { shareData->TelopColor0 = _ColorToInt(value); }
		}

		public unsafe Color TelopColor1
		{
			get { return _IntToColor(shareData->TelopColor1); }
			set { shareData->TelopColor1 = _ColorToInt(value); }
		}

		public unsafe Color TelopColor2
		{
			get { return _IntToColor(shareData->TelopColor2); }
			set { shareData->TelopColor2 = _ColorToInt(value); }
		}

		public unsafe Color TelopColor3
		{
			get { return _IntToColor(shareData->TelopColor3); }
			set { shareData->TelopColor3 = _ColorToInt(value); }
		}

		public unsafe int TelopAllignment
		{
			get { return shareData->TelopAllignment; }
			set { shareData->TelopAllignment = value; }
		}

		public unsafe float TelopOutlineSize
		{
			get { return shareData->TelopOutlineSize; }
			set { shareData->TelopOutlineSize = value; }
		}

		public unsafe bool Direct2DChecked
		{
			get { return shareData->Direct2DChecked; }
		}

		public unsafe bool Direct2DAvailable
		{
			get { return shareData->Direct2DAvailable; }
		}


		/// <summary>
		/// Fills the whole buffer with nulls first, then copies at most size characters, so a null
		/// string leaves it all zero and a longer one is cut off with no terminator; for example
		/// abc in a buffer of 5 becomes a, b, c and two nulls.
		/// </summary>
		unsafe void _StringToFixedChar(string s, char* fchar, int size)
		{
			int i;
			for (i = 0; i < size; i++)
			{
				fchar[i] = '\0';
			}

			if (s == null)
			{
				return;
			}

			char[] ch = s.ToCharArray();
			int length = Math.Min(ch.Length, size);
			for (i = 0; i < length; i++)
			{
				fchar[i] = ch[i];
			}
		}

		/// <summary>
		/// Reads characters up to the first null or up to size, whichever comes first, so a buffer
		/// filled to the end yields all size characters.
		/// </summary>
		unsafe string _FixedCharToString(char* fchar, int size)
		{
			string ret = "";
			for (int i = 0; i < size; i++)
			{
				char ch = fchar[i];
				if (ch == '\0')
				{
					break;
				}
				ret += ch;
			}
			return ret;
		}

		uint _ColorToInt(Color c)
		{
			// Packs alpha, red, green and blue into one word from the high byte down: White
			// becomes 0xFFFFFFFF and Black 0xFF000000.
			return (uint)((c.A << 24) | (c.R << 16) | (c.G << 8) | (c.B));
		}

		Color _IntToColor(uint i)
		{
			// Reverses _ColorToInt by shifting each byte down and truncating it with the byte
			// cast, so 0xFF000000 comes back as opaque black.
			return Color.FromArgb((byte)(i >> 24), (byte)(i >> 16), (byte)(i >> 8), (byte)(i));
		}
	}

	/// <summary>
	/// Event data for VideoSourceChanged; the parameterless constructor leaves NewVideoSource at
	/// the enum's zero value.
	/// </summary>
	public class VideoSourceChangedEventArgs : System.EventArgs
	{
        public VideoSource NewVideoSource;
		public VideoSourceChangedEventArgs() : base()
		{
		}
        public VideoSourceChangedEventArgs(VideoSource newVideoSource)
			: base()
		{
            this.NewVideoSource = newVideoSource;
		}
	}
}
