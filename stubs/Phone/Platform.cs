// Stand-in for the phone's platform: there is no Android or iOS here and no Xamarin.Forms
// renderer, so this does the platform's part for Xamarin.Forms: one UI thread that the pages'
// awaits come back to, the device's services, a ticker for animations and the system resources.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace GalsaVan.Stubs
{
    /// <summary>
    /// The phone's UI thread: runs what is posted to it in order, one at a time.
    /// </summary>
    sealed class UiThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback callback, object state)> queue = new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;
        readonly Action afterEach;
        int running, asyncVoids;
        long lastRun = Environment.TickCount64;

        public UiThread(Action afterEach)
        {
            this.afterEach = afterEach;
            thread = new Thread(Loop) { IsBackground = true, Name = "UI" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        /// <summary>
        /// Nothing queued or running for the given time, and no async void method of the app
        /// still under way.
        /// </summary>
        public bool Quiet(int milliseconds, bool allowAsyncVoids) =>
            queue.Count == 0 && Volatile.Read(ref running) == 0
            && Environment.TickCount64 - Interlocked.Read(ref lastRun) >= milliseconds
            && (allowAsyncVoids || Volatile.Read(ref asyncVoids) == 0);

        public override void Post(SendOrPostCallback d, object state)
        {
            // Once the phone is off, what its timers or downloads still post is dropped.
            try { queue.Add((d, state)); }
            catch (InvalidOperationException) { }
        }

        public override void Send(SendOrPostCallback d, object state)
        {
            if (IsCurrent)
            {
                d(state);
                return;
            }
            using (var done = new ManualResetEventSlim())
            {
                Exception error = null;
                Post(_ =>
                {
                    try { d(state); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                }, null);
                done.Wait();
                if (error != null)
                    throw error;
            }
        }

        public override void OperationStarted() => Interlocked.Increment(ref asyncVoids);

        public override void OperationCompleted() => Interlocked.Decrement(ref asyncVoids);

        public override SynchronizationContext CreateCopy() => this;

        public void Stop() => queue.CompleteAdding();

        void Loop()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                Interlocked.Exchange(ref running, 1);
                try
                {
                    callback(state);
                    afterEach();
                }
                catch (Exception e)
                {
                    // On a phone an unhandled exception would end the app; here it is shown.
                    Console.WriteLine("error: " + e.GetBaseException().Message);
                }
                Interlocked.Exchange(ref lastRun, Environment.TickCount64);
                Interlocked.Exchange(ref running, 0);
            }
        }
    }

    sealed class PlatformServices : IPlatformServices
    {
        public static UiThread Ui;

        public bool IsInvokeRequired => !Ui.IsCurrent;

        public OSAppTheme RequestedTheme => OSAppTheme.Light;

        public string RuntimePlatform => Device.Android;

        public void BeginInvokeOnMainThread(Action action) => Ui.Post(_ => action(), null);

        public Ticker CreateTicker() => new PhoneTicker();

        public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();

        public string GetHash(string input) => GetMD5Hash(input);

        public string GetMD5Hash(string input) =>
            string.Concat(MD5.HashData(Encoding.UTF8.GetBytes(input)).Select(b => b.ToString("x2")));

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 14;
                case NamedSize.Medium: return 17;
                case NamedSize.Large: return 22;
                default: return 14;
            }
        }

        public Color GetNamedColor(string name) => Color.Default;

        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) =>
            new HttpClient().GetStreamAsync(uri, cancellationToken);

        public IIsolatedStorageFile GetUserStoreForApplication() => new AppStorage();

        public void OpenUriAction(Uri uri) => Console.WriteLine("browser: " + uri);

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Ui.Post(__ =>
            {
                if (!callback())
                    timer.Dispose();
            }, null), null, interval, interval);
        }

        public void QuitApplication() => Phone.Current?.Close();

        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest();
    }

    /// <summary>
    /// Drives the animations from the UI thread, about sixty times a second while any runs.
    /// </summary>
    sealed class PhoneTicker : Ticker
    {
        Timer timer;

        protected override void EnableTimer() =>
            timer = new Timer(_ => PlatformServices.Ui.Post(__ => SendSignals(-1), null), null, 16, 16);

        protected override void DisableTimer()
        {
            timer?.Dispose();
            timer = null;
        }
    }

    /// <summary>
    /// The app's own storage on the phone, in a folder under the machine's temporary folder.
    /// </summary>
    sealed class AppStorage : IIsolatedStorageFile
    {
        static readonly string root = Path.Combine(Path.GetTempPath(), "galsavan-phone");

        static string Full(string path) => Path.Combine(root, path);

        public Task CreateDirectoryAsync(string path) => Task.FromResult(Directory.CreateDirectory(Full(path)));

        public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));

        public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));

        public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult<DateTimeOffset>(File.GetLastWriteTimeUtc(Full(path)));

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) =>
            OpenFileAsync(path, mode, access, FileShare.Read);

        public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share) =>
            Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
    }

    sealed class PhoneDeviceInfo : DeviceInfo
    {
        public override Size PixelScreenSize => new Size(1080, 1920);

        public override Size ScaledScreenSize => new Size(360, 640);

        public override double ScalingFactor => 3;
    }

    sealed class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources() => new ResourceDictionary();
    }
}
