using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Counties : ContentPage
    {
        public Counties()
        {
            InitializeComponent();
        }
    }
}
