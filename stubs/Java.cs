// Stand-in for the Java types of the Xamarin.Android binding (Mono.Android) that the app calls: the
// base object and a byte buffer. Called members only.
using System;

namespace Java.Lang
{
    public class Object
    {
    }
}

namespace Java.Nio
{
    /// <summary>
    /// Bytes read from a position that moves as they are read.
    /// </summary>
    public class ByteBuffer : Java.Lang.Object
    {
        private readonly byte[] _bytes;
        private int _position;

        private ByteBuffer(byte[] bytes)
        {
            _bytes = bytes;
        }

        public static ByteBuffer Wrap(byte[] array) => new ByteBuffer(array);

        public ByteBuffer Position(int newPosition)
        {
            _position = newPosition;
            return this;
        }

        public int Remaining() => _bytes.Length - _position;

        public ByteBuffer Get(byte[] dst)
        {
            Array.Copy(_bytes, _position, dst, 0, dst.Length);
            _position += dst.Length;
            return this;
        }

        public ByteBuffer Rewind() => Position(0);
    }
}
