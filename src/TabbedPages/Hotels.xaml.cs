/*
 * Downloads a JSON list of hotels and keeps those whose Title equals the city passed to the
 * constructor. It shows them in a list, with the city as the page title. The constructor starts
 * the download only when a connection is reported, and shows an alert otherwise. GetData hides the
 * loading overlay once the data arrives or the request or parse fails. Tapping an item offers its
 * phone and address in an action sheet, and two button handlers dial a number or open an address
 * in an external maps app.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
    public partial class Hotels : ContentPage
    {
        /// <summary>
        /// Full deserialized list, set only by GetData; the filtered copies shown on screen are a
        /// separate list.
        /// </summary>
        List<HotelsData> data;
        public Hotels(string city)
        {
            InitializeComponent();
            if (CrossConnectivity.Current.IsConnected)
            {
                try
                { 
                    // GetData is async void, so the try here only catches what it throws before
                    // its first await; GetData handles a failed download or parse after that.
                    GetData(city);
                    // GetData returns to this point at its first await, so the overlay appears
                    // while the download is pending and GetData's completion or catch hides it.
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
        private async void GetData(string city) 
        {
            try
            {
                var hc = new System.Net.Http.HttpClient();
                string result = await hc.GetStringAsync("https://hotels-data.example/app_data/json/hotels.json");
                data = JsonConvert.DeserializeObject<List<HotelsData>>(result);
                HideDialog();
                // Records are matched by Title against the city, and each copy moves Description
                // into Title; a record with Title "Austin" and Description "Lakeside Inn" is
                // listed as "Lakeside Inn".
                var hotelsData = data.Where(s1 => s1.Title == city)
                        .Select(s1 => new HotelsData{Phone=s1.Phone, Title = s1.Description ,Address=s1.Address, id = s1.id}).ToList();
                Title = city;
                hotelsLIst.ItemsSource = hotelsData;
            }
            catch
            {
                HideDialog();
                ShowAlert();
            }
        }
        async void ShowAlert()
        {
            await DisplayAlert("Example Memorial Services","Internet Connection not Available", "Close");
        }
        protected override void OnAppearing ()
        {
            base.OnAppearing ();
        }

        protected override void OnDisappearing ()
        {
            base.OnDisappearing ();
        }
        void LoadDialog()
        {
            Acr.UserDialogs.UserDialogs.Instance.ShowLoading("Loading...", Acr.UserDialogs.MaskType.Black);
        }
        void HideDialog()
        {
            Acr.UserDialogs.UserDialogs.Instance.HideLoading();
        
        }
        async void HotelsList_ItemTapped (System.Object sender, Xamarin.Forms.ItemTappedEventArgs e)
        {
            try
            {
            HotelsData item = (HotelsData)e.Item;
            // DisplayActionSheet returns the chosen button's text, so the result is compared with
            // the phone and address strings; if both hold the same text, the phone branch wins.
            var action = await DisplayActionSheet(item.Title, "Close", null, item.Phone,item.Address);
            if (action == item.Phone)
            {
                    var phoneDialer = CrossMessaging.Current.PhoneDialer;
                    if (item.Phone != null && item.Phone.Length > 0 &&
                       phoneDialer.CanMakePhoneCall)

                        phoneDialer.MakePhoneCall(item.Phone);
                        return;
            }
            else if (action == item.Address)
            {
                    // The item's Title serves as the place name, with "USA" as the country.
                    await CrossExternalMaps.Current.NavigateTo(item.Title, item.Address, item.Title, null, null, "USA", "");
                }
             }
            catch (Exception)
            {

               
            }
        }

        void TapGestureRecognizer_Call(System.Object sender, System.EventArgs e)
        {
           
            // The number to dial comes from the tapped button's own text, so that button must
            // display the phone.
            var phone = (sender as Button).Text;
            var phoneDialer = CrossMessaging.Current.PhoneDialer;
            if (phone != null && phone.Length>0 && phoneDialer.CanMakePhoneCall)
            {
                phoneDialer.MakePhoneCall(phone);
            }
                       
        }

        void TapGestureRecognizer_Navigate(System.Object sender, System.EventArgs e)
        {
            
            if (CrossConnectivity.Current.IsConnected)
            {
                // making sure the address is click
                var address = (sender as Button).Text;
                // No place name is passed here, only the button's text as the address.
                CrossExternalMaps.Current.NavigateTo("", address, null, null, null, "USA", "");
            }
                       
        }
    }
}
