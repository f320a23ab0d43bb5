using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GalsaVan.Stubs;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace GalsaVan.Tests
{
    /// <summary>
    /// A user of the stand-in phone: taps what the screen shows by its label and keeps the last
    /// screen. The app's Xamarin.Forms state is shared, so the tests run one at a time.
    /// </summary>
    public abstract class User : IDisposable
    {
        protected readonly Phone Phone = new Phone();

        readonly IWebProxy feedsProxy = HttpClient.DefaultProxy;
        TcpListener brokenFeeds;

        protected string Screen { get; private set; }

        /// <summary>
        /// The title of the page on screen.
        /// </summary>
        protected string Page => Regex.Match(Screen, "^== (.*)$", RegexOptions.Multiline).Groups[1].Value;

        protected User()
        {
            Screen = Phone.Start();
        }

        public void Dispose()
        {
            Phone.Dispose();
            HttpClient.DefaultProxy = feedsProxy;
            brokenFeeds?.Stop();
        }

        /// <summary>
        /// From now on the feed hosts fail while the phone stays connected: the app reaches them
        /// through a proxy on this machine that answers every request with a page that is not
        /// JSON, so an http feed does not parse and an https one does not connect.
        /// </summary>
        protected void BreakTheFeeds()
        {
            brokenFeeds = new TcpListener(IPAddress.Loopback, 0);
            brokenFeeds.Start();
            HttpClient.DefaultProxy = new WebProxy("http://" + brokenFeeds.LocalEndpoint);
            Task.Run(async () =>
            {
                while (true)
                {
                    using (var client = await brokenFeeds.AcceptTcpClientAsync())
                    {
                        var stream = client.GetStream();
                        await stream.ReadAtLeastAsync(new byte[8192], 1, false);
                        var page = "<html>Service Unavailable</html>";
                        var answer = Encoding.ASCII.GetBytes($"HTTP/1.1 200 OK\r\nContent-Length: {page.Length}\r\nConnection: close\r\n\r\n{page}");
                        await stream.WriteAsync(answer, 0, answer.Length);
                    }
                }
            });
        }

        /// <summary>
        /// Starts at the picture menu, past the landing page.
        /// </summary>
        protected string Enter() => Tap("Enter");

        /// <summary>
        /// Taps the numbered element whose label, or one of a row's texts, is the given text; the
        /// rest is typed into it.
        /// </summary>
        protected string Tap(string label, string rest = null)
        {
            var number = Screen.Split('\n')
                .Select(line => Regex.Match(line, @"^\s*\[(\d+)\] (.*)$"))
                .Where(m => m.Success)
                .FirstOrDefault(m => Label(m.Groups[2].Value) == label || m.Groups[2].Value.Split(" | ").Contains(label));
            Assert.True(number != null, $"no [n] {label} on the screen:\n{Screen}");
            return Send(number.Groups[1].Value + (rest == null ? "" : " " + rest));
        }

        protected string Send(string command) => Screen = Phone.Send(command);

        protected string Run(Action action) => Screen = Phone.Run(action);

        static string Label(string text)
        {
            var colon = text.IndexOf(": ", StringComparison.Ordinal);
            return (colon < 0 ? text : text.Substring(0, colon)).Trim();
        }
    }
}
