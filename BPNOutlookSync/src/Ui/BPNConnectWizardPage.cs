/*
 * Wizard page that connects to Büro Plus Next in the background when it starts and shows the
 * outcome. Start launches a BackgroundWorker whose DoWork calls BeginReadAnschriften on the shared
 * model's repository. The completion handler shows either the error or the success, then unlocks
 * Previous or Next accordingly. The cancel button tears the connection down through
 * EndReadAnschriften.
 */
using System;
using System.Linq;
using System.Windows.Controls;
using System.ComponentModel;
using System.Windows;

namespace BPNOutlookSync.Ui
{
    /// <summary>
    /// Interaction logic for BPNConnectWizardPage.xaml
    /// </summary>
    public partial class BPNConnectWizardPage : WizardPage<WizardResult>
    {
        private BackgroundWorker connectWorker;

        public BPNConnectWizardPage(WizardViewModel model, WizardPagePosition pos)
        {
            this.Model = model;
            this.Position = pos;
            this.connectWorker = InitializeConnectWorker();
            InitializeComponent();
        }

        protected BackgroundWorker InitializeConnectWorker()
        {
            BackgroundWorker connectWorker = new BackgroundWorker();
            connectWorker.WorkerSupportsCancellation = true;
            connectWorker.DoWork += new DoWorkEventHandler(DoConnect);
            connectWorker.RunWorkerCompleted += new RunWorkerCompletedEventHandler(OnConnectCompleted);
            return connectWorker;
        }

        protected override void Start()
        {
            base.Start();
            statusText.Text = "Versuche zu Büro Plus Next zu verbinden";
            connectWorker.RunWorkerAsync();
        }

        protected void OnButtonCancelClick(object sender, RoutedEventArgs e)
        {
            try
            {
                // Errors while closing are swallowed, so a failed shutdown does not propagate out
                // of the click handler.
                this.Model.BPNAnschriften.EndReadAnschriften();
            }
            catch (Exception)
            {
            }
        }

        protected void DoConnect(object sender, DoWorkEventArgs e)
        {
            if (this.Model.BPNAnschriften == null) throw new ApplicationException("No BPNAnschriften object");

            try
            {
                this.Model.BPNAnschriften.BeginReadAnschriften();
            }
            catch (Exception ex)
            {
                // Storing the exception as the result instead of rethrowing lets the completion
                // handler read it. A missing repository, checked above, escapes DoWork instead and
                // arrives as e.Error.
                e.Result = ex;
            }
        }

        private void OnConnectCompleted(Object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            progressBar.IsIndeterminate = false;

            // Both failure routes are merged here, so either kind shows the same error text.
            Exception ex = e.Error != null ? e.Error : e.Result as Exception;
            if (ex != null)
            {
                statusText.Text = String.Format("Fehler: {0}", ex.Message);
                progressBar.Value = 0;
                UpdateFailureNavigation();
            }
            else
            {
                statusText.Text = "Mit Büro Plus Next verbunden";
                progressBar.Value = 100;
                UpdateSuccessNavigation();
            }
        }

        /// <summary>
        /// On failure, only going back is unlocked, and not on the first page. Next keeps whatever
        /// state it already had.
        /// </summary>
        private void UpdateFailureNavigation()
        {
            if (Position != WizardPagePosition.First) this.Model.CanNavigatePrev = true;
        }

        /// <summary>
        /// On success, Next is unlocked unless this is the last page. Previous is left unchanged.
        /// </summary>
        protected void UpdateSuccessNavigation()
        {
            if (Position != WizardPagePosition.Last) this.Model.CanNavigateNext = true;
        }
    }
}
