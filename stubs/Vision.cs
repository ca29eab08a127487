// Stand-in for the Play Services Vision binding (Android.Gms.Vision) that the app calls: a frame keeps
// the image data it was built from, and the barcode detector hands on to ZXing.Net. Called members only.
using Android.Content;
using Android.Util;
using Java.Nio;
using ZXing;
using ZXing.Common;
using ZXing.QrCode;

namespace Android.Gms.Vision
{
    public class Frame : Java.Lang.Object
    {
        private readonly Metadata _metadata;

        private Frame(ByteBuffer grayscaleImageData, Metadata metadata)
        {
            GrayscaleImageData = grayscaleImageData;
            _metadata = metadata;
        }

        public ByteBuffer GrayscaleImageData { get; }

        public Metadata GetMetadata() => _metadata;

        public class Metadata : Java.Lang.Object
        {
            internal Metadata(int width, int height, int format)
            {
                Width = width;
                Height = height;
                Format = format;
            }

            public int Width { get; }

            public int Height { get; }

            public int Format { get; }
        }

        public class Builder : Java.Lang.Object
        {
            private ByteBuffer _data;
            private Metadata _metadata;

            public Builder SetImageData(ByteBuffer data, int width, int height, int format)
            {
                _data = data;
                _metadata = new Metadata(width, height, format);
                return this;
            }

            public Frame Build() => new Frame(_data, _metadata);
        }
    }
}

namespace Android.Gms.Vision.Barcodes
{
    public enum BarcodeFormat
    {
        QrCode = 256
    }

    public class Barcode : Java.Lang.Object
    {
        internal Barcode(string rawValue)
        {
            RawValue = rawValue;
        }

        public string RawValue { get; }
    }

    public class BarcodeDetector : Java.Lang.Object
    {
        private BarcodeDetector()
        {
        }

        /// <summary>
        /// Decodes the frame's luminance with ZXing.Net's QR code reader.
        /// </summary>
        public SparseArray Detect(Frame frame)
        {
            Frame.Metadata metadata = frame.GetMetadata();
            var luminance = new byte[frame.GrayscaleImageData.Remaining()];
            frame.GrayscaleImageData.Get(luminance);
            var source = new PlanarYUVLuminanceSource(luminance, metadata.Width, metadata.Height, 0, 0, metadata.Width, metadata.Height, false);
            Result result = new QRCodeReader().decode(new BinaryBitmap(new HybridBinarizer(source)));
            var barcodes = new SparseArray();
            // Gives at most one code per frame, under key 0, while the Play Services detector can
            // report several codes found in one frame.
            if (result != null)
                barcodes.Put(0, new Barcode(result.Text));
            return barcodes;
        }

        /// <summary>
        /// QR codes are the one format that this stand-in reads.
        /// </summary>
        public class Builder : Java.Lang.Object
        {
            public Builder(Context context)
            {
            }

            /// <summary>
            /// The requested formats are ignored here and only QR codes are decoded, whereas the
            /// Play Services builder restricts detection to the formats passed.
            /// </summary>
            public Builder SetBarcodeFormats(BarcodeFormat format) => this;

            public BarcodeDetector Build() => new BarcodeDetector();
        }
    }
}
