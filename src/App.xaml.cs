/*
 * Creates the Xamarin.Forms application, loads its XAML and opens on an update-check page; the
 * lifecycle handlers do nothing.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan
{
    public partial class App : Application
    {
        public App()
        {
            // Runs first so resources declared in App.xaml exist before the first page is built.
            InitializeComponent();

            MainPage = new UpdateCheckPage();
        }

        protected override void OnStart()
        {
        }

        protected override void OnSleep()
        {
        }

        protected override void OnResume()
        {
        }
    }
}
