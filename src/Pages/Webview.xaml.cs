/*
 * Shows the web page at the URL given to the constructor, loading it only when the device is
 * online and otherwise showing a connection alert. A progress bar is visible while the view
 * navigates and is hidden when navigation ends.
 */
using Plugin.Connectivity;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace GalsaVan.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Webview : ContentPage
    {
        static bool check = false;
        public Webview(string url)
        {
            InitializeComponent();


            if (checkConnectivity())
            {
                // When offline, no source is set and the page stays blank.
                webview.Source = url;
            }
        }
        protected override void OnAppearing()
        {
            // Animates the bar to 90% over 900 ms without awaiting it.
            progress.ProgressTo(0.9, 900, Xamarin.Forms.Easing.SpringIn);
            base.OnAppearing();

        }
        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }



        bool checkConnectivity()
        {
            if (!CrossConnectivity.Current.IsConnected)
            {
                // The alert is not awaited, so false is returned while it is still showing.
                getAlert();
                return false;
            }

            return true;

        }
        async void getAlert()
        {
            await DisplayAlert("Memorial Chapel", "Internet Connection not Available", "ok");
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
