// Stand-in for the Play Services Vision binding (Android.Gms.Vision) that the app calls: a frame keeps
// the image data it was built from, for a detector to read. Called members only.
using Java.Nio;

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
