/*
 * Tests pages that are reached by pushing them onto the detail navigation of the picture menu's
 * MenuPage, not by tapping. Open pushes the page through Phone.Run, and the test then drives it
 * with taps as usual. FillTheForm types into every empty field of the immediate-service form
 * except one chosen field, then taps Submit. The tests check either the mailed body and the
 * cleared fields, or the validation alert.
 */
using System.Linq;
using System.Text.RegularExpressions;
using GalsaVan.Pages;
using GalsaVan.TabbedPages;
using Xamarin.Forms;
using Xunit;

namespace GalsaVan.Tests
{
    /// <summary>
    /// The pages that no screen opens: each test puts its page on the picture menu's stack.
    /// </summary>
    public class PagesNoScreenOpensTests : User
    {
        public PagesNoScreenOpensTests() => Enter();

        /// <summary>
        /// The cast holds only after Enter, which makes MainPage a MenuPage. Run records the
        /// resulting screen in Screen.
        /// </summary>
        void Open(Page page) => Run(() => ((MenuPage)Application.Current.MainPage).Detail.Navigation.PushAsync(page));

        [Fact]
        public void NamazsRowsOpenTheGuides()
        {
            Open(new Namaz());
            Assert.Equal("Namaz-e-Janaza", Page);
            foreach (var (row, title) in new[] { ("Salat-ul-Janaza (The Funeral Prayer)", "Salat-ul-Janaza (The Funeral Prayer)"), ("The Ghusl (Washing)", "The Ghusl (Washing)"), ("The Kafan (Shrouding)", "The Kafan (Shrouding)") })
            {
                // Each Namaz row opens its guide, and back returns to Namaz before the next row is
                // looked up.
                Tap(row);
                Assert.Equal(title, Page);
                Send("back");
            }
        }

        string FillTheForm(string leftEmpty = null)
        {
            Open(new Immediate_Service());
            Assert.Equal("Immediate Service", Page);
            // A field is a numbered row whose text ends in ": " with nothing after it. Rows that
            // already show a value are not collected, so the test never types into them.
            var fields = Regex.Matches(Screen, @"\] ([^\n]+): \n").Select(m => m.Groups[1].Value).ToList();
            // The count of 36 pins down the form's set of empty text fields.
            Assert.Equal(36, fields.Count);
            foreach (var field in fields.Where(f => f != leftEmpty))
                Tap(field, "my " + field);
            return Tap("Submit");
        }

        [Fact]
        public void TheFilledFormIsMailedToTheOfficeAndCleared()
        {
            var screen = FillTheForm();
            // In this C# string, "\\n" is a literal backslash and n. The whole body therefore sits
            // on the single email line, with its lines joined by that sequence.
            Assert.StartsWith("email: to info@galsavan.example subject ContactUs GalsaVan body FirstName: my FirstName\\n", screen);
            // These values were never typed, because their rows were not empty. They reach the
            // body from the form's other controls.
            Assert.Contains("\\nEver Served in US Armed Forces: Yes\\nMarital Status: Married\\n", screen);
            Assert.Contains("\\nInformant's Email: my Informant's Email\\n", screen);
            // After sending, the fields show empty again.
            Assert.Contains("] FirstName: \n", screen);
            Assert.Contains("] Informant's Email: \n", screen);
        }

        [Fact]
        public void AFormWithAnEmptyFieldIsNotSent()
        {
            // With Zip empty, Submit stops at validation and no email line is written.
            var screen = FillTheForm(leftEmpty: "Zip");
            Assert.Contains("alert: Validation Error\n  Please fill all fields!", screen);
            Assert.DoesNotContain("email:", screen);
        }
    }
}
