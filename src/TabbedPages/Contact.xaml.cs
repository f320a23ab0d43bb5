/*
 * Shows a list of contact entries downloaded as JSON and acts on whichever entry is tapped. When
 * the device reports a connection, the constructor starts the download and then shows the loading
 * dialog. GetData later hides that dialog and binds the parsed list to MorelistView, or hides it
 * and shows the connection alert if anything fails. A tap is dispatched on the entry's Section1
 * text. Phone and e-mail entries offer Section2 and Section3 in an action sheet and call or email
 * the chosen one, the location entry opens the external maps app, and several entries push another
 * page.
 */
using System;
using System.Collections.Generic;
using System.Net.Http;

using Acr.UserDialogs;

using GalsaVan.Models;
using GalsaVan.TabbedPages;

using Newtonsoft.Json;

using Plugin.Connectivity;
using Plugin.ExternalMaps;
using Plugin.Messaging;

using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Xamarin.Forms.Xaml;
using static System.Net.Mime.MediaTypeNames;

namespace GalsaVan.TabbedPages 
{ 
[XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Contact : ContentPage
    {
        /// <summary>
        /// Parsed list from the download; it stays null until GetData succeeds.
        /// </summary>
        List<ContactData> data;

        public Contact()
        {
            
            InitializeComponent();
            if (CrossConnectivity.Current.IsConnected)
            {
                // GetData returns at its first incomplete await, so LoadDialog runs while the
                // request is pending, and GetData hides the dialog once the request ends.
                GetData();
                LoadDialog();



            }
            else
            {

                // Without a connection no download is started and the list stays empty.
                ShowAlert();
            }





        }
        /// <summary>
        /// If the request or parsing throws, the loading dialog is hidden and the no-connection
        /// alert shown, since the exception cannot reach the constructor.
        /// </summary>
        private async void GetData()
        {
            try
            {
                var client = new HttpClient();
                var content = await client.GetStringAsync("https://memorials.example/app_data/json/contact.json");

                // Expects a JSON array of ContactData objects; a body that does not parse throws
                // into the catch below.
                data = JsonConvert.DeserializeObject<List<ContactData>>(content);
                HideDialog();
                MorelistView.ItemsSource = data;
            }
            catch
            {
                HideDialog();
                ShowAlert();
            }
        }
       

        private async void ShowAlert()
        {
            await this.DisplayAlert("Rosewood Memorials", "Internet Connection not Available", "ok");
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
            UserDialogs.Instance.ShowLoading("Loading...");
        }

        private void HideDialog()
        {

            UserDialogs.Instance.HideLoading();

        }


        /// <summary>
        /// Handles a tap on a MorelistView row by casting the item to ContactData and matching its
        /// Section1 string exactly, so any text other than the listed values, including a different
        /// casing apart from the two e-mail spellings, does nothing.
        /// </summary>
        private async void OnMenuItemSelected(object sender, ItemTappedEventArgs e)
        {
            try
            {
                var item = (ContactData)e.Item;
              
                var section1 = item.Section1;
                var section2 = item.Section2;
                var section3 = item.Section3;
                if (section1 == "Phone")
                {
                  // The action sheet returns the pressed button's text, so comparing it with
                  // section2 and section3 tells which number was chosen; Close or dismissing the
                  // sheet matches neither branch.
                  var  result = await  DisplayActionSheet("Click the below numbers to call us", "Close",null, section2, section3);
                   

                    if (result == section2)
                    {
                        try
                        {
                            // The number is dialed with a +1 prefix, so a section2 of 5550100
                            // becomes +15550100; if the dialer reports it cannot call, a tel: URI
                            // with the same number is opened instead.
                            var phoneDialer = CrossMessaging.Current.PhoneDialer;
                            if (phoneDialer.CanMakePhoneCall)
                                phoneDialer.MakePhoneCall("+1"+result, "Rosewood Memorials");
                            else
                                Device.OpenUri(new Uri(String.Format("tel:{0}", "+1"+result)));

                        }

                        catch (Exception)
                        {

                        }




                    }
                    else if (result == section3)
                    {




                        try
                        {
                            var phoneDialer = CrossMessaging.Current.PhoneDialer;
                            if (phoneDialer.CanMakePhoneCall)
                                phoneDialer.MakePhoneCall("+1"+result, "Rosewood Memorials");
                            else
                                Device.OpenUri(new Uri(String.Format("tel:{0}", "+1"+result)));

                        }

                        catch (Exception)
                        {

                        }

                    }


                }
                else if (section1 == "Fax")
                {

                    await DisplayActionSheet("Send us a Fax at", "Close",null, section2, section3);

                }
                else if (section1 == "e-mail" || section1 == "E-Mail")
                {
                    var result = await DisplayActionSheet("Send us an email at", "Close",null, section2, section3);


                    if (result == section2)
                    {


                        var emailMessenger = CrossMessaging.Current.EmailMessenger;
                        if (emailMessenger.CanSendEmail)
                        {
                            // The chosen address becomes the sole recipient of a message with
                            // subject Inquiry and an empty body; when CanSendEmail is false,
                            // nothing happens.
                            var emailMessage = new EmailMessageBuilder().To(result).Subject("Inquiry").Body("").Build();

                            emailMessenger.SendEmail(emailMessage);

                        }



                    }
                    else if (result == section3)
                    {


                        var emailMessenger = CrossMessaging.Current.EmailMessenger;
                        if (emailMessenger.CanSendEmail)
                        {
                            var emailMessage = new EmailMessageBuilder().To(result).Subject("Inquiry").Body("").Build();

                            emailMessenger.SendEmail(emailMessage);

                        }
                    }







                }
                else if (section1 == "Find us")
                {
                	// Opens the external maps app on the address text in section2, with country
                	// USA and the other address parts left null.
                	await   CrossExternalMaps.Current.NavigateTo("Rosewood Memorial", section2,null,null,null, "USA");

                }
                
                else if (section1 == "Local Mosques")
                {
                	// Each of these entries pushes a new instance of its page onto this page's
                	// navigation stack.
                	await   Navigation.PushAsync(new Mosque());

                }

                else if (section1 == "Halal Restaurants")
                {
                	await  Navigation.PushAsync(new Hotel());

                }
                else if (section1 == "Salat-ul-Janaza")
                {
                	await  Navigation.PushAsync(new Salat());

                }
                else if (section1 == "The Ghusl (Washing)")
                {
                	await Navigation.PushAsync(new Ghussal());

                }
                else if (section1 == "The Kafan (Shrouding)")
                {
                	await  Navigation.PushAsync(new Kafan());

                }

                // Removes the selection highlight so the row does not stay selected; this is
                // skipped if an earlier step throws, because the catch below ends the handler.
                MorelistView.SelectedItem = null;
            }
            catch (Exception)
            {

            }

        }
    }
}
