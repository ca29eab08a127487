// Stand-in for the Android framework of the Xamarin.Android binding (Mono.Android): the Application,
// its attributes and resource ids, and the camera's images. Called members only.
using Android.Content;
using Android.Runtime;
using Java.Nio;
using System;

namespace Android.Runtime
{
    public enum JniHandleOwnership
    {
        DoNotTransfer = 0
    }

    public static class ResourceIdManager
    {
        /// <summary>
        /// Android renumbers the ids of library resources here; this app's ids are already final.
        /// </summary>
        public static void UpdateIdValues()
        {
        }
    }
}

namespace Android.Content
{
    public class Context : Java.Lang.Object
    {
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    public class Application : Context
    {
        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
        }
    }
}

namespace Android.Media
{
    public class Image : Java.Lang.Object
    {
        private readonly Plane[] _planes;

        public Image(int width, int height, params Plane[] planes)
        {
            Width = width;
            Height = height;
            _planes = planes;
        }

        public int Width { get; }

        public int Height { get; }

        public Plane[] GetPlanes() => _planes;

        public class Plane : Java.Lang.Object
        {
            public Plane(ByteBuffer buffer)
            {
                Buffer = buffer;
            }

            public ByteBuffer Buffer { get; }
        }
    }
}
