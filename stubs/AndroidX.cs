// Stand-in for the AndroidX bindings that the app calls: AppCompat's activity, the lifecycle owner,
// ContextCompat, CameraX (core, Camera2 backend, lifecycle and view) and Guava's ListenableFuture.
// Called members only. The preview shows nothing; frames come from Android.Hardware.BackCamera.
using Android.Content;
using Android.Hardware;
using Android.Media;
using Android.OS;
using AndroidX.Camera.Core;
using AndroidX.Lifecycle;
using Google.Common.Util.Concurrent;
using Java.Lang;
using Java.Util.Concurrent;
using System.Linq;

namespace AndroidX.Lifecycle
{
    public interface ILifecycleOwner
    {
    }
}

namespace AndroidX.AppCompat.App
{
    public class AppCompatActivity : Android.App.Activity, ILifecycleOwner
    {
    }
}

namespace AndroidX.Core.Content
{
    public static class ContextCompat
    {
        public static IExecutor GetMainExecutor(Context context) => new MainExecutor();

        /// <summary>
        /// Runs the commands on the main thread, after what is already posted to it.
        /// </summary>
        private class MainExecutor : Object, IExecutor
        {
            public void Execute(IRunnable command) => Looper.Post(command.Run);
        }
    }
}

namespace Google.Common.Util.Concurrent
{
    public interface IListenableFuture
    {
        void AddListener(IRunnable listener, IExecutor executor);

        Object Get();
    }
}

namespace AndroidX.Camera.Core
{
    public sealed class CameraXConfig : Object
    {
        internal CameraXConfig()
        {
        }

        public interface IProvider
        {
            CameraXConfig CameraXConfig { get; }
        }
    }

    public sealed class CameraSelector : Object
    {
        public static CameraSelector DefaultBackCamera { get; } = new CameraSelector();
    }

    public abstract class UseCase : Object
    {
    }

    public sealed class Preview : UseCase
    {
        public interface ISurfaceProvider
        {
        }

        public void SetSurfaceProvider(ISurfaceProvider surfaceProvider)
        {
        }

        public sealed class Builder : Object
        {
            public Preview Build() => new Preview();
        }
    }

    public sealed class ImageAnalysis : UseCase
    {
        public const int StrategyKeepOnlyLatest = 0;

        internal IExecutor Executor { get; private set; }

        internal IAnalyzer Analyzer { get; private set; }

        public void SetAnalyzer(IExecutor executor, IAnalyzer analyzer)
        {
            Executor = executor;
            Analyzer = analyzer;
        }

        public interface IAnalyzer
        {
            void Analyze(IImageProxy image);
        }

        /// <summary>
        /// The camera stand-in sends a frame only once the one before is closed, so none is dropped.
        /// </summary>
        public sealed class Builder : Object
        {
            public Builder SetBackpressureStrategy(int strategy) => this;

            public ImageAnalysis Build() => new ImageAnalysis();
        }
    }

    public interface IImageProxy
    {
        Image Image { get; }

        void Close();
    }
}

namespace AndroidX.Camera.Camera2
{
    public static class Camera2Config
    {
        public static CameraXConfig DefaultConfig() => new CameraXConfig();
    }
}

namespace AndroidX.Camera.Lifecycle
{
    public sealed class ProcessCameraProvider : Object
    {
        /// <summary>
        /// CameraX takes its setup from the Application; this build bundles no default, so it does not start
        /// without one.
        /// </summary>
        public static IListenableFuture GetInstance(Context context)
        {
            if (!(context.ApplicationContext is CameraXConfig.IProvider provider) || provider.CameraXConfig == null)
                throw new System.InvalidOperationException("CameraX is not configured: the Application is no CameraXConfig.IProvider");
            return new DoneFuture(new ProcessCameraProvider());
        }

        public void BindToLifecycle(ILifecycleOwner lifecycleOwner, CameraSelector cameraSelector, params UseCase[] useCases)
        {
            foreach (ImageAnalysis imageAnalysis in useCases.OfType<ImageAnalysis>())
                BackCamera.Start(imageAnalysis.Executor, imageAnalysis.Analyzer);
        }

        private class DoneFuture : Object, IListenableFuture
        {
            private readonly Object _value;

            public DoneFuture(Object value)
            {
                _value = value;
            }

            public void AddListener(IRunnable listener, IExecutor executor) => executor.Execute(listener);

            public Object Get() => _value;
        }
    }
}

namespace AndroidX.Camera.View
{
    public class PreviewView : Android.Views.View
    {
        public PreviewView(Context context) : base(context)
        {
        }

        public Preview.ISurfaceProvider SurfaceProvider { get; } = new Surface();

        private class Surface : Object, Preview.ISurfaceProvider
        {
        }
    }
}
