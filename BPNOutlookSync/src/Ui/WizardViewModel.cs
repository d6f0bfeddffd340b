/*
 * Shared state of the wizard pages: four navigation flags plus the configuration and the two
 * repositories the sync page works with. Every property setter stores its value and raises
 * PropertyChanged with its own name, so bindings follow changes made by any page. ResetNavigation
 * sets the starting state, and UpdateNavigationByPos only clears flags for the page's position;
 * turning flags back on is left to the pages. The IDataErrorInfo members always return null, so no
 * binding ever sees a validation error.
 */
using System;
using System.Linq;
using System.ComponentModel;
using BPNOutlookSync.Model;

namespace BPNOutlookSync.Ui
{
    public class WizardViewModel : INotifyPropertyChanged, IDataErrorInfo
    {
        public event PropertyChangedEventHandler PropertyChanged;

        private bool canNavigateNext;
        private bool canNavigatePrev;
        private bool canCancel;
        private bool canFinish;

        private SyncConfiguration conf;
        private OutlookKontakteRepository kontakte;
        private BPNAnschriftenRepository anschriften;

        public WizardViewModel(SyncConfiguration conf, OutlookKontakteRepository kontakte, BPNAnschriftenRepository anschriften)
        {
            Configuration = conf;
            OutlookKontakte = kontakte;
            BPNAnschriften = anschriften;

            // Leaves only Cancel enabled at the start: no step back or forward and no finish.
            ResetNavigation();
        }
        
        public void ResetNavigation()
        {
            CanNavigateNext = false;
            CanNavigatePrev = false;
            CanCancel = true;
            CanFinish = false;
        }

        /// <summary>
        /// Only ever sets flags to false; a Middle position or any other value changes nothing, and
        /// earlier true values stay in place.
        /// </summary>
        public void UpdateNavigationByPos(WizardPagePosition pos)
        {
            if (pos == WizardPagePosition.First)
                CanNavigatePrev = false;

            if (pos == WizardPagePosition.Last)
                CanNavigateNext = false;

            if (pos == WizardPagePosition.Single)
            {
                CanNavigatePrev = false;
                CanNavigateNext = false;
            }
        }
              

        protected void RaisePropertyChange(string propertyName)
        {
            PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);

            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }

        /// <summary>
        /// Null here and in the indexer means no error for the object or for any property.
        /// </summary>
        public string Error
        {
            get { return null; }
        }

        public string this[string columnName]
        {
            get { return null; }
        }

        /// <summary>
        /// The four flags share one pattern: the setter always notifies, even when the value does
        /// not change.
        /// </summary>
        public bool CanNavigateNext
        {
            get { return canNavigateNext; }
            set
            {
                canNavigateNext = value;
                RaisePropertyChange("CanNavigateNext");
            }
        }

        public bool CanNavigatePrev
        {
            get { return canNavigatePrev; }
            set
            {
                canNavigatePrev = value;
                RaisePropertyChange("CanNavigatePrev");
            }
        }

        public bool CanCancel
        {
            get { return canCancel; }
            set
            {
                canCancel = value;
                RaisePropertyChange("CanCancel");
            }
        }

        public bool CanFinish
        {
            get { return canFinish; }
            set
            {
                canFinish = value;
                RaisePropertyChange("CanFinish");
            }
        }

        public SyncConfiguration Configuration
        {
            get { return conf; }
            set
            {
                conf = value;
                RaisePropertyChange("Configuration");
            }
        }

        public OutlookKontakteRepository OutlookKontakte
        {
            get { return kontakte; }
            set
            {
                kontakte = value;
                RaisePropertyChange("OutlookKontakte");
            }
        }

        public BPNAnschriftenRepository BPNAnschriften
        {
            get { return anschriften; }
            set
            {
                anschriften = value;
                RaisePropertyChange("BPNAnschriften");
            }
        }
    }
}
