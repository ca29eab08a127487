// Stand-in for the Android framework of the Xamarin.Android binding (Mono.Android): the Application
// and activity lifecycle, permissions, the main thread, views and the camera's images. Called members
// only. The app's own manifest and layouts are read from the files that its build carries along, as an
// APK does; its Resource class stands for the resource table that maps ids to names.
using Android.Content;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Android.Views;
using Java.Nio;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

namespace Android
{
    public static class Manifest
    {
        public static class Permission
        {
            public const string Camera = "android.permission.CAMERA";
        }
    }
}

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
        internal static readonly XNamespace AndroidNs = "http://schemas.android.com/apk/res/android";

        public Context ApplicationContext => Android.App.Application.Context;
    }
}

namespace Android.Content.PM
{
    public enum Permission
    {
        Denied = -1,
        Granted = 0
    }
}

namespace Android.OS
{
    public sealed class Bundle : Java.Lang.Object
    {
    }

    /// <summary>
    /// The main thread's message queue: what is posted runs in turn on the thread that calls Loop.
    /// </summary>
    public sealed class Looper : Java.Lang.Object
    {
        private static readonly BlockingCollection<Action> Messages = new BlockingCollection<Action>();

        internal static void Post(Action message) => Messages.Add(message);

        /// <summary>
        /// Unlike Android's, this returns once no message is left and the camera has stopped.
        /// </summary>
        public static void Loop()
        {
            while (true)
            {
                bool cameraStopped = !Android.Hardware.BackCamera.Running;
                if (Messages.TryTake(out Action message, 10))
                    message();
                else if (cameraStopped)
                    return;
            }
        }
    }
}

namespace Android.App
{
    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ApplicationAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Class)]
    public sealed class ActivityAttribute : Attribute
    {
        public string Label { get; set; }

        public bool MainLauncher { get; set; }
    }

    public class Application : Context
    {
        internal readonly HashSet<string> GrantedPermissions = new HashSet<string>();

        /// <summary>
        /// Android creates the Application first, once a process: the new one is the app's context.
        /// </summary>
        public Application(IntPtr javaReference, JniHandleOwnership transfer)
        {
            Context = this;
        }

        public static Context Context { get; private set; }
    }

    public class Instrumentation : Java.Lang.Object
    {
        public void CallActivityOnCreate(Activity activity, Bundle icicle) => activity.PerformCreate(icicle);
    }

    public class Activity : Context
    {
        private Dictionary<string, View> _views = new Dictionary<string, View>();

        internal void PerformCreate(Bundle savedInstanceState) => OnCreate(savedInstanceState);

        protected virtual void OnCreate(Bundle savedInstanceState)
        {
        }

        /// <summary>
        /// Inflates the views of the layout that have an id.
        /// </summary>
        public void SetContentView(int layoutResID)
        {
            string file = Path.Combine(AppContext.BaseDirectory, "Resources", "layout", ResourceName("Layout", layoutResID) + ".xml");
            _views = XDocument.Load(file).Descendants()
                .Where(element => element.Attribute(AndroidNs + "id") != null)
                .ToDictionary(element => element.Attribute(AndroidNs + "id").Value.Split('/')[1], element => Inflate(element.Name.LocalName));
        }

        public T FindViewById<T>(int id) where T : View => _views.GetValueOrDefault(ResourceName("Id", id)) as T;

        public Permission CheckSelfPermission(string permission) =>
            ((Application)ApplicationContext).GrantedPermissions.Contains(permission) ? Permission.Granted : Permission.Denied;

        /// <summary>
        /// Grants what the manifest declares and refuses the rest, then answers on the main thread.
        /// </summary>
        public void RequestPermissions(string[] permissions, int requestCode)
        {
            string manifest = Path.Combine(AppContext.BaseDirectory, "Properties", "AndroidManifest.xml");
            var declared = XDocument.Load(manifest).Descendants("uses-permission").Select(element => (string)element.Attribute(AndroidNs + "name"));
            string[] granted = permissions.Intersect(declared).ToArray();
            ((Application)ApplicationContext).GrantedPermissions.UnionWith(granted);
            Permission[] grantResults = permissions.Select(permission => granted.Contains(permission) ? Permission.Granted : Permission.Denied).ToArray();
            Looper.Post(() => OnRequestPermissionsResult(requestCode, permissions, grantResults));
        }

        public virtual void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
        }

        public void RunOnUiThread(Action action) => Looper.Post(action);

        private string ResourceName(string kind, int id) => GetType().Assembly.GetTypes()
            .Single(type => type.Name == kind && type.DeclaringType?.Name == "Resource")
            .GetFields().Single(field => (int)field.GetValue(null) == id).Name;

        private View Inflate(string element)
        {
            Type type = typeof(View).Assembly.GetTypes().Single(view => view.Name == element.Split('.').Last() && typeof(View).IsAssignableFrom(view));
            return (View)Activator.CreateInstance(type, this);
        }
    }
}

namespace Android.Views
{
    public class View : Java.Lang.Object
    {
        public View(Context context)
        {
        }
    }
}

namespace Android.Widget
{
    public class TextView : View
    {
        public TextView(Context context) : base(context)
        {
        }

        /// <summary>
        /// Standard output is the screen: the text set is written there.
        /// </summary>
        public string Text
        {
            set => Console.WriteLine(value);
        }
    }
}

namespace Android.Util
{
    public class SparseArray : Java.Lang.Object
    {
        private readonly SortedList<int, Java.Lang.Object> _values = new SortedList<int, Java.Lang.Object>();

        public void Put(int key, Java.Lang.Object value) => _values[key] = value;

        public int Size() => _values.Count;

        public Java.Lang.Object ValueAt(int index) => _values.Values[index];
    }
}

namespace Android.Graphics
{
    public enum ImageFormatType
    {
        Yv12 = 842094169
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
