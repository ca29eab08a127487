// Stand-in for the AndroidX bindings that the app calls (CameraX's core and Camera2 backend).
// Called members only.
using Android.Media;

namespace AndroidX.Camera.Core
{
    public sealed class CameraXConfig : Java.Lang.Object
    {
        internal CameraXConfig()
        {
        }

        public interface IProvider
        {
            CameraXConfig CameraXConfig { get; }
        }
    }

    public sealed class ImageAnalysis : Java.Lang.Object
    {
        public interface IAnalyzer
        {
            void Analyze(IImageProxy image);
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
        public static AndroidX.Camera.Core.CameraXConfig DefaultConfig() => new AndroidX.Camera.Core.CameraXConfig();
    }
}
