// Stand-in for the Plugin.Share plug-in, which no registry here serves: the phone's share sheet.
// Writes what is shared as a device line on standard output.
using System;
using System.Threading.Tasks;
using Plugin.Share.Abstractions;

namespace Plugin.Share.Abstractions
{
    public class ShareMessage
    {
        public string Title { get; set; }
        public string Url { get; set; }
    }
}

namespace Plugin.Share
{
    public class CrossShare
    {
        public static CrossShare Current { get; } = new CrossShare();

        public Task<bool> Share(ShareMessage message)
        {
            Console.WriteLine($"share: {message.Title} {message.Url}");
            return Task.FromResult(true);
        }
    }
}
