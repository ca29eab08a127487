/*
 * Wraps each CameraX analysis image in a Vision Frame built from its first plane, passes the frame
 * to the callback given at construction, then closes the image.
 */
using Android.Gms.Vision;
using Android.Graphics;
using AndroidX.Camera.Core;
using Java.Nio;
using Java.Lang;
using System;

namespace DrameRel.Analyzers
{
    public class ImageAnalyzer : Java.Lang.Object, ImageAnalysis.IAnalyzer
    {
        private readonly Action<Frame> _analyze;

        public ImageAnalyzer(Action<Frame> analyze)
        {
            _analyze = analyze;
        }

        public void Analyze(IImageProxy imageProxy)
        {
            ByteBuffer buffer = imageProxy.Image.GetPlanes()[0].Buffer;
            // Rewind resets the buffer position to zero so the whole plane is read.
            buffer.Rewind();
            int width = imageProxy.Image.Width;
            int height = imageProxy.Image.Height;
            Frame frame = new Frame.Builder().SetImageData(buffer, width, height, (int)ImageFormatType.Yv12).Build();
            _analyze(frame);
            imageProxy.Close();
        }
    }
}
