/*
 * Holds one menu entry's page type, title, icon and bar colour; the internal setters limit filling
 * it to this assembly.
 */
using System;
using Xamarin.Forms;

namespace GalsaVan.Pages
{
    class MasterPageItem
    {
        public MasterPageItem()
        {
        }

        public Type TargetType { get; internal set; }
        public string Title { get; internal set; }
        public ImageSource ImageObject { get; internal set; }
        public Color BarBackgroundColor { get; internal set; }
    }
}
