/*
 * Tests the More page, which each test reaches by starting the phone, tapping Enter and then the
 * More button. The tests assert on the text the phone writes: the "== title" line of the page on
 * screen, numbered rows, and device lines such as dialer:, email:, maps:, browser: and alert:.
 * Each Tap finds its label on the screen left by the step before, so steps only work in the order
 * written.
 */
using Xunit;

namespace GalsaVan.Tests
{
    public class MoreTests : User
    {
        public MoreTests()
        {
            // Enter moves past the landing page. Without it, More_Button_Clicked is not on screen
            // and Tap's assertion fails.
            Enter();
            Tap("More_Button_Clicked");
        }

        [Fact]
        public void EachEntryOpensItsPage()
        {
            // Each tuple holds the row to tap on More, the page title expected next, and a text
            // that page must show.
            var entries = new[]
            {
                ("Contact Us", "Contact us", "Find us"),
                ("Local Mosques", "Cities", "Fremont"),
                ("Halal Restaurants", "Cities", "Stockton"),
                ("Salat-ul-Janaza", "Salat-ul-Janaza (The Funeral Prayer)", "Salat-ul-Janazah is a collective obligation."),
                ("The Ghusl (Washing)", "The Ghusl (Washing)", "The persons who may wash the deceased should:"),
                ("The Kafan (Shrouding)", "The Kafan (Shrouding)", "The Kafan of a male should consist of three white wrapping sheets"),
                ("Transportation", "Counties we serve", "-> Santa Clara"),
                ("Plan Ahead", "Plan Ahead", "Please call us to set up a meeting"),
                ("Catering Service", "Catering Service", "http://memorial-services.example/app_data/images/catering_tea.jpg"),
            };
            foreach (var (entry, title, text) in entries)
            {
                Tap(entry);
                Assert.Equal(title, Page);
                Assert.Contains(text, Screen);
                // Going back before the next entry matters, because the next Tap searches the More
                // page's screen for its row.
                Send("back");
                Assert.Equal("More", Page);
            }
            // Price List pushes no page. The screen starts with the browser line, and "== More"
            // follows it directly.
            Tap("Price List");
            Assert.StartsWith("browser: http://memorialservices.example/app_data/json/price.pdf\n== More", Screen);
        }

        [Fact]
        public void ContactUsCallsMailsFindsAndShowsTheFax()
        {
            Tap("Contact Us");
            Tap("Phone");
            Assert.Contains("sheet: Click the below numbers to call us", Screen);
            // The sheet lists the numbers as rows. The dialer line carries the number with "+1" in
            // front and the contact name, and no tel: address goes to the browser.
            Tap("5550142");
            Assert.StartsWith("dialer: +15550142 Rosewood Memorials\n", Screen);
            Assert.DoesNotContain("browser: tel:", Screen);

            Tap("e-mail");
            Tap("office@galsavan.example");
            Assert.StartsWith("email: to office@galsavan.example subject Inquiry body", Screen);

            Tap("Find us");
            Assert.StartsWith("maps: Rosewood Memorial, 1200 Harbor Boulevard, USA", Screen);

            Tap("Fax");
            // The fax sheet offers two numbers and Close. Tapping a fax number must dial nothing.
            Assert.Contains("sheet: Send us a Fax at\n  [1] 5550143\n  [2] 5550144\n  [3] Close", Screen);
            Assert.DoesNotContain("dialer:", Tap("5550143"));
        }

        /// <summary>
        /// A null list means Contact Us is tapped straight from More. Otherwise the list page opens
        /// first. The alert title differs from page to page.
        /// </summary>
        [Theory]
        [InlineData(null, "Contact Us", "Rosewood Memorials")]
        [InlineData("Local Mosques", "Sacramento", "Belvito Funeral Homes")]
        [InlineData("Halal Restaurants", "Sacramento", "Example Memorial Services")]
        public void APageWhoseServerFailsSaysSo(string list, string entry, string title)
        {
            if (list != null)
                Tap(list);
            // The feeds break only after the list has loaded, so only the page of the tapped entry
            // fails to fetch.
            BreakTheFeeds();
            Tap(entry);
            Assert.Contains($"alert: {title}\n  Internet Connection not Available", Screen);
            // No "(loading)" marker may remain, so the loading mask was hidden after the failure.
            Assert.DoesNotContain("(loading)", Screen);
        }

        [Fact]
        public void LocalMosquesListsEachCityOnceAndItsMosques()
        {
            Tap("Local Mosques");
            // The regex matches a numbered row that is exactly "Sacramento". Assert.Single
            // therefore checks that the city is listed once.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(Screen, @"\] Sacramento\n"));
            Tap("Sacramento");
            Assert.Equal("Sacramento", Page);
            // The city page must show one known mosque and must not show another one.
            Assert.Contains("Islamic Center of the Valley", Screen);
            Assert.DoesNotContain("Masjid As-Salam", Screen);

            // Tapping a mosque opens its sheet, and tapping a phone or address row closes it. That
            // is why the mosque is tapped again before the address. Tap returns the new screen, so
            // the assertions read it directly.
            Tap("Masjid An-Noor");
            Assert.StartsWith("dialer: +15550151", Tap("+15550151"));
            Tap("Masjid An-Noor");
            Assert.StartsWith("maps: Masjid An-Noor, 10 Elm Street, Sacramento, America, USA", Tap("10 Elm Street, Sacramento"));
        }

        [Fact]
        public void HalalRestaurantsListsEachCityOnceAndItsRestaurants()
        {
            Tap("Halal Restaurants");
            // This is the same single-row check on the restaurants list.
            Assert.Single(System.Text.RegularExpressions.Regex.Matches(Screen, @"\] Sacramento\n"));
            Tap("Sacramento");
            Assert.Contains("] Zaytoon Kitchen", Screen);
            Assert.DoesNotContain("Kabul Kabob House", Screen);

            // Each of the restaurant's rows is tapped from a freshly opened sheet, as on the
            // mosques page.
            Tap("Al-Baraka Grill");
            Assert.StartsWith("dialer: +15550161", Tap("+15550161"));
            Tap("Al-Baraka Grill");
            Assert.StartsWith("maps: Al-Baraka Grill, 31 K Street, Sacramento, Al-Baraka Grill, USA", Tap("31 K Street, Sacramento"));
        }

        [Fact]
        public void ACityWithNoRestaurantsShowsAnEmptyList()
        {
            Tap("Halal Restaurants");
            Tap("Stockton");
            Assert.Equal("Stockton", Page);
            // No "[n]" element at all may appear, so the page shows the city's title and nothing
            // tappable.
            Assert.DoesNotMatch(@"\[\d+\]", Screen);
        }
    }
}
