/*
 * Code-behind for a tab page whose constructor only builds its XAML layout.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Call : ContentPage
    {
        public Call()
        {
            // Creates the XAML-defined controls, which exist only after this call.
            InitializeComponent();
        }
    }
}
