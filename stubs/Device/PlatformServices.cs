/*
 * Stands in for the phone's Xamarin.Forms platform: the services the app reaches (main thread,
 * timers, runtime platform, named font sizes, theme, assemblies, system resources) do their
 * work; the rest throw NotImplementedException.
 */
using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace DeviceStandIn
{
    /// <summary>
    /// Hands main-thread work and timer ticks to the Phone's queue, so they run on its loop thread
    /// and count as pending, and answers the app's platform queries with fixed values.
    /// </summary>
    public class PlatformServices : IPlatformServices
    {
        private readonly Phone phone;

        public PlatformServices(Phone phone)
        {
            this.phone = phone;
        }

        public bool IsInvokeRequired
        {
            get { return !phone.OnMainThread; }
        }

        public string RuntimePlatform
        {
            // Always Android, whatever system runs the tests, so the app's platform checks take
            // the Android branch.
            get { return Device.Android; }
        }

        public OSAppTheme RequestedTheme
        {
            get { return OSAppTheme.Light; }
        }

        public void BeginInvokeOnMainThread(Action action)
        {
            phone.Post(state => action(), null);
        }

        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(tick => phone.Post(state =>
            {
                if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                else timer.Dispose();
            }, null), null, interval, Timeout.InfiniteTimeSpan);
        }

        public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
        {
            switch (size)
            {
                case NamedSize.Micro: return 10;
                case NamedSize.Small: return 12;
                case NamedSize.Medium: return 16;
                case NamedSize.Large: return 20;
                default: return 14;
            }
        }

        public Assembly[] GetAssemblies()
        {
            return AppDomain.CurrentDomain.GetAssemblies();
        }

        public Ticker CreateTicker() => throw new NotImplementedException();
        public string GetHash(string input) => throw new NotImplementedException();
        public string GetMD5Hash(string input) => throw new NotImplementedException();
        public Color GetNamedColor(string name) => throw new NotImplementedException();
        public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => throw new NotImplementedException();
        public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotImplementedException();
        public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotImplementedException();
        public void OpenUriAction(Uri uri) => throw new NotImplementedException();
        public void QuitApplication() => throw new NotImplementedException();
    }

    public class SystemResources : ISystemResourcesProvider
    {
        public IResourceDictionary GetSystemResources()
        {
            return new ResourceDictionary();
        }
    }
}
