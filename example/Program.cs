using Android.App;
using Android.Hardware;
using Android.OS;
using Android.Runtime;
using System;
using System.Linq;
using System.Reflection;

namespace DrameRel.Example
{
    /// <summary>
    /// Does Android's part and no more: starts the app, launches its launcher activity, and lets the camera
    /// stand-in see the binary PGM images named on the command line, a frame each.
    /// </summary>
    public static class Program
    {
        public static void Main(string[] args)
        {
            new MainApplication(IntPtr.Zero, JniHandleOwnership.DoNotTransfer);
            BackCamera.FrameFiles = args;
            Type launcher = typeof(MainApplication).Assembly.GetTypes()
                .Single(type => type.GetCustomAttribute<ActivityAttribute>()?.MainLauncher == true);
            new Instrumentation().CallActivityOnCreate((Activity)Activator.CreateInstance(launcher), null);
            Looper.Loop();
        }
    }
}
