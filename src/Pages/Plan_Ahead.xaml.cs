/*
 * Downloads a JSON list of ShippingOut items over HTTP and binds it to CemetrieslistView behind a
 * loading overlay. If the device is offline, the constructor only shows the connection alert.
 * Otherwise GetData hides the overlay whether the download succeeds or fails, and shows the same
 * alert on failure.
 */
using Acr.UserDialogs;
using GalsaVan.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;


namespace GalsaVan.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Plan_Ahead : ContentPage
    {
        public Plan_Ahead()
        {
            InitializeComponent();
            if (CrossConnectivity.Current.IsConnected)
            {

                try
                {
                    // GetData runs only up to its first await and then returns, so LoadDialog
                    // shows the overlay before the download finishes, and the later HideDialog
                    // closes it.
                    GetData();
                    LoadDialog();
                }
                catch
                {
                    ShowAlert();
                }
            }
            else
            {
                ShowAlert();
            }

        }
        /// <summary>
        /// Stays null until a download and parse succeed.
        /// </summary>
        List<ShippingOut> data = null;
        async void GetData()
        {
            try
            {
                var client = new HttpClient();
                var uri = "http://memorialchapel.example/app_data/json/shipping_out.json";
                var json = await client.GetStringAsync(uri);
                data = JsonConvert.DeserializeObject<List<ShippingOut>>(json);
                // Errors from the request, the JSON parse or the binding all go to the catch
                // below, which hides the overlay and reports a connection problem.
                HideDialog();
                CemetrieslistView.ItemsSource = data;
            }
            catch
            {
                HideDialog();
                ShowAlert();
            }
        }
        async void ShowAlert()
        {
            await DisplayAlert("Memorial Chapel", "Internet Connection not Available", "ok");
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

        }

        void LoadDialog()
        {
            UserDialogs.Instance.ShowLoading("Loading...", MaskType.Black);
        }
        void HideDialog()
        {
            UserDialogs.Instance.HideLoading();
        }

        public void itemclicked(object sender, ItemTappedEventArgs e)
        {

        }


        void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
           // Clears the selection after each change so no row stays highlighted.
           CemetrieslistView.SelectedItem = null;
        }
    }
}
