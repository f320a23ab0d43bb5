// Stand-in for Xamarin.Essentials' Launcher: the served package's netstandard build throws from
// OpenAsync, whose work the phone's own build does. Writes the opened address as a device line.
using System;
using System.Threading.Tasks;

namespace Xamarin.Essentials
{
    public static class Launcher
    {
        public static Task OpenAsync(Uri uri)
        {
            Console.WriteLine("browser: " + uri);
            return Task.CompletedTask;
        }
    }
}
