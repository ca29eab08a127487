/*
 * Supplies CameraX, through the application object, with the default Camera2-backed configuration
 * whenever CameraX asks for one.
 */
using Android.App;
using Android.Content;
using Android.Runtime;
using AndroidX.Camera.Camera2;
using AndroidX.Camera.Core;
using System;

namespace DrameRel
{
    [Application]
    public class MainApplication : Application, CameraXConfig.IProvider
    {
        /// <summary>
        /// Lets the Android runtime wrap an existing Java application handle; it adds no setup.
        /// </summary>
        public MainApplication(IntPtr javaReference, JniHandleOwnership transfer) : base(javaReference, transfer)
        {
        }

        public CameraXConfig CameraXConfig => Camera2Config.DefaultConfig();
    }
}
