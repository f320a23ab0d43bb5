/*
 * Builds the side menu of a master-detail page: the constructor pairs each entry's title and
 * embedded icon with a page type and binds the list to the XAML list view. Picking an entry
 * creates its page by reflection and pushes it onto the detail navigation stack, then clears the
 * selection and hides the menu. A connectivity check and an alert call each other, so the user can
 * retry while no connection is reported.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : MasterDetailPage
	{
		public MenuPage()
		{
			// This must run first, because it creates the applogo and listvieww controls used
			// below.
			InitializeComponent ();
            var masterPageItems = new List<MasterPageItem>();
            applogo.Source = ImageSource.FromResource("GalsaVan.Images.logo.png");
            masterPageItems.Add(new MasterPageItem
            {
                Title = "Services",
                ImageObject = ImageSource.FromResource("GalsaVan.MDPIcons.services.png"),
                TargetType = typeof(Services)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = "Islamic Burial Package",
                ImageObject = ImageSource.FromResource("GalsaVan.MDPIcons.burial_package.png"),
                TargetType = typeof(Burial_Package)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = "Share App",
                ImageObject = ImageSource.FromResource("GalsaVan.MDPIcons.share.png"),
                TargetType = typeof(Social_Security_Benefits)
            });

            masterPageItems.Add(new MasterPageItem
            {
                Title = "Muslim Cemeteries",
                ImageObject = ImageSource.FromResource("GalsaVan.MDPIcons.muslim.png"),
                TargetType = typeof(Caskets)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = "Gallery",
                ImageObject = ImageSource.FromResource("GalsaVan.MDPIcons.gallery.png"),
                TargetType = typeof(Gallery_Page)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = "Shipping out",
                ImageObject = ImageSource.FromResource("GalsaVan.MDPIcons.shipping.png"),
                TargetType = typeof(Plan_Ahead)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = "Immediate service",
                ImageObject = ImageSource.FromResource("GalsaVan.MDPIcons.immediate_service.png"),
                TargetType = typeof(Immediate_Web)
            });
            // The order of the additions above is the order the entries appear in the menu.
            this.listvieww.ItemsSource = masterPageItems;
		}

        private void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection below raises this event again with a null item, which goes to
            // the else branch and only closes the menu.
            var item = e.SelectedItem as MasterPageItem;
            if (item != null && item.TargetType != null)
            {
                // Comparing with the top page stops a tap on the page already shown from pushing a
                // duplicate. Each target type needs a public parameterless constructor for
                // CreateInstance.
                if (this.Detail.Navigation.NavigationStack.Last().GetType() != item.TargetType)
                {
                    this.Detail.Navigation.PushAsync((Page)Activator.CreateInstance(item.TargetType));
                }
                // Resetting the selection lets the same entry be tapped again later.
                listvieww.SelectedItem = null;
                IsPresented = false;
            }
            else
            {
                listvieww.SelectedItem = null;
                IsPresented = false;
            }
        }

        protected override void OnAppearing()
        {
            // This is set before the base call, so the menu stays beside the detail in portrait
            // wherever a split layout is supported.
            this.MasterBehavior = MasterBehavior.SplitOnPortrait;
            base.OnAppearing();
        }


        public async void getAlert()
        {
            // The result is true for "Retry" and false for "OK".
            var answer = await DisplayAlert("Check Internet Connection", "There seems to be no internet connectivity, Please connect", "Retry", "OK");
            if (answer == true)
            {
                Connectivity();
            }
        }

        /// <summary>
        /// This returns true at once when connected. Otherwise it starts the alert without awaiting
        /// it and returns false before the user answers. A Retry runs the check again, and that
        /// result is discarded.
        /// </summary>
        public bool Connectivity()
        {
            var internetcon = Plugin.Connectivity.CrossConnectivity.Current.IsConnected;
            if (internetcon == true)
            {
                return true;
            }
            else
            {
                getAlert();
            }
            return false;
        }
    }
}
