// Stand-in for the Java types of the Xamarin.Android binding (Mono.Android) that the app calls: the
// base object, a runnable, a byte buffer and the executors. Called members only.
using System;
using System.Collections.Concurrent;
using System.Threading;

namespace Java.Lang
{
    public class Object
    {
    }

    public interface IRunnable
    {
        void Run();
    }

    public class Runnable : Object, IRunnable
    {
        private readonly Action _handler;

        public Runnable(Action handler)
        {
            _handler = handler;
        }

        public void Run() => _handler();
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

namespace Java.Util.Concurrent
{
    public interface IExecutor
    {
        void Execute(Java.Lang.IRunnable command);
    }

    public interface IExecutorService : IExecutor
    {
    }

    public static class Executors
    {
        public static IExecutorService NewSingleThreadExecutor() => new SingleThreadExecutor();

        /// <summary>
        /// Runs the commands in turn on a thread of its own.
        /// </summary>
        private class SingleThreadExecutor : Java.Lang.Object, IExecutorService
        {
            private readonly BlockingCollection<Java.Lang.IRunnable> _commands = new BlockingCollection<Java.Lang.IRunnable>();

            public SingleThreadExecutor()
            {
                new Thread(() =>
                {
                    foreach (Java.Lang.IRunnable command in _commands.GetConsumingEnumerable())
                        command.Run();
                }) { IsBackground = true }.Start();
            }

            public void Execute(Java.Lang.IRunnable command) => _commands.Add(command);
        }
    }
}
