// Stand-in for the capture engine: it captures and renders nothing. It only creates the shared
// block that the console opens, reports the values the engine would report, and prints what the
// console sets, so that the console's jobs can run against it.
using System;
using System.IO.MemoryMappedFiles;
using System.Linq;
using System.Threading;
using CyviVo.Accessor;

namespace CaptureEngine
{
	static class Program
	{
		static unsafe void Main(string[] args)
		{
			bool noD2D = args.Any(a => a.ToLower() == "/nod2d");
			using (var mmf = MemoryMappedFile.CreateNew(AXAccessor.MEMORY_MAP_NAME, sizeof(AXSettings)))
			using (var view = mmf.CreateViewAccessor())
			{
				byte* p = null;
				view.SafeMemoryMappedViewHandle.AcquirePointer(ref p);
				var ax = (AXSettings*)p;

				ax->FrameInterval = 1.0 / 30;
				ax->Direct2DChecked = true;
				ax->Direct2DAvailable = !noD2D;
				ax->outLock = true;

				string last = null;
				var timer = new Timer(_ =>
				{
					ax->outWidth = ax->Width;
					ax->outHeight = ax->Height;

					string line = string.Format(
						"source {0}, target {1}, area {2},{3},{4},{5}, window {6:X} (client {7}), view {8}/{9}, processing {10}, chase cursor {11}, show cursor {12}, layered {13}, {14:0.##} fps, watermark {15}",
						(CyviVo.Model.VideoSource)ax->Sources, ax->DesktopCaptureTarget, ax->X, ax->Y, ax->Width, ax->Height,
						ax->TargetWindow, ax->targetWindowClient, ax->ViewMode1, ax->ViewMode2, ax->Processing,
						ax->ChaseMouseCursor, ax->ShowMouseCursor, ax->ViewLayeredWindow, 1.0 / ax->FrameInterval, ax->StampWatermark);
					if (line != last)
					{
						Console.WriteLine(line);
						last = line;
					}

					if (ax->ImageFileNameUpdated)
					{
						Console.WriteLine("image file: " + Text(ax->ImageFileName, AXSettings.IMAGE_FILE_NAME_LENGTH));
						ax->ImageFileNameUpdated = false;
					}

					if (ax->TelopUpdated)
					{
						Console.WriteLine("caption: \"{0}\" font {1} {2}pt bold {3} italic {4}, colours {5:X8}/{6:X8}, outline {7}, alignment {8}",
							Text(ax->TelopText, AXSettings.TELOP_TEXT_LENGTH), Text(ax->TelopFont, AXSettings.TELOP_FONT_LENGTH),
							ax->TelopSize, ax->TelopBold, ax->TelopItalic, ax->TelopColor0, ax->TelopColor1,
							ax->TelopOutlineSize, ax->TelopAllignment);
						ax->TelopUpdated = false;
					}
				}, null, 0, 500);

				Console.WriteLine("Capture engine stand-in: shared block \"{0}\" is open. Press Enter to end.", AXAccessor.MEMORY_MAP_NAME);
				Console.ReadLine();
				timer.Dispose();
				view.SafeMemoryMappedViewHandle.ReleasePointer();
			}
		}

		/// <summary>
		/// Reads a fixed buffer up to its first '\0' or its whole length.
		/// </summary>
		static unsafe string Text(char* buffer, int size)
		{
			return new string(buffer, 0, size).Split('\0')[0];
		}
	}
}
