// Stand-in for the Acr.UserDialogs plug-in, which no registry here serves: the phone's
// loading mask and alert. Writes what it shows as a device line on standard output.
using System;

namespace Acr.UserDialogs
{
    public enum MaskType
    {
        Black,
        None
    }

    public class UserDialogs
    {
        public static UserDialogs Instance { get; } = new UserDialogs();

        /// <summary>
        /// Whether the loading mask is up, for the phone stand-in to show.
        /// </summary>
        public bool IsLoading { get; private set; }

        public void ShowLoading(string message = "Loading...", MaskType? maskType = null)
        {
            IsLoading = true;
            Console.WriteLine("loading: " + message);
        }

        public void HideLoading()
        {
            IsLoading = false;
            Console.WriteLine("loading hidden");
        }

        public void Alert(string message, string title = null, string okText = "OK")
        {
            Console.WriteLine($"alert: {title} {message}");
        }
    }
}
