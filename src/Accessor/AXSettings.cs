/*
 * Describes the memory block shared with the capture engine and gives AXAccessor string properties
 * for its three fixed char buffers. The other process reads every field by its offset in the
 * block, so the order and types of the fields and the buffer lengths must match on both sides.
 * Reordering, inserting or resizing a field shifts every field after it.
 */
using CyviVo.Model;

namespace CyviVo.Accessor
{
	public delegate void VideoSourceEventHandler(object sender, VideoSourceChangedEventArgs e);

	/// <summary>
	/// キャプチャエンジンと共有するメモリブロックの配置
	/// </summary>
	public unsafe struct AXSettings
	{
		/// <summary>
		/// The lengths count UTF-16 chars held inline, so the buffers take 2 bytes per char: 520
		/// bytes for the file name, 2048 for the caption text and 64 for the font name.
		/// </summary>
		public const int IMAGE_FILE_NAME_LENGTH = 260;
		public const int TELOP_FONT_LENGTH = 32;
		public const int TELOP_TEXT_LENGTH = 1024;

		public int Sources;
		public int X;
		public int Y;
		public int Width;
		public int Height;
		public int DesktopCaptureTarget;
		public bool ViewLayeredWindow;
		public bool ChaseMouseCursor;
		public bool ShowMouseCursor;
		public ViewMode ViewMode1;
		public ImageProcessingMode Processing;
		public ulong TargetWindow;
		public bool targetWindowClient;
		public bool ImageFileNameUpdated;
		public ViewMode ViewMode2;
		public fixed char ImageFileName[IMAGE_FILE_NAME_LENGTH];
		public bool StampWatermark;
		/// <summary>
		/// The reciprocal of this value is the frame rate, so 1.0 / 30 means 30 frames per second.
		/// </summary>
		public double FrameInterval;
		public bool outLock;
		public int outWidth;
		public int outHeight;
		public bool TelopUpdated;
		public fixed char TelopText[TELOP_TEXT_LENGTH];
		public fixed char TelopFont[TELOP_FONT_LENGTH];
		public int TelopSize;
		public bool TelopBold;
		public bool TelopItalic;
		public uint TelopColor0;
		public uint TelopColor1;
		public uint TelopColor2;
		public uint TelopColor3;
		public int TelopAllignment;
		public float TelopOutlineSize;
		public bool Direct2DChecked;
		public bool Direct2DAvailable;
	}

	public partial class AXAccessor
	{
		/// <summary>
		/// 静止画のファイル名
		/// </summary>
		public unsafe string ImageFileName
		{
			// shareData points into the shared block, and each buffer is passed with its length in
			// chars.
			get { return _FixedCharToString(shareData->ImageFileName, AXSettings.IMAGE_FILE_NAME_LENGTH); }
			set { _StringToFixedChar(value, shareData->ImageFileName, AXSettings.IMAGE_FILE_NAME_LENGTH); }
		}

		/// <summary>
		/// テロップのフォント名
		/// </summary>
		public unsafe string TelopFont
		{
			get { return _FixedCharToString(shareData->TelopFont, AXSettings.TELOP_FONT_LENGTH); }
			set { _StringToFixedChar(value, shareData->TelopFont, AXSettings.TELOP_FONT_LENGTH); }
		}

		/// <summary>
		/// テロップの文字列
		/// </summary>
		public unsafe string TelopText
		{
			get { return _FixedCharToString(shareData->TelopText, AXSettings.TELOP_TEXT_LENGTH); }
			set { _StringToFixedChar(value, shareData->TelopText, AXSettings.TELOP_TEXT_LENGTH); }
		}
	}
}
