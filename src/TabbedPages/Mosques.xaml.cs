/*
 * Shows the mosques of one city: it downloads a JSON list of all mosques, keeps those whose City
 * equals the constructor argument, and binds them to the page's list. The constructor checks
 * connectivity, starts GetData without awaiting it and then shows the loading dialog, which
 * GetData closes whether the download succeeds or fails. Tapping an entry or a button offers
 * calling the phone number or opening the address in an external maps app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net.Http;
using GalsaVan.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.ExternalMaps;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Mosques : ContentPage
    {

        /// <summary>
        /// Holds the whole downloaded list for every city; the list shown on the page is a filtered
        /// copy of it.
        /// </summary>
        List<MosquesData> data;
        
        public Mosques(string city)
        {
            InitializeComponent();

            if (CrossConnectivity.Current.IsConnected)
            {
                try
                {
                    // GetData returns to here at its first await, so LoadDialog runs before
                    // GetData later calls HideDialog.
                    GetData(city);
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

        async void GetData(string city)
        {

            HttpClient client = new HttpClient();


            string res;
            try
            {
                // Any failure to fetch or parse the file, not only a lost connection, ends in the
                // same no-connection alert after the loading dialog is closed.
                res = await client.GetStringAsync("http://app-data.example/app_data/json/mosques.json");
                data = JsonConvert.DeserializeObject<List<MosquesData>>(res);
            }
            catch
            {
                HideDialog();
                ShowAlert();
                return;
            }
            HideDialog();

           


            // City matching is exact, case-sensitive string equality; each match is copied into a
            // new MosquesData that carries only Phone, Title, Address and id.
            var newData = data.Where(s1 => s1.City == city).Select(s1 => new MosquesData
            {
                Phone = s1.Phone,
                Title = s1.Title,
                Address = s1.Address,
                id = s1.id,

            }).ToList();
       
           
            this.Title = city;
            hotelsLIst.ItemsSource = newData;
      
        }

        async void  ShowAlert()
        {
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
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading...", Acr.UserDialogs.MaskType.Black);
        }

        private void HideDialog()
        {
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        }

        private async void HotelsList_ItemTapped(object sender, ItemTappedEventArgs e)
        {
             
                var item = e.Item as MosquesData;
                // The sheet's buttons are the address and the phone, so the chosen text is mapped
                // back to an action name. If both strings are equal, it maps to Call. A cancel
                // returns "Close" or null and matches no case.
                string action = await DisplayActionSheet(item.Title, "Close", null, item.Address, item.Phone);
                if (action != null && action == item.Phone)
                    action = "Call";
                else if (action != null && action == item.Address)
                    action = "Navigate";
                switch (action)
                {
                    case "Call":
                        var phoneDialer = CrossMessaging.Current.PhoneDialer;
                        // A null or empty number, or a device that cannot dial, does nothing.
                        if (item.Phone != null && item.Phone.Length > 0 && phoneDialer.CanMakePhoneCall)
                            phoneDialer.MakePhoneCall(item.Phone);
                        break;
                    case "Navigate":
                        await CrossExternalMaps.Current.NavigateTo(item.Title, item.Address, null, null, null, "America", "USA");
                        break;


                }
            

            
        }

        private void TapGestureRecognizer_Call(object sender, EventArgs e)
        {
            
                
                // The number is read from the tapped button's own Text, so the sender must be a
                // Button.
                var phone = (sender as Button).Text;
                var phoneDialer = CrossMessaging.Current.PhoneDialer;
                if (phone != null && phone.Length > 0 && phoneDialer.CanMakePhoneCall)
                    phoneDialer.MakePhoneCall(phone);
            
        }

        private void TapGestureRecognizer_Navigate(object sender, EventArgs e)
        {
            // Navigation checks connectivity first, unlike the call handler.
            if (CrossConnectivity.Current.IsConnected)
            {
                var address = (sender as Button).Text;

                // Not awaited, so the handler returns before the maps app opens.
                CrossExternalMaps.Current.NavigateTo(
       "",
       address,
       null,
       null,
       null,
       "USA",
       "CA");


            }

            else
            {
                ShowAlert();
            }

            

        }
    }
}
