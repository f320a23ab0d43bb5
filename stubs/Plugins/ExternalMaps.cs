// Stand-in for the Xam.Plugin.ExternalMaps plug-in, which no registry here serves: the phone's
// maps app. Writes the place it is sent to as a device line on standard output.
using System;
using System.Linq;
using System.Threading.Tasks;

namespace Plugin.ExternalMaps
{
    public class CrossExternalMaps
    {
        public static CrossExternalMaps Current { get; } = new CrossExternalMaps();

        public Task<bool> NavigateTo(string name, string street, string city, string state, string zip, string country, string countryCode = null)
        {
            var parts = new[] { name, street, city, state, zip, country, countryCode };
            Console.WriteLine("maps: " + string.Join(", ", parts.Where(p => !string.IsNullOrEmpty(p))));
            return Task.FromResult(true);
        }
    }
}
