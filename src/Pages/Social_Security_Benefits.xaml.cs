/*
 * Shows a share image and, when the button is tapped, asks which platform the recipient uses, then
 * opens the system share sheet with the matching store link and app title.
 */
using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.Share;
using Plugin.Share.Abstractions;


namespace GalsaVan.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Social_Security_Benefits : ContentPage
    {
        public Social_Security_Benefits()
        {
			InitializeComponent();

            // The image is loaded from an embedded assembly resource, so this name must match the
            // project's folder and file name exactly.
            background.Source = ImageSource.FromResource("GalsaVan.Images.share.png");
		}

        /// <summary>
        /// func that will be executed when the page appears on the screen
        /// </summary>
		protected override void OnAppearing()
		{
			base.OnAppearing();
		}

        async void Button_Clicked(System.Object sender, System.EventArgs e)
        {
            // Any exception thrown while showing the sheet or sharing is caught and ignored below,
            // so a failed share leaves the page unchanged and shows no message.
            try
            {
                // Passing null for the destroy button leaves only the two platform choices plus
                // Close; choosing Close matches neither branch, so nothing is shared.
                var actionSheet = await DisplayActionSheet("Share with", "Close", null, "iOS user", "Android user");

                if (actionSheet.Equals("iOS user"))
                {
                    var message = new ShareMessage();

                    message.Title = "GalsaVan";
                    message.Url = "https://itunes.apple.com/app/galsavan/id0000000000?mt=8";

                    await CrossShare.Current.Share(message);
                }
                else if (actionSheet.Equals("Android user"))
                {
                    var message = new ShareMessage();

                    message.Title = "GalsaVan";
                    message.Url = "https://play.google.com/store/apps/details?id=com.app.galsavan";

                    await CrossShare.Current.Share(message);
                }
            }
            catch (System.Exception)
            {
            }
		}
    }
}
