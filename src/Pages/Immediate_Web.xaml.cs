/*
 * Shows a web page whose address is read from a downloaded JSON list. The constructor checks
 * connectivity and starts the download only when the device is connected; otherwise it shows the
 * no-connection alert. The first entry's Url becomes the web view's source. A progress bar
 * animates when the page appears, shows while the view navigates and hides once navigation ends.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Net.Http;
using System.Collections.Generic;
using GalsaVan.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;

namespace GalsaVan.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Immediate_Web : ContentPage
    {
        List<ImmediateData> data;

        public Immediate_Web ()
		{
			InitializeComponent ();

            // GetData is async void, so the constructor returns before the download finishes, and
            // any failure surfaces only through the alert.
            if (checkConnectivity())
            {
                GetData();
            }
        }
        /// <summary>
        /// Runs only when the device reports a connection at construction; a failed download or
        /// parse shows the no-connection alert and leaves the page blank.
        /// </summary>
        private async void GetData() {
            try
            {
                var http = new HttpClient();
                string contents = await http.GetStringAsync("https://memorial-services.example/app_data/json/webview_Immediate.json");

                data = JsonConvert.DeserializeObject<List<ImmediateData>>(contents);

                // Only the first entry is used; an empty list throws here, which the catch turns
                // into the alert.
                webview.Source = data[0].Url;
            }
            catch
            {
                getAlert();
            }
        }
        private bool checkConnectivity()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                getAlert();
                return false;
            }
            else
                return true;
        }
        private async void getAlert()
        {
            await DisplayAlert("Memorial Services", "Internet Connection not Available", "ok");
        }

        protected async override void OnAppearing()
        {
            base.OnAppearing();
            // Animates the bar to 90% over 900 ms; it never reaches full.
            await progress.ProgressTo(.90, 900, Easing.SpringIn);
        }

        void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            progress.IsVisible = true;
        }

        void webOnEndNavigating(object sender, WebNavigatedEventArgs e)
        {
            progress.IsVisible = false;
        }
    }
}
