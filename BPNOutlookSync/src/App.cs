/*
 * Starts the program. It builds one settings object and one Outlook application, and hands the
 * same instances to both repositories and the view model. It then chains the three wizard pages as
 * credentials, connect, sync. The first page is shown in a navigation window.
 */
using System;
using System.Windows;
using System.Windows.Navigation;
using BPNOutlookSync.Model;
using BPNOutlookSync.Ui;

namespace BPNOutlookSync
{
    public class App : Application
    {
        /// <summary>
        /// Joins the settings, Outlook and both repositories into the wizard and shows its first
        /// page.
        /// </summary>
        [STAThread]
        public static void Main()
        {
            SyncConfiguration conf = new SyncConfiguration();
            Microsoft.Office.Interop.Outlook.Application outlookApp = new Microsoft.Office.Interop.Outlook.Application();
            WizardViewModel model = new WizardViewModel(conf,
                new OutlookKontakteRepository(conf, outlookApp), new BPNAnschriftenRepository(conf, outlookApp));

            CredentialsWizardPage first = new CredentialsWizardPage(model, WizardPagePosition.First);
            // Next navigates to NextPage, so this chain alone sets the page order; the Last page
            // gets none.
            first.NextPage = new BPNConnectWizardPage(model, WizardPagePosition.Middle);
            first.NextPage.NextPage = new SyncContactsWizardPage(model, WizardPagePosition.Last);

            NavigationWindow window = new NavigationWindow();
            window.Title = "BPNOutlookSync";
            // The window's own back/forward bar is hidden, so moving between pages goes only
            // through the pages' OnPrevButtonClick and OnNextButtonClick handlers.
            window.ShowsNavigationUI = false;
            window.Navigate(first);
            new App().Run(window);
        }
    }
}
