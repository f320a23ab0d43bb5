/*
 * Loads a cemetery list as JSON over HTTP, shows it in a list view and dials a row's phone number
 * when the row is tapped. The constructor checks connectivity first: with a connection it starts
 * the download and shows a loading mask, and without one it only shows the alert. GetData fills
 * the data field and binds it, and it hides the mask whether it succeeds or fails.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Acr.UserDialogs;
using GalsaVan.Models;
using Xamarin.Forms.Xaml;
using Plugin.Connectivity;
using Newtonsoft.Json;
using Plugin.Messaging;
using Plugin.Share;
using Plugin.Share.Abstractions;

namespace GalsaVan.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Caskets : ContentPage
    {
        private List<CemeteriesData> data;

        public Caskets()
        {
            InitializeComponent();

            if (CrossConnectivity.Current.IsConnected)
            {
                // GetData returns to the constructor at its first await, so LoadDialog normally
                // runs while the download is still pending.
                GetData();
                LoadDialog();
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
                var httpClient = new HttpClient();
                var json = await httpClient.GetStringAsync("http://data.example/json/cemeteries.json");
                data = JsonConvert.DeserializeObject<List<CemeteriesData>>(json);

                HideDialog();

                // The list stays empty until this line runs, because the items source is set only
                // after deserializing succeeds.
                CemetrieslistView.ItemsSource = data;
            }
            catch
            {
                // If the download or parsing throws, the loading mask comes down before the alert.
                HideDialog();
                ShowAlert();
            }
        }

       
        private async void ShowAlert()
        {
            await DisplayAlert("Belvito Funeral Homes", "Internet Connection not Available", "ok");
        }


        protected override void OnAppearing()
        {
            base.OnAppearing();
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }

        #region LoadDialog
        private void LoadDialog()
        {
            UserDialogs.Instance.ShowLoading("Loading...", MaskType.Black);
        }
        #endregion

        #region HideDialog
        private void HideDialog()
        {
            UserDialogs.Instance.HideLoading();
        }
        #endregion

        public void itemclicked(Object sender, ItemTappedEventArgs e)
        {
            String num = ((CemeteriesData)e.Item).Phone;
            var phoneDialer = CrossMessaging.Current.PhoneDialer;
            // A number "5551234" is dialed as "+15551234", and the tel: URI with that number is
            // opened when the dialer cannot place calls.
            if (phoneDialer.CanMakePhoneCall)
                phoneDialer.MakePhoneCall("+1" + num, "Belvito Funeral Homes");
            else
                Device.OpenUri(new Uri(string.Format("tel:{0}", "+1" + num)));


        }
        /// <summary>
        /// Clearing the selection stops the tapped row from staying highlighted.
        /// </summary>
        void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            ((ListView)sender).SelectedItem = null;
        }
    }
}
