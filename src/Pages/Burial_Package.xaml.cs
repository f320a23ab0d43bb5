/*
 * Downloads a JSON list of burial packages and binds it to the page's list view, with a loading
 * indicator shown while the request runs. The constructor checks connectivity, starts GetData and
 * then shows the indicator. GetData hides the indicator whether the download succeeds or fails.
 * Being offline at construction, a failed download and a failed parse all show the same alert.
 */
using Acr.UserDialogs;
using GalsaVan.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Messaging;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Burial_Package : ContentPage
	{
        /// <summary>
        /// Deserialized package list; it stays null until GetData finishes and also stays null if
        /// the download or parse fails.
        /// </summary>
        List<BurialPackage> data;
        public Burial_Package ()
		{
			InitializeComponent ();

            if (CrossConnectivity.Current.IsConnected == true)
            {
                try
                {
                    // GetData is async void and returns at its first await, so LoadDialog runs
                    // after the request starts but before HideDialog. Exceptions raised after that
                    // await never reach this catch and are handled inside GetData.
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
                HttpClient httpClient = new HttpClient();
                // A fresh HttpClient is created for each page construction; the whole response
                // body is read as one string before deserializing.
                data = JsonConvert.DeserializeObject<List<BurialPackage>>(await httpClient.GetStringAsync("http://packages.example/json/Islamic_burial_package.json"));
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
        void LoadDialog()
        {
            UserDialogs.Instance.ShowLoading(message: "Loading...", maskType: MaskType.None);
        }
        void HideDialog()
        {
            UserDialogs.Instance.HideLoading();
        }

        void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection removes the row highlight and lets the same row raise the
            // event again; the resulting null-selection event only clears it again.
            CemetrieslistView.SelectedItem = null;
        }

    }

}
