using System;
using System.IO;
using System.Net;
using System.Net.Cache;
using System.Threading;
using System.Web;
using System.Windows.Forms;

namespace VelraVik.UnrealScriptLanguageProvider
{
    /// <summary>
    /// Asks the update address (UpdateSettings.UpdateAddress) for the newest release of the kinds
    /// the options allow and tells the user when it is newer than ProductVersion. The reply is one
    /// line, "version download-address", or empty when no release of those kinds exists.
    /// </summary>
    internal static class UpdateCheck
    {
        private const string Caption = UcConstants.PlkProductName + " Updates";

        /// <summary>
        /// Runs the check on a thread pool thread. An automatic check speaks only when a newer
        /// version exists; a check the user asked for also says when there is none or when the
        /// address could not be reached.
        /// </summary>
        public static void StartUpdateCheck(bool automatic, bool includeBeta, bool includeNightlies)
        {
            ThreadPool.QueueUserWorkItem(delegate { CheckForUpdates(automatic, includeBeta, includeNightlies); });
        }

        private static void CheckForUpdates(bool automatic, bool includeBeta, bool includeNightlies)
        {
            Version current = UnrealScriptLanguageProviderPackage.ProductVersion;
            string downloadAddress;
            Version newer;
            try
            {
                newer = FindNewerVersion(current, includeBeta, includeNightlies, out downloadAddress);
            }
            catch (Exception ex)
            {
                if (ex is WebException || ex is IOException || ex is FormatException || ex is ArgumentException || ex is OverflowException)
                {
                    if (!automatic)
                        MessageBox.Show("Could not check for updates: " + ex.Message, Caption, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }

                throw;
            }

            if (newer != null)
                MessageBox.Show(string.Format("Version {0} is available (this is version {1}).\n\n{2}", newer, current, downloadAddress), Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
            else if (!automatic)
                MessageBox.Show(string.Format("Version {0} is up to date.", current), Caption, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }

        /// <summary>
        /// Returns the newest version the update address offers if it is newer than
        /// <paramref name="current"/>, otherwise null.
        /// </summary>
        internal static Version FindNewerVersion(Version current, bool includeBeta, bool includeNightlies, out string downloadAddress)
        {
            downloadAddress = null;

            string address = string.Format("{0}?version={1}&beta={2}&nightly={3}", UpdateSettings.Default.UpdateAddress,
                HttpUtility.UrlEncode(current.ToString()), includeBeta ? 1 : 0, includeNightlies ? 1 : 0);
            WebRequest request = WebRequest.Create(new Uri(address));
            request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
            request.Timeout = 30000;

            string reply;
            using (WebResponse response = request.GetResponse())
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
                reply = reader.ReadToEnd().Trim();

            if (reply.Length == 0)
                return null;

            string[] parts = reply.Split(new[] { ' ', '\t' }, 2, StringSplitOptions.RemoveEmptyEntries);
            Version latest = new Version(parts[0]);
            if (latest <= current)
                return null;

            downloadAddress = parts.Length > 1 ? parts[1].Trim() : null;
            return latest;
        }
    }
}
