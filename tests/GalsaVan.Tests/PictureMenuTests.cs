/*
 * Tests each button of the picture menu shown after Enter. Every test taps a "*_Button_Clicked"
 * element and asserts on the title of the next page or on the device line written. Feed pages are
 * tested online, with the feeds broken through BreakTheFeeds, and offline through the "airplane"
 * command. Share, Call, Message, Gallery and the web pages each check the line that their action
 * writes.
 */
using Xunit;

namespace GalsaVan.Tests
{
    public class PictureMenuTests : User
    {
        public PictureMenuTests() => Enter();

        [Theory]
        [InlineData("Services_Button_Clicked", "Services", "Islamic washing and shrouding")]
        [InlineData("package_Button_Clicked", "Islamic Burial Package", "Burial permit and death certificates")]
        [InlineData("Shipping_Button_Clicked", "Shipping Out", "Passport of the deceased and a hermetically sealed container")]
        public void AFeedPageListsTheFeedsEntries(string button, string title, string entry)
        {
            Tap(button);
            Assert.Equal(title, Page);
            // The loading line shows that the feed was fetched under the loading mask before its
            // rows appeared.
            Assert.Contains("loading: Loading...", Screen);
            // Rows print as "[n] text", so the "] " prefix matches the entry as a row.
            Assert.Contains("] " + entry, Screen);
        }

        [Theory]
        [InlineData("package_Button_Clicked", "Belvito Funeral Homes")]
        [InlineData("Muslim_Button_Clicked", "Belvito Funeral Homes")]
        [InlineData("Gallery_Button_Clicked", "Belvito Funeral Homes")]
        [InlineData("Immediate_Button_Clicked", "Memorial Services")]
        [InlineData("Forms_Button_Clicked", "Cedar Grove Chapel")]
        [InlineData("More_Button_Clicked", "Cedar Memorial Services")]
        public void AFeedPageWhoseServerFailsSaysSo(string button, string title)
        {
            // The feeds break before the button is tapped, so the page's own first fetch is the
            // one that fails. The alert title is specific to each page.
            BreakTheFeeds();
            Tap(button);
            Assert.Contains($"alert: {title}\n  Internet Connection not Available", Screen);
            Assert.DoesNotContain("(loading)", Screen);
        }

        [Fact]
        public void ShareAppSharesTheStoreLinksAndNothingOnClose()
        {
            Tap("Share_Button_Clicked");
            // Button_Clicked opens the "Share with" sheet. The sheet closes after each choice, so
            // it is opened again before every pick.
            Tap("Button_Clicked");
            Assert.Contains("sheet: Share with", Screen);
            Assert.StartsWith("share: GalsaVan https://play.google.com/store/apps/details?id=com.app.galsavan\n", Tap("Android user"));
            Tap("Button_Clicked");
            Assert.StartsWith("share: GalsaVan https://itunes.apple.com/app/galsavan/id0000000000?mt=8\n", Tap("iOS user"));
            Tap("Button_Clicked");
            // Close must share nothing.
            Assert.DoesNotContain("share:", Tap("Close"));
        }

        [Fact]
        public void ACemeteryRowDialsItsNumberWithTheCountryCode()
        {
            Tap("Muslim_Button_Clicked");
            Assert.Contains("Five Pillars Farm Cemetery", Screen);
            Tap("Five Pillars Farm Cemetery");
            // The row's number is dialed with "+1" added, together with the contact name, and not
            // sent to the browser as a tel: address.
            Assert.StartsWith("dialer: +15550122 Belvito Funeral Homes\n", Screen);
            Assert.DoesNotContain("browser: tel:", Screen);
        }

        [Fact]
        public void TheGallerysVideoOpensItsPageAndAPictureNothing()
        {
            Tap("Gallery_Button_Clicked");
            // Tapping a picture leaves the Gallery page on screen. Only the video image opens a
            // page.
            Tap("http://memorial.example/app_data/images/chapel.jpg");
            Assert.Equal("Gallery", Page);
            Tap("http://memorial.example/app_data/images/video.jpg");
            Assert.Equal("Video", Page);
            Assert.Contains("web: http://memorial.example/app_data/video/tour.html", Screen);
        }

        [Fact]
        public void ImmediateServiceShowsTheFeedsPage()
        {
            Tap("Immediate_Button_Clicked");
            Assert.Equal("Immediate Service", Page);
            Assert.Contains("web: https://memorial-services.example/immediate_service.html", Screen);
        }

        [Fact]
        public void AFormOpensItsAddress()
        {
            Tap("Forms_Button_Clicked");
            Tap("Release Authorization");
            Assert.StartsWith("browser: http://cedargrovechapel.example/app_data/forms/release.pdf", Screen);
        }

        [Fact]
        public void CallDialsTheChapel()
        {
            Tap("Call_Button_Clicked");
            Assert.StartsWith("dialer: +1(555)010-0100 Lakeside Memorial Chapel\n", Screen);
            Assert.DoesNotContain("browser: tel:", Screen);
        }

        [Fact]
        public void MessageTextsBothNumbers()
        {
            Tap("Message_Button_Clicked");
            Assert.StartsWith("sms: +1(555)010-0101, +1(555)010-0102", Screen);
        }

        [Fact]
        public void OnAPhoneThatCannotTextMessageLeavesTheMenuUsable()
        {
            // Setting CanSendSms to false on the messaging plug-in makes the phone unable to text
            // before the tap.
            Plugin.Messaging.CrossMessaging.Current.SmsMessenger.CanSendSms = false;
            Assert.DoesNotContain("sms:", Tap("Message_Button_Clicked"));
            // Services must still open. After Call, the menu stays locked instead, as StartTests
            // shows.
            Tap("Services_Button_Clicked");
            Assert.Equal("Services", Page);
        }

        [Theory]
        [InlineData("Facebook_Button_Clicked", "Facebook", "https://www.facebook.com/CedarGroveChapel/")]
        [InlineData("Website_Button_Clicked", "Website", "http://memorialservices.example/")]
        public void AWebPageShowsItsAddress(string button, string title, string address)
        {
            Tap(button);
            Assert.Equal(title, Page);
            Assert.Contains("web: " + address, Screen);
        }

        [Fact]
        public void OfflineAFeedPageSaysSoAndFetchesNothing()
        {
            // "airplane" takes the phone offline. The page must warn without showing the loading
            // mask or any feed entry.
            Send("airplane");
            Tap("Services_Button_Clicked");
            Assert.Contains("alert: Evergreen Memorial Chapel\n  Internet Connection not Available", Screen);
            Assert.DoesNotContain("loading:", Screen);
            Assert.DoesNotContain("Islamic washing", Screen);
        }
    }
}
