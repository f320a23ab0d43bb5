/*
 * A Xamarin.Forms page whose constructor builds its XAML-declared layout, which is compiled ahead
 * of time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Plugin.Share.Abstractions;
using Plugin.Share;
using Plugin.Messaging;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Salat : ContentPage
    {
       public  Salat()
        {
            // Call this before touching any XAML-named element, since those elements are only
            // created here.
            InitializeComponent();
        }
    }
}
