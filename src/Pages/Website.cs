namespace GalsaVan.Pages
{
    /// <summary>
    /// The funeral home's own site, shown in the app's web page.
    /// </summary>
    public class Website : Webview
    {
        public Website() : base("http://memorialservices.example/")
        {
            Title = "Website";
        }
    }
}
