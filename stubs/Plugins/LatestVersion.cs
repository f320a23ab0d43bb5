// Stand-in for the Xam.Plugin.LatestVersion plug-in, which no registry here serves: the app
// store. The store lists the version in the environment variable STORE_VERSION, else the
// installed one; the installed version is that of the assembly holding the running Application.
using System;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Plugin.LatestVersion
{
    public class CrossLatestVersion
    {
        public static CrossLatestVersion Current { get; } = new CrossLatestVersion();

        static Version Installed => Application.Current.GetType().Assembly.GetName().Version;

        public Task<bool> IsUsingLatestVersion()
        {
            var listed = Environment.GetEnvironmentVariable("STORE_VERSION");
            var store = string.IsNullOrEmpty(listed) ? Installed : Version.Parse(listed);
            return Task.FromResult(Installed >= store);
        }

        public Task OpenAppInStore()
        {
            Console.WriteLine("store: " + Application.Current.GetType().Assembly.GetName().Name);
            return Task.CompletedTask;
        }
    }
}
