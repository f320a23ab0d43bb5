/*
 * A content page whose XAML is compiled at build time and loaded by its constructor.
 */
using System;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using System.Xml.Serialization;
using Xamarin.Essentials;
using Messaging = Plugin.Messaging;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Kafan : ContentPage
    {
        public static Boolean a;
        public Kafan()
        {
            // Named XAML elements stay null until this call builds them.
            InitializeComponent();
        }
    }
}
