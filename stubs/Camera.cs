// Stand-in for the phone's back camera: it delivers the frames of binary PGM images (their grey values
// are the Y plane; there is no colour), one IImageProxy at a time, each once the one before is closed.
using Android.Media;
using AndroidX.Camera.Core;
using Java.Nio;
using Java.Util.Concurrent;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

namespace Android.Hardware
{
    public static class BackCamera
    {
        /// <summary>
        /// The images that the camera sees, a frame each.
        /// </summary>
        public static string[] FrameFiles { get; set; } = new string[0];

        internal static volatile bool Running;

        internal static void Start(IExecutor executor, ImageAnalysis.IAnalyzer analyzer)
        {
            Running = true;
            new Thread(() =>
            {
                foreach (string file in FrameFiles)
                {
                    var imageProxy = new ImageProxy(ReadPgm(file));
                    executor.Execute(new Java.Lang.Runnable(() => analyzer.Analyze(imageProxy)));
                    imageProxy.Closed.Wait();
                }
                Running = false;
            }) { IsBackground = true }.Start();
        }

        private static Image ReadPgm(string file)
        {
            byte[] bytes = File.ReadAllBytes(file);
            // P5, the width, the height and the largest grey value (up to 255: a byte a sample), apart by
            // white space or comments; one white space, then the samples.
            Match header = Regex.Match(Encoding.Latin1.GetString(bytes), @"^P5(?:(?:\s|#[^\n]*\n)+(\d+)){3}\s");
            if (!header.Success)
                throw new InvalidDataException(file + " is not a binary PGM image");
            int width = int.Parse(header.Groups[1].Captures[0].Value);
            int height = int.Parse(header.Groups[1].Captures[1].Value);
            byte[] luminance = bytes.Skip(header.Length).Take(width * height).ToArray();
            byte[] noColour = Enumerable.Repeat((byte)128, width * height / 4).ToArray();
            return new Image(width, height, new Image.Plane(ByteBuffer.Wrap(luminance)),
                new Image.Plane(ByteBuffer.Wrap(noColour)), new Image.Plane(ByteBuffer.Wrap(noColour)));
        }

        private class ImageProxy : Java.Lang.Object, IImageProxy
        {
            public ImageProxy(Image image)
            {
                Image = image;
            }

            public Image Image { get; }

            public ManualResetEventSlim Closed { get; } = new ManualResetEventSlim();

            public void Close() => Closed.Set();
        }
    }
}
