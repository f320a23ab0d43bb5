/*
 * Loads a hotel list as JSON over HTTP, reduces it to one entry per distinct title and binds those
 * entries to the HotelList view. When a row is tapped, a Hotels page is pushed with that row's
 * title. The alert is shown instead of loading when the device is offline, and also when the fetch
 * or parse fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Acr.UserDialogs;
using Newtonsoft.Json;
using GalsaVan.Models;
using GalsaVan;
using Plugin.Connectivity;
using System.Net.Http;


namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Hotel : ContentPage
    {

        private List<HotelsData> data;

        public Hotel()
        {
            InitializeComponent();

            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    GetData();
                    // GetData returns to the constructor at its first await, so this spinner
                    // normally appears before GetData's HideDialog call clears it.
                    LoadDialog();
                }
                catch
                {
                    ShowAlert();
                }
            }
            else
                ShowAlert();
        }

        private async void GetData()
        {
            try
            {
                HttpClient hc = new HttpClient();
                string res = await hc.GetStringAsync("http://galsavan.com/app_data/json/welrolin_hotels.json");
                data = JsonConvert.DeserializeObject<List<HotelsData>>(res);
                HideDialog();
                // Grouping by Title keeps only distinct titles. For example, rows titled A, A and
                // B become two items, A and B, and their other fields stay at their defaults.
                var hotelsData = data.GroupBy(s1 => s1.Title, s1 => s1.Title)
                     .Select(s1 => new HotelsData { Title = s1.Key }).ToList();

                HotelList.ItemsSource = hotelsData;
            }
            catch
            {
                HideDialog();
                ShowAlert();
            }
        }


        private async void ShowAlert()
        {
            // The same connection message is used for every failure this page reports, including a
            // parse error.
            await DisplayAlert("Belvito Funeral Homes", "Internet Connection not Available", "Close");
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
            UserDialogs.Instance.ShowLoading("Loading...", MaskType.Black);
        }

        private void HideDialog()
        {
            UserDialogs.Instance.HideLoading();
        }

        public async void itemclicked(object sender, ItemTappedEventArgs e)
        {
            try
            {
                string name = ((HotelsData)e.Item).Title;
                await Navigation.PushAsync(new Hotels(name));
                // Clearing the selection removes the highlight from the tapped row.
                HotelList.SelectedItem = null;

            }
            catch (Exception)
            {

            }
        }
    }
}
