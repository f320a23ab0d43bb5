/*
 * Downloads a JSON list of menu entries when the device reports a connection, binds it to the list
 * view, and sends each tapped entry to a page chosen by its Section1 text. The constructor starts
 * GetData before it shows the loading overlay, and GetData hides that overlay whether it succeeds
 * or fails. With no connection, no request is made and only an alert appears. The data field holds
 * the last parsed list, which is also the list view's item source.
 */
using GalsaVan.Models;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Newtonsoft.Json;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Xamarin.Forms.Xaml.Diagnostics;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class More : ContentPage
    {
        List<MoreData> data;

        public More()
        {
            InitializeComponent();
            if (CrossConnectivity.Current.IsConnected == true)
            {
                GetData();
                // GetData runs only up to its first await before control returns here, so the
                // overlay appears while the download is still pending.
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
                // A network error or a non-success status thrown here, or malformed JSON in the
                // line below, goes to the catch block.
                var json = await httpClient.GetStringAsync("http://memorialservices.example/app_data/json/kfh_more.json");
                data = JsonConvert.DeserializeObject<List<MoreData>>(json);

                HideDialog();

                MorelistView.ItemsSource = data;
            }
            catch
            {
                // A failed request or parse hides the overlay too, then says so.
                HideDialog();
                // Every failure shows the same alert, so a parse error also reads as a lost
                // connection.
                ShowAlert();
            }
        }

        private async void ShowAlert()
        {
            await DisplayAlert("Cedar Memorial Services", "Internet Connection not Available", "ok");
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

        async void OnMenuItemSelected(object sender, ItemTappedEventArgs e)
        {
            var item = (MoreData)e.Item;
            // Matching uses exact, case-sensitive text, except that Contact Us accepts two
            // capitalizations. A title with no match pushes no page.
            var Section1 = item.Section1;


            // Contact Us
            if (Section1.Equals("Contact Us") || Section1.Equals("Contact us"))
            {
                await Navigation.PushAsync(new Contact());
            }
            //Mosques
            else if (Section1 == "Local Mosques")
            {
                await Navigation.PushAsync(new Mosque());
            }
            // Hotels
            else if (Section1 == "Halal Restaurants")
            {
                await Navigation.PushAsync(new Hotel());
            }

            //Janaza
            else if (Section1 == "Salat-ul-Janaza")
            {
                await Navigation.PushAsync(new Salat());
            }
            //Ghusal
            else if (Section1 == "The Ghusl (Washing)")
            {
                await Navigation.PushAsync(new Ghussal());
            }
            //Kafan
            else if (Section1 == "The Kafan (Shrouding)")
            {
                await Navigation.PushAsync(new Kafan());
            }
            // Transportation
            else if (Section1 == "Transportation")
            {
                await Navigation.PushAsync(new Transportation());
            }
            // Plan
            else if (Section1 == "Plan Ahead")
            {
                await Navigation.PushAsync(new Plan());
            }
            //Catering
            else if (Section1 == "Catering Service")
            {
                await Navigation.PushAsync(new Catering_Service());
            }
            //Pricelist
            else if (Section1 == "Price List")
            {
                // Price List opens a PDF link through the device's URI handler instead of pushing
                // a page.
                Device.OpenUri(new Uri("http://memorialservices.example/app_data/json/price.pdf"));
            }

            // The selection is cleared after every tap, including unmatched ones, which removes
            // the row's highlight.
            MorelistView.SelectedItem = null;
        }
    }
}
