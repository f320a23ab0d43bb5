/*
 * Downloads a JSON list of mosques over HTTP when the device is online, shows one row per distinct
 * city in MosquesList, and opens a Mosques page for the tapped city. The constructor starts the
 * download and then shows a loading overlay. GetData hides the overlay whether the request
 * succeeds or fails, and any failure shows the same connection alert as being offline.
 */
using GalsaVan.Models;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using Acr.UserDialogs;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Mosque : ContentPage
    {
        /// <summary>
        /// Full deserialized list; it stays null until the download succeeds.
        /// </summary>
        List<MosquesData> data;
        public Mosque()
        {
            InitializeComponent();
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    
                    // GetData returns at its first await, so LoadDialog runs after it has started
                    // and the overlay is shown before HideDialog can run.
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

        async void GetData()
        {
            try
            {
                HttpClient client = new HttpClient();

                string uri = "http://memorialservices.example/app_data/json/mosques.json";
                var response = await client.GetStringAsync(uri);
                data = JsonConvert.DeserializeObject<List<MosquesData>>(response);
                HideDialog();
                // Cities A, A and B give two rows, A and B, and each row carries only City.
                var records = data
                        .GroupBy(s1 => s1.City, s1 => s1.City)
                        .Select(s1 => new MosquesData
                        {
                            City = s1.Key
                        })
                        .ToList();
                MosquesList.ItemsSource = records;
            }
            catch
            {
                HideDialog();
                ShowAlert();
            }
        }

        async void ShowAlert()
        {
            await DisplayAlert("Memorial Services", "Internet Connection not Available", "Close");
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
        public async void itemclicked(object sender, ItemTappedEventArgs e)
        {
            // Rows come from the grouped list, so the tapped item holds only a city name, which is
            // passed to the Mosques page.
            var city = ((MosquesData)e.Item).City;
            await Navigation.PushAsync(new Mosques(city));
            // Clearing the selection lets the same city be tapped again after returning.
            MosquesList.SelectedItem = null;
        }

    }
}
