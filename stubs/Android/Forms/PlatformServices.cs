// Stands in for the platform services that Xamarin.Forms.Platform.Android installs: the main loop,
// timers, named sizes, opening addresses, and the application's storage.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.App;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms.Platform.Android
{
    internal sealed class PlatformServices : IPlatformServices
    {
        private static readonly HttpClient Http = new HttpClient();

        /// <summary>
        /// Always false here, unlike Android, which checks whether the caller is on the main
        /// looper.
        /// </summary>
        public bool IsInvokeRequired => false;

        /// <summary>
        /// Always Light here, where Android reads the night mode of the current configuration.
        /// </summary>
        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action)
        {
            StandInDevice.Post(action);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            StandInDevice.Schedule(interval, () =>
            {
                if (callback())
                {
                    StartTimer(interval, callback);
                }
            });
        }

        public Ticker CreateTicker()
        {
            return new MainLoopTicker();
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public string GetHash(string input)
        {
            return GetMD5Hash(input);
        }

        public string GetMD5Hash(string input)
        {
            return Convert.ToHexString(MD5.HashData(Encoding.UTF8.GetBytes(input))).ToLowerInvariant();
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro:
                    return 10;
                case NamedSize.Small:
                    return 14;
                case NamedSize.Medium:
                    return 17;
                case NamedSize.Large:
                    return 22;
                case NamedSize.Body:
                    return 16;
                case NamedSize.Header:
                    return 96;
                case NamedSize.Title:
                    return 24;
                case NamedSize.Subtitle:
                    return 16;
                case NamedSize.Caption:
                    return 12;
                default:
                    return 14;
            }
        }

        /// <summary>
        /// Every name gives Color.Default here, while the Android services look up system colors by
        /// name.
        /// </summary>
        public Color GetNamedColor(string name)
        {
            return Color.Default;
        }

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken)
        {
            return Http.GetStreamAsync(uri, cancellationToken);
        }

        public IIsolatedStorageFile GetUserStoreForApplication()
        {
            return new FolderStorage(StandInDevice.DataFolder);
        }

        public void OpenUriAction(Uri uri)
        {
            StandInDevice.Open(uri);
        }

        /// <summary>
        /// Instead of finishing the activity as Android does, this posts the console's quit
        /// command, which also releases StandInDevice.WaitForQuit.
        /// </summary>
        public void QuitApplication()
        {
            StandInDevice.Enter("quit");
        }

        /// <summary>
        /// Returns an empty SizeRequest without measuring anything, since no native view exists
        /// here.
        /// </summary>
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint)
        {
            return new SizeRequest();
        }
    }

    /// <summary>
    /// Animation frames, every 16 ms on the main loop while an animation runs.
    /// </summary>
    internal sealed class MainLoopTicker : Ticker
    {
        private int _run;

        protected override void EnableTimer()
        {
            var run = ++_run;
            StandInDevice.Schedule(TimeSpan.FromMilliseconds(16), () => Tick(run));
        }

        protected override void DisableTimer()
        {
            _run++;
        }

        private void Tick(int run)
        {
            if (run == _run)
            {
                SendSignals();
                StandInDevice.Schedule(TimeSpan.FromMilliseconds(16), () => Tick(run));
            }
        }
    }

    /// <summary>
    /// The stand-in phone's screen: 1080 px wide at density 2.7, i.e. 400 units.
    /// </summary>
    internal sealed class PhoneInfo : DeviceInfo
    {
        private readonly global::Android.Util.DisplayMetrics _metrics;

        public PhoneInfo(global::Android.Util.DisplayMetrics metrics)
        {
            _metrics = metrics;
            // Orientation is set once to portrait and never changes, unlike Android's device info,
            // which follows rotation.
            CurrentOrientation = DeviceOrientation.Portrait;
        }

        public override Size PixelScreenSize => new Size(_metrics.WidthPixels, _metrics.HeightPixels);

        public override Size ScaledScreenSize => new Size(_metrics.WidthPixels / _metrics.Density, _metrics.HeightPixels / _metrics.Density);

        public override double ScalingFactor => _metrics.Density;
    }

    internal sealed class SystemResourcesProvider : ISystemResourcesProvider
    {
        /// <summary>
        /// Returns an empty dictionary, so the device styles that Android's provider fills in are
        /// missing here.
        /// </summary>
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }

    /// <summary>
    /// Application.Properties, kept in a file in the app's data folder across starts.
    /// </summary>
    internal sealed class PropertiesStore : IDeserializer
    {
        private static readonly object Gate = new object();

        private static string FilePath => Path.Combine(StandInDevice.DataFolder, "PropertyStore.forms");

        public Task<IDictionary<string, object>> DeserializePropertiesAsync()
        {
            lock (Gate)
            {
                if (!File.Exists(FilePath))
                {
                    return Task.FromResult<IDictionary<string, object>>(null);
                }
                try
                {
                    using (var stream = File.OpenRead(FilePath))
                    {
                        var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(Dictionary<string, object>));
                        return Task.FromResult((IDictionary<string, object>)serializer.ReadObject(stream));
                    }
                }
                catch (Exception ex)
                {
                    Console.Error.WriteLine("Could not read the application properties: " + ex.Message);
                    return Task.FromResult<IDictionary<string, object>>(null);
                }
            }
        }

        public Task SerializePropertiesAsync(IDictionary<string, object> properties)
        {
            lock (Gate)
            {
                var temporary = FilePath + ".tmp";
                using (var stream = File.Create(temporary))
                {
                    var serializer = new System.Runtime.Serialization.DataContractSerializer(typeof(Dictionary<string, object>));
                    serializer.WriteObject(stream, new Dictionary<string, object>(properties));
                }
                File.Move(temporary, FilePath, true);
            }
            return Task.CompletedTask;
        }
    }

    /// <summary>
    /// The application's isolated storage: a folder.
    /// </summary>
    internal sealed class FolderStorage : IIsolatedStorageFile
    {
        private readonly string _root;

        public FolderStorage(string root)
        {
            _root = root;
        }

        public Task CreateDirectoryAsync(string path)
        {
            Directory.CreateDirectory(Full(path));
            return Task.CompletedTask;
        }

        public Task<bool> GetDirectoryExistsAsync(string path)
        {
            return Task.FromResult(Directory.Exists(Full(path)));
        }

        public Task<bool> GetFileExistsAsync(string path)
        {
            return Task.FromResult(File.Exists(Full(path)));
        }

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path)
        {
            return Task.FromResult(new DateTimeOffset(File.GetLastWriteTimeUtc(Full(path))));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access)
        {
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access));
        }

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
        {
            return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
        }

        private string Full(string path)
        {
            return Path.Combine(_root, path);
        }
    }
}
