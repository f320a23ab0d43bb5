/*
 * Collects a long form about a decedent, their parents, spouse and an informant, checks it, and on
 * the submit path turns it into a labelled plain-text report handed to the device's email
 * composer. The submit handler validates every required Entry and copies the text into page
 * fields. Only then does it build the body from those fields plus the three pickers' selected
 * items, so validation must run before the report is built. Both button handlers first check
 * network connectivity through CrossConnectivity and fall back to a shared alert helper. After an
 * email is handed off, the Entries are cleared but the copied fields and picker selections keep
 * their values.
 */
using System;
using System.Text;
using Acr.UserDialogs;
using Plugin.Connectivity;
using Plugin.Messaging;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace GalsaVan.Pages
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class Immediate_Service : ContentPage
    {
        /// <summary>
        /// Snapshot of the Entry values, written only when ValidateForm succeeds and read by the
        /// body builder in btn_submit_clicked. Clearing the Entries does not touch these fields, so
        /// they hold the previous submission's values until the next successful validation
        /// overwrites them.
        /// </summary>
        string firstNameText, middleNameText, lastNameText, akaText, dobText, countryText, dodText, ssnText,
            educationlevelText, choice1Text, choice2Text, choice3Text, occupationText, businessText, yioText,
            decaddressText, cityText, zipText, countyText, yicountyText, spousefnameText, spousemnameText, spouselnameText,
            fatherfnameText, fathermnameText, fatherlnameText,  fatherbirthcountryText, motherfnameText, mothermnameText, motherlnameText,  motherbirthcountryText,
            infornameText, inforelationText, inforaddressText, inforphoneText, infoemailText;


        /// <summary>
        /// Builds the XAML tree, loads the logo and puts each picker at index 0, so the
        /// Items[SelectedIndex] lookups in the submit handler start from the first entry instead of
        /// the unselected value -1.
        /// </summary>
        public Immediate_Service()
        {
            // Must run first, because the named controls used below are assigned by
            // InitializeComponent.
            InitializeComponent();
            load_images();
            usforces.SelectedIndex = 0;
            maritalstatus.SelectedIndex = 0;
            decedentorigin.SelectedIndex = 0;
        }

        /// <summary>
        /// Handler for the continue button. Connectivity is tested before validation, so an offline
        /// user sees the connection alert even with an incomplete form; when ValidateInputs passes,
        /// this path only shows a loading dialog.
        /// </summary>
        void ContinueClicked(object sender, EventArgs e)
        {
            if (CrossConnectivity.Current.IsConnected)
            {
                 // Uses the lighter ValidateInputs rather than the ValidateForm check that belongs
                 // to the submit handler.
                 if (ValidateInputs())
                {
                    // proceed
                    UserDialogs.Instance.ShowLoading("Uploading...");
               
                }
                else
                {
                    // Code 1 selects the missing-details or email-format alert in DisplayMessage.
                    DisplayMessage(1);
                }
            }
            else
            {
                DisplayMessage(2);
            }
           
        }
        /// <summary>
        /// Shows one of two fixed alerts by code: 1 for missing or malformed input, 2 for no
        /// connection. Any other value shows nothing. Because the method is async void, callers
        /// carry on without waiting for the alert to close.
        /// </summary>
        async void DisplayMessage(int type)
        {
            if (type == 1)
            {
                await DisplayAlert("KFH", "Some details missing or email doesn't contain an '@' inside.", "Retry");
            }
            else if (type == 2)
            {
                await DisplayAlert("KFH", "I seem to be having troubles connecting to the internet", "Ok");
            }
        }

        void load_images()
        {
            // The id follows embedded-resource naming (namespace, folder, file), so renaming the
            // Images folder or the file means changing this string too.
            logo.Source = ImageSource.FromResource("GalsaVan.Images.logo.png");
        }

        /// <summary>
        /// Used only by ContinueClicked and checks far fewer fields than ValidateForm. It rejects
        /// only null, so an Entry holding "" passes here while the same value fails ValidateForm's
        /// IsNullOrEmpty test.
        /// </summary>
        bool ValidateInputs()
        {
            // The && chain short-circuits, so Contains is only reached once infoemail.Text is
            // known to be non-null. For example, "a@b" passes and "ab" fails.
            if (fname.Text != null
                && mname.Text != null
                && lname.Text != null
                && dob.Text != null
                && country.Text != null
                && ssn.Text != null
                && dob.Text != null
                && dod.Text != null
                && city.Text != null
                && zip.Text != null
                && infoemail.Text != null
                && infoemail.Text.Contains("@"))
            {
                return true;
            }
            else
            {
                return false;
            }

        }



        public void btn_submit_clicked(object sender, EventArgs e)
        {
            // Local function, so it can reach the page's controls and fields. It both validates
            // and, on success, fills the snapshot fields that the body builder reads next.
            bool ValidateForm()
            {
                bool isValid = true;
                // Every listed Entry must be non-null and non-empty. aka is the one text Entry not
                // listed, so it may be blank and is still copied and reported. The || chain stops
                // at the first empty field, and the single alert does not say which field it was.
                if (string.IsNullOrEmpty(fname.Text) ||
                    string.IsNullOrEmpty(mname.Text) ||
                    string.IsNullOrEmpty(lname.Text) ||
                    string.IsNullOrEmpty(dob.Text) ||
                    string.IsNullOrEmpty(country.Text) ||
                    string.IsNullOrEmpty(dod.Text) ||
                    string.IsNullOrEmpty(ssn.Text) ||
                    string.IsNullOrEmpty(educationlevel.Text) ||
                    string.IsNullOrEmpty(choice1.Text) ||
                    string.IsNullOrEmpty(choice2.Text) ||
                    string.IsNullOrEmpty(choice3.Text) ||
                    string.IsNullOrEmpty(occupation.Text) ||
                    string.IsNullOrEmpty(business.Text) ||
                    string.IsNullOrEmpty(yio.Text) ||
                    string.IsNullOrEmpty(decaddress.Text) ||
                    string.IsNullOrEmpty(city.Text) ||
                    string.IsNullOrEmpty(zip.Text) ||
                    string.IsNullOrEmpty(county.Text) ||
                    string.IsNullOrEmpty(yicounty.Text) ||
                    string.IsNullOrEmpty(spousefname.Text) ||
                    string.IsNullOrEmpty(spousemname.Text) ||
                    string.IsNullOrEmpty(spouselname.Text) ||
                    string.IsNullOrEmpty(fatherfname.Text) ||
                    string.IsNullOrEmpty(fathermname.Text) ||
                    string.IsNullOrEmpty(fatherlname.Text) ||
                    string.IsNullOrEmpty(fatherbirthcountry.Text) ||
                    string.IsNullOrEmpty(motherfname.Text) ||
                    string.IsNullOrEmpty(mothermname.Text) ||
                    string.IsNullOrEmpty(motherlname.Text) ||
                     string.IsNullOrEmpty(motherbirthcountry.Text) ||
                    string.IsNullOrEmpty(inforname.Text) ||
                    string.IsNullOrEmpty(inforelation.Text) ||
                    string.IsNullOrEmpty(infoaddress.Text) ||
                    string.IsNullOrEmpty(inforphone.Text) ||
                    string.IsNullOrEmpty(infoemail.Text)
                    )
                {
                    // The alert is not awaited, so ValidateForm returns false straight away and
                    // the handler exits while the alert is still showing.
                    DisplayAlert("Validation Error", "Please fill all fields!", "Re-try");
                   isValid = false;
                }
                else
                {

                
                    // Copying happens only on this branch, so a failed validation leaves the
                    // fields holding whatever the last successful submission stored.
                    firstNameText = fname.Text;
                    middleNameText = mname.Text;
                    lastNameText = lname.Text;
                    // aka.Text may be null here because it is not validated. StringBuilder.Append
                    // with a null string appends nothing, so the report line then reads just "Aka:
                    // ".
                    akaText = aka.Text;
                    dobText = dob.Text;
                    countryText = country.Text;
                    dodText = dod.Text;
                    ssnText = ssn.Text;
                    educationlevelText = educationlevel.Text;
                    choice1Text = choice1.Text;
                    choice2Text = choice2.Text;
                    choice3Text = choice3.Text;
                    occupationText = occupation.Text;
                    businessText = business.Text;
                    yioText = yio.Text;
                    decaddressText = decaddress.Text;
                    cityText = city.Text;
                    zipText = zip.Text;
                    countyText = county.Text;
                    yicountyText = yicounty.Text;
                    spousefnameText = spousefname.Text;
                    spousemnameText = spousemname.Text;
                    spouselnameText = spouselname.Text;
                    fatherfnameText = fatherfname.Text;
                    fathermnameText = fathermname.Text;
                    fatherlnameText = fatherlname.Text;
                    fatherbirthcountryText = fatherbirthcountry.Text;
                    motherfnameText = motherfname.Text;
                    mothermnameText = mothermname.Text;
                    motherlnameText = motherlname.Text;
                    motherbirthcountryText = motherbirthcountry.Text;
                    infornameText = inforname.Text;
                    inforelationText = inforelation.Text;
                    inforaddressText = infoaddress.Text;
                    inforphoneText = inforphone.Text;
                    infoemailText = infoemail.Text;

                }
                // false means the alert was shown and no field was copied.
                return isValid;
            }
            // Connectivity is checked before validation and before any email work. When offline,
            // nothing is validated, copied or cleared.
            if (CrossConnectivity.Current.IsConnected)
            {
                // This call must come before the StringBuilder steps, because the body reads the
                // snapshot fields that only a successful ValidateForm refreshes.
                if (!ValidateForm())
                    return;

                // Each field becomes a "Label: value" line, and most groups end with a second
                // AppendLine that leaves a blank line. For example, fname "Ann" and mname "B" give
                // "FirstName: Ann" and "MiddleName: B" on consecutive lines, and a blank line
                // follows only after the LastName line.
                StringBuilder myString = new StringBuilder("");
                myString.Append("FirstName: ");
                myString.Append(firstNameText);
                myString.AppendLine();
                myString.Append("MiddleName: ");
                myString.Append(middleNameText);
                myString.AppendLine();
                myString.Append("LastName: ");
                myString.Append(lastNameText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Aka: ");
                myString.Append(akaText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Date of Birth: ");
                myString.Append(dobText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Country/State of Birth: ");
                myString.Append(countryText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Date of Death: ");
                myString.Append(dodText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Social Security Number: ");
                myString.Append(ssnText);
                myString.AppendLine();
                myString.AppendLine();
                // The three picker values are read by index rather than from Entries. With the
                // constructor's index 0, an untouched picker reports its first item.
                var usforce = usforces.Items[usforces.SelectedIndex];
                myString.Append("Ever Served in US Armed Forces: ");
                myString.Append(usforce);
                myString.AppendLine();



                // The marital status line follows the armed-forces line with no blank line between
                // them, unlike most other groups.
                var maritalstat = maritalstatus.Items[maritalstatus.SelectedIndex];
                myString.Append("Marital Status: ");
                myString.Append(maritalstat);
                myString.AppendLine();

                myString.Append("Highest Education Level: ");
                myString.Append(educationlevelText);
                myString.AppendLine();
                myString.AppendLine();


                var decedenthispanic = decedentorigin.Items[decedentorigin.SelectedIndex];
                myString.Append("Was Decedent Hispanic/Latino/Spanish?: ");
                myString.Append(decedenthispanic);
                myString.AppendLine();
                // This line is a heading with no value; the three choice lines under it carry the
                // values, each ended by a single line break.
                myString.Append("Decedant's Race: ");
                myString.AppendLine();
                myString.Append("Choice1: ");
                myString.Append(choice1Text);
                myString.AppendLine();
                myString.Append("Choice2: ");
                myString.Append(choice2Text);
                myString.AppendLine();
                myString.Append("Choice3: ");
                myString.Append(choice3Text);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Occupation: ");
                myString.Append(occupationText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Kind of Business: ");
                myString.Append(businessText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Years in Occupation: ");
                myString.Append(yioText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Decedant's Address: ");
                myString.Append(decaddressText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("City: ");
                myString.Append(cityText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Zip: ");
                myString.Append(zipText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("County: ");
                myString.Append(countyText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Years in County: ");
                myString.Append(yicountyText);
                myString.AppendLine();
                myString.AppendLine();
                // Spouse, father and mother each get a heading line, then first, middle and last
                // name lines with single breaks, and a blank line closing the group.
                myString.Append("Surviving Spouse: ");
                myString.AppendLine();
                myString.Append("First Name: ");
                myString.Append(spousefnameText);
                myString.AppendLine();
                myString.Append("Middle Name: ");
                myString.Append(spousemnameText);
                myString.AppendLine();
                myString.Append("Last Name: ");
                myString.Append(spouselnameText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Decedant's Father: ");
                myString.AppendLine();
                myString.Append("First Name: ");
                myString.Append(fatherfnameText);
                myString.AppendLine();
                myString.Append("Middle Name: ");
                myString.Append(fathermnameText);
                myString.AppendLine();
                myString.Append("Last Name: ");
                myString.Append(fatherlnameText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Decendant's Father Birth Country/State: ");
                myString.Append(fatherbirthcountryText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Decedant's Mother (Birth Name): ");
                myString.AppendLine();
                myString.Append("First Name: ");
                myString.Append(motherfnameText);
                myString.AppendLine();
                myString.Append("Middle Name: ");
                myString.Append(mothermnameText);
                myString.AppendLine();
                myString.Append("Last Name: ");
                myString.Append(motherlnameText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Decendant's Mother Birth Country/State: "); 
                myString.Append(motherbirthcountryText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Informant's Name: ");
                myString.Append(infornameText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Informant's Relation: ");
                myString.Append(inforelationText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Informant's Address: ");
                myString.Append(inforaddressText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Informant's Phone: ");
                myString.Append(inforphoneText);
                myString.AppendLine();
                myString.AppendLine();
                myString.Append("Informant's Email: ");
                myString.Append(infoemailText);
                myString.AppendLine();
                myString.AppendLine();
                // CanSendEmail is checked before the message is built. When it is false, nothing
                // is sent and the Entries keep their text, so the user's input is not lost.
                var emailMessenger = CrossMessaging.Current.EmailMessenger;
                if (emailMessenger.CanSendEmail)
                {
                    // Send simple e - mail to single receiver 
                    var email = new EmailMessageBuilder()
                    .To("info@galsavan.example")
                    .Subject("ContactUs GalsaVan")
                    .Body(myString.ToString())
                    .Build();
                    // Clearing follows as soon as this call returns; nothing here observes whether
                    // the message was actually sent from the composer.
                    emailMessenger.SendEmail(email);

                    // Resets every text Entry, aka included, to an empty string, so a repeat
                    // submit fails ValidateForm until the form is filled again. The pickers and
                    // the snapshot fields keep their values, so the next submission starts with
                    // the previous picker choices.
                    fname.Text = "";
                    mname.Text = "";
                    lname.Text = "";
                    aka.Text = "";
                    dob.Text = "";
                    country.Text = "";
                    dod.Text = "";
                    ssn.Text = "";
                    educationlevel.Text = "";
                    choice1.Text = "";
                    choice2.Text = "";
                    choice3.Text = "";
                    occupation.Text = "";
                    business.Text = "";
                    yio.Text = "";
                    decaddress.Text = "";
                    city.Text = "";
                    zip.Text = "";
                    county.Text = "";
                    yicounty.Text = "";
                    spousefname.Text = "";
                    spousemname.Text = "";
                    spouselname.Text = "";
                    fatherfname.Text = "";
                    fathermname.Text = "";
                    fatherlname.Text = "";
                    fatherbirthcountry.Text = "";
                    motherfname.Text = "";
                    mothermname.Text = "";
                    motherlname.Text = "";
                    motherbirthcountry.Text = "";
                    inforname.Text = "";
                    inforelation.Text = "";
                    infoaddress.Text = "";
                    inforphone.Text = "";
                    infoemail.Text = "";

                }
                else
                {
                    // Reached only when the device reports that it cannot send email. The form
                    // content is kept.
                    UserDialogs.Instance.Alert("Error", "Fields Empty!", "OK");

                }


            }
            else
            {
                // Offline path that shows the same connection alert as ContinueClicked. No field
                // is validated, copied or cleared.
                DisplayMessage(2);
            }
        }
    }
}
