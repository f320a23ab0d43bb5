/*
 * Main menu page: it shows a background image, hides the navigation bar, and wires each button
 * either to a page pushed onto the navigation stack or to a text message or phone call. One shared
 * flag, clicked, gates every handler: a tap is acted on only while the flag is false, and the flag
 * is set before any work starts. OnAppearing clears the flag, so the buttons work again once this
 * page is shown again. Messaging and dialing use the Plugin.Messaging services, with the
 * Xamarin.Essentials Launcher as the fallback for calls.
 */
using GalsaVan.Pages;
using GalsaVan.TabbedPages;
using Plugin.Messaging;
using System;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MainPage : ContentPage
    {
        /// <summary>
        /// Guards against opening a second page from a double tap: the first tap sets it, and
        /// OnAppearing clears it again, so every other button on this page is ignored until the
        /// page shows once more (or until Message finds it cannot send).
        /// </summary>
        private bool clicked;
        public MainPage()
        {
            this.InitializeComponent();
            // The image is looked up by the assembly's embedded resource name, so this string has
            // to match the default namespace, the folder and the file name of the image.
            this.background.Source = ImageSource.FromResource("GalsaVan.Images.menu.png");
            // When this page is hosted in a NavigationPage, this hides its title bar and back
            // button.
            NavigationPage.SetHasNavigationBar(this, false);

        }

        /// <summary>
        /// This runs when the page first shows and again when a pushed page is popped back to this
        /// one.
        /// </summary>
        protected override void OnAppearing()
        {
            base.OnAppearing();
            clicked = false;
        }

        /// <summary>
        /// Every navigation handler uses the same pattern. The flag is set before PushAsync is
        /// awaited, so a second tap that arrives while the push is still running sees true and does
        /// nothing.
        /// </summary>
        private async void Services_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new Services());
            }
        }
        private async void package_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new Pages.Burial_Package());
            }
        }
        private async void Immediate_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new Immediate_Web());
            }
        }
        private async void Share_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new Social_Security_Benefits());
            }
        }
        private async void Muslim_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new Caskets());
            }
        }
        private async void Shipping_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new Plan_Ahead());
            }
        }
        private async void Gallery_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new Gallery_Page());
            }
        }
        private async void Forms_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new Forms());
            }
        }
        private async void Website_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new Website());
            }
        }
        private async void Facebook_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new Facebook());
            }
        }
        private async void More_Button_Clicked(object sender, EventArgs e)
        {
            if (clicked == false)
            {
                clicked = true;
                await Navigation.PushAsync(new More());
            }
        }
        /// <summary>
        /// No page is pushed here. The flag set in this handler is cleared only by the else branch
        /// when sending is not possible, or by a later OnAppearing.
        /// </summary>
        public void Message_Button_Clicked(object sender, EventArgs e)
        {

            if (clicked == false)
            {
                clicked = true;
                var messenger = CrossMessaging.Current.SmsMessenger;
                // Both numbers go in one comma-separated string. When CanSendSms is false, nothing
                // is sent and the guard is cleared.
                if (messenger.CanSendSms)
                    messenger.SendSms("+1(555)010-0101, +1(555)010-0102");
                else
                    clicked = false;

            }
        }
        /// <summary>
        /// Neither branch clears the flag, so after a call attempt the buttons stay ignored until
        /// OnAppearing runs.
        /// </summary>
        public void Call_Button_Clicked(object sender, EventArgs e)
        {

            if (clicked == false)
            {
                clicked = true;
                // The tel: URI opens the dialer only where MakePhoneCall cannot. OpenAsync is not
                // awaited, so any failure it raises is not seen here.
                var phoneDialer = CrossMessaging.Current.PhoneDialer;
                // MakePhoneCall takes the number and a display name. The Launcher fallback gets
                // the same number built into a tel: URI.
                if (phoneDialer.CanMakePhoneCall)
                    phoneDialer.MakePhoneCall("+1(555)010-0100", "Lakeside Memorial Chapel");
                else
                    Launcher.OpenAsync(new Uri(string.Format("tel:{0}", "+1(555)010-0100")));
            }
        }


    }
}
