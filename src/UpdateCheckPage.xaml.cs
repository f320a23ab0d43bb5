using System;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using Plugin.Connectivity;
using Plugin.LatestVersion;

namespace GalsaVan
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class UpdateCheckPage : ContentPage
    {
        /// <summary>
        /// Start screen: checks the store version only when online, then either offers the store
        /// and closes or opens the landing page.
        /// </summary>
        public UpdateCheckPage()
        {
            InitializeComponent();
            // Resource name must match the embedded image's namespace and path.
            background.Source = ImageSource.FromResource("GalsaVan.Images.bg.png");

            // Offline skips the version check, so the app stays usable without a network.
            if (CrossConnectivity.Current.IsConnected)
            {
                // Not awaited, so the constructor returns while the check runs.
                Update();
            }
            else
            {
                ProceedToApp();
            }
        }

        //Check app version
        async void Update()
        {
            // Any result other than latest leads to closing, whatever the user answers.
            bool isLatest;
            try
            {
                isLatest = await CrossLatestVersion.Current.IsUsingLatestVersion();
            }
            catch
            {
                // A store lookup that fails or times out does not hold the app on this screen.
                ProceedToApp();
                return;
            }

            if (!isLatest)
            {
                if (await DisplayAlert(
                        "New Version",
                        "There is a new version of this app available. Would you like to update now?",
                        "Yes",
                        "No"))
                {
                    // Store is opened before closing so the process still runs to launch it.
                    await CrossLatestVersion.Current.OpenAppInStore();//open app in store to update
                    //close the application
                    closeApplication();
                }
                else
                {
                    //close the application
                    closeApplication();
                }
            }
            else
            {
                //proceed to the app
                ProceedToApp();
            }
        }

        //Proceed to the app
        async void ProceedToApp()
        {
            //open app
            await Navigation.PushModalAsync(new LandingPage());
        }

        //close application
        public void closeApplication()
        {
            Environment.Exit(0);
        }

    }
}
