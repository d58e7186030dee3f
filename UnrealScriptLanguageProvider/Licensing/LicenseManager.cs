/*
 * Keeps the user's license records, checks feature requests against them and shows tray balloon
 * notices when a feature is refused. Records are stored as base64 BinaryFormatter strings in
 * UpdateSettings.Default.Licenses, and each entry's index always matches the index of its
 * LicenseInfo in _licenses; AddLicense, RemoveLicense and SaveLicense all depend on that
 * alignment. The constructor loads and de-duplicates the stored entries, rewrites the stored list
 * if any entry is bad, imports the older single-key settings once, and then starts background
 * activation. When a license's activation state changes, the license is saved again and
 * IsActivatedChanged is raised. Notices go through a priority queue, and only one balloon is shown
 * at a time.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters;
using System.Runtime.Serialization.Formatters.Binary;
using System.Threading;
using System.Web;
using System.Windows.Forms;
using Microsoft.VisualStudio;
using Microsoft.VisualStudio.Shell.Interop;
using EnvDTE;
using Thread = System.Threading.Thread;

namespace VelraVik.UnrealScriptLanguageProvider.Licensing
{
	internal sealed class LicenseManager : IDisposable
	{
		internal const string KillCode = "No soup for you.";
		private const string UdkStudioName = "UDK";
		private const string TextEditorGuidString = "{A27B4E24-A735-4d1d-B8E7-9716E1E3D8E0}";

		/// <summary>
		/// _suppressUI is set before loading because loading ends by starting activation, and the
		/// notice methods read this flag.
		/// </summary>
		internal LicenseManager(bool suppressUI)
		{
			_suppressUI = suppressUI;

			LoadLicensingInformation();
		}

		public event EventHandler IsActivatedChanged;

		/// <summary>
		/// False when there are no licenses.
		/// </summary>
		bool IsActivated
		{
			get { return Licenses.Any(i => i.IsActivated); }
		}

		/// <summary>
		/// True when no license is non-trial, so an empty list counts as trial. Licenses {trial,
		/// trial} give true, and {trial, full} give false.
		/// </summary>
		bool IsTrial
		{
			get { return !Licenses.Any(i => !i.IsTrial); }
		}

		/// <summary>
		/// A read-only view over the live list, so licenses added later are visible through it.
		/// </summary>
		internal ReadOnlyCollection<LicenseInfo> Licenses
		{
			get
			{
				return _licenses.AsReadOnly();
			}
		}

		[SuppressMessage("Microsoft.Usage", "CA2213:DisposableFieldsShouldBeDisposed", MessageId = "_licensingForm", Justification = "Disposed in background thread")]
		public void Dispose()
		{
			if (_trayIcon != null)
			{
				_trayIcon.Dispose();
				_trayIcon = null;
			}
		}

		/// <summary>
		/// Passes a null game name to the main overload.
		/// </summary>
		internal bool TryEnableUserFeature(int featureId)
		{
			return TryEnableUserFeature(null, featureId);
		}

		[MethodImpl(MethodImplOptions.Synchronized)]
		internal bool TryEnableUserFeature(string gameName, int featureId)
		{
			if (!IsActivated)
			{
				NotifyAllFeaturesDisabled();
				return false;
			}

			// Only activated licences carry the feature rules; the others are passed over.
			if (Licenses.Any(i => i.IsActivated && i.IsFeatureAllowed(gameName, featureId)))
				return true;

			NotifyCommercialFeatureDisabled();
			return false;
		}

		/// <summary>
		/// Runs only from the constructor. A bad or duplicate entry does not stop the loop; it only
		/// marks the stored list for rewriting.
		/// </summary>
		private void LoadLicensingInformation()
		{
			// Set by an entry that is empty, not base64, not deserializable, of the wrong type, or
			// a duplicate.
			bool licensesCorrupted = false;
			if (UpdateSettings.Default.Licenses != null)
			{
				foreach (string rawLicenseInfo in UpdateSettings.Default.Licenses)
				{
					if (string.IsNullOrEmpty(rawLicenseInfo))
					{
						licensesCorrupted = true;
						continue;
					}

					byte[] serializedLicenseInfo;
					try
					{
						serializedLicenseInfo = Convert.FromBase64String(rawLicenseInfo);
					}
					catch (FormatException)
					{
						licensesCorrupted = true;
						continue;
					}

					object deserializedObj;
					try
					{
						// The binder maps only the LicenseInfo type name; any other type name
						// makes BindToType throw.
						deserializedObj = new BinaryFormatter()
						{
							AssemblyFormat = FormatterAssemblyStyle.Simple,
							Binder = new LicenseSerializationBinder(),
						}.Deserialize(new MemoryStream(serializedLicenseInfo));

						if (deserializedObj == null)
							licensesCorrupted = true;
					}
					catch (SerializationException)
					{
						licensesCorrupted = true;
						continue;
					}

					LicenseInfo licenseInfo = deserializedObj as LicenseInfo;
					if (licenseInfo == null)
						licensesCorrupted = true;
					else
					{
						// Duplicates by studio and short key are skipped, so a repeated stored
						// entry loads only once, and the stored list is rewritten without it. The
						// comparison here is ordinal, unlike the case-insensitive key check in the
						// import below.
						if (!Licenses.Any(i => string.Equals(i.StudioName, licenseInfo.StudioName) && string.Equals(i.ShortKey, licenseInfo.ShortKey)))
						{
							_licenses.Add(licenseInfo);
							licenseInfo.ActivationChanged += HandleLicenseActivationChanged;
						}
						else
							licensesCorrupted = true;
					}
				}
			}
			else
			{
				// On first run an empty collection is created and saved, so later Add and RemoveAt
				// calls have a list to work on.
				UpdateSettings.Default.Licenses = new System.Collections.Specialized.StringCollection();
				UpdateSettings.Default.Save();
			}

			if (licensesCorrupted)
			{
				// The stored list is rebuilt with one empty placeholder per loaded license, so
				// that SaveLicense can write each one by index. For example, three stored entries
				// with one duplicate load two licenses, which gives two placeholders that are then
				// both overwritten.
				UpdateSettings.Default.Licenses.Clear();
				UpdateSettings.Default.Licenses.AddRange(Enumerable.Repeat(string.Empty, Licenses.Count).ToArray());
				foreach (LicenseInfo licenseInfo in Licenses)
				{
					SaveLicense(licenseInfo);
				}
			}

			// import information from old licensing model, if any
#pragma warning disable 618
			string existingStudio = UpdateSettings.Default.StudioName;
			string existingKey = UpdateSettings.Default.ShortProductKey;
			string existingLicense = UpdateSettings.Default.LongProductKey;
	
			// The import runs only once: the flag is set and saved even when nothing was imported.
			if (!UpdateSettings.Default.ImportedOldLicense)
			{
				// A license is imported only when both the studio and the short key are present
				// and no loaded license already has them.
				if (!string.IsNullOrEmpty(existingStudio) && !string.IsNullOrEmpty(existingKey)
					&& !Licenses.Any(i => string.Equals(i.StudioName, existingStudio) && string.Equals(i.ShortKey, existingKey, StringComparison.OrdinalIgnoreCase)))
				{
					byte[] decodedLicenseInfo = null;
					try
					{
						// A missing or non-base64 long key leaves the data null, and the license
						// is still created.
						if (!string.IsNullOrEmpty(existingLicense))
							decodedLicenseInfo = Convert.FromBase64String(existingLicense);
					}
					catch (FormatException)
					{
						decodedLicenseInfo = null;
					}

					LicenseInfo licenseInfo = new LicenseInfo(existingStudio, existingKey, decodedLicenseInfo);
					AddLicense(licenseInfo);
				}

				UpdateSettings.Default.ImportedOldLicense = true;
				UpdateSettings.Default.Save();
			}
#pragma warning restore 618

			// Started after loading and importing, so an imported license is included in the
			// activation pass.
			BeginActivation();
		}

		internal void AddLicense(LicenseInfo license)
		{
			if (license == null)
				throw new ArgumentNullException("license");

			// The placeholder is appended at the same index as the new list entry before
			// SaveLicense, which writes by index.
			_licenses.Add(license);
			UpdateSettings.Default.Licenses.Add(string.Empty);
			license.ActivationChanged += HandleLicenseActivationChanged;
			SaveLicense(license);
		}

		internal bool RemoveLicense(LicenseInfo license)
		{
			if (license == null)
				throw new ArgumentNullException("license");

			// The same index is removed from both lists, which relies on their alignment. Returns
			// false when the license is not in the list.
			int index = Licenses.IndexOf(license);
			if (index < 0)
				return false;

			license.ActivationChanged -= HandleLicenseActivationChanged;
			_licenses.RemoveAt(index);
			UpdateSettings.Default.Licenses.RemoveAt(index);
			UpdateSettings.Default.Save();
			return true;
		}
		
		internal void EnterLicenseInformation()
		{
			// If a form is already open it is brought to the front, marshalled to its own thread
			// when needed, and no second form is opened.
			if (_licensingForm != null)
			{
				if (_licensingForm.InvokeRequired)
					_licensingForm.Invoke((MethodInvoker)_licensingForm.Activate);
				else
					_licensingForm.Activate();

				return;
			}

			try
			{
				_licensingForm = new LicensingForm2(this);
				// ShowDialog blocks until the form closes; the finally clears the field so that a
				// later call opens a new form.
				_licensingForm.ShowDialog();
			}
			finally
			{
				_licensingForm = null;
			}
		}

		/// <summary>
		/// Synchronized, and together with _activating this keeps a single pass running.
		/// </summary>
		[MethodImpl(MethodImplOptions.Synchronized)]
		private void BeginActivation()
		{
			// only one activation thread at a time
			if (_activating != null)
				return;

			Action activate = Activate;
			// Delegate BeginInvoke runs Activate asynchronously, and EndActivation is called when
			// it completes.
			_activating = activate.BeginInvoke(EndActivation, null);
		}

		private void EndActivation(IAsyncResult result)
		{
			// Clearing the guard lets a later call start a new pass.
			_activating = null;

			// The tray icon is hidden once any non-trial license exists.
			if (!IsTrial)
				HideTrayIcon();
		}

		private void Activate()
		{
			// Iterates over a snapshot copy, so adding or removing licenses meanwhile does not
			// break the loop.
			foreach (LicenseInfo licenseInfo in Licenses.ToArray())
			{
				// Licenses tried less than a day ago are skipped; a last attempt 20 hours ago is
				// skipped, and one 25 hours ago is retried.
				if (DateTimeOffset.Now - licenseInfo.LastActivationAttempt < TimeSpan.FromDays(1))
					continue;

				// Each attempt is given a 30-second timeout.
				licenseInfo.TryActivate(TimeSpan.FromSeconds(30));
			}
		}

		private void NotifyInitialInstall()
		{
			if (_suppressUI)
				return;

			// Shown only when no licenses exist.
			if (Licenses.Count != 0)
				return;

			QueueBalloonTip(new BalloonTipInformation
			{
				Title = "Orchard Labs nFringe Licensing",
				Text = "Click here to enter your licensing information or to begin your free evaluation.",
				Timeout = TimeSpan.FromSeconds(30),
				OnClick = OnEnterLicenseInformationClick,
			});
		}

		private void NotifyTrialExpiration()
		{
			if (_suppressUI)
				return;

			if (!IsTrial)
				return;

			// The remaining days come from activated trial licenses; the largest value is used and
			// clamped at zero. For example, {3, -2} gives 3, {-2} gives 0, and no licenses also
			// gives 0.
			int[] days = Licenses.Where(i => i.IsTrial && i.IsActivated).Select(i => LicensingForm2.GetDaysRemaining(i.Expiration)).ToArray();
			int minimumDays = days.Any() ? days.Max() : 0;
			int remainingDays = Math.Max(0, minimumDays);

			QueueBalloonTip(new BalloonTipInformation
			{
				Title = "Orchard Labs nFringe Evaluation",
				Text = string.Format("Orchard Labs nFringe is currently running in evaluation mode. This trial expires in {0} days, or you may click here to enter your licensing information now.", remainingDays),
				Timeout = TimeSpan.FromSeconds(30),
				OnClick = OnEnterLicenseInformationClick,
			});
		}

		private void NotifyCommercialFeatureDisabled()
		{
			if (_suppressUI)
				return;

			if (_notifiedCommercialFeatureDisabled)
				return;

			// Priority 10 lets this notice displace a default-priority tip that is already
			// showing.
			QueueBalloonTip(new BalloonTipInformation
			{
				Title = "Orchard Labs nFringe Non-Commercial License",
				Text = "The requested feature requires a commercial license for Orchard Labs nFringe. Please click this message to enter your licensing information.",
				Timeout = TimeSpan.FromSeconds(30),
				OnClick = OnEnterLicenseInformationClick,
				Priority = 10,
			});

			_notifiedCommercialFeatureDisabled = true;
		}

		private void NotifyAllFeaturesDisabled()
		{
			if (_suppressUI)
				return;

			if (_notifiedFeatureDisabled)
				return;

			string title = "Orchard Labs nFringe Evaluation Expired";
			string text = "The Orchard Labs nFringe evaluation has expired, and its features have been disabled. Please click this message to enter your licensing information.";

			QueueBalloonTip(new BalloonTipInformation
			{
				Title = title,
				Text = text,
				Timeout = TimeSpan.FromSeconds(30),
				OnClick = OnEnterLicenseInformationClick,
				Priority = 10,
			});

			_notifiedFeatureDisabled = true;
		}

		/// <summary>
		/// Creates the icon and its menu on first use. Returns false when UI is suppressed, and in
		/// that case nothing is shown.
		/// </summary>
		private bool ShowTrayIcon()
		{
			if (_suppressUI)
				return false;

			if (_trayIcon == null)
			{
				ContextMenuStrip contextMenu = new ContextMenuStrip();
				ToolStripItem updateLicensingInformationMenuItem = contextMenu.Items.Add("License Manager...", null, OnEnterLicenseInformationClick);
				// Marks the menu item visible each time the menu opens.
				contextMenu.Opening += delegate { updateLicensingInformationMenuItem.Visible = true; };

				_trayIcon = new NotifyIcon
				{
					Icon = Resources.uc,
					ContextMenuStrip = contextMenu,
					Text = "nFringe Licensing Notification",
				};
				_trayIcon.BalloonTipShown += TrayIconBalloonTipShown;
				_trayIcon.BalloonTipClosed += TrayIconBalloonTipClosed;
				_trayIcon.BalloonTipClicked += TrayIconBalloonTipClicked;
				_trayIcon.DoubleClick += OnEnterLicenseInformationClick;
			}

			_trayIcon.Visible = true;
			return true;
		}

		private void HideTrayIcon()
		{
			if (_trayIcon != null)
			{
				_trayIcon.Dispose();
				_trayIcon = null;
			}
		}

		private void QueueBalloonTip(BalloonTipInformation tipInformation)
		{
			// A tip is shown at once if nothing is showing or its priority is strictly higher.
			// Equal priority waits: with a current tip at 10, a new tip at 10 is queued.
			if (_currentBalloonTip == null || tipInformation.Priority > _currentBalloonTip.Priority)
			{
				// show it now
				ActivateBalloonTip(tipInformation);
				return;
			}

			_pendingBalloonTips.Add(tipInformation);
		}

		private void ActivateBalloonTip(BalloonTipInformation tipInformation)
		{
			if (ShowTrayIcon())
			{
				_trayIcon.ShowBalloonTip((int)tipInformation.Timeout.TotalMilliseconds, tipInformation.Title, tipInformation.Text, tipInformation.Icon);
				// Recorded only after the balloon is actually shown.
				_currentBalloonTip = tipInformation;
			}
		}

		private void TrayIconBalloonTipShown(object sender, EventArgs e)
		{
		}

		private void TrayIconBalloonTipClosed(object sender, EventArgs e)
		{
			_currentBalloonTip = null;

			// Takes the highest-priority pending tip; OrderByDescending is stable, so among equal
			// priorities the tip queued first wins.
			BalloonTipInformation nextBalloonTip = _pendingBalloonTips.OrderByDescending(info => info.Priority).FirstOrDefault();
			if (nextBalloonTip != null)
			{
				// queue use of the icon
				_pendingBalloonTips.Remove(nextBalloonTip);
				ActivateBalloonTip(nextBalloonTip);
				return;
			}

			// With nothing left to show, the icon is removed once a license is activated.
			if (IsActivated)
				HideTrayIcon();
		}

		private void TrayIconBalloonTipClicked(object sender, EventArgs e)
		{
			// A click is sent to whichever tip is currently shown, if that tip has a handler.
			BalloonTipInformation information = _currentBalloonTip;
			if (information != null && information.OnClick != null)
				information.OnClick(sender, e);
		}

		private void HandleLicenseActivationChanged(object sender, EventArgs e)
		{
			// A sender that is not a listed LicenseInfo makes SaveLicense do nothing, but the
			// event is still raised.
			SaveLicense(sender as LicenseInfo);
			OnIsActivatedChanged(EventArgs.Empty);
		}

		private void SaveLicense(LicenseInfo license)
		{
			// Does nothing for a null license or one not in the list. Otherwise it overwrites that
			// license's entry at the same index and saves the settings on every call.
			int index = Licenses.IndexOf(license);
			if (license != null && index >= 0)
			{
				BinaryFormatter formatter = new BinaryFormatter();
				formatter.AssemblyFormat = FormatterAssemblyStyle.Simple;

				MemoryStream stream = new MemoryStream();
				formatter.Serialize(stream, license);
				UpdateSettings.Default.Licenses[index] = Convert.ToBase64String(stream.ToArray());
				UpdateSettings.Default.Save();
			}
		}

		private void OnEnterLicenseInformationClick(object sender, EventArgs e)
		{
			EnterLicenseInformation();
		}

		private void OnIsActivatedChanged(EventArgs e)
		{
			EventHandler handler = IsActivatedChanged;
			if (handler != null)
				handler(this, e);
		}

		/// <summary>
		/// The parameterless constructor with object initializers skips the timeout check and
		/// leaves Icon as ToolTipIcon.None and Priority as 0.
		/// </summary>
		private sealed class BalloonTipInformation
		{
			public BalloonTipInformation()
			{
			}

			public BalloonTipInformation(TimeSpan timeout, string title, string text, EventHandler onClick)
				: this(timeout, title, text, ToolTipIcon.Info, onClick, 0)
			{
			}

			public BalloonTipInformation(TimeSpan timeout, string title, string text, EventHandler onClick, int priority)
				: this(timeout, title, text, ToolTipIcon.Info, onClick, priority)
			{
			}

			public BalloonTipInformation(TimeSpan timeout, string title, string text, ToolTipIcon icon, EventHandler onClick, int priority)
			{
				// A negative timeout is rejected.
				if (timeout < TimeSpan.Zero)
					throw new ArgumentOutOfRangeException();

				Timeout = timeout;
				Title = title;
				Text = text;
				Icon = icon;
				OnClick = onClick;
				Priority = priority;
			}

			public TimeSpan Timeout
			{
				get;
				set;
			}

			public string Title
			{
				get;
				set;
			}

			public string Text
			{
				get;
				set;
			}

			public ToolTipIcon Icon
			{
				get;
				set;
			}

			public EventHandler OnClick
			{
				get;
				set;
			}

			public int Priority
			{
				get;
				set;
			}
		}

		private sealed class LicenseSerializationBinder : SerializationBinder
		{
			public override Type BindToType(string assemblyName, string typeName)
			{
				if (typeName == "VelraVik.UnrealScriptLanguageProvider.Licensing.LicenseInfo")
					return typeof(LicenseInfo);

				throw new NotSupportedException();
			}
		}

		private static readonly char[] ValidProductKeyChars = "BCDFGHJKMPQRTVWXY2346789".ToCharArray();
		private static readonly Guid GUID_TextEditorFC = new Guid(TextEditorGuidString);
		/// <summary>
		/// Its order matches the entries in UpdateSettings.Default.Licenses.
		/// </summary>
		private readonly List<LicenseInfo> _licenses = new List<LicenseInfo>();
		private readonly List<BalloonTipInformation> _pendingBalloonTips = new List<BalloonTipInformation>();

		private bool _suppressUI;
		/// <summary>
		/// Non-null while an activation pass is running.
		/// </summary>
		private IAsyncResult _activating;
		private NotifyIcon _trayIcon;
		private bool _notifiedCommercialFeatureDisabled;
		private bool _notifiedFeatureDisabled;
		/// <summary>
		/// Null when no balloon is showing.
		/// </summary>
		private BalloonTipInformation _currentBalloonTip;
		private LicensingForm2 _licensingForm;
	}
}
