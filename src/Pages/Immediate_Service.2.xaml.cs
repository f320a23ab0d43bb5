using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using GalsaVan.Models;
using GalsaVan.Services;
using Plugin.Messaging;

namespace GalsaVan.Pages
{ 	
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class Immediate_Service : ContentPage
	{	
		/// <summary>
		/// Form page for an immediate service; all fields and layout come from the compiled XAML.
		/// </summary>
		public Immediate_Service ()
		{
			InitializeComponent ();
		}
		
	}
}
