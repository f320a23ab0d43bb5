using System;
using Xunit;

namespace GalsaVan.Tests
{
    public class StartTests : User
    {
        [Fact]
        public void OnlineWithTheLatestVersionOpensTheLandingPage()
        {
            Assert.Contains("Our licensed Female Staff takes care of deceased females", Screen);
            Assert.Matches(@"\[1\] +Enter", Screen);
            Assert.DoesNotContain("New Version", Screen);
        }

        [Fact]
        public void ANewerVersionInTheStoreOffersTheUpdate()
        {
            Environment.SetEnvironmentVariable("STORE_VERSION", "99.0");
            try
            {
                using (var phone = new Stubs.Phone())
                {
                    var screen = phone.Start();
                    Assert.Contains("alert: New Version", screen);
                    Assert.DoesNotContain("Enter", screen);
                    Assert.StartsWith("store: GalsaVan", phone.Send("1"));
                }
            }
            finally
            {
                Environment.SetEnvironmentVariable("STORE_VERSION", null);
            }
        }

        [Fact]
        public void EnterShowsThePictureMenuInsideTheSideMenu()
        {
            Enter();
            Assert.Equal("Lakeside Memorial Chapel", Page);
            Assert.Contains("Services_Button_Clicked", Screen);
            Assert.Contains("More_Button_Clicked", Screen);
            Send("menu");
            Assert.Equal("Menu", Page);
            // Back from the picture menu leaves the app: the landing page is gone.
            Send("menu");
            Assert.Equal("(the app is closed)\n", Send("back"));
        }

        [Fact]
        public void TheSideMenuOpensEachEntrysPage()
        {
            Enter();
            var entries = new[]
            {
                ("Services", "Services"), ("Islamic Burial Package", "Islamic Burial Package"),
                ("Share App", "Share App"), ("Muslim Cemeteries", "Muslim Cemeteries"),
                ("Gallery", "Gallery"), ("Shipping out", "Shipping Out"),
                ("Immediate service", "Immediate Service"),
            };
            foreach (var (entry, title) in entries)
            {
                Send("menu");
                Tap(entry);
                Assert.Equal(title, Page);
                if (entry == "Muslim Cemeteries")
                    Assert.Contains("Oak Hill Muslim Cemetery", Screen);
                Send("back");
                Assert.Equal("Lakeside Memorial Chapel", Page);
            }
        }

        [Fact]
        public void ThePictureMenuTakesOneTapUntilItShowsAgain()
        {
            Enter();
            Tap("Call_Button_Clicked");
            // Call opens no page, so the menu stays locked.
            Assert.DoesNotContain("sms:", Tap("Message_Button_Clicked"));
            Tap("Services_Button_Clicked");
            Assert.Equal("Lakeside Memorial Chapel", Page);
        }
    }
}
