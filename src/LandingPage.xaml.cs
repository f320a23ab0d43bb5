using System;
using GalsaVan.Pages;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Diagnostics;
namespace GalsaVan
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LandingPage : ContentPage
    {
        bool clicked;
        public LandingPage()
        {
            // InitializeComponent must run first, because it creates the heading, heading1,
            // heading2, heading3 and logo elements from the XAML that the following lines assign
            // to.
            InitializeComponent();
            heading.Text="GalsaVan is the first and only Funeral Establishment in Northern California which is fully owned and operated by a Muslim family.";
            heading1.Text = "Our State Licensed facility offers traditional Islamic Funeral and Burial service to Muslims of ALL sects and beliefs.";
            heading2.Text = "We understand the Culturally and Religiously Sensitive Services requested by Muslims. We would provide you with Professional Personalized services with Dignity and Compassion at affordable cost.";
            heading3.Text = "Our licensed Female Staff takes care of deceased females with Respect and Privacy.";

            // Loads the logo from an image embedded in the assembly, looked up by its resource
            // name.
            logo.Source = ImageSource.FromResource("GalsaVan.Images.logo.png");
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();
            // Resets clicked every time the page is shown, including when it shows again.
            clicked = false;
        }
        
        void Button_Clicked(object sender, EventArgs e)
        {
            // Replaces the app's root page instead of pushing onto a navigation stack, so back
            // cannot return here.
            Application.Current.MainPage = new MenuPage();
        }
        protected override bool OnBackButtonPressed()
        {
            // Asks the process to close its main window, then still returns the base class's
            // result.
            Process.GetCurrentProcess().CloseMainWindow();
            return base.OnBackButtonPressed();
        }
    }
}
