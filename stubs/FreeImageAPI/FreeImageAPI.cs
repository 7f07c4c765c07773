// Stand-in for the FreeImage .NET wrapper (FreeImageAPI): only the types and members VpDocMon calls,
// handed on to Debian's native FreeImage library (libfreeimage.so.3, its ANSI entry points).
using System;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;

namespace FreeImageAPI
{
	public enum FREE_IMAGE_FORMAT { FIF_UNKNOWN = -1, FIF_BMP = 0, FIF_TIFF = 18 }
	public enum FREE_IMAGE_TYPE { FIT_UNKNOWN = 0, FIT_BITMAP = 1 }
	public enum FREE_IMAGE_COLOR_DEPTH { FICD_32_BPP = 32 }
	public enum FREE_IMAGE_FILTER { FILTER_BOX = 0, FILTER_BICUBIC = 1 }
	public enum FREE_IMAGE_LOAD_FLAGS { DEFAULT = 0 }

	public struct FIBITMAP { public IntPtr data; public static readonly FIBITMAP Zero; public bool IsNull { get { return data == IntPtr.Zero; } } }
	public struct FIMULTIBITMAP { public IntPtr data; public static readonly FIMULTIBITMAP Zero; public bool IsNull { get { return data == IntPtr.Zero; } } }
	public struct FIMEMORY { public IntPtr data; public static readonly FIMEMORY Zero; public bool IsNull { get { return data == IntPtr.Zero; } } }

	public delegate void OutputMessageFunction(FREE_IMAGE_FORMAT fif, string message);

	public static class FreeImageEngine
	{
		static OutputMessageFunction native;
		static event OutputMessageFunction message;

		public static event OutputMessageFunction Message
		{
			add
			{
				message += value;
				if (native == null)
				{
					native = (fif, text) => { var m = message; if (m != null) m(fif, text); };
					FreeImage.SetOutputMessage(native);
				}
			}
			remove { message -= value; }
		}
	}

	public static class FreeImage
	{
		const string Lib = "libfreeimage.so.3";

		[DllImport(Lib, EntryPoint = "FreeImage_SetOutputMessage")] internal static extern void SetOutputMessage(OutputMessageFunction f);
		[DllImport(Lib, EntryPoint = "FreeImage_GetFIFFromFilename")] public static extern FREE_IMAGE_FORMAT GetFIFFromFilename(string filename);
		[DllImport(Lib, EntryPoint = "FreeImage_GetFileType")] internal static extern FREE_IMAGE_FORMAT GetFileType(string filename, int size);
		[DllImport(Lib, EntryPoint = "FreeImage_GetFileTypeFromMemory")] public static extern FREE_IMAGE_FORMAT GetFileTypeFromMemory(FIMEMORY stream, int size);
		[DllImport(Lib, EntryPoint = "FreeImage_OpenMemory")] internal static extern FIMEMORY OpenMemory(IntPtr data, int size);
		[DllImport(Lib, EntryPoint = "FreeImage_CloseMemory")] internal static extern void CloseMemory(FIMEMORY stream);
		[DllImport(Lib, EntryPoint = "FreeImage_LoadFromMemory")] internal static extern FIBITMAP LoadFromMemory(FREE_IMAGE_FORMAT fif, FIMEMORY stream, int flags);
		[DllImport(Lib, EntryPoint = "FreeImage_LoadMultiBitmapFromMemory")] internal static extern FIMULTIBITMAP LoadMultiBitmapFromMemory(FREE_IMAGE_FORMAT fif, FIMEMORY stream, FREE_IMAGE_LOAD_FLAGS flags);
		[DllImport(Lib, EntryPoint = "FreeImage_OpenMultiBitmap")] internal static extern FIMULTIBITMAP OpenMultiBitmap(FREE_IMAGE_FORMAT fif, string filename, bool create, bool readOnly, bool keepCache, int flags);
		[DllImport(Lib, EntryPoint = "FreeImage_CloseMultiBitmap")] internal static extern bool CloseMultiBitmap(FIMULTIBITMAP bitmap, int flags);
		[DllImport(Lib, EntryPoint = "FreeImage_GetPageCount")] public static extern int GetPageCount(FIMULTIBITMAP bitmap);
		[DllImport(Lib, EntryPoint = "FreeImage_LockPage")] public static extern FIBITMAP LockPage(FIMULTIBITMAP bitmap, int page);
		[DllImport(Lib, EntryPoint = "FreeImage_UnlockPage")] public static extern void UnlockPage(FIMULTIBITMAP bitmap, FIBITMAP data, bool changed);
		[DllImport(Lib, EntryPoint = "FreeImage_Load")] internal static extern FIBITMAP Load(FREE_IMAGE_FORMAT fif, string filename, int flags);
		[DllImport(Lib, EntryPoint = "FreeImage_Save")] internal static extern bool Save(FREE_IMAGE_FORMAT fif, FIBITMAP dib, string filename, int flags);
		[DllImport(Lib, EntryPoint = "FreeImage_Allocate")] internal static extern FIBITMAP Allocate(int width, int height, int bpp, uint red, uint green, uint blue);
		[DllImport(Lib, EntryPoint = "FreeImage_Clone")] internal static extern FIBITMAP Clone(FIBITMAP dib);
		[DllImport(Lib, EntryPoint = "FreeImage_Unload")] internal static extern void Unload(FIBITMAP dib);
		[DllImport(Lib, EntryPoint = "FreeImage_GetWidth")] internal static extern int GetWidth(FIBITMAP dib);
		[DllImport(Lib, EntryPoint = "FreeImage_GetHeight")] internal static extern int GetHeight(FIBITMAP dib);
		[DllImport(Lib, EntryPoint = "FreeImage_GetImageType")] internal static extern FREE_IMAGE_TYPE GetImageType(FIBITMAP dib);
		[DllImport(Lib, EntryPoint = "FreeImage_ConvertToType")] internal static extern FIBITMAP ConvertToType(FIBITMAP dib, FREE_IMAGE_TYPE type, bool scale);
		[DllImport(Lib, EntryPoint = "FreeImage_ConvertTo32Bits")] internal static extern FIBITMAP ConvertTo32Bits(FIBITMAP dib);
		[DllImport(Lib, EntryPoint = "FreeImage_ConvertToRawBits")] internal static extern void ConvertToRawBits(IntPtr bits, FIBITMAP dib, int pitch, int bpp, uint red, uint green, uint blue, bool topdown);
		[DllImport(Lib, EntryPoint = "FreeImage_Rescale")] internal static extern FIBITMAP Rescale(FIBITMAP dib, int width, int height, FREE_IMAGE_FILTER filter);
		[DllImport(Lib, EntryPoint = "FreeImage_Copy")] internal static extern FIBITMAP Copy(FIBITMAP dib, int left, int top, int right, int bottom);
		[DllImport(Lib, EntryPoint = "FreeImage_Rotate")] internal static extern FIBITMAP Rotate(FIBITMAP dib, double angle, IntPtr color);
		[DllImport(Lib, EntryPoint = "FreeImage_FlipHorizontal")] internal static extern bool FlipHorizontal(FIBITMAP dib);
		[DllImport(Lib, EntryPoint = "FreeImage_AdjustColors")] internal static extern bool AdjustColors(FIBITMAP dib, double brightness, double contrast, double gamma, bool invert);
		[DllImport(Lib, EntryPoint = "FreeImage_SetDotsPerMeterX")] internal static extern void SetDotsPerMeterX(FIBITMAP dib, uint res);
		[DllImport(Lib, EntryPoint = "FreeImage_SetDotsPerMeterY")] internal static extern void SetDotsPerMeterY(FIBITMAP dib, uint res);
		[DllImport(Lib, EntryPoint = "FreeImage_SetBackgroundColor")] internal static extern bool SetBackgroundColor(FIBITMAP dib, ref int bkcolor);

		public static FIMULTIBITMAP LoadMultiBitmapFromStream(Stream stream, FREE_IMAGE_FORMAT format, FREE_IMAGE_LOAD_FLAGS flags, out FIMEMORY memory)
		{
			var bytes = new MemoryStream();
			stream.CopyTo(bytes);
			IntPtr data = Marshal.AllocHGlobal((int)bytes.Length); // stays while the pages are read from it
			Marshal.Copy(bytes.ToArray(), 0, data, (int)bytes.Length);
			memory = OpenMemory(data, (int)bytes.Length);
			return LoadMultiBitmapFromMemory(format, memory, flags);
		}

		// A page of a multi-page bitmap as a bitmap of its own.
		public static FIBITMAP GetBitmap(FIBITMAP page)
		{
			// In this stub the page becomes a cloned FIBITMAP that the caller must unload, whereas
			// FreeImageAPI's FreeImage.GetBitmap returns a System.Drawing.Bitmap.
			return Clone(page);
		}
	}

	public class FreeImageBitmap : IDisposable
	{
		FIBITMAP dib;
		string fileName;
		FREE_IMAGE_FORMAT fileFormat = FREE_IMAGE_FORMAT.FIF_UNKNOWN;
		int frames = 1;

		public FreeImageBitmap(FIBITMAP dib)
		{
			if (dib.IsNull)
				throw new ArgumentException("no image");
			this.dib = dib;
		}

		public FreeImageBitmap(int width, int height) : this(FreeImage.Allocate(width, height, 24, 0, 0, 0)) { }
		public FreeImageBitmap(FreeImageBitmap original) : this(FreeImage.Clone(original.dib)) { }
		public FreeImageBitmap(FreeImageBitmap original, Size newSize) : this(FreeImage.Rescale(original.dib, newSize.Width, newSize.Height, FREE_IMAGE_FILTER.FILTER_BICUBIC)) { }

		public FreeImageBitmap(Stream stream, FREE_IMAGE_FORMAT format)
		{
			byte[] bytes = new byte[stream.Length - stream.Position];
			stream.Read(bytes, 0, bytes.Length);
			GCHandle pin = GCHandle.Alloc(bytes, GCHandleType.Pinned);
			try
			{
				FIMEMORY memory = FreeImage.OpenMemory(pin.AddrOfPinnedObject(), bytes.Length);
				dib = FreeImage.LoadFromMemory(format, memory, 0);
				FreeImage.CloseMemory(memory);
			}
			finally
			{
				pin.Free();
			}
			if (dib.IsNull)
				throw new ArgumentException("unable to read the image");
		}

		public FreeImageBitmap(string filename)
		{
			fileName = filename;
			fileFormat = FreeImage.GetFileType(filename, 0);
			if (fileFormat == FREE_IMAGE_FORMAT.FIF_UNKNOWN)
				fileFormat = FreeImage.GetFIFFromFilename(filename);
			dib = FreeImage.Load(fileFormat, filename, 0);
			if (dib.IsNull)
				throw new ArgumentException("unable to load " + filename);
			FIMULTIBITMAP multi = FreeImage.OpenMultiBitmap(fileFormat, filename, false, true, false, 0);
			if (!multi.IsNull)
			{
				frames = FreeImage.GetPageCount(multi);
				FreeImage.CloseMultiBitmap(multi, 0);
			}
		}

		public int Width { get { return FreeImage.GetWidth(dib); } }
		public int Height { get { return FreeImage.GetHeight(dib); } }
		public bool IsDisposed { get { return dib.IsNull; } }
		public int FrameCount { get { return frames; } }
		public FREE_IMAGE_TYPE ImageType { get { return FreeImage.GetImageType(dib); } }

		Color? background;
		public Color? BackgroundColor
		{
			get { return background; }
			set
			{
				background = value;
				if (value.HasValue)
				{
					int bgra = value.Value.ToArgb();
					FreeImage.SetBackgroundColor(dib, ref bgra);
				}
			}
		}

		void Replace(FIBITMAP result)
		{
			if (result.IsNull)
				throw new InvalidOperationException("FreeImage operation failed");
			FreeImage.Unload(dib);
			dib = result;
		}

		public void SelectActiveFrame(int frameIndex)
		{
			FIMULTIBITMAP multi = FreeImage.OpenMultiBitmap(fileFormat, fileName, false, true, false, 0);
			if (multi.IsNull || frameIndex < 0 || frameIndex >= frames)
				throw new ArgumentOutOfRangeException("frameIndex");
			FIBITMAP page = FreeImage.LockPage(multi, frameIndex);
			Replace(FreeImage.Clone(page));
			FreeImage.UnlockPage(multi, page, false);
			FreeImage.CloseMultiBitmap(multi, 0);
		}

		public bool AdjustColors(double brightness, double contrast, double gamma, bool invert)
		{
			return FreeImage.AdjustColors(dib, brightness, contrast, gamma, invert);
		}

		// Counter-clockwise, in degrees.
		public void Rotate(double angle)
		{
			Replace(FreeImage.Rotate(dib, angle, IntPtr.Zero));
		}

		public void RotateFlip(RotateFlipType type)
		{
			int clockwise = ((int)type & 3) * 90;
			if (clockwise != 0)
				Rotate(360 - clockwise);
			if ((int)type >= 4)
				FreeImage.FlipHorizontal(dib);
		}

		public bool ConvertType(FREE_IMAGE_TYPE type, bool scaleLinear)
		{
			FIBITMAP result = FreeImage.ConvertToType(dib, type, scaleLinear);
			if (result.IsNull)
				return false;
			Replace(result);
			return true;
		}

		public bool ConvertColorDepth(FREE_IMAGE_COLOR_DEPTH depth)
		{
			// The depth argument is ignored and the result is always 32 bits per pixel, whereas
			// FreeImageAPI converts to the depth asked for.
			FIBITMAP result = FreeImage.ConvertTo32Bits(dib);
			if (result.IsNull)
				return false;
			Replace(result);
			return true;
		}

		public void SetResolution(float xDpi, float yDpi)
		{
			FreeImage.SetDotsPerMeterX(dib, (uint)(xDpi / 0.0254 + 0.5));
			FreeImage.SetDotsPerMeterY(dib, (uint)(yDpi / 0.0254 + 0.5));
		}

		public FreeImageBitmap Copy(int left, int top, int right, int bottom)
		{
			FIBITMAP part = FreeImage.Copy(dib, left, top, right, bottom);
			return part.IsNull ? null : new FreeImageBitmap(part);
		}

		public bool Rescale(Size newSize, FREE_IMAGE_FILTER filter)
		{
			FIBITMAP result = FreeImage.Rescale(dib, newSize.Width, newSize.Height, filter);
			if (result.IsNull)
				return false;
			Replace(result);
			return true;
		}

		public void Save(string filename)
		{
			if (!FreeImage.Save(FreeImage.GetFIFFromFilename(filename), dib, filename, 0))
				throw new IOException("unable to save " + filename);
		}

		public void Dispose()
		{
			if (!dib.IsNull)
				FreeImage.Unload(dib);
			dib = FIBITMAP.Zero;
		}

		public static explicit operator Bitmap(FreeImageBitmap image)
		{
			FIBITMAP bits32 = FreeImage.ConvertTo32Bits(image.dib);
			int width = FreeImage.GetWidth(bits32), height = FreeImage.GetHeight(bits32);
			Bitmap result = new Bitmap(width, height, PixelFormat.Format32bppArgb);
			BitmapData data = result.LockBits(new Rectangle(0, 0, width, height), ImageLockMode.WriteOnly, PixelFormat.Format32bppArgb);
			FreeImage.ConvertToRawBits(data.Scan0, bits32, data.Stride, 32, 0x00FF0000, 0x0000FF00, 0x000000FF, true);
			result.UnlockBits(data);
			FreeImage.Unload(bits32);
			return result;
		}
	}
}
