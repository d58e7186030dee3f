/*
 * Holds a product license made of a studio name and a 20-character key, checks the key offline
 * against a base-24 checksum tied to the studio, and stores signed activation data fetched from a
 * licensing web service. Both constructors run the key check and then SetActivationData, which
 * verifies a DSA signature and that the payload starts with the same key; a LicenseException from
 * either step leaves IsValid false instead of escaping. TryActivate and RequestLicense talk to the
 * service over HTTP, and SetActivationData raises ActivationChanged whenever it stores or clears
 * data. Expiration, project name and per-game feature rules are read from fixed offsets in the
 * verified payload.
 */
using Pimp.VisualStudio.Utility.Extensions;

using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Diagnostics.Contracts;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Cache;
using System.Net.NetworkInformation;
using System.Runtime.Serialization;
using System.Security.Cryptography;
using System.Text;
using System.Web;

namespace VelraVik.UnrealScriptLanguageProvider.Licensing
{
	#region LicenseInfo class

	/// <summary>
	/// Serialization goes through ISerializable, so only the studio, key and raw activation data
	/// are written, and the private constructor re-verifies them on load.
	/// </summary>
	[Serializable]
	internal sealed class LicenseInfo : ISerializable, IDeserializationCallback
	{
		#region Service constants

		/// <summary>
		/// When TryActivate receives exactly this response body, it clears the activation data
		/// instead of parsing it.
		/// </summary>
		internal const string KillCode = "No soup for you.";

		private const string ActivationAddress = "http://licensing.example/activate.ashx";

		private const string NewLicenseAddress = "http://licensing.example/newlicense.ashx";

		private const string RequestExtensionAddress = "http://licensing.example/extendlicense.ashx";

		#endregion

		#region Serialization constants

		/// <summary>
		/// Key names in the SerializationInfo; GetObjectData and the deserialization constructor
		/// must use the same three.
		/// </summary>
		private const string StudioPersistence = "Studio";

		private const string KeyPersistence = "Key";

		private const string DataPersistence = "Data";

		#endregion

		#region Fields

		private readonly string _studioName;

		private readonly string _shortKey;

		private readonly bool _isValid;

		/// <summary>
		/// Full activation blob: a 40-byte signature followed by the license payload, or null when
		/// not activated.
		/// </summary>
		private byte[] _activationData;

		/// <summary>
		/// Payload part of _activationData after the signature; its first 20 bytes are the ASCII
		/// short key.
		/// </summary>
		private byte[] _license;

		/// <summary>
		/// Stays at MinValue until TryActivate runs, which stamps it whether or not activation
		/// succeeds.
		/// </summary>
		private DateTimeOffset _lastActivationAttempt = DateTimeOffset.MinValue;

		#endregion

		#region Static variables

		/// <summary>
		/// The 24 digits of the base-24 product key; a character's index in this array is its digit
		/// value.
		/// </summary>
		private static readonly char[] ValidProductKeyChars = "BCDFGHJKMPQRTVWXY2346789".ToCharArray();

		#endregion

		#region Constructors

		public LicenseInfo(string studio, string key)
			: this(studio, key, null)
		{
		}

		public LicenseInfo(string studio, string key, byte[] activationData)
		{
			if (studio == null)
				throw new ArgumentNullException("studio");
			if (key == null)
				throw new ArgumentNullException("key");

			if (string.IsNullOrEmpty(studio.Trim()))
				throw new ArgumentException("Invalid studio name.", "studio");

			// Counts only letters and digits, so "BCDFG-HJKMP-QRTVW-XY234" with separators passes
			// with 20.
			if (key.Count(char.IsLetterOrDigit) != 20)
				throw new FormatException("The product key has 20 characters.");

			if (key.Any(i => !char.IsLetterOrDigit(i) && i != '-' && i != ' '))
				throw new FormatException("The product key was entered in an unrecognized format.");

			studio = studio.Trim();
			// Drops the separators and uppercases, so the stored key is always the bare 20
			// characters.
			key = new string(key.Where(char.IsLetterOrDigit).Select(char.ToUpperInvariant).ToArray());

			_studioName = studio;
			_shortKey = key;

			// _shortKey must be set before this block, because SetActivationData compares the
			// payload against ShortKey.
			try
			{
				ValidateShortKeyFormat();
				SetActivationData(activationData);

				// Reached only if the key checksum and any activation data both verify; a
				// FormatException from too-short activation data is not caught here and escapes
				// the constructor.
				_isValid = true;
			}
			catch (LicenseException)
			{
			}
		}

		/// <summary>
		/// Rebuilds from the three persisted values and repeats the same validation as the public
		/// constructor, so tampered stored data yields an instance with IsValid false.
		/// </summary>
		private LicenseInfo(SerializationInfo info, StreamingContext context)
		{
			_studioName = info.GetString(StudioPersistence);
			_shortKey = info.GetString(KeyPersistence);

			try
			{
				ValidateShortKeyFormat();
				var keyData = (byte[])info.GetValue(DataPersistence, typeof(byte[]));
				SetActivationData(keyData);

				_isValid = true;
			}
			catch (LicenseException)
			{
			}
		}

		#endregion

		#region Events

		public event EventHandler ActivationChanged;

		#endregion

		#region Properties

		public string StudioName
		{
			get
			{
				return _studioName;
			}
		}

		public string ShortKey
		{
			get
			{
				return _shortKey;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the license information is valid.
		/// </summary>
		public bool IsValid
		{
			get
			{
				return _isValid;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the license information is an active registration.
		/// </summary>
		public bool IsActivated
		{
			get
			{
				// Activated means verified data exists and its expiration instant is still ahead;
				// DateTimeOffset compares instants, so the local Now and the UTC expiration line
				// up.
				if (ActivationData == null)
					return false;

				if (!Expiration.HasValue)
					return false;

				return Expiration.Value > DateTimeOffset.Now;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the license information is expired.
		/// </summary>
		public bool IsExpired
		{
			get
			{
				// With no activation data Expiration is null, so an unactivated license counts as
				// expired.
				if (!Expiration.HasValue)
					return true;

				return Expiration.Value < DateTimeOffset.Now;
			}
		}

		/// <summary>
		/// Gets a value indicating whether the license is a trial license.
		/// </summary>
		public bool IsTrial
		{
			get
			{
				switch (Kind)
				{
				case LicenseKind.NonCommercial:
				case LicenseKind.FixedSeat:
				case LicenseKind.RollingSeat:
				case LicenseKind.LimitedStudio:
				case LicenseKind.UnlimitedStudio:
					return false;

				case LicenseKind.Trial:
				// A null Kind falls into default and is treated as a trial.
				default:
					return true;
				}
			}
		}

		/// <summary>
		/// Gets the kind of license for the current license information.
		/// </summary>
		public LicenseKind? Kind
		{
			get
			{
				if (string.IsNullOrEmpty(ShortKey))
					return null;

				return ExtractLicenseKind(ShortKey);
			}
		}

		public string ProjectName
		{
			get
			{
				if (ActivationData == null)
					return null;

				// Reads from LicenseData, the payload without the signature; the offsets used
				// there assume that.
				return ExtractProjectName(StudioName, LicenseData);
			}
		}

		public DateTimeOffset? Expiration
		{
			get
			{
				if (ActivationData == null)
					return null;

				return ExtractExpiration(StudioName, LicenseData);
			}
		}

		public DateTimeOffset LastActivationAttempt
		{
			get
			{
				return _lastActivationAttempt;
			}
		}

		private byte[] ActivationData
		{
			get
			{
				return _activationData;
			}
		}

		private byte[] LicenseData
		{
			get
			{
				return _license;
			}
		}

		#endregion

		#region Static methods

		public static LicenseInfo RequestLicense(LicenseKind kind, string name, string email, string projectName, TimeSpan timeout)
		{
			if (kind != LicenseKind.NonCommercial && kind != LicenseKind.Trial)
				throw new ArgumentOutOfRangeException(string.Format("Cannot request license type '{0}'.", kind));
			if (name == null)
				throw new ArgumentNullException("name");
			if (email == null)
				throw new ArgumentNullException("email");
			if (projectName == null)
				throw new ArgumentNullException("projectName");

			try
			{
				string urlName = HttpUtility.UrlEncode(name);
				string urlEmail = HttpUtility.UrlEncode(email);
				string urlProject = HttpUtility.UrlEncode(projectName);
				string urlProductId = HttpUtility.UrlEncode(GetProductId().ToString());
				string urlVersion = HttpUtility.UrlEncode(UnrealScriptLanguageProviderPackage.ProductVersion.ToString(4));
				// The service receives the kind as its integer value plus a hashed machine
				// identity from GetProductId and the four-part product version.
				WebRequest request = WebRequest.Create(new Uri(string.Format("{0}?kind={1}&name={2}&email={3}&project={4}&pid={5}&version={6}", NewLicenseAddress, (int)kind, urlName, urlEmail, urlProject, urlProductId, urlVersion)));
				request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
				// Rounds to whole milliseconds, so a timeout of 1.5 ms becomes 2.
				request.Timeout = (int)Math.Round(timeout.TotalMilliseconds, MidpointRounding.AwayFromZero);
				string data = new StreamReader(request.GetResponse().GetResponseStream()).ReadToEnd();
				if (string.IsNullOrEmpty(data))
					throw new LicenseException(typeof(LicenseInfo), null, "An error occurred while requesting a new license.");
				// Response layout: Int32 studio length, UTF-8 studio, Int32 key length, UTF-8 key,
				// then the activation blob; for a 6-byte studio the key length is at offset 10,
				// the key starts at 14, and a 20-byte key puts the blob at 34.
				byte[] rawData = Convert.FromBase64String(data);
				int studioNameLength = BitConverter.ToInt32(rawData, 0);
				string studioName = Encoding.UTF8.GetString(rawData, 4, studioNameLength);
				int shortKeyLength = BitConverter.ToInt32(rawData, 4 + studioNameLength);
				string shortKey = Encoding.UTF8.GetString(rawData, 4 + studioNameLength + 4, shortKeyLength);
				byte[] licenseData = new byte[rawData.Length - (4 + studioNameLength + 4 + shortKeyLength)];
				Buffer.BlockCopy(rawData, 4 + studioNameLength + 4 + shortKeyLength, licenseData, 0, licenseData.Length);
				// The new instance runs the same key and signature checks as a locally entered
				// key.
				return new LicenseInfo(studioName, shortKey, licenseData);
			}
			catch (LicenseException ex)
			{
				// Rethrows license errors unchanged; every other non-critical failure, including
				// bad Base64 or short data, is wrapped in a LicenseException.
				ex.PreserveStackTrace();
				throw;
			}
			catch (Exception ex)
			{
				if (ex.IsCritical())
					throw;

				throw new LicenseException(typeof(LicenseInfo), null, "An error occurred while requesting a new license.", ex);
			}
		}

		/// <summary>
		/// Builds "MACHINE+DOMAIN+USER" in upper case, with any part that cannot be read replaced
		/// by an empty string, hashes it with SHA-1 and returns the first 8 hash bytes as an
		/// unsigned number.
		/// </summary>
		private static ulong GetProductId()
		{
			string machineName = null, domainName = null, userName = null;
			try
			{
				machineName = Environment.MachineName;
			}
			catch (Exception ex)
			{
				if (ex.IsCritical())
					throw;

				machineName = string.Empty;
			}

			try
			{
				domainName = Environment.UserDomainName;
			}
			catch (Exception ex)
			{
				if (ex.IsCritical())
					throw;

				domainName = string.Empty;
			}

			try
			{
				userName = Environment.UserName;
			}
			catch (Exception ex)
			{
				if (ex.IsCritical())
					throw;

				userName = string.Empty;
			}

			string text = string.Format("{0}+{1}+{2}", machineName.ToUpperInvariant(), domainName.ToUpperInvariant(), userName.ToUpperInvariant());
			byte[] textData = Encoding.UTF8.GetBytes(text);

			using (var hasher = SHA1.Create())
				return (ulong)BitConverter.ToInt64(hasher.ComputeHash(textData), 0);
		}

		/// <summary>
		/// Returns true only when the service sent valid, signature-checked activation data;
		/// network, format and license errors all come back as false, and only critical exceptions
		/// propagate.
		/// </summary>
		public bool TryActivate(TimeSpan timeout)
		{
			if (!IsValid)
				return false;

			try
			{
				// Sends the studio as lowercase letters and digits only, so "My Studio!" goes out
				// as "mystudio".
				string urlStudio = HttpUtility.UrlEncode(new string(StudioName.Where(char.IsLetterOrDigit).Select(char.ToLowerInvariant).ToArray()));
				string urlShortKey = HttpUtility.UrlEncode(ShortKey);
				string urlVersion = HttpUtility.UrlEncode(UnrealScriptLanguageProviderPackage.ProductVersion.ToString(4));
				WebRequest request = WebRequest.Create(new Uri(string.Format("{0}?studio={1}&shortKey={2}&version={3}", ActivationAddress, urlStudio, urlShortKey, urlVersion)));
				request.CachePolicy = new RequestCachePolicy(RequestCacheLevel.NoCacheNoStore);
				request.Timeout = (int)Math.Round(timeout.TotalMilliseconds, MidpointRounding.AwayFromZero);
				string data = new StreamReader(request.GetResponse().GetResponseStream()).ReadToEnd();
				if (data.Equals(KillCode, StringComparison.Ordinal))
				{
					Kill();
					return false;
				}

				if (string.IsNullOrEmpty(data))
					return false;

				// SetActivationData throws LicenseException or FormatException on bad data, which
				// the handlers below turn into false.
				SetActivationData(Convert.FromBase64String(data));
				return true;
			}
			catch (LicenseException)
			{
				return false;
			}
			catch (FormatException)
			{
				return false;
			}
			catch (WebException)
			{
				return false;
			}
			catch (Exception ex)
			{
				if (ex.IsCritical())
					throw;

				return false;
			}
			finally
			{
				// Runs on every path, including the early returns and rethrown critical
				// exceptions.
				_lastActivationAttempt = DateTimeOffset.Now;
			}
		}

		internal void ValidateShortKeyFormat()
		{
			string error;
			if (!CheckShortKeyFormat(_studioName, _shortKey, out error))
				throw new LicenseException(typeof(LicenseInfo), this, error);
		}

		/// <summary>
		/// studioName must not be null, since Trim is called on it; the key is expected already
		/// stripped to 20 characters.
		/// </summary>
		internal static bool CheckShortKeyFormat(string studioName, string shortKey, out string error)
		{
			if (string.IsNullOrEmpty(studioName.Trim()))
			{
				error = "The studio name cannot be empty.";
				return false;
			}

			if (string.IsNullOrEmpty(shortKey) || shortKey.Length != 20)
			{
				error = "The product key should be 20 characters long.";
				return false;
			}

			shortKey = shortKey.ToUpperInvariant();
			if (!shortKey.All(c => ValidProductKeyChars.Contains(c)))
			{
				error = string.Format("The product key cannot contain the character '{0}'.", shortKey.First(c => !ValidProductKeyChars.Contains(c)));
				return false;
			}

			// Characters 0 to 12 form the first number, read as little-endian base 24: the loop
			// runs backwards so character 0 ends up least significant.
			ulong serialPart1 = 0;
			for (int i = 12; i >= 0; i--)
			{
				serialPart1 *= 24;
				serialPart1 += (uint)Array.IndexOf(ValidProductKeyChars, shortKey[i]);
			}

			// Characters 13 to 15 hold the check value as three base-24 digits, at most 13823, so
			// the modulo-13807 result below always fits.
			ulong corruptionCheck = 0;
			for (int i = 15; i >= 13; i--)
			{
				corruptionCheck *= 24;
				corruptionCheck += (uint)Array.IndexOf(ValidProductKeyChars, shortKey[i]);
			}

			// Characters 16 to 19 form the second number; ExtractLicenseKind reads the same four
			// characters to get the kind.
			ulong serialPart2 = 0;
			for (int i = 19; i >= 16; i--)
			{
				serialPart2 *= 24;
				serialPart2 += (uint)Array.IndexOf(ValidProductKeyChars, shortKey[i]);
			}

			using (SHA1 hasher = SHA1.Create())
			{
				// Each number is hashed as its 8 little-endian bytes and replaced by the first 8
				// bytes of its SHA-1 hash.
				byte[] dataVerification = hasher.ComputeHash(BitConverter.GetBytes(serialPart2));
				byte[] dataBase = hasher.ComputeHash(BitConverter.GetBytes(serialPart1));
				serialPart2 = BitConverter.ToUInt64(dataVerification, 0);
				serialPart1 = BitConverter.ToUInt64(dataBase, 0);

				// The studio is reduced to lowercase letters and digits, then hashed in upper
				// case; a studio with none of these contributes 0.
				string urlStudio = new string(studioName.Where(char.IsLetterOrDigit).Select(char.ToLowerInvariant).ToArray());
				ulong studioHash = 0;
				if (!string.IsNullOrEmpty(urlStudio))
					studioHash = BitConverter.ToUInt64(hasher.ComputeHash(Encoding.ASCII.GetBytes(urlStudio.ToUpperInvariant())), 0);

				// The key is bound to the studio: the XOR of both serial hashes and the studio
				// hash, modulo 13807, must equal the check digits.
				if (((serialPart2 ^ serialPart1 ^ studioHash) % 13807) != corruptionCheck)
				{
					error = "The product key is not valid for the given studio.";
					return false;
				}
			}

			error = null;
			return true;
		}

		#endregion

		#region Methods

		/// <summary>
		/// Null clears both buffers and raises ActivationChanged; otherwise nothing is stored until
		/// the signature and key match, so a failed call leaves the previous activation in place.
		/// </summary>
		private void SetActivationData(byte[] data)
		{
			if (data == null)
			{
				_activationData = null;
				_license = null;
				OnActivationChanged(EventArgs.Empty);
				return;
			}

			// Works on a copy so later changes to the caller's array cannot affect what is
			// verified or stored.
			data = (byte[])data.Clone();
			if (data.Length < 40)
				throw new FormatException();

			// The first 40 bytes are the signature; everything after is the signed payload.
			byte[] signature = new byte[40];
			Buffer.BlockCopy(data, 0, signature, 0, signature.Length);
			byte[] licenseData = new byte[data.Length - 40];
			Buffer.BlockCopy(data, 40, licenseData, 0, licenseData.Length);

			var rsa = new DSACryptoServiceProvider();
			// The public verification key comes from the UpdateSettings.Default.PublicLicenseKey
			// setting as a Base64 CSP blob.
			rsa.ImportCspBlob(Convert.FromBase64String(UpdateSettings.Default.PublicLicenseKey));

			if (!rsa.VerifyData(licenseData, signature))
				throw new LicenseException(typeof(LicenseInfo), this, "Could not verify activation data signature.");

			// The payload must start with this instance's own key, so valid data signed for a
			// different key is rejected.
			if (!string.Equals(ShortKey, Encoding.ASCII.GetString(licenseData, 0, 20), StringComparison.Ordinal))
				throw new LicenseException(typeof(LicenseInfo), this, "Activation data does not match the license key.");

			_activationData = (byte[])data.Clone();
			_license = (byte[])licenseData.Clone();
			OnActivationChanged(EventArgs.Empty);
		}

		private void Kill()
		{
			SetActivationData(null);
		}

		void ISerializable.GetObjectData(SerializationInfo info, StreamingContext context)
		{
			info.AddValue(StudioPersistence, StudioName);
			info.AddValue(KeyPersistence, ShortKey);
			// Stores the whole blob with its signature so that deserialization can verify it
			// again.
			info.AddValue(DataPersistence, ActivationData);
		}

		void IDeserializationCallback.OnDeserialization(object sender)
		{
		}

		#region Event dispatchers

		private void OnActivationChanged(EventArgs e)
		{
			// Copying the delegate first means a handler removed between the null check and the
			// call cannot cause a null invocation.
			EventHandler handler = ActivationChanged;
			if (handler != null)
				handler(this, e);
		}

		#endregion

		#endregion

		#region Methods for extracting activation data

		/// <summary>
		/// Returns the low four bits of the base-24 value of characters 16 to 19; for example
		/// "BBBC" gives 0, 0, 0, 1, so the value is 1 and the kind is (LicenseKind)1, while unknown
		/// values fall back to Trial.
		/// </summary>
		internal static LicenseKind ExtractLicenseKind(string shortKey)
		{
			if (shortKey == null || shortKey.Length != 20)
				return LicenseKind.Trial;

			ulong serialPart1 = 0;
			for (int i = 19; i >= 16; i--)
			{
				serialPart1 *= 24;
				serialPart1 += (uint)Array.IndexOf(ValidProductKeyChars, shortKey[i]);
			}

			LicenseKind kind = (LicenseKind)(serialPart1 & 0xf);

			switch (kind)
			{
			case LicenseKind.NonCommercial:
			case LicenseKind.FixedSeat:
			case LicenseKind.RollingSeat:
			case LicenseKind.LimitedStudio:
			case LicenseKind.UnlimitedStudio:
				return kind;

			case LicenseKind.Trial:
			default:
				return LicenseKind.Trial;
			}
		}

		/// <summary>
		/// Payload layout used here: bytes 20 to 27 hold the expiration, bytes 28 and 29 an Int16
		/// name length, and the UTF-8 project name starts at byte 30.
		/// </summary>
		private static string ExtractProjectName(string studioName, byte[] activationData)
		{
			if (activationData == null)
				throw new ArgumentNullException("activationData");
			if (activationData.Length < 30)
				return string.Empty;

			int projectNameLength = BitConverter.ToInt16(activationData, 28);
			// short.MinValue marks an absent name and yields null, while 0 yields an empty string.
			if (projectNameLength == short.MinValue)
				return null;
			if (projectNameLength == 0)
				return string.Empty;

			return Encoding.UTF8.GetString(activationData, 30, projectNameLength);
		}

		private static DateTimeOffset ExtractExpiration(string studioName, byte[] activationData)
		{
			if (activationData == null)
				throw new ArgumentNullException("activationData");
			if (activationData.Length < 28)
				throw new FormatException();

			// The Int64 at offset 20 is read as UTC ticks.
			return new DateTimeOffset(BitConverter.ToInt64(activationData, 20), TimeSpan.Zero);
		}

		/// <summary>
		/// Data shorter than the header, with no data after the project name, or with a zero rules
		/// marker or zero game count allows everything. Otherwise each game entry is a game block
		/// followed by a feature block, and the first entry whose game matches or whose feature
		/// rule allows the feature grants it. If no entry does, the result is false.
		/// </summary>
		private static bool IsFeatureAllowed(string studioName, byte[] licenseData, string gameName, int featureId)
		{
			if (licenseData == null)
				throw new ArgumentNullException("licenseData");

			if (licenseData.Length < 30)
				return true;

			int offset = 30 + BitConverter.ToUInt16(licenseData, 28);
			if (licenseData.Length <= offset)
				return true;

			if (BitConverter.ToUInt16(licenseData, offset) == 0)
				return true;

			// The game count byte sits two bytes after the marker, and the entries begin right
			// after it.
			int supportedGames = licenseData[offset + 2];
			if (supportedGames == 0)
				return true;

			offset = offset + 3;
			for (int i = 0; i < supportedGames; i++)
			{
				// null means an empty game block, so a matching game with an empty feature block
				// grants access, and two empty blocks move on to the next entry.
				bool? gameSupported = CheckGameSupport(licenseData, ref offset, gameName);
				if (!gameSupported.GetValueOrDefault(true))
				{
					// skip this GS_ entry
					offset = offset + BitConverter.ToUInt16(licenseData, offset) + 2;
					continue;
				}

				bool? featureSupported = CheckFeatureSupport(licenseData, ref offset, featureId);
				if (!featureSupported.GetValueOrDefault(true))
					continue;

				if (gameSupported.GetValueOrDefault(false) || featureSupported.GetValueOrDefault(false))
					return true;
			}

			return false;
		}

		/// <summary>
		/// Block layout: UInt16 size, a rule count byte, then four bytes per rule holding a UInt16
		/// position relative to the byte after the count and a UInt16 string length. The offset is
		/// moved to the end of the block in every case, and an empty game name never matches.
		/// </summary>
		private static bool? CheckGameSupport(byte[] licenseData, ref int offset, string gameName)
		{
			int size = BitConverter.ToUInt16(licenseData, offset);
			int endOfGsBlock = offset + 2 + size;
			if (size == 0)
			{
				offset = endOfGsBlock;
				return null;
			}

			if (string.IsNullOrEmpty(gameName))
			{
				offset = endOfGsBlock;
				return false;
			}

			offset = offset + 2;
			int supportRules = licenseData[offset];
			for (int i = 0; i < supportRules; i++)
			{
				int enumType = BitConverter.ToUInt16(licenseData, offset + 4 * i + 1);
				int stringLength = BitConverter.ToUInt16(licenseData, offset + 4 * i + 3);
				if (CheckGameSupport(Encoding.UTF8.GetString(licenseData, enumType + offset + 1, stringLength), gameName))
				{
					offset = endOfGsBlock;
					return true;
				}
			}

			offset = endOfGsBlock;
			return false;
		}

		/// <summary>
		/// Normalizes the running file name before comparing, so
		/// "C:\Games\MyGame-Win64-Shipping.exe" becomes "mygame" after stripping the build tags,
		/// underscores and hyphens.
		/// </summary>
		private static bool CheckGameSupport(string expected, string actual)
		{
			actual = Path.GetFileNameWithoutExtension(actual);
			actual = actual.ToLowerInvariant()
				.Replace("debug", string.Empty)
				.Replace("release", string.Empty)
				.Replace("shipping", string.Empty)
				.Replace("win32", string.Empty)
				.Replace("win64", string.Empty)
				.Replace("_", string.Empty)
				.Replace("-", string.Empty);

			return string.Equals(expected, actual, StringComparison.CurrentCultureIgnoreCase);
		}

		/// <summary>
		/// Layout: UInt16 size, a disable byte, a UInt16 count, then that many UInt16 feature ids.
		/// A listed id returns the inverse of the disable flag and an unlisted one returns the flag
		/// itself, so a nonzero flag acts as a deny list. Without a match, offset is left just past
		/// the id list.
		/// </summary>
		private static bool? CheckFeatureSupport(byte[] licenseData, ref int offset, int featureId)
		{
			int size = BitConverter.ToUInt16(licenseData, offset);
			int endOfFeatureBlock = offset + 2 + size;
			if (size == 0)
			{
				offset = endOfFeatureBlock;
				return null;
			}

			offset = offset + 2;
			bool disable = licenseData[offset] != 0;
			offset = offset + 1;
			int featureCount = BitConverter.ToUInt16(licenseData, offset);
			offset = offset + 2;
			for (int i = 0; i < featureCount; i++)
			{
				if (BitConverter.ToUInt16(licenseData, offset) == featureId)
				{
					offset = endOfFeatureBlock;
					return !disable;
				}

				offset = offset + 2;
			}

			return disable;
		}

		/// <summary>
		/// Checks against the signature-free payload; LicenseData must be non-null, so this needs
		/// activation data to have been set.
		/// </summary>
		internal bool IsFeatureAllowed(string gameName, int featureId)
		{
			return IsFeatureAllowed(StudioName, LicenseData, gameName, featureId);
		}

		#endregion
	}

	#endregion
}
