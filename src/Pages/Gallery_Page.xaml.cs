/*
 * Downloads a JSON gallery list, binds it to the gallery list view and opens an in-app web view
 * when a video item is tapped. Construction checks connectivity, starts GetData and then shows a
 * loading indicator. GetData hides the indicator on success or failure, and every failure shows
 * one connection alert. Taps are handled separately, by reading the tapped item's Title and
 * Description.
 */
using Acr.UserDialogs;
using GalsaVan.Models;
using Newtonsoft.Json;
using Plugin.Connectivity;
using Plugin.Messaging;
using Plugin.Share;
using Plugin.Share.Abstractions;
using System;
using System.Collections.Generic;
using System.Net.Http;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]

	public partial class Gallery_Page : ContentPage
	{
        /// <summary>
        /// Null until the download completes; the tap handler reads the tapped item from the event
        /// arguments rather than from this field.
        /// </summary>
        List<GalleryData> data;

        public Gallery_Page ()
		{
			InitializeComponent ();

            if (CrossConnectivity.Current.IsConnected == true)
            {
                try
                {
                    // Because GetData returns at its first await, the indicator shown next is
                    // still open when GetData later hides it.
                    GetData();
                    LoadDialog();
                }
                catch
                {
                    ShowAlert();
                }
               
            }
            else
            {
                ShowAlert();
            }
        }
        async void GetData()
        {
            try
            {
                HttpClient httpClient = new HttpClient();
                data = JsonConvert.DeserializeObject<List<GalleryData>>(await httpClient.GetStringAsync("http://memorial.example/app_data/json/gallery.json"));
                HideDialog();
                GallerylistView.ItemsSource = data;
            }
            catch
            {
                HideDialog();
                ShowAlert();
            }
        }


        async void ShowAlert()
        {
            await DisplayAlert("Belvito Funeral Homes", "Internet Connection not Available", "ok");
        }
        protected override void OnAppearing()
        {
            base.OnAppearing();

        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
        }
        void LoadDialog()
        {
            UserDialogs.Instance.ShowLoading(message: "Loading...", maskType: MaskType.None);
        }
        void HideDialog()
        {
            UserDialogs.Instance.HideLoading();
        }

        /// <summary>
        /// Only items whose Title is exactly "Video" (compared case-sensitively) navigate, and
        /// their Description is passed to Webview as the address. Any other title just clears the
        /// selection.
        /// </summary>
        async void OnMenuItemSelected(object sender, ItemTappedEventArgs e)
        {
            try {
                // A null Title or an item that is not GalleryData throws here or at the Equals
                // call; the empty catch below swallows it, so such a tap does nothing.
                var item = (GalleryData)e.Item;
                string title = item.Title;
                string weburl = item.Description;
                if (title.Equals("Video"))
                {
                    await Navigation.PushAsync(new Webview(weburl));
                    // Cleared after navigation so the tapped row does not stay highlighted and can
                    // be tapped again.
                    GallerylistView.SelectedItem = null;
                } else {
                    
                    GallerylistView.SelectedItem = null;
                }

            }
            catch (Exception)
            {
      
            }
        }

    }

}
