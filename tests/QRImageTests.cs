/*
 * xUnit tests that drive QR_Encode directly and Form1 through reflection. Results are checked by
 * decoding the bitmaps back with ZXing's BarcodeReader. The helpers apply the default settings,
 * require success and compute the expected width, so most tests check a round trip of text, size,
 * format, colour or return code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Reflection;
using System.Windows.Forms;
using DLLTest;
using QR_Encode_Class;
using Xunit;

namespace QRImage.Tests
{
	public class QRImageTests
	{
		// Form1's defaults: level M, version 自動, mask 自動, scale 4, no file, opaque colours.
		private static QR_Encode Encode(string text, int level = 1, int version = 0, bool auto = false, int mask = -1, int scale = 4, string file = "", bool onebit = false)
		{
			QR_Encode qr = new QR_Encode();
			// Both alphas are 255, and any non-zero result fails the test at once.
			Assert.Equal(0, qr.EncodeData(level, version, auto, mask, scale, text, file, onebit, 255, 255));
			return qr;
		}

		private static string Decode(Bitmap bmp)
		{
			// Yields null when no code is found, so a failed decode shows up as an inequality.
			return new ZXing.BarcodeReader().Decode(bmp)?.Text;
		}

		private static int Size(int version, int scale)
		{
			// The symbol is 17+4v modules, plus four quiet-zone modules on each side, times the
			// scale: version 1 at scale 4 is (21+8)*4 = 116.
			return (17 + 4 * version + 8) * scale;
		}

		[Fact]
		public void StartsWithResourcesAndVersionInTitle()
		{
			using( Form1 form = new Form1() )
			{
				Assert.Equal("QRコード作成　QRImage Ver 1.2", form.Text);
				Assert.Equal(16, form.Icon.Width);
			}
		}

		[Fact]
		public void FileOutputKeepsTheCodeForPreviewAndClipboard()
		{
			string file = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".png");
			using( Form1 form = new Form1() )
			{
				form.Show();
				BindingFlags flags = BindingFlags.Instance | BindingFlags.NonPublic;
				((TextBox)typeof(Form1).GetField("QRTextBox", flags).GetValue(form)).Text = "file mode";
				// The save dialog gets the file name and each message box is closed, as a user would.
				// Mono's message box keeps its text in msgbox_text.
				List<string> messages = new List<string>();
				// Invoke blocks while the dialogs are open, so a Windows Forms timer, whose ticks
				// run in their message loops, answers each window.
				Timer timer = new Timer();
				timer.Interval = 300;
				timer.Tick += (s, e) =>
				{
					// The last open form is taken as the front window; ticks that find only the
					// main form do nothing.
					Form dialog = Application.OpenForms[Application.OpenForms.Count - 1];
					if( dialog == form )
						return;
					// A form without msgbox_text is treated as the save dialog, and its focused
					// control receives the path.
					FieldInfo text = dialog.GetType().GetField("msgbox_text", flags);
					if( text != null )
						messages.Add((string)text.GetValue(dialog));
					else
						dialog.ActiveControl.Text = file;
					dialog.AcceptButton.PerformClick();
				};
				timer.Start();
				typeof(Form1).GetMethod("ExeButton_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });
				using( Bitmap saved = new Bitmap(file) )
					Assert.Equal("file mode", Decode(saved));

				PictureBox box = (PictureBox)typeof(Form1).GetField("QRImage", flags).GetValue(form);
				// Drawing the PictureBox shows that the preview still holds the code after file
				// output.
				Bitmap preview = new Bitmap(box.Width, box.Height);
				box.DrawToBitmap(preview, new Rectangle(0, 0, box.Width, box.Height));
				Assert.Equal("file mode", Decode(preview));

				typeof(Form1).GetMethod("ClipbordButton_Click", flags).Invoke(form, new object[] { null, EventArgs.Empty });
				timer.Stop();
				// Exactly two boxes are expected, in order: the completion notice after saving,
				// then the clipboard notice.
				Assert.Equal(new[] { "処理を終了しました。", "クリップボードにコピーしました。" }, messages);
			}
			File.Delete(file);
		}

		[Fact]
		public void DefaultsEncodeTextThatDecodesBack()
		{
			QR_Encode qr = Encode("Hello QR ~ 1");
			Assert.Equal("Hello QR ~ 1", Decode(qr.GetBMP));
			// Short text at level M fits version 1, which is 116 pixels at scale 4.
			Assert.Equal(Size(1, 4), qr.GetBMP.Width);
			Assert.Equal(PixelFormat.Format32bppArgb, qr.GetBMP.PixelFormat);
			// Kanji text must round-trip through the Shift_JIS hint.
			Assert.Equal("日本語の漢字テキスト", Decode(Encode("日本語の漢字テキスト").GetBMP));
		}

		[Fact]
		public void FixedVersionFitsOrExtendsOrFails()
		{
			string longText = new string('X', 100);
			// Version 5 at scale 3 gives (17+20+8)*3 = 135 pixels.
			Assert.Equal(Size(5, 3), Encode("short", version: 5, scale: 3).GetBMP.Width);

			QR_Encode qr = new QR_Encode();
			// 100 characters do not fit version 1 at level M, so without auto-extend the call
			// fails and no image is kept.
			Assert.Equal(-1, qr.EncodeData(1, 1, false, -1, 4, longText, "", false, 255, 255));
			Assert.Null(qr.GetBMP);
			// 3000 characters exceed version 40 at level H, so even the retry returns -1.
			Assert.Equal(-1, qr.EncodeData(3, 40, true, -1, 1, new string('X', 3000), "", false, 255, 255));

			// With auto-extend the same text goes into a larger version and still decodes.
			qr = Encode(longText, version: 1, auto: true);
			Assert.True(qr.GetBMP.Width > Size(1, 4));
			Assert.Equal(longText, Decode(qr.GetBMP));
		}

		[Fact]
		public void MaskPatternChangesTheImage()
		{
			Bitmap a = Encode("mask test", mask: 0).GetBMP;
			Bitmap b = Encode("mask test", mask: 7).GetBMP;
			Assert.Equal("mask test", Decode(a));
			Assert.Equal("mask test", Decode(b));
			// Compares pixel by pixel and stops at the first difference; masks 0 and 7 must
			// differ.
			bool same = true;
			for( int y = 0; y < a.Height && same; y++ )
				for( int x = 0; x < a.Width && same; x++ )
					same = a.GetPixel(x, y) == b.GetPixel(x, y);
			Assert.False(same);
		}

		[Fact]
		public void SavesEachFormatByExtension()
		{
			string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
			Directory.CreateDirectory(dir);
			try
			{
				// .dat is not a known extension and must fall back to BMP.
				foreach( var pair in new[] { Tuple.Create(".bmp", ImageFormat.Bmp), Tuple.Create(".png", ImageFormat.Png), Tuple.Create(".tif", ImageFormat.Tiff), Tuple.Create(".jpg", ImageFormat.Jpeg), Tuple.Create(".gif", ImageFormat.Gif), Tuple.Create(".dat", ImageFormat.Bmp) } )
				{
					string file = Path.Combine(dir, "qr" + pair.Item1);
					Encode("file " + pair.Item1, file: file);
					using( Bitmap saved = new Bitmap(file) )
					{
						Assert.Equal(pair.Item2.Guid, saved.RawFormat.Guid);
						Assert.Equal("file " + pair.Item1, Decode(saved));
					}
				}

				string onebit = Path.Combine(dir, "onebit.bmp");
				Encode("two colours", file: onebit, onebit: true);
				using( Bitmap saved = new Bitmap(onebit) )
					Assert.Equal(PixelFormat.Format1bppIndexed, saved.PixelFormat);

				QR_Encode qr = new QR_Encode();
				// The missing subdirectory makes Save throw, which gives -2 with no image kept.
				Assert.Equal(-2, qr.EncodeData(1, 0, false, -1, 4, "x", Path.Combine(dir, "none", "qr.png"), false, 255, 255));
				Assert.Null(qr.GetBMP);
			}
			finally
			{
				Directory.Delete(dir, true);
			}
		}

		[Fact]
		public void ColoursAndAlphaApplyToModulesAndQuietZone()
		{
			QR_Encode qr = new QR_Encode();
			qr.ForeColor = Color.Navy;
			qr.BackColor = Color.Yellow;
			Assert.Equal(0, qr.EncodeData(1, 0, false, -1, 4, "colour", "", false, 200, 100));
			// Pixel (0,0) lies in the quiet zone, so it has the background colour with alpha 100.
			Assert.Equal(Color.FromArgb(100, Color.Yellow).ToArgb(), qr.GetBMP.GetPixel(0, 0).ToArgb());
			// The finder pattern's corner is the first module inside the quiet zone.
			Assert.Equal(Color.FromArgb(200, Color.Navy).ToArgb(), qr.GetBMP.GetPixel(16, 16).ToArgb());

			// In 1-bit mode the colours and their alphas go into palette entries 0 and 1.
			Assert.Equal(0, qr.EncodeData(1, 0, false, -1, 4, "colour", "", true, 200, 100));
			Assert.Equal(PixelFormat.Format1bppIndexed, qr.GetBMP.PixelFormat);
			Assert.Equal(Color.FromArgb(100, Color.Yellow).ToArgb(), qr.GetBMP.Palette.Entries[0].ToArgb());
			Assert.Equal(Color.FromArgb(200, Color.Navy).ToArgb(), qr.GetBMP.Palette.Entries[1].ToArgb());
		}

		[Fact]
		public void OutOfRangeParametersAreRejected()
		{
			QR_Encode qr = new QR_Encode();
			// Each call is one step past a bound: level 0 to 3, version 0 to 40, mask -1 to 7.
			Assert.Equal(-3, qr.EncodeData(-1, 0, false, -1, 4, "x", "", false, 255, 255));
			Assert.Equal(-3, qr.EncodeData(4, 0, false, -1, 4, "x", "", false, 255, 255));
			Assert.Equal(-3, qr.EncodeData(1, -1, false, -1, 4, "x", "", false, 255, 255));
			Assert.Equal(-3, qr.EncodeData(1, 41, false, -1, 4, "x", "", false, 255, 255));
			Assert.Equal(-3, qr.EncodeData(1, 0, false, -2, 4, "x", "", false, 255, 255));
			Assert.Equal(-3, qr.EncodeData(1, 0, false, 8, 4, "x", "", false, 255, 255));
			Assert.Null(qr.GetBMP);
		}
	}
}
