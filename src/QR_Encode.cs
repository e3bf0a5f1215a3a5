/*
 * Encodes text as a QR symbol with ZXing and draws it as a bitmap. EncodeData checks its numbers
 * and builds hints, then encodes. If the symbol does not fit and auto-extend allows it, it retries
 * without a fixed version. It passes the module matrix to Draw, may save the image through
 * FileFormat, and only then stores the image for GetBMP.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Runtime.InteropServices;
using ZXing;
using ZXing.QrCode.Internal;

namespace QR_Encode_Class
{
	/// <summary>
	/// QRコードのイメージを作成します。シンボルの符号化は ZXing.Net で行います。
	/// </summary>
	public class QR_Encode
	{
		/// <summary>
		/// クワイエットゾーン(モジュール数)
		/// </summary>
		private const int QUIET_ZONE = 4;

		/// <summary>
		/// 誤り訂正レベル L, M, Q, H
		/// </summary>
		private static readonly ErrorCorrectionLevel[] levels = {ErrorCorrectionLevel.L ,ErrorCorrectionLevel.M ,ErrorCorrectionLevel.Q ,ErrorCorrectionLevel.H};

		/// <summary>
		/// 背景色
		/// </summary>
		public Color BackColor = Color.White;
		/// <summary>
		/// 前景色
		/// </summary>
		public Color ForeColor = Color.Black;

		/// <summary>
		/// Set only by an EncodeData call that fully succeeds; any failed call leaves the earlier
		/// image in place.
		/// </summary>
		private Bitmap bmp = null;

		/// <summary>
		/// 作成済のイメージ(未作成なら null)
		/// </summary>
		public Bitmap GetBMP
		{
			get { return bmp; }
		}

		/// <summary>
		/// QRコードを作成します。戻り値は 0 が正常、-1 データ超過、-2 ファイル出力エラー、-3 パラメータエラー。
		/// </summary>
		public int EncodeData(int nLevel, int nVersion, bool bAutoExtent, int nMaskingNo, int nScale, string text, string filename, bool onebit, byte fgAlpha, byte bgAlpha)
		{
			if( nLevel < 0 || nLevel > 3 || nVersion < 0 || nVersion > 40 || nMaskingNo < -1 || nMaskingNo > 7 )
				return -3;

			Dictionary<EncodeHintType, object> hints = new Dictionary<EncodeHintType, object>();
			hints[EncodeHintType.CHARACTER_SET] = "Shift_JIS";
			hints[EncodeHintType.DISABLE_ECI] = true;
			// Mask -1 and version 0 add no hint, so the encoder chooses them.
			if( nMaskingNo >= 0 )
				hints[EncodeHintType.QR_MASK_PATTERN] = nMaskingNo;
			if( nVersion > 0 )
				hints[EncodeHintType.QR_VERSION] = nVersion;

			QRCode code;
			try
			{
				code = ZXing.QrCode.Internal.Encoder.encode(text, levels[nLevel], hints);
			}
			catch( WriterException )
			{
				//指定型番に入らない
				if( nVersion == 0 || bAutoExtent == false )
					return -1;
				// Without the version hint the encoder picks a version that fits; if none fits,
				// the result is still -1.
				hints.Remove(EncodeHintType.QR_VERSION);
				try
				{
					code = ZXing.QrCode.Internal.Encoder.encode(text, levels[nLevel], hints);
				}
				catch( WriterException )
				{
					return -1;
				}
			}

			Bitmap image = Draw(code.Matrix, nScale, onebit, Color.FromArgb(fgAlpha, ForeColor), Color.FromArgb(bgAlpha, BackColor));

			if( filename != "" )
			{
				try
				{
					image.Save(filename, FileFormat(filename));
				}
				catch( Exception )
				{
					// The new image is dropped before bmp is assigned, so GetBMP is unchanged
					// after a save failure.
					image.Dispose();
					return -2;
				}
			}
			bmp = image;
			return 0;
		}

		/// <summary>
		/// モジュールを描画します。
		/// </summary>
		private static Bitmap Draw(ByteMatrix matrix, int nScale, bool onebit, Color fg, Color bg)
		{
			// Adds the quiet zone on both sides: version 1 is 21 modules, giving 29, which at
			// scale 4 is 116 pixels square.
			int modules = matrix.Width + QUIET_ZONE * 2;
			int size = modules * nScale;
			Bitmap image = new Bitmap(size, size, onebit ? PixelFormat.Format1bppIndexed : PixelFormat.Format32bppArgb);
			if( onebit )
			{
				ColorPalette palette = image.Palette;
				palette.Entries[0] = bg;
				palette.Entries[1] = fg;
				image.Palette = palette;
			}

			BitmapData data = image.LockBits(new Rectangle(0, 0, size, size), ImageLockMode.WriteOnly, image.PixelFormat);
			// Each row is Stride bytes and may include padding; the whole zeroed buffer is filled,
			// then copied back in one Marshal.Copy.
			byte[] bits = new byte[data.Stride * size];
			for( int y = 0; y < size; y++ )
			{
				for( int x = 0; x < size; x++ )
				{
					// Maps a pixel to a module: at scale 4, pixel 16 gives 16/4-4 = 0, the first
					// module; indices outside the matrix are quiet zone and stay light.
					int mx = x / nScale - QUIET_ZONE;
					int my = y / nScale - QUIET_ZONE;
					bool dark = mx >= 0 && my >= 0 && mx < matrix.Width && my < matrix.Height && matrix[mx, my] == 1;
					if( onebit )
					{
						// A zero bit is palette entry 0 (background), so only dark pixels set a
						// bit, most significant bit first: x=10 sets 0x20 in byte 1.
						if( dark )
							bits[y * data.Stride + x / 8] |= (byte)(0x80 >> (x % 8));
					}
					else
					{
						Color c = dark ? fg : bg;
						// Format32bppArgb holds each pixel as B, G, R, A bytes.
						int p = y * data.Stride + x * 4;
						bits[p] = c.B;
						bits[p + 1] = c.G;
						bits[p + 2] = c.R;
						bits[p + 3] = c.A;
					}
				}
			}
			Marshal.Copy(bits, 0, data.Scan0, bits.Length);
			image.UnlockBits(data);
			return image;
		}

		/// <summary>
		/// 拡張子から保存形式を決めます(既定は BMP)。
		/// </summary>
		private static ImageFormat FileFormat(string filename)
		{
			// Matching ignores case; any other extension, such as .jpeg or none, saves as BMP.
			switch( Path.GetExtension(filename).ToLower() )
			{
				case ".png":
					return ImageFormat.Png;
				case ".tif":
					return ImageFormat.Tiff;
				case ".jpg":
					return ImageFormat.Jpeg;
				case ".gif":
					return ImageFormat.Gif;
				default:
					return ImageFormat.Bmp;
			}
		}
	}
}
