/*
 * Runs Program.Main end to end on image files holding generated QR codes and compares what it
 * prints to the console. Run writes each frame to a temporary file and captures standard output
 * while Main reads the files. It then restores the console and deletes the files.
 */
using DrameRel.Example;
using System;
using System.IO;
using System.Linq;
using System.Text;
using Xunit;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace DrameRel.Tests
{
    /// <summary>
    /// Runs the app as the example does, on frames of QR codes made here, and reads the screen.
    /// </summary>
    public class StartTests
    {
        /// <summary>
        /// A null text makes a frame without a code.
        /// </summary>
        private static string Run(params string[] texts)
        {
            string[] frames = texts.Select(text =>
            {
                // A null text gives an all-white 100 by 100 matrix, so that frame has no code to
                // find.
                BitMatrix code = text == null ? new BitMatrix(100) : new QRCodeWriter().encode(text, BarcodeFormat.QR_CODE, 100, 100);
                string file = Path.GetTempFileName();
                // Samples run row by row: index i maps to column i % width and row i / width, so
                // with width 100, i = 205 is column 5, row 2. A set module becomes black 0 and the
                // rest white 255.
                byte[] samples = Enumerable.Range(0, code.Width * code.Height)
                    .Select(i => code[i % code.Width, i / code.Width] ? (byte)0 : (byte)255).ToArray();
                // A binary PGM header with P5, the size and a maximum of 255 comes before the raw
                // samples.
                File.WriteAllBytes(file, Encoding.ASCII.GetBytes($"P5\n{code.Width} {code.Height}\n255\n").Concat(samples).ToArray());
                return file;
            }).ToArray();
            TextWriter standardOutput = Console.Out;
            var screen = new StringWriter();
            Console.SetOut(screen);
            try
            {
                Program.Main(frames);
            }
            finally
            {
                // Doing this in finally keeps a Main that throws from leaving the console
                // redirected or temporary files behind for later tests.
                Console.SetOut(standardOutput);
                Array.ForEach(frames, File.Delete);
            }
            return screen.ToString();
        }

        [Fact]
        public void AFrameWithAQrCodeShowsItsTextAndOneWithoutShowsNothing()
        {
            Assert.Equal("", Run(new string[] { null }));
            Assert.Equal("PLAIN_TEXT\nhello" + Environment.NewLine, Run("hello"));
        }

        [Fact]
        public void AFrameWithAWifiCodeShowsItsSsidAndPassword()
        {
            string screen = Run(@"WIFI:S:Caf\;e;T:WPA;P:secret;;");
            // The escaped semicolon in the SSID is printed unescaped.
            Assert.Contains("SSID: Caf;e\nPassword: secret\n", screen);
        }
    }
}
