/*
 * Runs the whole read-and-write path on address data in a fresh temporary folder. Each test writes
 * an Anschriften.txt for firm Firma and Mandant 01, then configures a SyncConfiguration. Sync then
 * reads rows through BPNAnschriftenRepository until EOFException and writes each dto through
 * OutlookKontakteRepository into one Outlook Application. Its contacts folder is read back
 * afterwards. The tests check which rows the dates select, that a second run updates contacts
 * instead of adding duplicates, that EndReadAnschriften lets the started process exit, and that an
 * unknown firm is refused.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using BPNOutlookSync.Model;
using Microsoft.Office.Interop.Outlook;
using Microsoft.Win32;
using Xunit;

// The tests share the process's BPNT_DATA and the registry key of SyncConfiguration.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace BPNOutlookSync.Tests
{
    public class SyncTests
    {
        public SyncTests()
        {
            // xUnit makes a new instance per test, so each test gets its own random folder,
            // created only when WriteAnschriften runs.
            Environment.SetEnvironmentVariable("BPNT_DATA", Path.Combine(Path.GetTempPath(), Path.GetRandomFileName()));
        }

        [Fact]
        public void SyncWritesChangedAddressesAsContactsAndUpdatesThemAgain()
        {
            // With LastSyncStarted at 2020-01-01 from Configure, Müller (changed 2021-05-01) and
            // Schmidt (created 2021-02-02, AendDat empty) are read. Beispiel GmbH, last changed
            // 2019-12-31, is not.
            WriteAnschriften(
                Row("Herrn", "Müller Hans", "Hauptstr. 1", "2019-01-01 00:00:00", "2021-05-01 12:00:00"),
                Row("Fam.", "Schmidt Anna", "Gartenweg 5", "2021-02-02 08:00:00", ""),
                Row("An die", "Beispiel GmbH", "Industriestr. 12", "2018-01-01 00:00:00", "2019-12-31 23:59:59"));
            SyncConfiguration conf = Configure("Firma");
            Application outlook = new Application();
            BPNAnschriftenRepository anschriften = new BPNAnschriftenRepository(conf, outlook);
            OutlookKontakteRepository kontakte = new OutlookKontakteRepository(conf, outlook);

            // Ids of the sleep processes running before the sync, so the one started during it is
            // the only new one.
            int[] sleeping = Process.GetProcessesByName("sleep").Select(p => p.Id).ToArray();
            Sync(anschriften, kontakte);
            // Single throws unless exactly one new process appeared.
            Process placeholder = Process.GetProcessesByName("sleep").Single(p => !sleeping.Contains(p.Id));
            anschriften.EndReadAnschriften();
            // WaitForExit returns false if the process is still running after five seconds.
            Assert.True(placeholder.WaitForExit(5000));

            ContactItem[] contacts = Contacts(outlook);
            Assert.Equal(new[] { "Müller", "Schmidt" }, contacts.Select(c => c.LastName).OrderBy(n => n));
            ContactItem mueller = contacts.Single(c => c.LastName == "Müller");
            Assert.Equal("Herrn", mueller.Title);
            Assert.Equal("Hans", mueller.FirstName);
            // "Herrn" makes Na2 a person's name, so no company is set.
            Assert.Null(mueller.CompanyName);
            Assert.Equal("Hauptstr. 1", mueller.BusinessAddressStreet);
            // Postal code through fax come from the fixed columns that Row writes.
            Assert.Equal("10115", mueller.BusinessAddressPostalCode);
            Assert.Equal("Berlin", mueller.BusinessAddressCity);
            Assert.Equal("post@example.org", mueller.Email1Address);
            Assert.Equal("www.example.org", mueller.WebPage);
            Assert.Equal("030 1", mueller.BusinessTelephoneNumber);
            Assert.Equal("030 2", mueller.BusinessFaxNumber);

            WriteAnschriften(
                Row("Herrn", "Müller Hans", "Neue Str. 2", "2019-01-01 00:00:00", "2021-05-01 12:00:00"),
                Row("Fam.", "Schmidt Anna", "Gartenweg 5", "2021-02-02 08:00:00", ""),
                Row("An die", "Beispiel GmbH", "Industriestr. 12", "2018-01-01 00:00:00", "2019-12-31 23:59:59"));
            // Only Müller's street changes and no date moves. SyncAll makes the read take every
            // row regardless of dates, so Beispiel GmbH is added this time.
            conf.SyncAll = true;
            Sync(anschriften, kontakte);
            anschriften.EndReadAnschriften();

            contacts = Contacts(outlook);
            // Three, not five: Müller and Schmidt match on first name, last name and company and
            // are updated in place.
            Assert.Equal(3, contacts.Length);
            Assert.Equal("Neue Str. 2", contacts.Single(c => c.LastName == "Müller").BusinessAddressStreet);
            Assert.Equal("Industriestr. 12", contacts.Single(c => c.CompanyName == "Beispiel GmbH").BusinessAddressStreet);
        }

        [Fact]
        public void IncrementalSyncReadsFromTheLastRunsStartOrAllWhenNoRunIsRecorded()
        {
            // LastSyncStarted 2021-03-01 selects Müller (changed 2021-05-01) but not Schmidt
            // (created 2021-02-02). Müller is read although LastSyncFinished, 2021-06-01, is
            // later, so the start is the bound.
            WriteAnschriften(
                Row("Herrn", "Müller Hans", "Hauptstr. 1", "2019-01-01 00:00:00", "2021-05-01 12:00:00"),
                Row("Fam.", "Schmidt Anna", "Gartenweg 5", "2021-02-02 08:00:00", ""));
            SyncConfiguration conf = Configure("Firma");
            conf.LastSyncStarted = new DateTime(2021, 3, 1);
            conf.LastSyncFinished = new DateTime(2021, 6, 1);
            Application outlook = new Application();
            BPNAnschriftenRepository anschriften = new BPNAnschriftenRepository(conf, outlook);
            OutlookKontakteRepository kontakte = new OutlookKontakteRepository(conf, outlook);

            Sync(anschriften, kontakte);
            anschriften.EndReadAnschriften();
            Assert.Equal(new[] { "Müller" }, Contacts(outlook).Select(c => c.LastName));

            // With both values gone from the settings key, no run is recorded and the next sync
            // reads every row, adding Schmidt for two contacts.
            RegistryKey key = Registry.CurrentUser.OpenSubKey(conf.LX_KEY_PATH, true);
            key.DeleteValue("LastSyncStarted");
            key.DeleteValue("LastSyncFinished");
            Sync(anschriften, kontakte);
            anschriften.EndReadAnschriften();
            Assert.Equal(2, Contacts(outlook).Length);
        }

        [Fact]
        public void UnknownFirmIsRefused()
        {
            // Data exists only for firm Firma, so signing in to Unbekannt fails and
            // BeginReadAnschriften lets the COMException through.
            WriteAnschriften();
            BPNAnschriftenRepository anschriften = new BPNAnschriftenRepository(Configure("Unbekannt"), new Application());

            Assert.Throws<COMException>(() => anschriften.BeginReadAnschriften());
        }

        private static string Row(string na1, string na2, string str, string erstDat, string aendDat)
        {
            // Fields in the header's order; dates use yyyy-MM-dd HH:mm:ss, and an empty AendDat
            // reads as DateTime.MinValue.
            return string.Join("\t", na1, na2, str, "10115", "Berlin", "post@example.org", "www.example.org", "030 1", "030 2", erstDat, aendDat);
        }

        private static void WriteAnschriften(params string[] rows)
        {
            // Firma and 01 are the firm and Mandant that Configure sets, so this file is the data
            // set named Anschriften.
            string folder = Path.Combine(Environment.GetEnvironmentVariable("BPNT_DATA"), "Firma", "01");
            Directory.CreateDirectory(folder);
            // Each call replaces the whole file; the first line gives the field names.
            File.WriteAllLines(Path.Combine(folder, "Anschriften.txt"),
                new[] { "Na1\tNa2\tStr\tPLZ\tOrt\tEMail1\tWSeite\tTel\tFax\tErstDat\tAendDat" }.Concat(rows));
        }

        private static SyncConfiguration Configure(string firm)
        {
            SyncConfiguration conf = new SyncConfiguration();
            conf.BPNUsername = "anna";
            conf.BPNPassword = "geheim";
            conf.BPNFirm = firm;
            conf.BPNMandant = "01";
            // Both times at 2020-01-01, where the first test's date-based read starts.
            conf.LastSyncStarted = new DateTime(2020, 1, 1);
            conf.LastSyncFinished = new DateTime(2020, 1, 1);
            return conf;
        }

        /// <summary>
        /// Reads and writes as SyncContactsWizardPage.DoSync does, after the connect page's begin.
        /// </summary>
        private static void Sync(BPNAnschriftenRepository anschriften, OutlookKontakteRepository kontakte)
        {
            anschriften.BeginReadAnschriften();
            try
            {
                // A false return writes nothing and the loop goes on; only the EOFException thrown
                // past the last record ends it.
                while (true)
                {
                    OutlookKontaktDto dto;
                    if (anschriften.TryReadNextKontakt(out dto)) kontakte.CreateOrUpdateContact(dto);
                }
            }
            catch (EOFException)
            {
            }
        }

        private static ContactItem[] Contacts(Application outlook)
        {
            // Cast throws if the folder held anything but ContactItem.
            return outlook.Session.GetDefaultFolder(OlDefaultFolders.olFolderContacts).Items.Cast<ContactItem>().ToArray();
        }
    }
}
