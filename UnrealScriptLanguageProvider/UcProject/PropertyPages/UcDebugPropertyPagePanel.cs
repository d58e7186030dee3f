/*
 * Exposes each debug start setting as a property backed by one control, so the owning page can
 * load and save values by property while the user edits the controls. Every edit handler marks
 * ParentPropertyPage dirty and rebuilds the read-only command-line box from CommandLine, which
 * reads the controls directly plus the project's DebugSymbols setting. Checkbox handlers also
 * enable or disable the fields each checkbox governs. ProjectFolder sets the root both file boxes
 * use for coloring and browsing, while FullExecutablePath resolves the executable against the
 * project manager's folder.
 */
using System;
using System.Windows.Forms;

using Microsoft.VisualStudio.Shell.Interop;

using VelraVik.UnrealScriptLanguageProvider.UcProject.Controls;

namespace VelraVik.UnrealScriptLanguageProvider.UcProject.PropertyPages {
	/// <summary>
	/// Windows Forms panel for the debug property page; every edit marks the parent page dirty and
	/// rebuilds the read-only command-line preview from the current control values.
	/// </summary>
	internal class UcDebugPropertyPagePanel : UcPropertyPagePanel {
		/// <summary>
		/// InitializeComponent does not assign this, so it stays null and Dispose skips it.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private GroupBox groupBox1;
		private FileBrowserTextBox txtStartupExe;
		private Label label1;
		private TextBox txtExtraArguments;
		private TextBox txtCommandLine;
		private Label label3;
		private Label label2;
		private TextBox textBox8;
		private TextBox txtWindowWidth;
		private TextBox textBox6;
		private TextBox textBox5;
		private TextBox txtGameType;
		private TextBox txtStartMap;
		private CheckBox chkStartupGameType;
		private CheckBox chkLoadMapAtStartup;
		private CheckBox chkLogToFile;
		private CheckBox chkWindowed;
		private CheckBox chkUnpublished;
		private CheckBox chkNoSound;
		private FileBrowserTextBox txtLogFile;
		private Label label5;
		private Label label4;
		private TextBox txtWindowHeight;
		private TextBox textBox3;
		private CheckBox chkNoStartupMovies;
		private Label label7;
		private Label label6;
		private TextBox txtLogTop;
		private TextBox txtLogLeft;
		private CheckBox chkLog;

		public UcDebugPropertyPagePanel()
			: this(null) {
		}

		/// <summary>
		/// With the parameterless constructor the parent is null: CommandLine then leaves out the
		/// project's -vadebug, and any handler that touches ParentPropertyPage would throw.
		/// </summary>
		public UcDebugPropertyPagePanel(UcDebugPropertyPage parentPropertyPage)
			: base(parentPropertyPage) {
				// In InitializeComponent each initial Text is assigned before its TextChanged
				// handler is attached, so building the controls runs no handler and does not reach
				// ParentPropertyPage, which may be null here.
				InitializeComponent();

				// The preview is built right after the controls exist, so it shows the designer
				// defaults until the page loads real values.
				RefreshCommandLine();
		}

		/// <summary>
		/// A null base value passes through the cast, so callers check for null before using the
		/// page.
		/// </summary>
		public new UcDebugPropertyPage ParentPropertyPage {
			get {
				return (UcDebugPropertyPage)base.ParentPropertyPage;
			}
		}

		public string ProjectFolder {
			get {
				return txtStartupExe.RootFolder;
			}
			// Both file boxes share the project folder as their root, so relative paths in either
			// resolve against the same place.
			set {
				txtStartupExe.RootFolder = value;
				txtLogFile.RootFolder = value;
			}
		}

		/// <summary>
		/// Returned exactly as entered, possibly relative; FullExecutablePath gives the resolved
		/// form.
		/// </summary>
		public string StartExecutable {
			get {
				return txtStartupExe.Text;
			}
			set {
				txtStartupExe.Text = value;
			}
		}

		public string ExtraArguments {
			get {
				return txtExtraArguments.Text;
			}
			set {
				txtExtraArguments.Text = value;
			}
		}

		public bool LoadMapAtStartup {
			get {
				return chkLoadMapAtStartup.Checked;
			}
			set {
				chkLoadMapAtStartup.Checked = value;
			}
		}

		public string StartupMap {
			get {
				return txtStartMap.Text;
			}
			set {
				txtStartMap.Text = value;
			}
		}

		public bool LoadGameType {
			get {
				return chkStartupGameType.Checked;
			}
			set {
				chkStartupGameType.Checked = value;
			}
		}

		public string UserGameType {
			get {
				return txtGameType.Text;
			}
			set {
				txtGameType.Text = value;
			}
		}

		public bool NoSound {
			get {
				return chkNoSound.Checked;
			}
			set {
				chkNoSound.Checked = value;
			}
		}

		public bool NoMovies {
			get {
				return chkNoStartupMovies.Checked;
			}
			set {
				chkNoStartupMovies.Checked = value;
			}
		}

		public bool UseUnpublished {
			get {
				return chkUnpublished.Checked;
			}
			set {
				chkUnpublished.Checked = value;
			}
		}

		public bool ForceWindowed {
			get {
				return chkWindowed.Checked;
			}
			set {
				chkWindowed.Checked = value;
			}
		}

		/// <summary>
		/// Text that does not parse as an integer reads back as 0 rather than throwing.
		/// </summary>
		public int WindowWidth {
			get {
				int res;
				if (int.TryParse(txtWindowWidth.Text, out res)) {
					return res;
				}
				return 0;
			}
			set {
				// -1 from the caller means unset and becomes 1024, matching the designer default;
				// height does the same with 768, log positions with 0.
				if (value == UcProjectFileConstants.UnspecifiedValue) {
					value = 1024;
				}
				txtWindowWidth.Text = value.ToString();
			}
		}

		public int WindowHeight {
			get {
				int res;
				if (int.TryParse(txtWindowHeight.Text, out res)) {
					return res;
				}
				return 0;
			}
			set {
				if (value == UcProjectFileConstants.UnspecifiedValue) {
					value = 768;
				}
				txtWindowHeight.Text = value.ToString();
			}
		}

		public bool ShowLogWindow {
			get {
				return chkLog.Checked;
			}
			set {
				chkLog.Checked = value;
			}
		}

		public int LogWindowX {
			get {
				int res;
				if (int.TryParse(txtLogLeft.Text, out res)) {
					return res;
				}
				return 0;
			}
			set {
				if (value == UcProjectFileConstants.UnspecifiedValue) {
					value = 0;
				}
				txtLogLeft.Text = value.ToString();
			}
		}

		public int LogWindowY {
			get {
				int res;
				if (int.TryParse(txtLogTop.Text, out res)) {
					return res;
				}
				return 0;
			}
			set {
				if (value == UcProjectFileConstants.UnspecifiedValue) {
					value = 0;
				}
				txtLogTop.Text = value.ToString();
			}
		}

		public bool LogToFile {
			get {
				return chkLogToFile.Checked;
			}
			set {
				chkLogToFile.Checked = value;
			}
		}

		/// <summary>
		/// Returned as typed; unlike the executable it has no resolved counterpart here.
		/// </summary>
		public string LogFileName {
			get {
				return txtLogFile.Text;
			}
			set {
				txtLogFile.Text = value;
			}
		}

		public string FullExecutablePath {
			get {
				string exe = StartExecutable;

				// exe may be a relative path, so compute the full path if
				// possible.
				if (string.IsNullOrEmpty(exe))
					return string.Empty;

				try {
					string fullExePath = exe;
					// A relative path is combined with the project folder only when a project
					// manager exists; otherwise GetFullPath resolves it against the process
					// working directory.
					if (!System.IO.Path.IsPathRooted(fullExePath)) {
						if (ParentPropertyPage != null && ParentPropertyPage.ProjectManager != null) {
							// This uses the project manager's folder, not the ProjectFolder
							// property, so the preview and the file box's coloring agree only when
							// both hold the same folder.
							fullExePath = System.IO.Path.Combine(ParentPropertyPage.ProjectManager.ProjectFolder, exe);
						}
					}

					// Example: bin\Game.exe with project folder C:\Proj gives
					// C:\Proj\bin\Game.exe.
					return System.IO.Path.GetFullPath(fullExePath);
				}
				catch (ArgumentException) {
					// The path given by StartExecutable was invalid.
					return String.Empty;
				}
				catch (NotSupportedException) {
					return String.Empty;
				}
				catch (System.IO.PathTooLongException) {
					return String.Empty;
				}
			}
		}

		/// <summary>
		/// The executable and the log file are quoted, so paths with spaces stay one argument; the
		/// other values are appended raw and unquoted. Example: map DM-Test with game type X and no sound
		/// gives "C:\Game.exe" DM-Test?game=X -nosound.
		/// </summary>
		public string CommandLine {
			get {
				string cmdLine = string.Empty;
				string execPath = FullExecutablePath;
				// An empty resolved path falls back to the raw text, so the preview still shows
				// what was typed.
				if (string.IsNullOrEmpty(execPath)) {
					execPath = StartExecutable;
				}
				// The path is wrapped in quotes as is; even an empty executable still yields a
				// pair of quotes.
				cmdLine = "\"" + execPath + "\"";

				// The game type is only added after a map, joined with ?game= and no space, so it
				// is ignored unless a map is loaded.
				if (chkLoadMapAtStartup.Checked) {
					// The map text is added even when empty, leaving just a trailing space.
					cmdLine += " " + txtStartMap.Text;
					if (chkStartupGameType.Checked) {
						cmdLine += "?game=" + txtGameType.Text;
					}
				}

				// This flag comes from the project's DebugSymbols setting, not from a control on
				// this page, so changing that setting does not refresh the preview by itself.
				if (ParentPropertyPage != null && ParentPropertyPage.GetConfigPropertyBoolean("DebugSymbols", _PersistStorageType.PST_PROJECT_FILE)) {
					cmdLine += " -vadebug";
				}

				if (chkNoSound.Checked) {
					cmdLine += " -nosound";
				}

				if (chkNoStartupMovies.Checked) {
					// chkNoStartupMovies is wired to chkNoSound_CheckedChanged, which only marks
					// dirty and refreshes, so this switch updates the preview like the others.
					cmdLine += " -nomoviestartup";
				}

				if (chkUnpublished.Checked) {
					cmdLine += " -useunpublished";
				}

				// The window size is taken from the raw text, not from WindowWidth/WindowHeight,
				// so unparsable text goes into the command line as typed.
				if (chkWindowed.Checked) {
					// Example: width 800 and height 600 add -windowed -resx=800 -resy=600.
					cmdLine += " -windowed -resx=" + txtWindowWidth.Text + " -resy=" + txtWindowHeight.Text;
				}

				if (chkLog.Checked) {
					cmdLine += " -log";

					// Empty position fields leave out their switch instead of passing an empty
					// value.
					if (txtLogLeft.Text.Length > 0) {
						// Example: Left 0 and Top 100 add -log -ConsolePosX=0 -ConsolePosY=100.
						cmdLine += " -ConsolePosX=" + txtLogLeft.Text;
					}

					if (txtLogTop.Text.Length > 0) {
						cmdLine += " -ConsolePosY=" + txtLogTop.Text;
					}
				}

				if (chkLogToFile.Checked) {
					// With both log options checked the line carries -log and -log="file"; the
					// file text is quoted but not resolved, so a relative path goes out as
					// written.
					cmdLine += " -log=\"" + txtLogFile.Text + "\"";
				}

				// Extra options are appended last, unchanged.
				if (!string.IsNullOrEmpty(ExtraArguments)) {
					// The box is multiline, so line breaks typed there are passed into the command
					// line untrimmed.
					cmdLine += " " + ExtraArguments;
				}

				return cmdLine;
			}
		}

		private void RefreshCommandLine() {
			// The whole string is rebuilt from every control on each call, so handlers need not
			// know which setting changed.
			txtCommandLine.Text = CommandLine;
		}


		/// <summary>
		/// Shared by both file boxes; it fires for typing and for browse results because
		/// FileBrowserTextBox forwards its inner text changes.
		/// </summary>
		private void fileBrowserTextBoxes_TextChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void txtExtraArguments_TextChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void chkLoadMapAtStartup_CheckedChanged(object sender, EventArgs e) {
			// Unchecking the map also disables the game-type checkbox, and CommandLine drops the
			// game type whenever no map is loaded.
			txtStartMap.Enabled = chkLoadMapAtStartup.Checked;
			chkStartupGameType.Enabled = chkLoadMapAtStartup.Checked;

			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void chkStartupGameType_CheckedChanged(object sender, EventArgs e) {
			// The game type box stays disabled unless both the map and game type boxes are
			// checked.
			txtGameType.Enabled = chkLoadMapAtStartup.Checked && chkStartupGameType.Checked;

			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void chkNoSound_CheckedChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void chkUnpublished_CheckedChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void chkWindowed_CheckedChanged(object sender, EventArgs e) {
			// Disabling keeps the typed size, which shows in the preview again once windowed mode
			// is rechecked.
			txtWindowWidth.Enabled = chkWindowed.Checked;
			txtWindowHeight.Enabled = chkWindowed.Checked;

			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void chkLog_CheckedChanged(object sender, EventArgs e) {
			txtLogLeft.Enabled = chkLog.Checked;
			txtLogTop.Enabled = chkLog.Checked;

			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void chkLogToFile_CheckedChanged(object sender, EventArgs e) {
			// Disabling the file box also disables its browse button and grays it through
			// FileBrowserTextBox.OnEnabledChanged.
			txtLogFile.Enabled = chkLogToFile.Checked;

			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void txtStartMap_TextChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void txtGameType_TextChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void txtWindowWidth_TextChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void txtWindowHeight_TextChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void txtLogLeft_TextChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		private void txtLogTop_TextChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		/// <summary>
		/// Attached to the hidden textBox8 in InitializeComponent; it does what the other text
		/// handlers do.
		/// </summary>
		private void textBox8_TextChanged(object sender, EventArgs e) {
			ParentPropertyPage.IsDirty = true;
			RefreshCommandLine();
		}

		/// <summary>
		/// Disposes the designer container when present, then lets the base release the controls.
		/// </summary>
		protected override void Dispose(bool disposing) {
			if (disposing && (components != null)) {
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Every checkbox starts unchecked and each dependent field disabled; a property setter
		/// that changes a Checked value later runs the matching handler, which enables the fields
		/// and also sets IsDirty.
		/// </summary>
		private void InitializeComponent() {
			this.groupBox1 = new GroupBox();
			this.label7 = new Label();
			this.label5 = new Label();
			this.label6 = new Label();
			this.label4 = new Label();
			this.textBox8 = new TextBox();
			this.txtLogTop = new TextBox();
			this.txtWindowHeight = new TextBox();
			this.txtLogLeft = new TextBox();
			this.txtWindowWidth = new TextBox();
			this.textBox6 = new TextBox();
			this.textBox3 = new TextBox();
			this.textBox5 = new TextBox();
			this.txtGameType = new TextBox();
			this.txtStartMap = new TextBox();
			this.chkStartupGameType = new CheckBox();
			this.chkLoadMapAtStartup = new CheckBox();
			this.chkLog = new CheckBox();
			this.chkLogToFile = new CheckBox();
			this.chkWindowed = new CheckBox();
			this.chkNoStartupMovies = new CheckBox();
			this.chkUnpublished = new CheckBox();
			this.chkNoSound = new CheckBox();
			this.txtExtraArguments = new TextBox();
			this.txtCommandLine = new TextBox();
			this.label3 = new Label();
			this.label2 = new Label();
			this.txtLogFile = new FileBrowserTextBox();
			this.txtStartupExe = new FileBrowserTextBox();
			this.label1 = new Label();
			this.groupBox1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.label7);
			this.groupBox1.Controls.Add(this.label5);
			this.groupBox1.Controls.Add(this.label6);
			this.groupBox1.Controls.Add(this.label4);
			this.groupBox1.Controls.Add(this.textBox8);
			this.groupBox1.Controls.Add(this.txtLogTop);
			this.groupBox1.Controls.Add(this.txtWindowHeight);
			this.groupBox1.Controls.Add(this.txtLogLeft);
			this.groupBox1.Controls.Add(this.txtWindowWidth);
			this.groupBox1.Controls.Add(this.textBox6);
			this.groupBox1.Controls.Add(this.textBox3);
			this.groupBox1.Controls.Add(this.textBox5);
			this.groupBox1.Controls.Add(this.txtGameType);
			this.groupBox1.Controls.Add(this.txtStartMap);
			this.groupBox1.Controls.Add(this.chkStartupGameType);
			this.groupBox1.Controls.Add(this.chkLoadMapAtStartup);
			this.groupBox1.Controls.Add(this.chkLog);
			this.groupBox1.Controls.Add(this.chkLogToFile);
			this.groupBox1.Controls.Add(this.chkWindowed);
			this.groupBox1.Controls.Add(this.chkNoStartupMovies);
			this.groupBox1.Controls.Add(this.chkUnpublished);
			this.groupBox1.Controls.Add(this.chkNoSound);
			this.groupBox1.Controls.Add(this.txtExtraArguments);
			this.groupBox1.Controls.Add(this.txtCommandLine);
			this.groupBox1.Controls.Add(this.label3);
			this.groupBox1.Controls.Add(this.label2);
			this.groupBox1.Controls.Add(this.txtLogFile);
			this.groupBox1.Controls.Add(this.txtStartupExe);
			this.groupBox1.Controls.Add(this.label1);
			this.groupBox1.Location = new System.Drawing.Point(3, 3);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(553, 522);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "Start Action";
			// 
			// label7
			// 
			this.label7.AutoSize = true;
			this.label7.Location = new System.Drawing.Point(371, 225);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(26, 13);
			this.label7.TabIndex = 21;
			this.label7.Text = "Top";
			// 
			// label5
			// 
			this.label5.AutoSize = true;
			this.label5.Location = new System.Drawing.Point(371, 199);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(38, 13);
			this.label5.TabIndex = 21;
			this.label5.Text = "Height";
			// 
			// label6
			// 
			this.label6.AutoSize = true;
			this.label6.Location = new System.Drawing.Point(269, 225);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(25, 13);
			this.label6.TabIndex = 21;
			this.label6.Text = "Left";
			// 
			// label4
			// 
			this.label4.AutoSize = true;
			this.label4.Location = new System.Drawing.Point(269, 199);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(46, 13);
			this.label4.TabIndex = 21;
			this.label4.Text = "Width  x";
			// 
			// textBox8
			// 
			this.textBox8.Location = new System.Drawing.Point(219, 248);
			this.textBox8.Name = "textBox8";
			this.textBox8.Size = new System.Drawing.Size(282, 20);
			this.textBox8.TabIndex = 20;
			this.textBox8.Visible = false;
			this.textBox8.TextChanged += new EventHandler(this.textBox8_TextChanged);
			// 
			// txtLogTop
			// 
			this.txtLogTop.Enabled = false;
			this.txtLogTop.Location = new System.Drawing.Point(321, 222);
			this.txtLogTop.Name = "txtLogTop";
			this.txtLogTop.Size = new System.Drawing.Size(44, 20);
			this.txtLogTop.TabIndex = 20;
			this.txtLogTop.Text = "0";
			this.txtLogTop.TextChanged += new EventHandler(this.txtLogTop_TextChanged);
			// 
			// txtWindowHeight
			// 
			this.txtWindowHeight.Enabled = false;
			this.txtWindowHeight.Location = new System.Drawing.Point(321, 196);
			this.txtWindowHeight.Name = "txtWindowHeight";
			this.txtWindowHeight.Size = new System.Drawing.Size(44, 20);
			this.txtWindowHeight.TabIndex = 20;
			this.txtWindowHeight.Text = "768";
			this.txtWindowHeight.TextChanged += new EventHandler(this.txtWindowHeight_TextChanged);
			// 
			// txtLogLeft
			// 
			this.txtLogLeft.Enabled = false;
			this.txtLogLeft.Location = new System.Drawing.Point(219, 222);
			this.txtLogLeft.Name = "txtLogLeft";
			this.txtLogLeft.Size = new System.Drawing.Size(44, 20);
			this.txtLogLeft.TabIndex = 20;
			this.txtLogLeft.Text = "0";
			this.txtLogLeft.TextChanged += new EventHandler(this.txtLogLeft_TextChanged);
			// 
			// txtWindowWidth
			// 
			this.txtWindowWidth.Enabled = false;
			this.txtWindowWidth.Location = new System.Drawing.Point(219, 196);
			this.txtWindowWidth.Name = "txtWindowWidth";
			this.txtWindowWidth.Size = new System.Drawing.Size(44, 20);
			this.txtWindowWidth.TabIndex = 20;
			this.txtWindowWidth.Text = "1024";
			this.txtWindowWidth.TextChanged += new EventHandler(this.txtWindowWidth_TextChanged);
			// 
			// textBox6
			// 
			this.textBox6.Location = new System.Drawing.Point(219, 170);
			this.textBox6.Name = "textBox6";
			this.textBox6.Size = new System.Drawing.Size(282, 20);
			this.textBox6.TabIndex = 20;
			this.textBox6.Visible = false;
			// 
			// textBox3
			// 
			this.textBox3.Location = new System.Drawing.Point(219, 144);
			this.textBox3.Name = "textBox3";
			this.textBox3.Size = new System.Drawing.Size(282, 20);
			this.textBox3.TabIndex = 20;
			this.textBox3.Visible = false;
			// 
			// textBox5
			// 
			this.textBox5.Location = new System.Drawing.Point(219, 118);
			this.textBox5.Name = "textBox5";
			this.textBox5.Size = new System.Drawing.Size(282, 20);
			this.textBox5.TabIndex = 20;
			this.textBox5.Visible = false;
			// 
			// txtGameType
			// 
			this.txtGameType.Enabled = false;
			this.txtGameType.Location = new System.Drawing.Point(219, 92);
			this.txtGameType.Name = "txtGameType";
			this.txtGameType.Size = new System.Drawing.Size(282, 20);
			this.txtGameType.TabIndex = 20;
			this.txtGameType.TextChanged += new EventHandler(this.txtGameType_TextChanged);
			// 
			// txtStartMap
			// 
			this.txtStartMap.Enabled = false;
			this.txtStartMap.Location = new System.Drawing.Point(219, 66);
			this.txtStartMap.Name = "txtStartMap";
			this.txtStartMap.Size = new System.Drawing.Size(282, 20);
			this.txtStartMap.TabIndex = 20;
			this.txtStartMap.TextChanged += new EventHandler(this.txtStartMap_TextChanged);
			// 
			// chkStartupGameType
			// 
			this.chkStartupGameType.AutoSize = true;
			this.chkStartupGameType.Enabled = false;
			this.chkStartupGameType.Location = new System.Drawing.Point(42, 94);
			this.chkStartupGameType.Name = "chkStartupGameType";
			this.chkStartupGameType.Size = new System.Drawing.Size(170, 17);
			this.chkStartupGameType.TabIndex = 19;
			this.chkStartupGameType.Text = "Start with specified game type:";
			this.chkStartupGameType.UseVisualStyleBackColor = true;
			this.chkStartupGameType.CheckedChanged += new EventHandler(this.chkStartupGameType_CheckedChanged);
			// 
			// chkLoadMapAtStartup
			// 
			this.chkLoadMapAtStartup.AutoSize = true;
			this.chkLoadMapAtStartup.Location = new System.Drawing.Point(42, 68);
			this.chkLoadMapAtStartup.Name = "chkLoadMapAtStartup";
			this.chkLoadMapAtStartup.Size = new System.Drawing.Size(123, 17);
			this.chkLoadMapAtStartup.TabIndex = 19;
			this.chkLoadMapAtStartup.Text = "Load map at startup:";
			this.chkLoadMapAtStartup.UseVisualStyleBackColor = true;
			this.chkLoadMapAtStartup.CheckedChanged += new EventHandler(this.chkLoadMapAtStartup_CheckedChanged);
			// 
			// chkLog
			// 
			this.chkLog.AutoSize = true;
			this.chkLog.Location = new System.Drawing.Point(42, 224);
			this.chkLog.Name = "chkLog";
			this.chkLog.Size = new System.Drawing.Size(162, 17);
			this.chkLog.TabIndex = 18;
			this.chkLog.Text = "Open log window at position:";
			this.chkLog.UseVisualStyleBackColor = true;
			this.chkLog.CheckedChanged += new EventHandler(this.chkLog_CheckedChanged);
			// 
			// chkLogToFile
			// 
			this.chkLogToFile.AutoSize = true;
			this.chkLogToFile.Location = new System.Drawing.Point(42, 250);
			this.chkLogToFile.Name = "chkLogToFile";
			this.chkLogToFile.Size = new System.Drawing.Size(108, 17);
			this.chkLogToFile.TabIndex = 18;
			this.chkLogToFile.Text = "Log output to file:";
			this.chkLogToFile.UseVisualStyleBackColor = true;
			this.chkLogToFile.CheckedChanged += new EventHandler(this.chkLogToFile_CheckedChanged);
			// 
			// chkWindowed
			// 
			this.chkWindowed.AutoSize = true;
			this.chkWindowed.Location = new System.Drawing.Point(42, 198);
			this.chkWindowed.Name = "chkWindowed";
			this.chkWindowed.Size = new System.Drawing.Size(136, 17);
			this.chkWindowed.TabIndex = 18;
			this.chkWindowed.Text = "Force windowed mode:";
			this.chkWindowed.UseVisualStyleBackColor = true;
			this.chkWindowed.CheckedChanged += new EventHandler(this.chkWindowed_CheckedChanged);
			// 
			// chkNoStartupMovies
			// 
			this.chkNoStartupMovies.AutoSize = true;
			this.chkNoStartupMovies.Location = new System.Drawing.Point(42, 146);
			this.chkNoStartupMovies.Name = "chkNoStartupMovies";
			this.chkNoStartupMovies.Size = new System.Drawing.Size(132, 17);
			this.chkNoStartupMovies.TabIndex = 16;
			this.chkNoStartupMovies.Text = "Disable startup movies";
			this.chkNoStartupMovies.UseVisualStyleBackColor = true;
			this.chkNoStartupMovies.CheckedChanged += new EventHandler(this.chkNoSound_CheckedChanged);
			// 
			// chkUnpublished
			// 
			this.chkUnpublished.AutoSize = true;
			this.chkUnpublished.Location = new System.Drawing.Point(42, 172);
			this.chkUnpublished.Name = "chkUnpublished";
			this.chkUnpublished.Size = new System.Drawing.Size(147, 17);
			this.chkUnpublished.TabIndex = 17;
			this.chkUnpublished.Text = "Enable unpublished mods";
			this.chkUnpublished.UseVisualStyleBackColor = true;
			this.chkUnpublished.CheckedChanged += new EventHandler(this.chkUnpublished_CheckedChanged);
			// 
			// chkNoSound
			// 
			this.chkNoSound.AutoSize = true;
			this.chkNoSound.Location = new System.Drawing.Point(42, 120);
			this.chkNoSound.Name = "chkNoSound";
			this.chkNoSound.Size = new System.Drawing.Size(93, 17);
			this.chkNoSound.TabIndex = 16;
			this.chkNoSound.Text = "Disable sound";
			this.chkNoSound.UseVisualStyleBackColor = true;
			this.chkNoSound.CheckedChanged += new EventHandler(this.chkNoSound_CheckedChanged);
			// 
			// txtExtraArguments
			// 
			this.txtExtraArguments.Location = new System.Drawing.Point(42, 423);
			this.txtExtraArguments.Multiline = true;
			this.txtExtraArguments.Name = "textBox2";
			this.txtExtraArguments.Size = new System.Drawing.Size(355, 80);
			this.txtExtraArguments.TabIndex = 13;
			this.txtExtraArguments.TextChanged += new EventHandler(this.txtExtraArguments_TextChanged);
			// 
			// txtCommandLine
			// 
			this.txtCommandLine.Location = new System.Drawing.Point(42, 296);
			this.txtCommandLine.Multiline = true;
			this.txtCommandLine.Name = "textBox1";
			this.txtCommandLine.ReadOnly = true;
			this.txtCommandLine.Size = new System.Drawing.Size(355, 98);
			this.txtCommandLine.TabIndex = 12;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.Location = new System.Drawing.Point(39, 280);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(77, 13);
			this.label3.TabIndex = 10;
			this.label3.Text = "Command Line";
			// 
			// label2
			// 
			this.label2.AutoSize = true;
			this.label2.Location = new System.Drawing.Point(39, 407);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(95, 13);
			this.label2.TabIndex = 11;
			this.label2.Text = "Additional Options:";
			// 
			// txtLogFile
			// 
			this.txtLogFile.Enabled = false;
			this.txtLogFile.Location = new System.Drawing.Point(219, 246);
			this.txtLogFile.Margin = new Padding(0);
			this.txtLogFile.MinimumSize = new System.Drawing.Size(64, 23);
			this.txtLogFile.Name = "txtLogFile";
			this.txtLogFile.RootFolder = null;
			this.txtLogFile.Size = new System.Drawing.Size(317, 22);
			this.txtLogFile.TabIndex = 3;
			this.txtLogFile.Text = "C:\\Program Files\\Unreal Tournament 3\\Binaries\\UT3.exe";
			this.txtLogFile.TextChanged += new EventHandler(this.fileBrowserTextBoxes_TextChanged);
			// 
			// txtStartupExe
			// 
			this.txtStartupExe.Location = new System.Drawing.Point(219, 25);
			this.txtStartupExe.MakeRelative = true;
			this.txtStartupExe.Margin = new Padding(0);
			this.txtStartupExe.MinimumSize = new System.Drawing.Size(64, 23);
			this.txtStartupExe.Name = "txtStartupExe";
			this.txtStartupExe.RootFolder = null;
			this.txtStartupExe.Size = new System.Drawing.Size(317, 22);
			this.txtStartupExe.TabIndex = 3;
			this.txtStartupExe.Text = "C:\\Program Files\\Unreal Tournament 3\\Binaries\\UT3.exe";
			this.txtStartupExe.TextChanged += new EventHandler(this.fileBrowserTextBoxes_TextChanged);
			// 
			// label1
			// 
			this.label1.AutoSize = true;
			this.label1.Location = new System.Drawing.Point(39, 31);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(119, 13);
			this.label1.TabIndex = 2;
			this.label1.Text = "Start Game Executable:";
			// 
			// UcDebugPropertyPagePanel
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.Controls.Add(this.groupBox1);
			this.MinimumSize = new System.Drawing.Size(563, 533);
			this.Name = "UcDebugPropertyPagePanel";
			this.Size = new System.Drawing.Size(563, 533);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.ResumeLayout(false);
		}
	}
}
