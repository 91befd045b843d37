/*
 * Drives the appearance task of a created site through Screens.Run, answering each form, dialog,
 * message box and wizard with a handler in the order they open. After each run it reads the site's
 * WebInterface.conf to check what was saved. A click that opens a dialog runs the next handler
 * inside that click, so code after the click sees the dialog's result. Each test saves once and
 * checks the written lines, then opens the task again to check the values are shown and that
 * cancelling leaves the file exactly as it was.
 */
using System.IO;
using System.Linq;
using System.Windows.Forms;
using ConsoleAuth.Tests;
using ConsoleClientConnection.Tests;
using Obrotro.WI.SnapIn.Forms.Controls;
using Obrotro.WI.SnapIn.Forms.Controls.PropertyEditor;
using Obrotro.WI.SnapIn.WIForms.CustomiseAppearance;
using Xunit;
using Action = System.Action<System.Windows.Forms.Form>;

namespace ConsoleAppearance.Tests
{
    /// <summary>
    /// The "Website appearance" action of a site made by SiteMgr.exe: its form, the layout and appearance
    /// dialogs and the custom text form and wizards, each handed in the order they open.
    /// </summary>
    public class AppearanceTests
    {
        static void Customise(string site, params Action[] dialogs)
        {
            // The handlers must match the windows in the order they open; a message box takes one
            // slot, answered by a handler from Screens.Message.
            Screens.Run(Sites.Load(site), "Task_WI_CustomAppearance_Name", dialogs);
        }

        /// <summary>Shows a page of a property dialog, as a click in its page tree does.</summary>
        static Control Page(Form dialog, string name)
        {
            // Page IDs share the CUSTOMISEAPPEARANCE.PROPERTY prefix, so callers pass only the
            // last part, such as "HEADERPAGE"; the page is switched to before any of its controls
            // are read or set.
            IPropertyPage2 page = ((PropertyDialog)dialog).FindPageByID("WISnapIn:CUSTOMISEAPPEARANCE.PROPERTY." + name);
            ((PropertyDialog)dialog).SwitchToPage(page);
            return (Control)page;
        }

        static T Find<T>(Control root, params string[] path) where T : Control
        {
            // Each name is searched for inside the control found for the name before it, so
            // "LoginTextPage", "u_titleTextBox", "u_nameTextBox" reaches a text box nested two
            // levels down; with no names, the root itself is returned.
            return (T)path.Aggregate(root, (c, name) => Screens.Find<Control>(c, name));
        }

        static void Ok(Form form) { Screens.Click(form, "u_okButton"); }

        /// <summary>The appearance form's Website Content... button, then OK.</summary>
        static readonly Action OpenContent = form =>
        {
            Screens.Click(form, "u_content");
            Ok(form);
        };

        static string[] Rows(Control list)
        {
            // The texts of the list's ListView items in item order, each ending in a bracketed
            // language code such as "[fr]".
            return Find<ListView>(list, "u_ListView").Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();
        }

        /// <summary>Selects the language row of the list and presses one of its buttons.</summary>
        static void Press(Control list, string code, string button)
        {
            foreach (ListViewItem row in Find<ListView>(list, "u_ListView").Items)
                row.Selected = row.Text.EndsWith("[" + code + "]");
            Screens.Click(list, button);
        }

        [Fact]
        public void LayoutViewsAndTabsAreSavedAndShownAgain()
        {
            string site = Sites.Create("WIDest");
            Customise(site,
                form =>
                {
                    Assert.Equal(UILayout.Normal, Find<ComboBox>(form, "u_layoutCombo").SelectedItem);
                    // This click opens the layout dialog, whose handler below runs and confirms
                    // before the click returns, so the combo reads Compact afterwards.
                    Screens.Click(form, "u_layout");
                    Assert.Equal(UILayout.Compact, Find<ComboBox>(form, "u_layoutCombo").SelectedItem);
                    Ok(form);
                },
                dialog =>
                {
                    ComboBox screen = Find<ComboBox>(Page(dialog, "OVERALLPAGE"), "u_screenCombo");
                    Assert.Equal(UILayout.Auto, screen.SelectedItem);
                    screen.SelectedItem = UILayout.Compact;
                    Screens.Check(dialog, "u_customScreen", true);
                    Screens.Check(Page(dialog, "DISPLAYSETTINGSPAGE"), "u_chkShowRefresh", true);
                    Control full = Find<Control>(Page(dialog, "CHANGEVIEWPAGE"), "u_fullGraphicsControl");
                    Assert.True(Screens.IsChecked(full, "u_groupsCB"));
                    // With icons, details and groups all cleared, the saved views are expected to
                    // be List and Tree, with List as the default.
                    foreach (string view in new[] { "u_iconsCB", "u_detailsCB", "u_groupsCB" })
                        Screens.Check(full, view, false);
                    // A single tab is expected to be saved as AppTab1=AllResources with no AppTab2
                    // line.
                    Screens.Check(Page(dialog, "TABSETTINGSPAGE"), "u_singleRB", true);
                    Ok(dialog);
                });

            string conf = Sites.Conf(site);
            foreach (string line in new[] { "UserInterfaceLayout=Compact", "AllowCustomizeLayout=On", "ShowRefresh=On",
                "ViewStyles=List,Tree", "DefaultViewStyle=List", "AppTab1=AllResources" })
                Assert.Contains(line + "\r\n", conf);
            Assert.DoesNotContain("\nAppTab2", conf);

            // Shown again; a change cancelled in the dialog, and one cancelled with the form, leave the file.
            Customise(site,
                form =>
                {
                    // Each click opens one of the two dialogs below: the first is cancelled in the
                    // dialog and the second is accepted, then the form's Cancel drops the accepted
                    // change too.
                    Screens.Click(form, "u_layout");
                    Screens.Click(form, "u_layout");
                    Screens.Click(form, "u_cancelButton");
                },
                dialog =>
                {
                    ComboBox screen = Find<ComboBox>(Page(dialog, "OVERALLPAGE"), "u_screenCombo");
                    Assert.Equal(UILayout.Compact, screen.SelectedItem);
                    Assert.False(Screens.IsChecked(Find<Control>(Page(dialog, "CHANGEVIEWPAGE"), "u_fullGraphicsControl"), "u_iconsCB"));
                    Assert.True(Screens.IsChecked(Page(dialog, "TABSETTINGSPAGE"), "u_singleRB"));
                    screen.SelectedItem = UILayout.Auto;
                    Screens.Click(dialog, "u_cancelButton");
                },
                dialog =>
                {
                    ComboBox screen = Find<ComboBox>(Page(dialog, "OVERALLPAGE"), "u_screenCombo");
                    Assert.Equal(UILayout.Compact, screen.SelectedItem);
                    screen.SelectedItem = UILayout.Normal;
                    Ok(dialog);
                });
            // Comparing the whole file shows that neither cancel wrote anything.
            Assert.Equal(conf, Sites.Conf(site));
        }

        [Fact]
        public void BrandingIsSavedAfterABadImageAddressIsRefused()
        {
            string site = Sites.Create("WIDest");
            Customise(site,
                form =>
                {
                    Screens.Click(form, "u_appearance");
                    Ok(form);
                },
                dialog =>
                {
                    Control mode = Page(dialog, "SITELAYOUTMODEPAGE");
                    Assert.True(Screens.IsChecked(mode, "u_MinimalLayout"));
                    // FullLayout is expected to be saved as UserInterfaceMode=Advanced.
                    Screens.Check(mode, "u_FullLayout", true);

                    Control current = Find<Control>(Page(dialog, "NAVPAGE"), "u_currentLinkBox");
                    // Choosing the background colour is expected to save
                    // DisplayNavCurrentLinkBgImage=Off along with the two colours set below.
                    Screens.Check(current, "u_backgdColorRadio", true);
                    Find<ColorButton>(current, "u_backgdColor").HtmlName = "#112233";
                    Find<ColorButton>(current, "u_textColor").HtmlName = "#445566";
                    Find<TextBox>(Page(dialog, "CONTENTPAGE"), "u_backgdImageVal").Text = "../media/Back.png";

                    Control header = Page(dialog, "HEADERPAGE");
                    TextBox image = Find<TextBox>(header, "u_headerImageVal");
                    Assert.Equal("../media/ObrotroLogoHeader.gif", image.Text);
                    image.Text = "media/header";
                    Screens.Check(header, "u_linkCheckbox", true);
                    Find<TextBox>(header, "u_linkLocationValue").Text = "http://www.example.com/home.html";
                    // Choosing the colour over the branding image is expected to save
                    // DisplayBrandingImage=Off with BrandingColor=#336699.
                    Screens.Check(header, "u_colorRadio", true);
                    Find<ColorButton>(header, "u_colorVal").HtmlName = "#336699";

                    // An image address without a file name: refused, and the dialog stays.
                    Ok(dialog);
                    // The refusal's message box is answered by the third handler inside the OK
                    // click, so this check runs with the dialog still open.
                    Assert.True(dialog.Visible);
                    image.Text = "../media/Logo.gif";
                    Ok(dialog);
                },
                Screens.Message("MessageBox_CustomiseAppearance_InvalidHeaderImgURL_Message"));

            string conf = Sites.Conf(site);
            foreach (string line in new[] { "UserInterfaceMode=Advanced", "HeadingImage=../media/Logo.gif",
                "HeadingHomePage=http://www.example.com/home.html", "DisplayBrandingImage=Off", "BrandingColor=#336699",
                "DisplayNavCurrentLinkBgImage=Off", "NavCurrentLinkBgColor=#112233", "NavCurrentLinkFontColor=#445566",
                "ContentBgImage=../media/Back.png" })
                Assert.Contains(line + "\r\n", conf);

            // Shown again; the form's Cancel drops what its dialog changed.
            Customise(site,
                form =>
                {
                    // The dialog handler below runs inside this click; its OK is then undone by
                    // the form's Cancel, so unchecking the header leaves the file unchanged.
                    Screens.Click(form, "u_appearance");
                    Screens.Click(form, "u_cancelButton");
                },
                dialog =>
                {
                    Assert.True(Screens.IsChecked(Page(dialog, "SITELAYOUTMODEPAGE"), "u_FullLayout"));
                    Control header = Page(dialog, "HEADERPAGE");
                    Assert.Equal("../media/Logo.gif", Find<TextBox>(header, "u_headerImageVal").Text);
                    Assert.Equal("#336699", Find<ColorButton>(header, "u_colorVal").HtmlName);
                    Screens.Check(header, "u_displayHeader", false);
                    Ok(dialog);
                });
            Assert.Equal(conf, Sites.Conf(site));
        }

        [Fact]
        public void CustomTextsAreAddedEditedAndRemovedPerLanguage()
        {
            string site = Sites.Create("WIDest");
            // The French title is written straight into the file before the task runs, with fr as
            // the default text locale, so the list starts with one [fr] row.
            File.AppendAllText(Path.Combine(Sites.Folder(site), "conf", "WebInterface.conf"), "LoginTitle_fr=Bienvenue\r\nDefaultCustomTextLocale=fr\r\n");
            Customise(site,
                OpenContent,
                content =>
                {
                    Control list = Find<Control>(content, "u_customisedLanguagesList");
                    Assert.EndsWith("[fr]", Rows(list).Single());
                    // The Add click runs the add wizard handler and its message box; Edit then
                    // opens the edit wizard for fr, and two rows show once de has been added.
                    Screens.Click(list, "u_AddButton");
                    Press(list, "fr", "u_EditButton");
                    Assert.Equal(2, Rows(list).Length);
                    Ok(content);
                },
                add =>
                {
                    // A language that has custom text already is refused.
                    Screens.Check(add, "u_custom", true);
                    TextBox code = Find<TextBox>(add, "u_customLanguage");
                    // "fr" is refused by the message box handler listed after this one, and the
                    // wizard stays on the page so "de" can be tried.
                    code.Text = "fr";
                    Screens.Click(add, "u_nextButton");
                    code.Text = "de";
                    Screens.Click(add, "u_nextButton");
                    // Only the login and footer parts are chosen, so only their pages follow and
                    // only LoginTitle_de, WelcomeMessage_de and FooterText_de are expected.
                    Screens.Check(add, "u_loginOption", true);
                    Screens.Check(add, "u_footerOption", true);
                    Screens.Click(add, "u_nextButton");
                    Find<TextBox>(add, "LoginTextPage", "u_titleTextBox", "u_nameTextBox").Text = "Willkommen";
                    Find<RichTextBox>(add, "LoginTextPage", "u_welcomeTextEditor", "u_messageText").Text = "Bitte anmelden";
                    Screens.Click(add, "u_nextButton");
                    Find<RichTextBox>(add, "FooterPage", "u_footerEditor", "u_messageText").Text = "Fusszeile";
                    Screens.Click(add, "u_finishButton");
                },
                Screens.Message("MessageBox_CustomiseAppearance_LocaleAlreadyDefined_Message"),
                edit =>
                {
                    Screens.Click(edit, "u_nextButton");
                    // After the first Next, the login option already starts checked for fr, which
                    // has a saved title.
                    Assert.True(Screens.IsChecked(edit, "u_loginOption"));
                    Screens.Click(edit, "u_nextButton");
                    TextBox title = Find<TextBox>(edit, "LoginTextPage", "u_titleTextBox", "u_nameTextBox");
                    Assert.Equal("Bienvenue", title.Text);
                    title.Text = "Bonjour";
                    // Finish stays off while both messages still show their hint text.
                    Find<RichTextBox>(edit, "LoginTextPage", "u_welcomeTextEditor", "u_messageText").Text = "Connectez-vous";
                    Screens.Click(edit, "u_finishButton");
                });

            string conf = Sites.Conf(site);
            // Adding de is expected to leave the default locale at fr.
            foreach (string line in new[] { "LoginTitle_de=Willkommen", "WelcomeMessage_de=Bitte anmelden", "FooterText_de=Fusszeile",
                "LoginTitle_fr=Bonjour", "WelcomeMessage_fr=Connectez-vous", "DefaultCustomTextLocale=fr" })
                Assert.Contains(line + "\r\n", conf);

            // Removing a language drops its texts; the one left becomes the default.
            Customise(site,
                OpenContent,
                content =>
                {
                    Press(Find<Control>(content, "u_customisedLanguagesList"), "fr", "u_RemoveButton");
                    Ok(content);
                });
            conf = Sites.Conf(site);
            // The leading "\n" checks that no line starts with LoginTitle_fr, while the de title
            // must remain intact.
            Assert.DoesNotContain("\nLoginTitle_fr", conf);
            Assert.Contains("LoginTitle_de=Willkommen\r\n", conf);
            Assert.Contains("DefaultCustomTextLocale=de\r\n", conf);
        }

        [Fact]
        public void ALanguageWithASavedMessageIsEditedWithItsTexts()
        {
            string site = Sites.Create("WIDest");
            // Unlike the previous test, fr here has a saved welcome message, so the wizard shows
            // it and Finish works after only the title is changed.
            File.AppendAllText(Path.Combine(Sites.Folder(site), "conf", "WebInterface.conf"), "LoginTitle_fr=Bienvenue\r\nWelcomeMessage_fr=Connectez-vous\r\nDefaultCustomTextLocale=fr\r\n");
            Customise(site,
                OpenContent,
                content =>
                {
                    Press(Find<Control>(content, "u_customisedLanguagesList"), "fr", "u_EditButton");
                    Ok(content);
                },
                edit =>
                {
                    // The first Next passes the language page and the second passes the option
                    // page, reaching the login text page.
                    Screens.Click(edit, "u_nextButton");
                    Screens.Click(edit, "u_nextButton");
                    Assert.Equal("Connectez-vous", Find<RichTextBox>(edit, "LoginTextPage", "u_welcomeTextEditor", "u_messageText").Text);
                    Find<TextBox>(edit, "LoginTextPage", "u_titleTextBox", "u_nameTextBox").Text = "Bonjour";
                    Screens.Click(edit, "u_finishButton");
                });
            string conf = Sites.Conf(site);
            Assert.Contains("LoginTitle_fr=Bonjour\r\n", conf);
            // The unchanged welcome message is written back together with the new title.
            Assert.Contains("WelcomeMessage_fr=Connectez-vous\r\n", conf);
        }
    }
}
