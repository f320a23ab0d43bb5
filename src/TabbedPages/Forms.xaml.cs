/*
 * Downloads a JSON list of forms when the page is constructed, binds it to the list view, and
 * opens a tapped item's URL in the device browser. With no connection, or if the download or
 * parsing fails, the loading overlay is dismissed and an alert is shown instead.
 */
using System;
using System.Collections.Generic;
using Acr.UserDialogs;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using GalsaVan.Models;
using System.Runtime.CompilerServices;
using Plugin.Connectivity;
using System.ComponentModel.Design;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Forms : ContentPage
    {
        List<FormsData> data;
        public Forms()
        {
            InitializeComponent();
            // Connectivity is checked only once, at construction, so the list is not reloaded when
            // the page reappears.
            if (CrossConnectivity.Current.IsConnected)
            {
                GetData();
                // GetData is async void and returns here at its first pending await, so the
                // overlay is shown while the request runs and is hidden from GetData's
                // continuation.
                LoadDialog();
            }
            else
            {
                ShowAlert();
            }
        }


        public void itemclicked(object sender, ItemTappedEventArgs e)
        {
            var selecteditem = e.Item as FormsData;
            var url = selecteditem.URL;

           
            // System.Uri needs an absolute URL string here.
            Device.OpenUri(new System.Uri(url));

        }


        private async void GetData()
        {
            try
            {
                var client = new HttpClient();
                var stringcontent = await client.GetStringAsync("http://cedargrovechapel.example/app_data/json/forms.json");
                data = JsonConvert.DeserializeObject<List<FormsData>>(stringcontent);
                HideDialog();
                FormslistView.ItemsSource = data;
            }
            catch
            {
                HideDialog();
                ShowAlert();
            }
        }

        private async void ShowAlert()
        {
            await DisplayAlert("Cedar Grove Chapel", "Internet Connection not Available", "ok");

        }

        // When the page is appearing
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


        /// <summary>
        /// Clearing the selection lets the same row be selected again later.
        /// </summary>
        void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            FormslistView.SelectedItem = null;
        }
    }
}
