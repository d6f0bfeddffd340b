/*
 * Checks that SyncConfiguration keeps settings between instances. A fresh instance sees the user
 * name, firm, Mandant and both sync times set through another. It starts with an empty password
 * and SyncAll off.
 */
using System;
using BPNOutlookSync.Model;
using Xunit;

namespace BPNOutlookSync.Tests
{
    public class SyncConfigurationTests
    {
        [Fact]
        public void KeepsSettingsAndSyncTimesButNotPasswordOrSyncAll()
        {
            DateTime started = new DateTime(2024, 5, 6, 7, 8, 9);
            DateTime finished = new DateTime(2024, 5, 6, 7, 9, 10);
            SyncConfiguration conf = new SyncConfiguration();
            conf.BPNUsername = "berta";
            conf.BPNFirm = "Musterfirma";
            conf.BPNMandant = "02";
            conf.LastSyncStarted = started;
            conf.LastSyncFinished = finished;
            conf.BPNPassword = "geheim";
            conf.SyncAll = true;

            SyncConfiguration again = new SyncConfiguration();
            Assert.Equal("berta", again.BPNUsername);
            Assert.Equal("Musterfirma", again.BPNFirm);
            Assert.Equal("02", again.BPNMandant);
            Assert.Equal(started, again.LastSyncStarted);
            Assert.Equal(finished, again.LastSyncFinished);
            Assert.Equal(string.Empty, again.BPNPassword);
            Assert.False(again.SyncAll);

            // An empty user name is refused with ApplicationException and leaves the stored name
            // as it was, as the next new instance shows.
            Assert.Throws<ApplicationException>(() => again.BPNUsername = "");
            Assert.Equal("berta", new SyncConfiguration().BPNUsername);
        }
    }
}
