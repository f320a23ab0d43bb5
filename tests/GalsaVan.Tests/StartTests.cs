/*
 * Tests the start-up path. The User base constructor has already started the phone, so Screen
 * begins on the landing page. The store version comes from the STORE_VERSION environment variable.
 * A newer version leads to an offer, after which the app ends its process. A failed lookup falls
 * through to the landing page. Further tests cover Enter, the side menu, and the picture menu's
 * lock after a single tap.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace GalsaVan.Tests
{
    public class StartTests : User
    {
        [Fact]
        public void OnlineWithTheLatestVersionOpensTheLandingPage()
        {
            // No step is taken first, so this is the screen the constructor's Phone.Start
            // produced.
            Assert.Contains("Our licensed Female Staff takes care of deceased females", Screen);
            Assert.Matches(@"\[1\] +Enter", Screen);
            Assert.DoesNotContain("New Version", Screen);
        }

        /// <summary>
        /// The app ends its process after the offer, so it runs on a phone of its own here, whose
        /// input stays open as a user's does.
        /// </summary>
        [Theory]
        [InlineData("1", true)]
        [InlineData("2", false)]
        public void ANewerVersionInTheStoreOffersTheUpdateAndTheAppCloses(string answer, bool opensTheStore)
        {
            // Phone.dll is run as a separate dotnet process, and its input and output are
            // redirected so the test can answer and read it.
            var start = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, "Phone.dll"))
            {
                RedirectStandardInput = true,
                RedirectStandardOutput = true,
            };
            // The variable is set only in the child's environment, so this test process is
            // unaffected.
            start.Environment["STORE_VERSION"] = "99.0";
            using (var phone = Process.Start(start))
            {
                // The answer is written before waiting. Per the inline data, "1" leads to a store
                // line and "2" does not.
                phone.StandardInput.WriteLine(answer);
                // The phone gets up to 60 seconds to exit, and is killed if it has not exited so
                // that ReadToEnd can return. The closed assertion comes last so that its message
                // can include the screen.
                var closed = phone.WaitForExit(60000);
                if (!closed)
                    phone.Kill();
                var screen = phone.StandardOutput.ReadToEnd();
                Assert.Contains("alert: New Version", screen);
                // The offer must not fall through to the landing page's Enter.
                Assert.DoesNotContain("Enter", screen);
                Assert.Equal(opensTheStore, screen.Contains("\nstore: GalsaVan"));
                Assert.True(closed, "the app stays open after the offer:\n" + screen);
            }
        }

        [Fact]
        public void AFailedStoreLookupOpensTheLandingPage()
        {
            // This sets the variable on the test process itself, where the new Phone's Start reads
            // it. The finally block clears it so later tests see no store version.
            Environment.SetEnvironmentVariable("STORE_VERSION", "unlisted");
            try
            {
                using (var phone = new Stubs.Phone())
                    Assert.Contains("Our licensed Female Staff takes care of deceased females", phone.Start());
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
            // The first "menu" opens the side menu and the second closes it. The next "back" then
            // hits the picture menu itself, and the whole output must be the closed line.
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
                // Muslim Cemeteries also checks that its list was loaded.
                if (entry == "Muslim Cemeteries")
                    Assert.Contains("Oak Hill Muslim Cemetery", Screen);
                Send("back");
                // Back returns to the picture menu, whose title is Lakeside Memorial Chapel.
                Assert.Equal("Lakeside Memorial Chapel", Page);
            }
        }

        [Fact]
        public void ThePictureMenuTakesOneTapUntilItShowsAgain()
        {
            Enter();
            // After this tap the menu ignores both the Message and Services taps, so the title
            // stays on the picture menu.
            Tap("Call_Button_Clicked");
            // Call opens no page, so the menu stays locked.
            Assert.DoesNotContain("sms:", Tap("Message_Button_Clicked"));
            Tap("Services_Button_Clicked");
            Assert.Equal("Lakeside Memorial Chapel", Page);
        }
    }
}
