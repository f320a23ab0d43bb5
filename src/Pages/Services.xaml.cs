/*
 * Fetches a JSON list of services over HTTP, deserializes it, and binds it to the page's list
 * view, showing a loading overlay while the request is pending. The constructor checks
 * connectivity first and only shows an alert when offline. GetData yields at its await, so
 * LoadDialog runs before the response arrives.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Acr.UserDialogs;
using GalsaVan.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Services : ContentPage
    {
        List<ServicesData> data;

        public Services()
        {
            InitializeComponent();

            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    // GetData returns to here at its first await, so the overlay opens while the
                    // request is still in flight.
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

        heading.Text = "Our mission is to help the grieving families at their most difficult time by taking care of funeral arrangements, so the family can spend time with each other. Here are a sample of services we offer:";
        }

        async void GetData()
        {
            var client = new HttpClient();

            try
            {
                var result = await client.GetStringAsync("http://evergreen-memorial.example/app_data/json/services.json");
                data = JsonConvert.DeserializeObject<List<ServicesData>>(result);
                // The overlay is hidden before binding, and the catch hides it too, so both the
                // success and failure paths close it.
                HideDialog();
                ServiceslistView.ItemsSource = data;
            }
            catch
            {
                HideDialog();
                ShowAlert();
            }
        }

        async void ShowAlert()
        {
            await DisplayAlert("Evergreen Memorial Chapel", "Internet Connection not Available", "ok");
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


        void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection removes the row highlight and lets tapping the same row raise
            // this event again.
            ServiceslistView.SelectedItem = null;
        }
    }
}
