/*
 * Wizard page that copies BPN addresses into Outlook contacts on a BackgroundWorker. Start records
 * the start time and launches DoSync. DoSync reads one contact per loop pass, creates or updates
 * it in Outlook and reports progress until cancellation is requested or an EOFException ends the
 * reading. BackgroundWorker raises ProgressChanged and RunWorkerCompleted on the thread that
 * started it, so those handlers can update the progress bar, the status text and the navigation
 * flags. OnSyncCompleted closes the reading and stores both sync timestamps only when the run
 * finished normally.
 */
using System;
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using System.Windows.Navigation;
using BPNOutlookSync.Model;

namespace BPNOutlookSync.Ui
{
    /// <summary>
    /// Interaction logic for SyncContactsWizardPage.xaml
    /// </summary>
    public partial class SyncContactsWizardPage : WizardPage<WizardResult>
    {
        protected BackgroundWorker syncWorker;
        /// <summary>
        /// Start overwrites this before the worker runs, and it is saved only from the completion
        /// handler, so the initial value is never stored.
        /// </summary>
        private DateTime syncStarted = DateTime.Parse("01.01.1900");

        public SyncContactsWizardPage(WizardViewModel model, WizardPagePosition pos)
        {
            Model = model;
            Position = pos;

            syncWorker = InitializeSyncWorker();
            
            InitializeComponent();
        }

        protected BackgroundWorker InitializeSyncWorker()
        {
            BackgroundWorker sw = new BackgroundWorker();

            sw.DoWork += DoSync;
            sw.RunWorkerCompleted += OnSyncCompleted;
            sw.ProgressChanged += OnSyncProgressChanged;

            sw.WorkerReportsProgress = true;
            sw.WorkerSupportsCancellation = true;

            return sw;
        }

        protected override void Start()
        {
            base.Start();

            statusText.Text = "Beginne mit Synchronisation";

            // The time is taken before the work starts, so it covers the whole run when it is
            // later saved as LastSyncStarted.
            syncStarted = DateTime.Now;
            syncWorker.RunWorkerAsync();
        }

        protected void OnButtonCancelClick(object sender, RoutedEventArgs e)
        {
            syncWorker.CancelAsync();
        }

        private void OnButtonFinishClick(object sender, RoutedEventArgs e)
        {
            ReturnEventArgs<WizardResult> args = new ReturnEventArgs<WizardResult>(WizardResult.Finished);
            OnReturn(args);
        }

        /// <summary>
        /// Runs on the worker thread. The loop has no normal end condition: it stops on a cancel
        /// request or when an EOFException escapes the read.
        /// </summary>
        protected void DoSync(object sender, DoWorkEventArgs e)
        {
            long updatedCount = 0;
            long iterCount = 0;

            BPNAnschriftenRepository anschriften = Model.BPNAnschriften;
            OutlookKontakteRepository kontakte = Model.OutlookKontakte;
                        
            try
            {                
                // The cancel button's CancelAsync is noticed only here, at the start of a pass, so
                // the current contact is always finished first.
                while( ! syncWorker.CancellationPending )
                {
                    OutlookKontaktDto dto;
                    bool found = anschriften.TryReadNextKontakt(out dto);
                    if(found)
                    {
                        kontakte.CreateOrUpdateContact(dto);
                        updatedCount++;
                    }

                    // Counts every read attempt, found or not, while updatedCount counts only
                    // contacts passed to Outlook.
                    iterCount++;                    
                    int progress = GetProgressPercentage(anschriften.AnschriftenCount, iterCount);
                    string progressMsg = GetProgressMessage(anschriften.AnschriftenCount, iterCount, updatedCount);

                    syncWorker.ReportProgress(progress, progressMsg);
                }

                // Marks the run as cancelled, so reading e.Result in OnSyncCompleted throws and
                // the success path is skipped.
                e.Cancel = true;
            }
            catch (EOFException)
            {
                // Setting a Result lets the completion handler read it without an exception and
                // take the success path.
                e.Result = WizardResult.Finished;
            }

        }

        private string GetProgressMessage(long totalCount, long iterCount, long syncCount)
        {
            return string.Format(
                "Überprüfe Anschrift {0,6} von {1,6}. Davon wurden {2,6} mit Outlook synchronisiert.",
                iterCount, totalCount, syncCount
                );
        }

        /// <summary>
        /// Rounds down, so 37 of 200 gives 18.5, then 18; the bar reaches 100 only when iterCount
        /// equals totalCount.
        /// </summary>
        protected int GetProgressPercentage( long totalCount, long iterCount )
        {
            double progress = Math.Floor((double)iterCount / totalCount * 100);
            
            return Convert.ToInt32(progress);
        }

        protected void OnSyncCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Errors from closing the reading are ignored so that the result handling below still
            // runs.
            try
            {
                Model.BPNAnschriften.EndReadAnschriften();
            }
            catch (Exception)
            {
            }

            try
            {
                // Throws when DoSync failed or was cancelled, so neither is shown as complete.
                object result = e.Result;
                statusText.Text = "Syncronisation Abgeschlossen";

                UpdateSuccessNavigation();

                // The timestamps are written only after the success checks, so a failed or
                // cancelled run keeps the previous values.
                Model.Configuration.LastSyncStarted = syncStarted;
                Model.Configuration.LastSyncFinished = DateTime.Now;
            }
            catch (Exception ex)
            {
                // A failure in DoSync arrives wrapped, with the original error as InnerException,
                // and its message is shown. After a cancel, InnerException is null and the status
                // text keeps its last progress message.
                if (ex.InnerException != null)
                    statusText.Text = string.Format("Fehler: {0}", ex.InnerException.Message);
                UpdateFailureNavigation();
            }
        }

        /// <summary>
        /// Only the previous step is reopened, so the user can go back and change settings;
        /// finishing stays disabled.
        /// </summary>
        protected void UpdateFailureNavigation()
        {
            // Es war bereits erste Seite
            if( !(this.Position == WizardPagePosition.First ) )
                Model.CanNavigatePrev = true;
        }

        private void UpdateSuccessNavigation()
        {
            Model.CanFinish = true;
            Model.CanCancel = false;
        }

        /// <summary>
        /// UserState carries the message built by GetProgressMessage in DoSync.
        /// </summary>
        protected void OnSyncProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            progressBar.Value = e.ProgressPercentage;
            statusText.Text = Convert.ToString(e.UserState);
        }
    }
}
