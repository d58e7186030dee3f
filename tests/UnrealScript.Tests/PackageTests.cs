using System;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Text;
using VelraVik.UnrealScriptLanguageProvider;
using VelraVik.UnrealScriptLanguageProvider.Licensing;
using Xunit;

namespace UnrealScript.Tests {
    // The package's own jobs that run without a site: the licence gate, the stored licence list and the
    // update check. Every test that makes a LicenseManager shares UpdateSettings.Default (the user's settings
    // file), so those tests are kept in one collection and never run at the same time.
    [Collection("UpdateSettings")]
    public class PackageTests {
        // 20 letters that are no product key (A is not a key character): such a licence never activates.
        const string NotAKey = "AAAAA-AAAAA-AAAAA-AAAAA";

        static LicenseManager FreshManager() {
            UpdateSettings.Default.Licenses = new StringCollection();
            UpdateSettings.Default.Save();
            return new LicenseManager(true);
        }

        [Fact]
        public void WithoutAnActivatedLicenceEveryLicensedFeatureIsRefused() {
            var manager = FreshManager();
            manager.AddLicense(new LicenseInfo("Test Studio", NotAKey));
            Assert.False(manager.Licenses.Single().IsActivated);
            typeof(UnrealScriptLanguageProviderPackage).GetProperty("LicenseManager", BindingFlags.Static | BindingFlags.NonPublic).SetValue(null, manager);

            // As the colorizer, the language service, the source, the debugger and the project config ask.
            var gate = UnrealScriptLanguageProviderPackage.LicenseManager;
            foreach (int feature in new[] { Feature.SyntaxHighlighting, Feature.Semantics, Feature.Completion, 23,
                MockedLicensing.GeneralFeatureCompiler, MockedLicensing.GeneralFeatureNavigationBar, MockedLicensing.GeneralFeatureSourceHelper })
                Assert.False(gate.TryEnableUserFeature(feature));
            Assert.False(gate.TryEnableUserFeature(null, 40));
            Assert.False(gate.TryEnableUserFeature("UDKGame", 40));
            Assert.False(gate.TryEnableUserFeature("UDKGame", 42));
        }

        [Fact]
        public void TheLicenceListSurvivesASaveAndReloadWithoutItsCorruptEntry() {
            var manager = FreshManager();
            manager.AddLicense(new LicenseInfo("Studio A", NotAKey));
            manager.AddLicense(new LicenseInfo("Studio B", NotAKey));
            UpdateSettings.Default.Licenses.Insert(1, "not base64 %%");
            UpdateSettings.Default.Save();
            UpdateSettings.Default.Reload();

            var reloaded = new LicenseManager(true);
            Assert.Equal(new[] { "Studio A", "Studio B" }, reloaded.Licenses.Select(l => l.StudioName));
            Assert.Equal(2, UpdateSettings.Default.Licenses.Count);
            Assert.Equal(NotAKey.Replace("-", ""), reloaded.Licenses[0].ShortKey);
            Assert.False(reloaded.Licenses[0].IsValid);
        }

        [Fact]
        public void RemovingALicenceAfterADuplicateStoredEntryRemovesThatLicence() {
            var manager = FreshManager();
            manager.AddLicense(new LicenseInfo("Studio A", NotAKey));
            manager.AddLicense(new LicenseInfo("Studio B", NotAKey));
            UpdateSettings.Default.Licenses.Insert(1, UpdateSettings.Default.Licenses[0]);
            UpdateSettings.Default.Save();

            var loaded = new LicenseManager(true);
            Assert.True(loaded.RemoveLicense(loaded.Licenses.Single(l => l.StudioName == "Studio B")));
            UpdateSettings.Default.Reload();
            Assert.Equal(new[] { "Studio A" }, new LicenseManager(true).Licenses.Select(l => l.StudioName));
        }

        // A licence's rule table: entries of a game block (the exe names it allows) and a feature block (the
        // features it allows); an entry for another game is skipped whole.
        [Fact]
        public void AFeatureRuleForAnotherGameIsSkippedAndTheNextRuleDecides() {
            var data = new MemoryStream();
            var writer = new BinaryWriter(data);
            writer.Write(Encoding.ASCII.GetBytes(NotAKey.Replace("-", "")));
            writer.Write(0L);                                        // expiration
            writer.Write((short)0);                                  // project name length
            writer.Write((ushort)1);                                 // a rule table follows
            writer.Write((byte)2);                                   // two entries
            foreach (var game in new[] { "othergame", "udkgame" }) {
                writer.Write((ushort)(1 + 4 + game.Length));         // game block
                writer.Write((byte)1);
                writer.Write((ushort)4);
                writer.Write((ushort)game.Length);
                writer.Write(Encoding.UTF8.GetBytes(game));
                writer.Write((ushort)(1 + 2 + 2));                   // feature block: allow feature 40
                writer.Write((byte)0);
                writer.Write((ushort)1);
                writer.Write((ushort)40);
            }

            var isFeatureAllowed = typeof(LicenseInfo).GetMethod("IsFeatureAllowed", BindingFlags.Static | BindingFlags.NonPublic);
            Func<string, bool> allowed = game => (bool)isFeatureAllowed.Invoke(null, new object[] { "Studio", data.ToArray(), game, 40 });
            Assert.True(allowed("UDKGame-Win64-Shipping.exe"));
            Assert.False(allowed("AnotherGame.exe"));
        }

        [Fact]
        public void TheUpdateCheckReportsANewerVersionFromTheStandInAndNothingWhenUpToDate() {
            Version current = UnrealScriptLanguageProviderPackage.ProductVersion;
            string versions = Path.GetTempFileName();
            File.WriteAllLines(versions, new[] {
                current + " release http://updates.example/current.msi",
                new Version(current.Major, current.Minor + 1, 0, 0) + " beta http://updates.example/beta.msi",
            });
            var free = new TcpListener(IPAddress.Loopback, 0);
            free.Start();
            int port = ((IPEndPoint)free.LocalEndpoint).Port;
            free.Stop();

            try {
                using (new UpdateServer.Server(versions, port)) {
                    UpdateSettings.Default["UpdateAddress"] = "http://127.0.0.1:" + port + "/";
                    string address;
                    Assert.Equal(new Version(current.Major, current.Minor + 1, 0, 0), UpdateCheck.FindNewerVersion(current, true, false, out address));
                    Assert.Equal("http://updates.example/beta.msi", address);
                    Assert.Null(UpdateCheck.FindNewerVersion(current, false, false, out address));
                    Assert.Null(address);
                }
            } finally {
                File.Delete(versions);
            }
        }
    }
}
