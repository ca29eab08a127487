/*
 * Checks that ImageAnalyzer turns a camera image into a Frame before releasing it. The callback
 * must see the proxy still open. The frame must hold the whole first plane from byte zero even
 * though that buffer's position was 4, and carry the image's width and height. The proxy must be
 * closed once Analyze returns.
 */
using Android.Gms.Vision;
using Android.Media;
using AndroidX.Camera.Core;
using DrameRel.Analyzers;
using Java.Nio;
using Xunit;

namespace DrameRel.Tests
{
    public class ImageAnalyzerTests
    {
        /// <summary>
        /// Minimal proxy that records whether Close was called, so the test can tell when the
        /// analyzer releases the image.
        /// </summary>
        private class ImageProxy : IImageProxy
        {
            public Image Image { get; set; }

            public bool Closed { get; private set; }

            public void Close() => Closed = true;
        }

        [Fact]
        public void HandsOnTheFirstPlaneFromByteZeroThenClosesTheProxy()
        {
            byte[] luminance = { 1, 2, 3, 4, 5, 6 };
            var proxy = new ImageProxy
            {
                Image = new Image(3, 2, new Image.Plane(ByteBuffer.Wrap(luminance).Position(4)), new Image.Plane(ByteBuffer.Wrap(new byte[] { 9, 9 })))
            };
            Frame frame = null;

            new ImageAnalyzer(handedOn =>
            {
                Assert.False(proxy.Closed);
                frame = handedOn;
            }).Analyze(proxy);

            var data = new byte[frame.GrayscaleImageData.Remaining()];
            frame.GrayscaleImageData.Get(data);
            Assert.Equal(luminance, data);
            Frame.Metadata metadata = frame.GetMetadata();
            Assert.Equal((3, 2, 842094169), (metadata.Width, metadata.Height, metadata.Format));
            Assert.True(proxy.Closed);
        }
    }
}
