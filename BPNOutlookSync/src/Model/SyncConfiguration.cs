/*
 * Holds the sync settings. BPNUsername, BPNMandant, BPNFirm and the two sync timestamps live as
 * named values under one key in HKEY_CURRENT_USER. The password and the SyncAll flag exist only in
 * memory. The constructor opens that key, creating it when it is absent, and every later registry
 * read or write goes through the stored lxKey. Each setter raises PropertyChanged so bindings
 * refresh after a change.
 */
using System;
using System.ComponentModel;
using Microsoft.Win32;
using System.Net.NetworkInformation;

namespace BPNOutlookSync.Model
{
    public class SyncConfiguration: INotifyPropertyChanged
    {
        public readonly string LX_KEY_PATH = @"Software\EvleRa";

        protected RegistryKey lxKey;

        public event PropertyChangedEventHandler PropertyChanged;

        protected string password;
        protected bool syncAll;

        public SyncConfiguration()
        {
            password = string.Empty;
            syncAll = false;

            InitializeFromRegistry();
        }

        protected void InitializeFromRegistry()
        {
            lxKey = OpenLXKey();
        }

        /// <summary>
        /// The key is opened writable because the setters write through it; CreateSubKey both
        /// creates a missing key and returns it opened for writing.
        /// </summary>
        protected RegistryKey OpenLXKey()
        {
            RegistryKey usrKey = Registry.CurrentUser;

            RegistryKey key = usrKey.OpenSubKey(LX_KEY_PATH, true);

            if (key == null)
                key = usrKey.CreateSubKey(LX_KEY_PATH);

            return key;
        }

        /// <summary>
        /// RegistryKey.GetValue returns defaultValue when the name is absent; otherwise the stored
        /// value is converted to T. A DateTime written by SetValue is stored in its string form and
        /// parsed back here by Convert.ChangeType using the current culture.
        /// </summary>
        protected T GetValue<T>(string keyName, T defaultValue)
        {
            object value = lxKey.GetValue(keyName, defaultValue);
            return (T)Convert.ChangeType(value, typeof(T));
        }

        /// <summary>
        /// keyName doubles as the property name in the change notification, so a registry value
        /// name must equal the name of the property that wraps it.
        /// </summary>
        protected void SetValue<T>(string keyName, T value)
        {
            lxKey.SetValue(keyName, value);
            RaisePropertyChange(keyName);
        }

        protected void RaisePropertyChange(string propertyName)
        {
            PropertyChangedEventArgs args = new PropertyChangedEventArgs(propertyName);

            if (PropertyChanged != null)
                PropertyChanged(this, args);
        }

        public string BPNUsername
        {
            get { return GetValue("BPNUsername", string.Empty); }
            set {
                // As in the other two validating setters, null or empty input throws before
                // anything is written, so the stored value stays unchanged.
                if( string.IsNullOrEmpty(value) )
                    throw new System.ApplicationException("Benutzername darf nicht leer sein");
                SetValue("BPNUsername", value);
            }
        }

        public string BPNPassword
        {
            get { return password; }
            set { 
                // wird nur für die Session im Speicher gehalten
                password = value;
                RaisePropertyChange("BPNPassword");
            }
        }

        public string BPNMandant
        {
            get { return GetValue("BPNMandant", string.Empty); }
            set {
                if (string.IsNullOrEmpty(value))
                    throw new System.ApplicationException("Mandant darf nicht leer sein");
                SetValue("BPNMandant", value);
            }
        }

        public string BPNFirm
        {
            get { return GetValue("BPNFirm", string.Empty); }
            set {
                if( string.IsNullOrEmpty(value) )
                    throw new System.ApplicationException("Firma darf nicht leer sein");
                SetValue("BPNFirm", value);
            }
        }

        public DateTime LastSyncStarted
        {
            // With no sync recorded yet, this returns the earliest time, so every record is read.
            get { return GetValue("LastSyncStarted", System.DateTime.MinValue); }
            set { SetValue("LastSyncStarted", value); }
        }

        public DateTime LastSyncFinished
        {
            get { return GetValue("LastSyncFinished", System.DateTime.MinValue); }
            set { SetValue("LastSyncFinished", value); }
        }

        /// <summary>
        /// Not persisted, so each new SyncConfiguration starts with false.
        /// </summary>
        public bool SyncAll
        {
            get { return syncAll; }
            set {
                syncAll = value;
                RaisePropertyChange("SyncAll");
            }
        }
    }
}
