/*
 * Code-behind for a page whose content comes entirely from its XAML through InitializeComponent.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Transportation : ContentPage
    {
        public Transportation()
        {
            InitializeComponent();
        }
    }
}
