/*
 * Shows the back camera's preview and, for each analyzed frame, looks for a QR code and writes a
 * description of its text to the screen. OnCreate sets up the views and a detector for QR codes
 * only. It then starts the camera at once if the camera permission is held, or asks for it, and
 * OnRequestPermissionsResult starts the camera on a grant. StartCamera binds a preview and an
 * ImageAnalyzer that hands frames to OnFrame on a background thread. OnFrame detects a code,
 * Describe formats it, and the text view is updated back on the UI thread.
 */
using Android;
using Android.App;
using Android.Content.PM;
using Android.Gms.Vision;
using Android.Gms.Vision.Barcodes;
using Android.OS;
using Android.Util;
using Android.Widget;
using AndroidX.AppCompat.App;
using AndroidX.Camera.Core;
using AndroidX.Camera.Lifecycle;
using AndroidX.Camera.View;
using AndroidX.Core.Content;
using DrameRel.Analyzers;
using DrameRel.Enums;
using DrameRel.Models;
using DrameRel.Parsers;
using Google.Common.Util.Concurrent;
using Java.Util.Concurrent;

namespace DrameRel
{
    [Activity(Label = "DrameRel", MainLauncher = true)]
    public class MainActivity : AppCompatActivity
    {
        /// <summary>
        /// Request code that OnRequestPermissionsResult matches to know the answer belongs to this
        /// request.
        /// </summary>
        private const int CameraPermissionRequest = 1;

        private PreviewView _previewView;
        private TextView _resultText;
        private BarcodeDetector _barcodeDetector;

        protected override void OnCreate(Bundle savedInstanceState)
        {
            base.OnCreate(savedInstanceState);
            SetContentView(Resource.Layout.activity_main);
            _previewView = FindViewById<PreviewView>(Resource.Id.preview_view);
            _resultText = FindViewById<TextView>(Resource.Id.result_text);
            // Only QR codes are detected, so other barcode formats in view are never reported.
            _barcodeDetector = new BarcodeDetector.Builder(this).SetBarcodeFormats(BarcodeFormat.QrCode).Build();

            if (CheckSelfPermission(Manifest.Permission.Camera) == Permission.Granted)
                StartCamera();
            else
                RequestPermissions(new[] { Manifest.Permission.Camera }, CameraPermissionRequest);
        }

        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            base.OnRequestPermissionsResult(requestCode, permissions, grantResults);
            // Only the first grant is checked, as just one permission was asked for; a denial or
            // an empty result leaves the camera unstarted with no message.
            if (requestCode == CameraPermissionRequest && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
                StartCamera();
        }

        /// <summary>
        /// Binds a preview and the analysis of the latest frame to the back camera.
        /// </summary>
        private void StartCamera()
        {
            IListenableFuture cameraProviderFuture = ProcessCameraProvider.GetInstance(this);
            // The listener runs on the main executor once the provider future has completed, so
            // Get here returns without blocking.
            cameraProviderFuture.AddListener(new Java.Lang.Runnable(() =>
            {
                var cameraProvider = (ProcessCameraProvider)cameraProviderFuture.Get();
                Preview preview = new Preview.Builder().Build();
                preview.SetSurfaceProvider(_previewView.SurfaceProvider);
                // Keeping only the latest frame drops frames that arrive while OnFrame is still
                // busy, so analysis never falls more than one frame behind.
                ImageAnalysis imageAnalysis = new ImageAnalysis.Builder()
                    .SetBackpressureStrategy(ImageAnalysis.StrategyKeepOnlyLatest)
                    .Build();
                // A single worker thread runs the analyzer, so OnFrame calls never overlap and
                // never run on the UI thread.
                imageAnalysis.SetAnalyzer(Executors.NewSingleThreadExecutor(), new ImageAnalyzer(OnFrame));
                // Binding to the activity's lifecycle lets CameraX start and stop the camera along
                // with the activity.
                cameraProvider.BindToLifecycle(this, CameraSelector.DefaultBackCamera, preview, imageAnalysis);
            }), ContextCompat.GetMainExecutor(this));
        }

        private void OnFrame(Frame frame)
        {
            SparseArray barcodes = _barcodeDetector.Detect(frame);
            // A frame without a code returns early, so the last result stays on screen.
            if (barcodes.Size() == 0)
                return;
            // When several codes are in view, only the first one detected is described.
            string result = Describe(((Barcode)barcodes.ValueAt(0)).RawValue);
            // The text view may only be changed on the UI thread, hence the hop from the analyzer
            // thread.
            RunOnUiThread(() => _resultText.Text = result);
        }

        /// <summary>
        /// The category of a decoded text, then the text, or for a Wi-Fi code its fields.
        /// </summary>
        private static string Describe(string text)
        {
            ScanResultType type = ScanResultParser.GetResultType(text);
            // Any type other than Wi-Fi shows its name and the raw text, e.g. hello gives
            // PLAIN_TEXT, a line break, then hello.
            if (type != ScanResultType.WIFI)
                return $"{type}\n{text}";
            WifiAccessPoint wifi = ScanResultParser.ParseWifi(text);
            // A field the code lacks, such as a missing security field, gives null and so prints
            // as empty.
            return $"{type}\nSSID: {wifi.Ssid}\nPassword: {wifi.Password}\nSecurity: {wifi.SecurityType}\nHidden: {wifi.IsHidden}";
        }
    }
}
