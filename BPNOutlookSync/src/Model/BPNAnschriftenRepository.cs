/*
 * Reads address records from a Büro Plus Next dataset named "Anschriften" and hands them out one
 * at a time as contact DTOs, keeping the connection, dataset and cutoff time as state shared
 * between calls. BeginReadAnschriften must run first: it logs in, opens the dataset on its first
 * row, publishes the record count and fixes the cutoff. TryReadNextKontakt is then called
 * repeatedly, advancing one row per call until it throws EOFException at the end.
 * EndReadAnschriften closes the session by killing the Büro Plus Next process.
 */
using System;
using System.Diagnostics;
using System.Linq;
using Microsoft.Office.Interop.Outlook;
using BpNT;
using System.ComponentModel;

namespace BPNOutlookSync.Model
{
    public class BPNAnschriftenRepository : INotifyPropertyChanged
    {
        public BPNAnschriftenRepository(SyncConfiguration conf, Microsoft.Office.Interop.Outlook.Application app)
        {
            this.outlookApp = app;
            this.conf = conf;
        }

        public void BeginReadAnschriften()
        {
            bpnApp = OpenBpnConnection();
            anschriftenDs = OpenAnschriftenDataset(bpnApp);
            AnschriftenCount = GetAnschriftenCountFromDataset(anschriftenDs);
            lastSync = GetLastSyncTime();
        }

        /// <summary>
        /// Returns false without moving when no dataset is open. It also returns false for rows
        /// older than the cutoff unless SyncAll is set, but a skipped row still advances the
        /// cursor. Callers therefore keep calling until EOFException rather than stopping on the
        /// first false.
        /// </summary>
        public bool TryReadNextKontakt(out OutlookKontaktDto dto)
        {
            bool retValue = false;
            dto = null;
            if (anschriftenDs == null) return retValue;
            if (anschriftenDs.Eof) throw new EOFException();
            DateTime anschriftZeit = GetModificationTimeFromCurrentRow(anschriftenDs);
            if (conf.SyncAll || anschriftZeit >= lastSync)
            {
                dto = OutlookKontakteDtoFactory.Instance.DtoFromCurrentRow(anschriftenDs);
                retValue = true;
            }
            anschriftenDs.Next();
            return retValue;
        }

        public void EndReadAnschriften()
        {
            // A second call, or a call before BeginReadAnschriften, returns here and does nothing.
            if (bpnApp == null) return;
            KillBpnProcess(bpnApp);
            bpnApp = null;
        }

        protected BpNT.Application OpenBpnConnection()
        {
            // Reuses the connection already held, if any, so a repeated BeginReadAnschriften logs
            // the same application object in again instead of creating another.
            BpNT.Application app = bpnApp;
            if (app == null) app = new BpNT.Application();
            app.Init(conf.BPNFirm, "", conf.BPNUsername, conf.BPNPassword);
            app.SelectMand(conf.BPNMandant);
            return app;
        }

        protected BpNT.AutoDataSet OpenAnschriftenDataset(BpNT.Application app)
        {
            BpNT.AutoDataSetInfo dataSetInfo = app.DataSetInfos["Anschriften"];
            BpNT.AutoDataSet dataSet = dataSetInfo.CreateDataSet();
            dataSet.First();
            return dataSet;
        }

        protected long GetAnschriftenCountFromDataset(BpNT.AutoDataSet autoDataSet)
        {
            return autoDataSet.RecordCount;
        }

        protected void KillBpnProcess(BpNT.Application app)
        {
            // Ends the connection by finding the operating-system process behind the application
            // object and killing it.
            BpNT.IAutoAppObject obj = app.GetSpecialObject(BpNT.SpecialObjects.soLibApp) as BpNT.IAutoAppObject;
            uint processId = obj.GetAppProcessId();
            using (System.Diagnostics.Process bpnProcess = System.Diagnostics.Process.GetProcessById((int)processId))
                if (bpnProcess != null) bpnProcess.Kill();
        }

        protected DateTime GetModificationTimeFromCurrentRow(BpNT.AutoDataSet ds)
        {
            DateTime aenderungsdatum = ds.Fields["AendDat"].AsDateTime;
            DateTime erstellungsdatum = ds.Fields["ErstDat"].AsDateTime;
            // Uses the later of the two stamps. For example, ErstDat 09:00 and AendDat 11:00 yield
            // 11:00, which is then compared with the cutoff.
            return (aenderungsdatum > erstellungsdatum ? aenderungsdatum : erstellungsdatum);
        }

        /// <summary>
        /// The earlier of the two times is the cutoff, so records changed while the last run was
        /// going are read again.
        /// </summary>
        protected DateTime GetLastSyncTime()
        {
            // Example: a run started at 10:00 and finished at 10:05 gives a cutoff of 10:00.
            return (conf.LastSyncStarted < conf.LastSyncFinished ? conf.LastSyncStarted : conf.LastSyncFinished);
        }

        public long AnschriftenCount
        {
            get { return anschriftenCount; }
            // Raises PropertyChanged so listeners learn the total once BeginReadAnschriften sets
            // it.
            set
            {
                anschriftenCount = value;
                RaisePropertyChange("AnschriftenCount");
            }
        }

        protected void RaisePropertyChange(String propertyName)
        {
            PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);
            if (PropertyChanged != null) PropertyChanged(this, args);
        }

        public event PropertyChangedEventHandler PropertyChanged;

        private Microsoft.Office.Interop.Outlook.Application outlookApp;

        private SyncConfiguration conf;

        private BpNT.Application bpnApp;

        private BpNT.AutoDataSet anschriftenDs;

        private DateTime lastSync;

        private long anschriftenCount;
    }
}
