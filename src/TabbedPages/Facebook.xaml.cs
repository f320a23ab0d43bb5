/*
 * Code-behind for a page with a progress bar that animates when the page appears, plus two web
 * navigation handlers that show the bar when navigation starts and hide it when navigation ends.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Facebook : ContentPage
    {
        public Facebook()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
            // The bar animates to 0.9 over 900 ms, not to 1.0, so it never reads as complete while
            // it stays visible.
            await progress.ProgressTo(0.9, 900, Easing.SpringIn);
        }

        protected override  void OnDisappearing()
        {
            base.OnDisappearing();
        }

        void webOnNavigating(object sender, WebNavigatingEventArgs e)
        {
            progress.IsVisible = true;
        }

        void webOnEndNavigating(object sender, WebNavigatedEventArgs e)
        {
            progress.IsVisible = false;
        }
    }
}
