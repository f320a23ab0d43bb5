/*
 * Shows a list of three titled, image-bearing entries and opens the page each one names. The
 * constructor binds MasterPageItem entries to MorelistView, and OnMenuItemSelected creates the
 * entry's TargetType by reflection and pushes it.
 */
using GalsaVan.Pages;
using System;
using System.Collections.Generic;
using System.Linq;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.TabbedPages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Namaz : ContentPage
    {
        public Namaz()
        {
            InitializeComponent();

            var masterPageItems = new List<MasterPageItem>();
            masterPageItems.Add(new MasterPageItem
            {
                Title = "Salat-ul-Janaza (The Funeral Prayer)",
                ImageObject = ImageSource.FromResource("GalsaVan.MDPIcons.services.png"),
                TargetType = typeof(Salat)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = "The Ghusl (Washing)",
                ImageObject = ImageSource.FromResource("GalsaVan.MDPIcons.burial_package.png"),
                TargetType = typeof(Ghussal)
            });
            masterPageItems.Add(new MasterPageItem
            {
                Title = "The Kafan (Shrouding)",
                ImageObject = ImageSource.FromResource("GalsaVan.MDPIcons.immediate_service.png"),
                TargetType = typeof(Kafan)
            });

            MorelistView.ItemsSource = masterPageItems;

        }

        void OnMenuItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            var item = e.SelectedItem as MasterPageItem;
            // Skips navigation when the top page already has the target type, so a repeated tap
            // does not stack a duplicate page.
            if (item != null && item.TargetType != null && Navigation.NavigationStack.Last().GetType() != item.TargetType)
            {
                // Activator.CreateInstance needs a public parameterless constructor on the target
                // type, and the cast assumes it derives from Page.
                Navigation.PushAsync((Page)Activator.CreateInstance(item.TargetType));
                MorelistView.SelectedItem = null;
            }
            else
            {
                // Clearing the selection in both branches lets the same entry fire ItemSelected
                // again, since that event fires only when the selection changes.
                MorelistView.SelectedItem = null;
            }
        }
    }
}
