/*
 * Fetches a catering list as JSON over HTTP, deserializes it into CateringData items and binds
 * them to the page's list view. The constructor checks connectivity first, then starts GetData.
 * GetData runs only until its first await and returns, after which LoadDialog shows a loading
 * overlay. GetData hides that overlay once the download succeeds or fails. No connection, or any
 * fetch or parse failure, ends in the same alert.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Acr.UserDialogs;
using GalsaVan.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.ExternalMaps;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Catering_Service : ContentPage
    {
        /// <summary>
        /// Null until a download succeeds; the same list instance then becomes the list view's item
        /// source.
        /// </summary>
        private List<CateringData> data;

        public Catering_Service()
        {
            InitializeComponent();

            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    // GetData returns at its first await, so the overlay shown next stays up while
                    // the request is pending.
                    GetData();
                    LoadDialog();
                }
                catch { ShowAlert(); }
            }
            else
            {
                ShowAlert();
            }
        }

        private async void GetData()
        {
            try
            {
                //setting the http client
                HttpClient httpClient = new HttpClient();
                //trying to get the content from the url
                var json = await httpClient.GetStringAsync("http://memorial-services.example/app_data/json/catering.json");
                //converting the string into an object
                data = JsonConvert.DeserializeObject<List<CateringData>>(json);
                //assigning the object to the listview
                HideDialog();
                CateringlistView.ItemsSource = data;
            }
            catch
            {
                // Hides the overlay before alerting so a failed download or parse does not leave
                // the loading mask on screen.
                HideDialog();
                ShowAlert();
            }
        }

        /// <summary>
        /// Serves both the offline case and any fetch or parse failure, so the message does not
        /// tell them apart.
        /// </summary>
        private async void ShowAlert()
        {
            await DisplayAlert("Memorial Services", "Internet Connection not Available", "ok");
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        private void LoadDialog()
        {
            // The black mask covers the page until HideDialog is called from GetData.
            UserDialogs.Instance.ShowLoading("Loading...",MaskType.Black);
        }

        private void HideDialog()
        {
            UserDialogs.Instance.HideLoading();
        }
    }
}
