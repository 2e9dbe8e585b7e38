using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;



namespace AlbumMaker
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
        //private variables
        
        private const string strURL = "http://www.taltalor.example/";
        private const string strVersion = "v2.05";

        /// <summary>
        /// Base name of the blank data files in the program folder. update_Auto appends a bitrate
        /// index and ".pdt" to it, so with index 2 the file is this prefix followed by "2.pdt".
        /// </summary>
        private const string strBlank_prefix = "MP3AlbumMaker";

        /// <summary>
        /// Bitrates in kbit/s that a measured rate is matched against. An index into this array
        /// names the blank data file, and InputBitrate.iBitrate is also used as an index here.
        /// </summary>
        public string[] strbitrates = "96,112,128,160,192,224,256,320".Split(Convert.ToChar(","));
        /// <summary>
        /// Runs parallel to strbitrates: a byte read after a scan match is looked up here and its
        /// index is taken. For example, a read 144 gives index 2, and strbitrates[2] is 128. Both
        /// arrays must keep the same length and order.
        /// </summary>
        private string[] strReadbitrates = "112,128,144,160,176,192,208,224".Split(Convert.ToChar(",")); 
        
        /// <summary>
        /// Changed by update_Auto. check_dependencies expects the bare prefix.
        /// </summary>
        private string strBlank_File = strBlank_prefix;

        /// <summary>
        /// Serves three roles: the divisor that turns bytes into kilobytes in get_bitrate, the ID3
        /// size above which the readers skip the tag outright, and the most bytes a marker scan
        /// reads before it gives up.
        /// </summary>
        private const double dByteLimit = 1000;

        /// <summary>
        /// Fixed header lengths chosen by the offset filters. cboFilters_SelectedIndexChanged
        /// copies one into iID3Headtag, and read_Album then reads past iID3Headtag - 1 bytes (1325
        /// for iALBW) before the offset table.
        /// </summary>
        private const int iALBW1winamp = 1071;
        private const int iALBW2winamp = 1690;
        private const int iALBW = 1326;
        private const int iMy = 0;
        /// <summary>
        /// Nonzero only while the second filter entry is chosen, which sets it to 8358. read_Album
        /// compares it with its own constant of the same value to pick the older five-byte scan.
        /// </summary>
        private int iBlank = 0;


        private const int iHeadFile = 1121;
        private const int iID3Head = 0;

        /// <summary>
        /// Width in bytes of the track-count field at the head of the offset table, written as
        /// space-padded digits such as "3" plus 11 spaces. tag_writer_URL also reuses it as the
        /// offset of its text.
        /// </summary>
        private const int iFileCount = 12;
        /// <summary>
        /// Width of each track entry in the offset table. file_Join pads each entry to this length
        /// and read_Album reads exactly this many characters per track, so both sides must agree on
        /// it.
        /// </summary>
        private const int iFileNameSpace = 501;
        /// <summary>
        /// Size of each read and write when copying track data. For example, a 200000-byte track is
        /// copied in chunks of 65335, 65335, 65335 and 3995.
        /// </summary>
        private const int iByteChunk = 65335;

        /// <summary>
        /// Default album prefix. The constructor puts it into txtAutoPrefix, whose TextChanged
        /// handler copies it into strAutoPrefix.
        /// </summary>
        private const string strPrefix = "(audio) ";

        /// <summary>
        /// add_file_to_list and update_Auto lowercase the end of a name before comparing it with
        /// this extension. get_Preview and txtunSource_DragDrop compare it as is, so a name ending
        /// ".MP3" passes only the first two.
        /// </summary>
        private const string strFileType = ".mp3";
        private const string strFileTypeName = "MP3";
        /// <summary>
        /// Default album suffix. Clear_Pack restores it, and get_Preview strips it, ignoring case,
        /// from an album name after stripping strSuffix2.
        /// </summary>
        private const string strSuffix = "_TaltaLor";
        private const string strSuffix2 = "_ALBW";
        private const string strBitrateLable = "Album Bitrate set to:";

        /// <summary>
        /// Scratch buffers that file_Join replaces for the header, marker, blank data and offset
        /// entries. read_Album declares its own local byteFileBuffer.
        /// </summary>
        private byte[] byteFileBuffer;
        private char[] chrFileBuffer;

        /// <summary>
        /// Each tag_writer method replaces byteTagBuffer and returns it, and file_Join writes each
        /// result before making the next call.
        /// </summary>
        private byte[] byteTagBuffer;
        private char[] chrTagBuffer;

        /// <summary>
        /// Sliding byte window for the scans in read_Album and read_header_bitrate. Each scan
        /// zeroes the bytes it uses before it starts.
        /// </summary>
        private byte byte0;
        private byte byte1;
        private byte byte2;
        private byte byte3;
        private byte byte4;
        private byte byte5;
        private byte byte6;

        /// <summary>
        /// Output path for packing; null means no destination, and Start_Pack then does nothing.
        /// update_Auto and text_Updates set it in automatic mode; txtDest_TextChanged and dest_Open
        /// set it otherwise.
        /// </summary>
        private string strwritePath;
        private string strAutoFolder;
        private string strAutoArtist;
        private string strAutoAlbum;
        private string strAutoSuffix;
        private string strAutoOut;
        private string strAutoPrefix;

        /// <summary>
        /// Start folders for the open and save dialogs; an empty string leaves the folder to the
        /// dialog.
        /// </summary>
        private string strCurrentSourceFolder = "";
        private string strCurrentDestination = "";
        /// <summary>
        /// Start folder for the unpack folder browser. btnunSetFolder_Click seeds it from
        /// strCurrentDestination while it is still empty.
        /// </summary>
        private string strunCurrentDestination = "";

        /// <summary>
        /// Measured rate of the first track as returned by get_bitrate. iCurrentBitrate holds the
        /// strbitrates index it matched, or -1 when none matched.
        /// </summary>
        private double dCurrentBitrate;
        private int iCurrentBitrate;
        private int iReadBitrate;

        /// <summary>
        /// Unpack destination folder. get_Preview sets it to the album's own folder only while it
        /// is still "", so a folder chosen once stays for later albums.
        /// </summary>
        private string strunAutoFolder = "";
        private string strunAutoArtist;
        private string strunAutoAlbum;
        private string strunAutoOut;
        private string strunreadPath;

        private string strunAutoOutDelimiter = "-";

        /// <summary>
        /// Header skip set by the chosen offset filter. 0 makes read_Album scan for the marker; any
        /// other value n makes it read past n - 1 bytes.
        /// </summary>
        private int iID3Headtag;

        /// <summary>
        /// Set by a click on a pack or unpack button while it reads "Abort Copy", or by a disk
        /// write error. The copy loops test it before each chunk, and Start_Pack and unPack_Check
        /// clear it before a new run.
        /// </summary>
        private bool bAbort;

        /// <summary>
        /// When true, update_Auto keeps the folder already in txtAutoFolder instead of the first
        /// track's folder, and Clear_Pack keeps that folder as well.
        /// </summary>
        private bool bFixedOutputFolder;

        /// <summary>
        /// Set to true only after the user confirms in chkDelete_Click or chkDeleteAlbum_Click.
        /// </summary>
        private bool bDeleteSource;
        private bool bDeleteAlbum;

        /// <summary>
        /// Idle text "Go" for both pack buttons; button text is compared against it to tell idle
        /// from busy. It stays null until Form1_Load runs, so comparisons made from the
        /// constructor, as in Command_Line, never match it.
        /// </summary>
        private string strGo;


        //private
        private System.Windows.Forms.Button btnOpen;
		private System.Windows.Forms.Button btnDest;
		private System.Windows.Forms.TextBox txtDest;
		private System.Windows.Forms.StatusBar stbCopy;
		private System.Windows.Forms.ProgressBar pbCopy;
		private System.Windows.Forms.Timer timer1;
		private System.Windows.Forms.ListBox lstSources;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.CheckBox chkAuto;
		private System.Windows.Forms.CheckBox chkMan;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Button btnSetFolder;
		private System.Windows.Forms.TextBox txtAutoFolder;
		private System.Windows.Forms.Label label2;
		private System.Windows.Forms.TextBox txtAutoArtist;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox txtAutoAlbum;
		private System.Windows.Forms.TextBox txtAutoOut;
		private System.Windows.Forms.TextBox txtAutoSuffix;
		private System.Windows.Forms.TabControl tabControl2;
		private System.Windows.Forms.TabPage tabPage3;
		private System.Windows.Forms.TabPage tabPage4;
		private System.Windows.Forms.TabControl tabControl3;
		private System.Windows.Forms.TabPage tabPage5;
		private System.Windows.Forms.Label label4;
		private System.Windows.Forms.Label label5;
		private System.Windows.Forms.TextBox txtunSource;
		private System.Windows.Forms.ListBox lstunSource;
		private System.Windows.Forms.Button btnunSource;
		private System.Windows.Forms.TextBox txtunAutoOut;
		private System.Windows.Forms.TextBox txtunAutoAlbum;
		private System.Windows.Forms.TextBox txtunAutoArtist;
		private System.Windows.Forms.Button btnunSetFolder;
		private System.Windows.Forms.TextBox txtunAutoFolder;
		private System.Windows.Forms.Button btnClear;
		private System.Windows.Forms.Button btnunClear;
		private System.Windows.Forms.Label lblOffset;
		private System.Windows.Forms.Label lblAutoOut;
		private System.Windows.Forms.Label label6;
		private System.Windows.Forms.Button btnPack;
		private System.Windows.Forms.Button btnunPack;
		private System.Windows.Forms.Button btnOpenFolder;
		private System.Windows.Forms.ListBox myFileList;
		private System.Windows.Forms.LinkLabel urlHome;
		private System.Windows.Forms.LinkLabel urlPayPal;
		private System.Windows.Forms.ToolTip toolTip1;
		private System.Windows.Forms.Label lblVersion;
		private System.Windows.Forms.Label lblAutoPrefix;
		private System.Windows.Forms.TextBox txtAutoPrefix;
		private System.Windows.Forms.Label lblBitrate;
		private System.Windows.Forms.CheckBox chkFixDestFolder;
		private System.Windows.Forms.CheckBox chkDelete;
		private System.Windows.Forms.CheckBox chkDeleteAlbum;
		private System.Windows.Forms.ComboBox cboFilters;
		//private
		private System.ComponentModel.IContainer components;

		/// <summary>
		/// A zero iID3Headtag starts read_Album in scan mode until a filter is chosen.
		/// </summary>
		public Form1(string[] Args)
		{
			//
			// Required for Windows Form Designer support
			//
            iID3Headtag = 0;

            // Runs before InitializeComponent, so a missing data file ends the process with exit
            // code 111 before any window exists.
            if (!check_dependencies()) System.Environment.Exit(111);

			InitializeComponent();
			//put defaults into text box
            txtAutoSuffix.Text = strSuffix;
            // These assignments fire the TextChanged handlers wired in InitializeComponent, which
            // copy the defaults into strAutoSuffix and strAutoPrefix. The lists are still empty,
            // so text_Updates doesn't run.
            txtAutoPrefix.Text = strPrefix;
	        strAutoOut="";
            txtAutoOut.Text="";

            // Lays out the controls against the designer's client size before the form is shown.
            Resize_Form();

            // Runs after the controls exist, because packing and previewing go through them. A
            // pack started here exits the process before Application.Run shows the form.
            if(Args.Length > 0)
                Command_Line(Args);
		}





		/// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			// disposing is true for an explicit Dispose call. components is the container that
			// timer1 and toolTip1 were created with in InitializeComponent.
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}

		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.Resources.ResourceManager resources = new System.Resources.ResourceManager(typeof(Form1));
			this.btnPack = new System.Windows.Forms.Button();
			this.btnOpen = new System.Windows.Forms.Button();
			this.txtDest = new System.Windows.Forms.TextBox();
			this.btnDest = new System.Windows.Forms.Button();
			this.stbCopy = new System.Windows.Forms.StatusBar();
			this.pbCopy = new System.Windows.Forms.ProgressBar();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.lstSources = new System.Windows.Forms.ListBox();
			this.tabControl1 = new System.Windows.Forms.TabControl();
			this.tabPage1 = new System.Windows.Forms.TabPage();
			this.chkFixDestFolder = new System.Windows.Forms.CheckBox();
			this.lblBitrate = new System.Windows.Forms.Label();
			this.lblAutoPrefix = new System.Windows.Forms.Label();
			this.txtAutoPrefix = new System.Windows.Forms.TextBox();
			this.lblAutoOut = new System.Windows.Forms.Label();
			this.txtAutoOut = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.txtAutoAlbum = new System.Windows.Forms.TextBox();
			this.label2 = new System.Windows.Forms.Label();
			this.txtAutoArtist = new System.Windows.Forms.TextBox();
			this.btnSetFolder = new System.Windows.Forms.Button();
			this.txtAutoFolder = new System.Windows.Forms.TextBox();
			this.label1 = new System.Windows.Forms.Label();
			this.txtAutoSuffix = new System.Windows.Forms.TextBox();
			this.chkAuto = new System.Windows.Forms.CheckBox();
			this.tabPage2 = new System.Windows.Forms.TabPage();
			this.chkMan = new System.Windows.Forms.CheckBox();
			this.tabControl2 = new System.Windows.Forms.TabControl();
			this.tabPage3 = new System.Windows.Forms.TabPage();
			this.myFileList = new System.Windows.Forms.ListBox();
			this.btnOpenFolder = new System.Windows.Forms.Button();
			this.btnClear = new System.Windows.Forms.Button();
			this.chkDelete = new System.Windows.Forms.CheckBox();
			this.tabPage4 = new System.Windows.Forms.TabPage();
			this.lblOffset = new System.Windows.Forms.Label();
			this.cboFilters = new System.Windows.Forms.ComboBox();
			this.btnunClear = new System.Windows.Forms.Button();
			this.txtunSource = new System.Windows.Forms.TextBox();
			this.lstunSource = new System.Windows.Forms.ListBox();
			this.btnunSource = new System.Windows.Forms.Button();
			this.btnunPack = new System.Windows.Forms.Button();
			this.tabControl3 = new System.Windows.Forms.TabControl();
			this.tabPage5 = new System.Windows.Forms.TabPage();
			this.label6 = new System.Windows.Forms.Label();
			this.txtunAutoOut = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.txtunAutoAlbum = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.txtunAutoArtist = new System.Windows.Forms.TextBox();
			this.btnunSetFolder = new System.Windows.Forms.Button();
			this.txtunAutoFolder = new System.Windows.Forms.TextBox();
			this.chkDeleteAlbum = new System.Windows.Forms.CheckBox();
			this.urlHome = new System.Windows.Forms.LinkLabel();
			this.urlPayPal = new System.Windows.Forms.LinkLabel();
			this.toolTip1 = new System.Windows.Forms.ToolTip(this.components);
			this.lblVersion = new System.Windows.Forms.Label();
			this.tabControl1.SuspendLayout();
			this.tabPage1.SuspendLayout();
			this.tabPage2.SuspendLayout();
			this.tabControl2.SuspendLayout();
			this.tabPage3.SuspendLayout();
			this.tabPage4.SuspendLayout();
			this.tabControl3.SuspendLayout();
			this.tabPage5.SuspendLayout();
			this.SuspendLayout();
			// 
			// btnPack
			// 
			this.btnPack.Location = new System.Drawing.Point(272, 472);
			this.btnPack.Name = "btnPack";
			this.btnPack.Size = new System.Drawing.Size(104, 24);
			this.btnPack.TabIndex = 0;
			this.btnPack.Text = "Go";
			this.btnPack.Click += new System.EventHandler(this.btnPack_Click);
			// 
			// btnOpen
			// 
			this.btnOpen.Location = new System.Drawing.Point(2, 11);
			this.btnOpen.Name = "btnOpen";
			this.btnOpen.Size = new System.Drawing.Size(76, 24);
			this.btnOpen.TabIndex = 1;
			this.btnOpen.Tag = "";
			this.btnOpen.Text = "Add File(s)";
			this.btnOpen.Click += new System.EventHandler(this.button1_Click);
			// 
			// txtDest
			// 
			this.txtDest.BackColor = System.Drawing.Color.White;
			this.txtDest.ForeColor = System.Drawing.Color.Black;
			this.txtDest.Location = new System.Drawing.Point(8, 58);
			this.txtDest.Name = "txtDest";
			this.txtDest.Size = new System.Drawing.Size(496, 20);
			this.txtDest.TabIndex = 4;
			this.txtDest.Text = "";
			this.txtDest.TextChanged += new System.EventHandler(this.txtDest_TextChanged);
			// 
			// btnDest
			// 
			this.btnDest.Location = new System.Drawing.Point(8, 29);
			this.btnDest.Name = "btnDest";
			this.btnDest.Size = new System.Drawing.Size(112, 24);
			this.btnDest.TabIndex = 3;
			this.btnDest.Text = "destination file";
			this.btnDest.Click += new System.EventHandler(this.btnDest_Click);
			// 
			// stbCopy
			// 
			this.stbCopy.Location = new System.Drawing.Point(0, 527);
			this.stbCopy.Name = "stbCopy";
			this.stbCopy.Size = new System.Drawing.Size(547, 24);
			this.stbCopy.TabIndex = 5;
			this.stbCopy.Text = "Copy Progress";
			// 
			// pbCopy
			// 
			this.pbCopy.Location = new System.Drawing.Point(72, 531);
			this.pbCopy.Name = "pbCopy";
			this.pbCopy.Size = new System.Drawing.Size(256, 16);
			this.pbCopy.TabIndex = 6;
			// 
			// timer1
			// 
			this.timer1.Enabled = true;
			this.timer1.Interval = 1000;
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// lstSources
			// 
			this.lstSources.AllowDrop = true;
			this.lstSources.BackColor = System.Drawing.Color.White;
			this.lstSources.ForeColor = System.Drawing.Color.Black;
			this.lstSources.HorizontalScrollbar = true;
			this.lstSources.Location = new System.Drawing.Point(84, 43);
			this.lstSources.Name = "lstSources";
			this.lstSources.Size = new System.Drawing.Size(444, 199);
			this.lstSources.TabIndex = 9;
			this.lstSources.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.lstSources_KeyPress);
			this.lstSources.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstSources_DragDrop);
			this.lstSources.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstSources_DragEnter);
			this.lstSources.SelectedIndexChanged += new System.EventHandler(this.lstSources_SelectedIndexChanged);
			// 
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Location = new System.Drawing.Point(3, 248);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(525, 216);
			this.tabControl1.TabIndex = 10;
			// 
			// tabPage1
			// 
			this.tabPage1.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage1.Controls.Add(this.chkFixDestFolder);
			this.tabPage1.Controls.Add(this.lblBitrate);
			this.tabPage1.Controls.Add(this.lblAutoPrefix);
			this.tabPage1.Controls.Add(this.txtAutoPrefix);
			this.tabPage1.Controls.Add(this.lblAutoOut);
			this.tabPage1.Controls.Add(this.txtAutoOut);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.txtAutoAlbum);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.txtAutoArtist);
			this.tabPage1.Controls.Add(this.btnSetFolder);
			this.tabPage1.Controls.Add(this.txtAutoFolder);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.txtAutoSuffix);
			this.tabPage1.Controls.Add(this.chkAuto);
			this.tabPage1.Location = new System.Drawing.Point(4, 22);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(517, 190);
			this.tabPage1.TabIndex = 0;
			this.tabPage1.Text = "Auto";
			// 
			// chkFixDestFolder
			// 
			this.chkFixDestFolder.Location = new System.Drawing.Point(122, 34);
			this.chkFixDestFolder.Name = "chkFixDestFolder";
			this.chkFixDestFolder.Size = new System.Drawing.Size(176, 16);
			this.chkFixDestFolder.TabIndex = 16;
			this.chkFixDestFolder.Text = "fixed output folder";
			this.chkFixDestFolder.Click += new System.EventHandler(this.chkFixDestFolder_Click);
			// 
			// lblBitrate
			// 
			this.lblBitrate.Location = new System.Drawing.Point(336, 40);
			this.lblBitrate.Name = "lblBitrate";
			this.lblBitrate.Size = new System.Drawing.Size(160, 16);
			this.lblBitrate.TabIndex = 15;
			this.lblBitrate.Text = "bitrate";
			// 
			// lblAutoPrefix
			// 
			this.lblAutoPrefix.Location = new System.Drawing.Point(248, 126);
			this.lblAutoPrefix.Name = "lblAutoPrefix";
			this.lblAutoPrefix.Size = new System.Drawing.Size(100, 16);
			this.lblAutoPrefix.TabIndex = 14;
			this.lblAutoPrefix.Text = "Album Prefix";
			// 
			// txtAutoPrefix
			// 
			this.txtAutoPrefix.BackColor = System.Drawing.Color.White;
			this.txtAutoPrefix.ForeColor = System.Drawing.Color.Black;
			this.txtAutoPrefix.Location = new System.Drawing.Point(248, 142);
			this.txtAutoPrefix.Name = "txtAutoPrefix";
			this.txtAutoPrefix.Size = new System.Drawing.Size(104, 20);
			this.txtAutoPrefix.TabIndex = 13;
			this.txtAutoPrefix.Text = "";
			this.toolTip1.SetToolTip(this.txtAutoPrefix, "use this if you want to prefix the album with a type such as (audio)");
			this.txtAutoPrefix.TextChanged += new System.EventHandler(this.txtAutoPrefix_TextChanged);
			// 
			// lblAutoOut
			// 
			this.lblAutoOut.Location = new System.Drawing.Point(8, 152);
			this.lblAutoOut.Name = "lblAutoOut";
			this.lblAutoOut.Size = new System.Drawing.Size(100, 16);
			this.lblAutoOut.TabIndex = 12;
			this.lblAutoOut.Text = "Final Output";
			// 
			// txtAutoOut
			// 
			this.txtAutoOut.Location = new System.Drawing.Point(8, 168);
			this.txtAutoOut.Name = "txtAutoOut";
			this.txtAutoOut.ReadOnly = true;
			this.txtAutoOut.Size = new System.Drawing.Size(496, 20);
			this.txtAutoOut.TabIndex = 11;
			this.txtAutoOut.Text = "";
			this.txtAutoOut.TextChanged += new System.EventHandler(this.txtAutoOut_TextChanged);
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(248, 84);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(100, 16);
			this.label3.TabIndex = 10;
			this.label3.Text = "Album";
			// 
			// txtAutoAlbum
			// 
			this.txtAutoAlbum.BackColor = System.Drawing.Color.White;
			this.txtAutoAlbum.ForeColor = System.Drawing.Color.Black;
			this.txtAutoAlbum.Location = new System.Drawing.Point(248, 100);
			this.txtAutoAlbum.Name = "txtAutoAlbum";
			this.txtAutoAlbum.Size = new System.Drawing.Size(232, 20);
			this.txtAutoAlbum.TabIndex = 9;
			this.txtAutoAlbum.Text = "";
			this.txtAutoAlbum.TextChanged += new System.EventHandler(this.txtAutoAlbum_TextChanged);
			// 
			// label2
			// 
			this.label2.Location = new System.Drawing.Point(8, 84);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(100, 16);
			this.label2.TabIndex = 8;
			this.label2.Text = "Artist";
			// 
			// txtAutoArtist
			// 
			this.txtAutoArtist.BackColor = System.Drawing.Color.White;
			this.txtAutoArtist.ForeColor = System.Drawing.Color.Black;
			this.txtAutoArtist.Location = new System.Drawing.Point(8, 100);
			this.txtAutoArtist.Name = "txtAutoArtist";
			this.txtAutoArtist.Size = new System.Drawing.Size(232, 20);
			this.txtAutoArtist.TabIndex = 7;
			this.txtAutoArtist.Text = "";
			this.txtAutoArtist.TextChanged += new System.EventHandler(this.txtAutoArtist_TextChanged);
			// 
			// btnSetFolder
			// 
			this.btnSetFolder.Location = new System.Drawing.Point(8, 29);
			this.btnSetFolder.Name = "btnSetFolder";
			this.btnSetFolder.Size = new System.Drawing.Size(112, 24);
			this.btnSetFolder.TabIndex = 5;
			this.btnSetFolder.Text = "destination folder";
			this.btnSetFolder.Click += new System.EventHandler(this.btnSetFolder_Click);
			// 
			// txtAutoFolder
			// 
			this.txtAutoFolder.Location = new System.Drawing.Point(8, 58);
			this.txtAutoFolder.Name = "txtAutoFolder";
			this.txtAutoFolder.ReadOnly = true;
			this.txtAutoFolder.Size = new System.Drawing.Size(496, 20);
			this.txtAutoFolder.TabIndex = 6;
			this.txtAutoFolder.Text = "";
			this.txtAutoFolder.TextChanged += new System.EventHandler(this.txtAutoFolder_TextChanged);
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(360, 126);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(100, 16);
			this.label1.TabIndex = 2;
			this.label1.Text = "Album Suffix";
			// 
			// txtAutoSuffix
			// 
			this.txtAutoSuffix.BackColor = System.Drawing.Color.White;
			this.txtAutoSuffix.ForeColor = System.Drawing.Color.Black;
			this.txtAutoSuffix.Location = new System.Drawing.Point(360, 142);
			this.txtAutoSuffix.Name = "txtAutoSuffix";
			this.txtAutoSuffix.Size = new System.Drawing.Size(104, 20);
			this.txtAutoSuffix.TabIndex = 1;
			this.txtAutoSuffix.Text = "";
			this.txtAutoSuffix.TextChanged += new System.EventHandler(this.txtAutoSuffix_TextChanged);
			// 
			// chkAuto
			// 
			this.chkAuto.Checked = true;
			this.chkAuto.CheckState = System.Windows.Forms.CheckState.Checked;
			this.chkAuto.Location = new System.Drawing.Point(8, 8);
			this.chkAuto.Name = "chkAuto";
			this.chkAuto.Size = new System.Drawing.Size(176, 16);
			this.chkAuto.TabIndex = 0;
			this.chkAuto.Text = "automatic file name";
			this.chkAuto.Click += new System.EventHandler(this.chkAuto_Click);
			// 
			// tabPage2
			// 
			this.tabPage2.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage2.Controls.Add(this.chkMan);
			this.tabPage2.Controls.Add(this.btnDest);
			this.tabPage2.Controls.Add(this.txtDest);
			this.tabPage2.Location = new System.Drawing.Point(4, 22);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(517, 190);
			this.tabPage2.TabIndex = 1;
			this.tabPage2.Text = "Manual";
			// 
			// chkMan
			// 
			this.chkMan.Location = new System.Drawing.Point(8, 8);
			this.chkMan.Name = "chkMan";
			this.chkMan.Size = new System.Drawing.Size(176, 16);
			this.chkMan.TabIndex = 1;
			this.chkMan.Text = "choose file name  manually";
			this.chkMan.Click += new System.EventHandler(this.chkMan_Click);
			// 
			// tabControl2
			// 
			this.tabControl2.Controls.Add(this.tabPage3);
			this.tabControl2.Controls.Add(this.tabPage4);
			this.tabControl2.Location = new System.Drawing.Point(3, 2);
			this.tabControl2.Name = "tabControl2";
			this.tabControl2.SelectedIndex = 0;
			this.tabControl2.ShowToolTips = true;
			this.tabControl2.Size = new System.Drawing.Size(544, 526);
			this.tabControl2.TabIndex = 11;
			this.tabControl2.Tag = "";
			// 
			// tabPage3
			// 
			this.tabPage3.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage3.Controls.Add(this.myFileList);
			this.tabPage3.Controls.Add(this.btnOpenFolder);
			this.tabPage3.Controls.Add(this.btnClear);
			this.tabPage3.Controls.Add(this.lstSources);
			this.tabPage3.Controls.Add(this.btnOpen);
			this.tabPage3.Controls.Add(this.btnPack);
			this.tabPage3.Controls.Add(this.tabControl1);
			this.tabPage3.Controls.Add(this.chkDelete);
			this.tabPage3.Location = new System.Drawing.Point(4, 22);
			this.tabPage3.Name = "tabPage3";
			this.tabPage3.Size = new System.Drawing.Size(536, 500);
			this.tabPage3.TabIndex = 0;
			this.tabPage3.Text = "Make Album";
			// 
			// myFileList
			// 
			this.myFileList.Location = new System.Drawing.Point(352, 8);
			this.myFileList.Name = "myFileList";
			this.myFileList.Size = new System.Drawing.Size(176, 30);
			this.myFileList.TabIndex = 13;
			this.myFileList.Visible = false;
			// 
			// btnOpenFolder
			// 
			this.btnOpenFolder.Location = new System.Drawing.Point(85, 11);
			this.btnOpenFolder.Name = "btnOpenFolder";
			this.btnOpenFolder.Size = new System.Drawing.Size(76, 24);
			this.btnOpenFolder.TabIndex = 12;
			this.btnOpenFolder.Text = "Add Folder";
			this.btnOpenFolder.Click += new System.EventHandler(this.btnOpenFolder_Click);
			// 
			// btnClear
			// 
			this.btnClear.Location = new System.Drawing.Point(424, 472);
			this.btnClear.Name = "btnClear";
			this.btnClear.Size = new System.Drawing.Size(104, 24);
			this.btnClear.TabIndex = 11;
			this.btnClear.Text = "Clear";
			this.btnClear.Click += new System.EventHandler(this.btnClear_Click);
			// 
			// chkDelete
			// 
			this.chkDelete.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.chkDelete.Location = new System.Drawing.Point(176, 16);
			this.chkDelete.Name = "chkDelete";
			this.chkDelete.Size = new System.Drawing.Size(168, 16);
			this.chkDelete.TabIndex = 17;
			this.chkDelete.Text = "delete source file(s)";
			this.toolTip1.SetToolTip(this.chkDelete, "delete the source file(s) after packing...");
			this.chkDelete.Click += new System.EventHandler(this.chkDelete_Click);
			// 
			// tabPage4
			// 
			this.tabPage4.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage4.Controls.Add(this.lblOffset);
			this.tabPage4.Controls.Add(this.cboFilters);
			this.tabPage4.Controls.Add(this.btnunClear);
			this.tabPage4.Controls.Add(this.txtunSource);
			this.tabPage4.Controls.Add(this.lstunSource);
			this.tabPage4.Controls.Add(this.btnunSource);
			this.tabPage4.Controls.Add(this.btnunPack);
			this.tabPage4.Controls.Add(this.tabControl3);
			this.tabPage4.Controls.Add(this.chkDeleteAlbum);
			this.tabPage4.Location = new System.Drawing.Point(4, 22);
			this.tabPage4.Name = "tabPage4";
			this.tabPage4.Size = new System.Drawing.Size(536, 500);
			this.tabPage4.TabIndex = 1;
			this.tabPage4.Text = "Unpack Album";
			// 
			// lblOffset
			// 
			this.lblOffset.Location = new System.Drawing.Point(0, 48);
			this.lblOffset.Name = "lblOffset";
			this.lblOffset.Size = new System.Drawing.Size(72, 16);
			this.lblOffset.TabIndex = 19;
			this.lblOffset.Text = "Offset Filter";
			// 
			// cboFilters
			// 
			this.cboFilters.BackColor = System.Drawing.Color.White;
			this.cboFilters.ForeColor = System.Drawing.Color.Black;
			this.cboFilters.Items.AddRange(new object[] {
															"default",
															"TaltaLorv1",
															"ALBW",
															"winamp1",
															"winamp2"});
			this.cboFilters.Location = new System.Drawing.Point(1, 64);
			this.cboFilters.Name = "cboFilters";
			this.cboFilters.Size = new System.Drawing.Size(79, 21);
			this.cboFilters.TabIndex = 18;
			this.cboFilters.Text = "default";
			this.cboFilters.SelectedIndexChanged += new System.EventHandler(this.cboFilters_SelectedIndexChanged);
			// 
			// btnunClear
			// 
			this.btnunClear.Location = new System.Drawing.Point(424, 472);
			this.btnunClear.Name = "btnunClear";
			this.btnunClear.Size = new System.Drawing.Size(104, 24);
			this.btnunClear.TabIndex = 17;
			this.btnunClear.Text = "Clear";
			this.btnunClear.Click += new System.EventHandler(this.btnunClear_Click);
			// 
			// txtunSource
			// 
			this.txtunSource.AllowDrop = true;
			this.txtunSource.Location = new System.Drawing.Point(84, 12);
			this.txtunSource.Name = "txtunSource";
			this.txtunSource.ReadOnly = true;
			this.txtunSource.Size = new System.Drawing.Size(356, 20);
			this.txtunSource.TabIndex = 13;
			this.txtunSource.Text = "";
			this.txtunSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.txtunSource_DragDrop);
			this.txtunSource.TextChanged += new System.EventHandler(this.txtunSource_TextChanged);
			this.txtunSource.DragEnter += new System.Windows.Forms.DragEventHandler(this.txtunSource_DragEnter);
			// 
			// lstunSource
			// 
			this.lstunSource.AllowDrop = true;
			this.lstunSource.BackColor = System.Drawing.Color.White;
			this.lstunSource.ForeColor = System.Drawing.Color.Black;
			this.lstunSource.Location = new System.Drawing.Point(84, 43);
			this.lstunSource.Name = "lstunSource";
			this.lstunSource.Size = new System.Drawing.Size(444, 199);
			this.lstunSource.TabIndex = 15;
			this.lstunSource.DragDrop += new System.Windows.Forms.DragEventHandler(this.lstunSource_DragDrop);
			this.lstunSource.DragEnter += new System.Windows.Forms.DragEventHandler(this.lstunSource_DragEnter);
			// 
			// btnunSource
			// 
			this.btnunSource.Location = new System.Drawing.Point(2, 11);
			this.btnunSource.Name = "btnunSource";
			this.btnunSource.Size = new System.Drawing.Size(76, 24);
			this.btnunSource.TabIndex = 12;
			this.btnunSource.Text = "Open Album";
			this.btnunSource.Click += new System.EventHandler(this.btnunSource_Click);
			// 
			// btnunPack
			// 
			this.btnunPack.Location = new System.Drawing.Point(272, 472);
			this.btnunPack.Name = "btnunPack";
			this.btnunPack.Size = new System.Drawing.Size(104, 24);
			this.btnunPack.TabIndex = 11;
			this.btnunPack.Text = "Go";
			this.btnunPack.Click += new System.EventHandler(this.btnunPack_Click);
			// 
			// tabControl3
			// 
			this.tabControl3.Controls.Add(this.tabPage5);
			this.tabControl3.Location = new System.Drawing.Point(3, 248);
			this.tabControl3.Name = "tabControl3";
			this.tabControl3.SelectedIndex = 0;
			this.tabControl3.Size = new System.Drawing.Size(525, 216);
			this.tabControl3.TabIndex = 16;
			// 
			// tabPage5
			// 
			this.tabPage5.BackColor = System.Drawing.SystemColors.Control;
			this.tabPage5.Controls.Add(this.label6);
			this.tabPage5.Controls.Add(this.txtunAutoOut);
			this.tabPage5.Controls.Add(this.label4);
			this.tabPage5.Controls.Add(this.txtunAutoAlbum);
			this.tabPage5.Controls.Add(this.label5);
			this.tabPage5.Controls.Add(this.txtunAutoArtist);
			this.tabPage5.Controls.Add(this.btnunSetFolder);
			this.tabPage5.Controls.Add(this.txtunAutoFolder);
			this.tabPage5.Location = new System.Drawing.Point(4, 22);
			this.tabPage5.Name = "tabPage5";
			this.tabPage5.Size = new System.Drawing.Size(517, 190);
			this.tabPage5.TabIndex = 0;
			this.tabPage5.Text = "Auto";
			// 
			// label6
			// 
			this.label6.Location = new System.Drawing.Point(8, 152);
			this.label6.Name = "label6";
			this.label6.Size = new System.Drawing.Size(100, 16);
			this.label6.TabIndex = 13;
			this.label6.Text = "Final Output";
			// 
			// txtunAutoOut
			// 
			this.txtunAutoOut.Location = new System.Drawing.Point(8, 168);
			this.txtunAutoOut.Name = "txtunAutoOut";
			this.txtunAutoOut.ReadOnly = true;
			this.txtunAutoOut.Size = new System.Drawing.Size(496, 20);
			this.txtunAutoOut.TabIndex = 11;
			this.txtunAutoOut.Text = "";
			this.txtunAutoOut.TextChanged += new System.EventHandler(this.txtunAutoOut_TextChanged);
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(248, 84);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(100, 16);
			this.label4.TabIndex = 10;
			this.label4.Text = "Album";
			// 
			// txtunAutoAlbum
			// 
			this.txtunAutoAlbum.BackColor = System.Drawing.Color.White;
			this.txtunAutoAlbum.Location = new System.Drawing.Point(248, 100);
			this.txtunAutoAlbum.Name = "txtunAutoAlbum";
			this.txtunAutoAlbum.Size = new System.Drawing.Size(232, 20);
			this.txtunAutoAlbum.TabIndex = 9;
			this.txtunAutoAlbum.Text = "";
			this.txtunAutoAlbum.TextChanged += new System.EventHandler(this.txtunAutoAlbum_TextChanged);
			// 
			// label5
			// 
			this.label5.Location = new System.Drawing.Point(8, 84);
			this.label5.Name = "label5";
			this.label5.Size = new System.Drawing.Size(100, 16);
			this.label5.TabIndex = 8;
			this.label5.Text = "Artist";
			// 
			// txtunAutoArtist
			// 
			this.txtunAutoArtist.Location = new System.Drawing.Point(8, 100);
			this.txtunAutoArtist.Name = "txtunAutoArtist";
			this.txtunAutoArtist.ReadOnly = true;
			this.txtunAutoArtist.Size = new System.Drawing.Size(232, 20);
			this.txtunAutoArtist.TabIndex = 7;
			this.txtunAutoArtist.Text = "";
			this.txtunAutoArtist.TextChanged += new System.EventHandler(this.txtunAutoArtist_TextChanged);
			// 
			// btnunSetFolder
			// 
			this.btnunSetFolder.Location = new System.Drawing.Point(8, 29);
			this.btnunSetFolder.Name = "btnunSetFolder";
			this.btnunSetFolder.Size = new System.Drawing.Size(112, 24);
			this.btnunSetFolder.TabIndex = 5;
			this.btnunSetFolder.Text = "destination folder";
			this.btnunSetFolder.Click += new System.EventHandler(this.btnunSetFolder_Click);
			// 
			// txtunAutoFolder
			// 
			this.txtunAutoFolder.Location = new System.Drawing.Point(8, 58);
			this.txtunAutoFolder.Name = "txtunAutoFolder";
			this.txtunAutoFolder.ReadOnly = true;
			this.txtunAutoFolder.Size = new System.Drawing.Size(496, 20);
			this.txtunAutoFolder.TabIndex = 6;
			this.txtunAutoFolder.Text = "";
			this.txtunAutoFolder.TextChanged += new System.EventHandler(this.txtunAutoFolder_TextChanged);
			// 
			// chkDeleteAlbum
			// 
			this.chkDeleteAlbum.Location = new System.Drawing.Point(448, 16);
			this.chkDeleteAlbum.Name = "chkDeleteAlbum";
			this.chkDeleteAlbum.Size = new System.Drawing.Size(88, 16);
			this.chkDeleteAlbum.TabIndex = 18;
			this.chkDeleteAlbum.Text = "delete album";
			this.toolTip1.SetToolTip(this.chkDeleteAlbum, "delete the source album after unpacking...");
			this.chkDeleteAlbum.Click += new System.EventHandler(this.chkDeleteAlbum_Click);
			// 
			// urlHome
			// 
			this.urlHome.Font = new System.Drawing.Font("Tempus Sans ITC", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlHome.Location = new System.Drawing.Point(336, 532);
			this.urlHome.Name = "urlHome";
			this.urlHome.Size = new System.Drawing.Size(144, 16);
			this.urlHome.TabIndex = 14;
			this.urlHome.TabStop = true;
			this.urlHome.Text = "TaltaLor Homepage";
			this.urlHome.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlHome_LinkClicked);
			// 
			// urlPayPal
			// 
			this.urlPayPal.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.urlPayPal.Location = new System.Drawing.Point(392, 0);
			this.urlPayPal.Name = "urlPayPal";
			this.urlPayPal.Size = new System.Drawing.Size(144, 16);
			this.urlPayPal.TabIndex = 15;
			this.urlPayPal.TabStop = true;
			this.urlPayPal.Text = "make a PayPal Donation";
			this.urlPayPal.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.urlPayPal_LinkClicked);
			// 
			// lblVersion
			// 
			this.lblVersion.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
			this.lblVersion.Location = new System.Drawing.Point(480, 536);
			this.lblVersion.Name = "lblVersion";
			this.lblVersion.Size = new System.Drawing.Size(40, 16);
			this.lblVersion.TabIndex = 16;
			this.lblVersion.Text = "v";
			// 
			// Form1
			// 
			this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
			this.BackColor = System.Drawing.SystemColors.Control;
			this.ClientSize = new System.Drawing.Size(547, 551);
			this.Controls.Add(this.lblVersion);
			this.Controls.Add(this.urlPayPal);
			this.Controls.Add(this.urlHome);
			this.Controls.Add(this.tabControl2);
			this.Controls.Add(this.pbCopy);
			this.Controls.Add(this.stbCopy);
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(555, 585);
			this.Name = "Form1";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = ".:MP3 Album Maker";
			this.Resize += new System.EventHandler(this.Form1_Resize);
			this.Load += new System.EventHandler(this.Form1_Load);
			this.Activated += new System.EventHandler(this.Form1_Activated);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.tabControl2.ResumeLayout(false);
			this.tabPage3.ResumeLayout(false);
			this.tabPage4.ResumeLayout(false);
			this.tabControl3.ResumeLayout(false);
			this.tabPage5.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion






		/// <summary>
		/// The main entry point for the application.
		/// </summary>
        /// 

		[STAThread]
        public static void Main(string[] args)
		{
			// Windows Forms needs this STAThread thread for its dialogs and drag and drop. The
			// arguments are passed on to the constructor.
			Application.Run(new Form1(args));
		}
        //private functions
        private bool check_dependencies()
        {
            // Checks the bare-prefix ".pdt" file, the interop assembly that get_bitrate uses, and
            // one blank file per strbitrates index. The first missing file is reported and false
            // is returned.
            if (!System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\" + strBlank_File + ".pdt")) 
            {
                System.Windows.Forms.MessageBox.Show(strBlank_File + ".pdt is missing\n program will now close");
                return false;
            }
            if (!System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\Interop.QuartzTypeLib.dll")) 
            {
                System.Windows.Forms.MessageBox.Show("Interop.QuartzTypeLib.dll is missing\n program will now close");
                return false;
            }
            // Expects one file per index, from prefix + "0.pdt" through prefix + "7.pdt", so
            // adding an entry to strbitrates needs a matching data file or the program won't
            // start.
            for (int i = 0; i < strbitrates.Length; i++)
                if (!System.IO.File.Exists(System.Windows.Forms.Application.StartupPath + "\\" + strBlank_File + i.ToString() + ".pdt")) 
                {
                    System.Windows.Forms.MessageBox.Show(strBlank_File + i.ToString() + ".pdt is missing\n program will now close");
                    return false;
                }
                    

            return true;

        }

        private void Command_Line(string[] args)
        {
            // More than one argument is treated as a list of tracks to pack. add_file_to_list
            // drops anything that isn't an existing .mp3 or folder, update_Auto names the output
            // from the first file, and the process exits after the pack.
            if (args.Length > 1)
            {
                this.add_file_to_list(args);
                this.Start_Pack();
                System.Environment.Exit(0);
            }
            else
            {
                // A single argument is either an album to preview on the unpack tab or a folder
                // whose top-level files are packed.
                string strArg = args[0];


                if (System.IO.File.Exists(strArg))
                {
                    tabControl2.SelectedTab = tabPage4;

                    // strunreadPath must be set before txtunSource.Text, because the TextChanged
                    // handler previews from strunreadPath.
                    strunreadPath = strArg;
                    txtunSource.Text = strunreadPath;
                }
                else if (System.IO.Directory.Exists(strArg))
                {
                    // Sorted so the tracks are packed in name order; add_file_to_list drops the
                    // files that aren't MP3s.
                    string[] strfArg = System.IO.Directory.GetFiles(strArg);
                    System.Array.Sort(strfArg);
                    this.add_file_to_list(strfArg);
                    this.Start_Pack();
                    System.Environment.Exit(0);
                }

            }
        }

        //tag header
        private byte[] tag_writer(string strTagHead, string strTag) 
        {
            chrTagBuffer = new char[strTag.Length];
            for(int i = 0; i < strTag.Length; i++)
                chrTagBuffer[i] = System.Convert.ToChar(strTag.Substring(i, 1));
            
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();
            
            // Eleven-byte frame header: bytes 0-3 hold the frame ID, 6 and 7 hold the size, and
            // the rest stay zero. That includes byte 10, which file_Join writes just ahead of the
            // text.
            byteTagBuffer = new byte[11];

            for(int j = 0; j < 4; j++)
                byteTagBuffer[j] = System.Convert.ToByte(System.Convert.ToChar(strTagHead.Substring(j, 1)));
            
            // One more than the UTF-8 byte count, to cover byte 10 of the header; "Live" gives 4 +
            // 1 = 5.
            int iTagSize = encoding.GetByteCount(strTag) + 1; 
            
            // Splits the size into two 7-bit halves: 5 gives 0 and 5, and 200 gives 1 and 72. A
            // size of 32768 or more makes Convert.ToByte throw OverflowException.
            byteTagBuffer[6] = System.Convert.ToByte(iTagSize / 128);
            byteTagBuffer[7] = System.Convert.ToByte(iTagSize % 128);
            
            return byteTagBuffer;
        }// end tag_writer

        //tag text
        private byte[] tag_writer_text(string strTag) 
        {

            //create UTF-8 encoding
            System.Text.UTF8Encoding encoding = new System.Text.UTF8Encoding();

            //now get the string into a byte[]
            int byteCount = encoding.GetByteCount(strTag);


            chrTagBuffer = new char[byteCount];
            for(int i = 0; i < strTag.Length; i++)
                chrTagBuffer[i] = System.Convert.ToChar(strTag.Substring(i, 1));
            
            // Returns the same UTF-8 bytes that tag_writer counted for this string, so the size in
            // the header matches what follows it. The call also replaces the shared byteTagBuffer.
            byteTagBuffer = encoding.GetBytes(strTag);

            
            return byteTagBuffer;
        }// end tag_writer
        //URL tag
        private byte[] tag_writer_URL(string strTagHead, string strTag) 
        {
            // Header and text go in one buffer: the ID in bytes 0-3, the size in 6 and 7, zeros in
            // 10 and 11, and then the text from offset iFileCount (12). Each character becomes one
            // byte, so a character above 255 makes Convert.ToByte throw.
            byteTagBuffer = new byte[iFileCount +strTag.Length];
            for(int j = 0; j < 4; j++)
                byteTagBuffer[j] = System.Convert.ToByte(System.Convert.ToChar(strTagHead.Substring(j, 1)));
            
            // The size counts the text plus the two zero bytes 10 and 11, so a 30-character URL
            // gives 32, written as 0 and 32.
            int iTagSize = strTag.Length + 2; //contained text length + 1 unicode encoding bit
            
            byteTagBuffer[6] = System.Convert.ToByte(iTagSize / 128);
            byteTagBuffer[7] = System.Convert.ToByte(iTagSize % 128);

            for (int k = 0; k < strTag.Length; k++)
                byteTagBuffer[k + iFileCount] = System.Convert.ToByte(System.Convert.ToChar(strTag.Substring(k, 1)));
            
            return byteTagBuffer;
        }// end tag_writer
        //====================
        //pack files
        private void file_Join(string dest_File)
        {
            //write file from many chunks into one big file
            //dest_File = full path to file
            //iByteChunk = number of bytes to write at a time
            int iBuffer = iByteChunk;
            int iSize;
            int iPackReadCount;

            //create file stream
            System.IO.FileStream fsWrite = new System.IO.FileStream(dest_File, System.IO.FileMode.Create, System.IO.FileAccess.Write);
            // Layout written, in order: a 10-byte ID3 header, three text frames and a URL frame,
            // the 5-byte marker, the blank data, the 12-byte track count, one 501-wide entry per
            // track, and then each track's bytes. read_Album walks this same layout, so any change
            // here needs the same change there.
            System.IO.BinaryWriter bwWrite = new System.IO.BinaryWriter(fsWrite);

            //intial chunk to include id3 tag
            byteFileBuffer = new byte[10];

            //write id3 tag header
            byteFileBuffer[0] = System.Convert.ToByte(System.Convert.ToChar("I"));
            byteFileBuffer[1] = System.Convert.ToByte(System.Convert.ToChar("D"));
            byteFileBuffer[2] = System.Convert.ToByte(System.Convert.ToChar("3"));
            // Bytes 3 and 4 hold version 3.0. Byte 5, the flags, stays zero from new byte[], and
            // bytes 6-9 hold the size.
            byteFileBuffer[3] = 3;
            byteFileBuffer[4] = 0;
            byteFileBuffer[6] = 0;
            byteFileBuffer[7] = 0;
               
            //create a tag to find the size of the ID3 tag
            //TALB Album title
            //TPE1 Artist
            //WXXX own URL
            // total size of all tags and text...

           int iTotalSize = 
                    22 +
                    (strAutoAlbum.Length * 2) +
                    (11 + strAutoArtist.Length) +
                    (iFileCount + strURL.Length); // TIT2
               
                    
            // Only the two low size bytes are written, as 7-bit halves. The readers rebuild the
            // size as b6*2097152 + b7*16384 + b8*128 + b9, so 0, 0, 2, 44 reads back as 300. A
            // total of 32768 or more makes Convert.ToByte throw.
            byteFileBuffer[8] = System.Convert.ToByte(iTotalSize / 128);
            byteFileBuffer[9] = System.Convert.ToByte(iTotalSize % 128);

            //write header
            bwWrite.Write(byteFileBuffer);
            byteFileBuffer = null;

            //write tags
            //TIT2
            bwWrite.Write(tag_writer("TIT2", strAutoAlbum));
            // TIT2 and TALB both carry the album name, each as a header followed by its UTF-8
            // text.
            bwWrite.Write(tag_writer_text(strAutoAlbum));
            byteTagBuffer = null;
            chrTagBuffer = null;


            //TALB - album title
            bwWrite.Write(tag_writer("TALB", strAutoAlbum));
            bwWrite.Write(tag_writer_text(strAutoAlbum));
            byteTagBuffer = null;
            chrTagBuffer = null;


            //TPE1 - artist
            bwWrite.Write(tag_writer("TPE1", strAutoArtist));
            bwWrite.Write(tag_writer_text(strAutoArtist));
            byteTagBuffer = null;
            chrTagBuffer = null;

            //WXXX URL
            bwWrite.Write(tag_writer_URL("WXXX", strURL));
            byteTagBuffer = null;

            //MP3AlbumMaker
            //read the blank MP3 data from the data file and write to start of this album
            //clean up after each read
            byteFileBuffer = new byte[5];
            // Five-byte marker between the tags and the blank data. read_Album's default scan
            // locates the blank data by the marker's last four bytes.
            byteFileBuffer[0] = 255;
            byteFileBuffer[1] = 0;
            byteFileBuffer[2] = 255;
            byteFileBuffer[3] = 0;
            byteFileBuffer[4] = 255;
            bwWrite.Write(byteFileBuffer);
            byteFileBuffer = null;

            // strBlank_File is the name update_Auto built, such as the prefix plus "2.pdt". Before
            // update_Auto runs, it holds the bare prefix with no extension.
            string pathBlank = System.Windows.Forms.Application.StartupPath + "\\" + strBlank_File;
            System.IO.FileStream fsBlank = new System.IO.FileStream(pathBlank, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.BinaryReader brBlank = new System.IO.BinaryReader(fsBlank);
            System.IO.FileInfo infoBlank = new System.IO.FileInfo(pathBlank);
            
            double length_test = infoBlank.Length;
            // Convert.ToInt16 limits the blank file to 32767 bytes; a longer file throws
            // OverflowException before anything is read.
            byteFileBuffer = new byte[System.Convert.ToInt16(length_test)];
            byteFileBuffer = brBlank.ReadBytes(System.Convert.ToInt16(length_test));
            bwWrite.Write(byteFileBuffer);
            brBlank.Close();
            fsBlank.Close();
            //clean up
            fsBlank = null;
            brBlank = null;
            byteFileBuffer = null;
            pathBlank = null;
            //end MP3AlbumMaker data

            
            //=============Create Offset chunk
            //write number of source files
            byteFileBuffer = new byte[iFileCount];
            // The count field starts as 12 spaces and its digits overwrite the start, so 3 tracks
            // give "3" followed by 11 spaces. Convert.ToInt32 in read_Album accepts the trailing
            // spaces.
            for (int iN = 0; iN < byteFileBuffer.Length; iN++)
            {
                char chrTemp = System.Convert.ToChar(" ");
                byteFileBuffer[iN] = System.Convert.ToByte(chrTemp);
            }

            string strFileCount = myFileList.Items.Count.ToString();
            for (int iN = 0; iN < strFileCount.Length; iN++)
            {
                char chrTemp = System.Convert.ToChar(strFileCount.Substring(iN, 1));
                byteFileBuffer[iN] = System.Convert.ToByte(chrTemp);
            }

            bwWrite.Write(byteFileBuffer);
            byteFileBuffer = null;
            //file write positions offset - size / 10000
            double dOffset = (System.Convert.ToDouble(iFileCount + (myFileList.Items.Count * iFileNameSpace))) / 10000F;
            double[] dFileSize = new double[myFileList.Items.Count];
            //create the file chunk names - size / 10000
            for (int i = 0; i < myFileList.Items.Count; i++)
            {
                string strPath = System.Convert.ToString(myFileList.Items[i]);
                byteFileBuffer = new byte[iFileNameSpace];
                chrFileBuffer = new char[iFileNameSpace];
                for (int n = 0; n < byteFileBuffer.Length; n++)
                {
                    char chrTemp = System.Convert.ToChar(" ");
                    byteFileBuffer[n] = System.Convert.ToByte(chrTemp);
                    chrFileBuffer[n] = chrTemp;
                }
                 
                System.IO.FileInfo infoLen = new System.IO.FileInfo(strPath);
                // A track moved since it was listed counts as empty here; opening it below fails
                // and aborts the pack.
                dFileSize[i] = (System.Convert.ToDouble(infoLen.Exists ? infoLen.Length : 0)) / 10000F;
                // Each later offset adds the previous track's size: after a first track of 4800000
                // bytes, the second offset is 0.1515 + 480 = 480.1515.
                if (i != 0)
                {
                    dOffset += dFileSize[i - 1];
                }
                // Entry text is the size, "[][]", the offset, "[][]" and the file name, such as
                // "480[][]0.1515[][]a.mp3", followed by space padding. An entry longer than 501
                // characters throws IndexOutOfRangeException in the loop below.
                string strSource = dFileSize[i].ToString() + "[][]" + dOffset.ToString() + "[][]" + infoLen.Name;
                
                for (int n = 0; n < strSource.Length; n++)
                {
                    char chrTemp = System.Convert.ToChar(strSource.Substring(n, 1));
                    chrFileBuffer[n] = chrTemp;
                }
                //=============
                bwWrite.Write(chrFileBuffer);
                byteFileBuffer = null;
                
                infoLen = null;
            }
            
            double dLen = 0;
            for (int i = 0; i < dFileSize.Length; i++)
                dLen += dFileSize[i];

            //get output file size
            System.IO.FileInfo infoOut = new System.IO.FileInfo(dest_File);
            int iCount;

            for (int i = 0; i < myFileList.Items.Count; i++)
            {
                iBuffer = iByteChunk;
                string source_File = System.Convert.ToString(myFileList.Items[i]);
                // Selects the track being copied. The pack button reads "Abort Copy" at this
                // point, so lstSources_SelectedIndexChanged doesn't rerun update_Auto.
                lstSources.SelectedIndex = i;
                System.IO.FileStream fsRead;
                // A track moved or locked since it was listed aborts the pack, and the partial
                // album is deleted as an abort click does.
                try
                {
                    fsRead = new System.IO.FileStream(source_File, System.IO.FileMode.Open, System.IO.FileAccess.Read);
                }
                //source read error
                catch (System.Exception)
                {
                    System.Windows.Forms.MessageBox.Show(this, "Unable to read:\n" + source_File, "File Read Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                    bAbort = true;
                    fsWrite.Close();
                    // break leaves the track loop, so no later track is opened. bAbort stays set,
                    // which also stops the source deletion below.
                    System.IO.File.Delete(dest_File);
                    break;
                }
                System.IO.BinaryReader brRead = new System.IO.BinaryReader(fsRead);

                iPackReadCount = 0;
                pbCopy.Value = 0;

                //read source file into memory
                //read in from top
                iSize = System.Convert.ToInt32(fsRead.Length);
                iCount = iSize;
                // A zero-length track skips this loop, so the progress division never sees a zero
                // size.
                while (iCount != 0)
                {
                    // Once bAbort is set, each remaining track is opened and closed here without
                    // writing, because this test comes first in the loop. Closing the stream again
                    // and deleting a missing file don't throw.
                    if (bAbort)
                    {
                        fsWrite.Close();
                        System.IO.File.Delete(dest_File);
                        break;                      
                    }

                    // The last chunk shrinks to what is left, such as 3995 bytes of a 200000-byte
                    // track.
                    if (iBuffer > iCount) iBuffer = iCount;

                    //chunk the read and write it
                    byteFileBuffer = new byte[iBuffer];
                    byteFileBuffer = brRead.ReadBytes(iBuffer);
                    try
                    {
                        bwWrite.Write(byteFileBuffer);
                        iPackReadCount = iPackReadCount + iBuffer;
                        iCount = iSize - iPackReadCount;
                        double dTemp = ((System.Convert.ToDouble(iPackReadCount)) / (System.Convert.ToDouble(iSize))) * 100;
                        pbCopy.Value = System.Convert.ToInt32(dTemp);
                        // DoEvents lets clicks run during the copy, which is how a second click on
                        // btnPack reaches Start_Pack and sets bAbort. disable_controls leaves
                        // btnPack enabled for this.
                        System.Windows.Forms.Application.DoEvents();
                    } 
                    //disk write error
                    catch (System.IO.IOException )
                    {
                        System.Windows.Forms.MessageBox.Show(this, "disk write error, check you have enough disk space and access to the specified disk", "Disk Write Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                        // The counters don't advance after a failed write. The next pass sees
                        // bAbort, then closes and deletes the album.
                        bAbort = true;                        
                    }

                }//end while

                fsRead.Close();
                brRead.Close();
                fsRead = null;
                brRead = null;

            }

            
            bwWrite.Close();
            fsWrite.Close();
            bwWrite = null;
            fsWrite = null;
            // Sources are deleted only after a pack that ran to the end. A failed delete is
            // reported and the rest carry on, and both lists are cleared afterwards.
            if (bDeleteSource)
            {
                if (!bAbort)
                {
                    for (int i = 0; i < myFileList.Items.Count; i++)
                    {
                        string strPath = System.Convert.ToString(myFileList.Items[i]);
                        try
                        {
                            System.IO.File.Delete(strPath);
                        }
                        catch (System.Exception)
                        {
                            System.Windows.Forms.MessageBox.Show (this, "Unable to delete:\n" + lstSources.Items[i], "File Delete Error");
                        }
                    }
                    lstSources.Items.Clear();
                    myFileList.Items.Clear();
                }
            }

            // Restores the idle text, so the next click on btnPack starts a new pack.
            btnPack.Text = strGo;
            pbCopy.Value = 0;
            enable_controls();
        }

        //pack button clicked
        private void btnPack_Click(object sender, System.EventArgs e)
        {
            // The same button both starts and aborts a pack; Start_Pack tells the two apart by the
            // button's text.
            this.Start_Pack();
        }

        private void Start_Pack()
        {
            // A listed track with the output's own path, compared ignoring case, blocks the pack:
            // creating the output with FileMode.Create would empty that track before it is read.
            bool bGotSource = false;
            //confirm you havent named the save file as a source file
            for (int i = 0; i < myFileList.Items.Count; i++)
            {
                string strCheck = myFileList.Items[i].ToString();
                if (strwritePath != null && strCheck.ToLower() == strwritePath.ToLower())
                { 
                    bGotSource = true;
                    System.Windows.Forms.MessageBox.Show("You have a file in the list which is the same as the output file\n\tplease remove it from the list");
                }
            }

            // Nothing happens without tracks or a destination. strwritePath stays null until a
            // track is listed in automatic mode or a file is chosen in manual mode.
            if (myFileList.Items.Count != 0 && strwritePath != null && !bGotSource)
            {
                //or is it the cancel button
                string chk = "Abort Copy";
                // A click while a pack runs only sets bAbort. The file_Join loop already running
                // under DoEvents sees the flag on its next chunk.
                if (btnPack.Text == chk)
                    bAbort = true; 
                else
                {
                    //or a legit pack
                    //check the output folder structure
                    bool bPathFail = false;
                    try
                    {
                        // create the output file
                        System.IO.FileStream fsT = new System.IO.FileStream(strwritePath, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                        // Creating and closing the output proves the path is writable before the
                        // long copy; file_Join then creates the file again.
                        fsT.Close();
                    }
                    catch (System.Exception)
                    {//this will should only be from an illegal path
                        System.Windows.Forms.MessageBox.Show(null, "Unable to create path:\n" + strwritePath + "\nplease enter a legal path that is not read-only and try again", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                        bPathFail = true;
                    }
                    // Runs even when the path check failed; its own catch keeps a bad path from
                    // raising an exception here.
                    this.check_DiskSpace();

                    if (!bPathFail)
                    {
                        bAbort = false;
                        btnPack.Text = chk;
                        disable_controls();
                        // Repaints the new button text at once, because file_Join then keeps the
                        // UI thread busy.
                        btnPack.Refresh();
                        this.file_Join(strwritePath);
                    }


                }
            }
        }
        private void check_DiskSpace()
        {
            // Warns when the drive that holds the output has less free space than the tracks
            // take. The pack goes on either way.
            try
            {
                // Takes the summed track sizes as the space needed; the album also holds its
                // header, blank data and offset table beyond this sum. A missing track throws from
                // FileInfo.Length, and the catch then skips the warning.
                double dNeeded = 0;
                for (int i = 0; i < myFileList.Items.Count; i++)
                    dNeeded += new System.IO.FileInfo(System.Convert.ToString(myFileList.Items[i])).Length;

                // DriveInfo is built from the full output path. A path it can't map to a drive
                // throws, and the catch below ends the check.
                System.IO.DriveInfo infoDrive = new System.IO.DriveInfo(System.IO.Path.GetFullPath(strwritePath));
                if (infoDrive.AvailableFreeSpace < dNeeded)
                    System.Windows.Forms.MessageBox.Show(this, "there may not be enough disk space for the album:\n" + strwritePath, "Disk Space", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);
            }
            catch (System.Exception)
            {//no drive to measure, such as for an illegal path
            }
        }


        //open file
        private void button1_Click(object sender, System.EventArgs e)
        {
            this.source_Open();
        }
        private void source_Open()
        {
            System.Windows.Forms.OpenFileDialog fBox = new System.Windows.Forms.OpenFileDialog();
            fBox.Filter = "MP3 Files (*.mp3)|*.mp3";
            fBox.Multiselect = true;
            if (strCurrentSourceFolder != "")
                fBox.InitialDirectory = strCurrentSourceFolder;
            // The dialog result is ignored: after a cancel FileNames is empty, so nothing is
            // added.
            fBox.ShowDialog();

            //loop through Name and save as List//
            string[] strList = fBox.FileNames;
            // Sorted by full path, which fixes the track order in the album.
            System.Array.Sort(strList);
            add_file_to_list(strList);
        }



        //open folder button
        private void btnOpenFolder_Click(object sender, System.EventArgs e)
        {
            this.source_OpenFolder();

        }
        private void source_OpenFolder()
        {
            // strCurrentSourceFolder takes the browser's result whether or not a folder was
            // chosen; the folder's files are added only when GotFolder is true.
            SELRARIA.FolderBrowser fBox = new SELRARIA.FolderBrowser(strCurrentSourceFolder);
            strCurrentSourceFolder = fBox.GetFolder();

            if (fBox.GotFolder())
            {
                string[] strList = System.IO.Directory.GetFiles(strCurrentSourceFolder);
                System.Array.Sort(strList);
                add_file_to_list(strList);
            }//end of we have a folder else did not press cancel
        }
        //destination button
        private void btnDest_Click(object sender, System.EventArgs e)
        {
            this.dest_Open();
        }
        private void dest_Open()
        {
            // Cleared first, so a cancelled dialog leaves no destination rather than the previous
            // one.
            strwritePath = null;

            System.Windows.Forms.SaveFileDialog fBox = new System.Windows.Forms.SaveFileDialog();
            fBox.Filter = "MP3 Files (*.mp3)|*.mp3";
            if (strCurrentDestination != "")
                fBox.InitialDirectory = strCurrentDestination;
            fBox.ShowDialog();

            if (fBox.FileName != "")
            {
                strwritePath = fBox.FileName;
                // Setting the box also fires txtDest_TextChanged, which copies the same text into
                // strwritePath.
                txtDest.Text = strwritePath;
            }
        }
        //form_load stuff
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // Both pack buttons get the idle text that the busy checks compare against.
            strGo = "Go";
            this.btnPack.Text = strGo;
            this.btnunPack.Text = strGo;
            this.Text = ".:MP3 Album Maker by TaltaLor";
            this.lblBitrate.Text = "";
            lblVersion.Text = strVersion;
            this.toolTip1.SetToolTip(this.btnOpen, "add a file or a selection of files to the list");
            this.toolTip1.SetToolTip(this.btnOpenFolder, "add a whole folder of files to the list");
            this.toolTip1.SetToolTip(this.btnSetFolder, "set the destination folder for the new album");
            this.toolTip1.SetToolTip(this.btnPack, "start the packing process");
            this.toolTip1.SetToolTip(this.chkAuto, "the destination file name and location will be built for\nfrom the first track Artists and the Parent Folder");
            this.toolTip1.SetToolTip(this.chkMan, "the destination file name and location will be preset by you");
            this.toolTip1.SetToolTip(this.chkFixDestFolder, "check this if you want the destination folder to remain the same after pressing Clear");
            this.toolTip1.SetToolTip(this.urlHome, "go to the make it one homepage");
            this.toolTip1.SetToolTip(this.txtAutoFolder, "destination folder");
            this.toolTip1.SetToolTip(this.txtunAutoFolder, "destination folder\nthis remains the same until you click Clear");
            this.toolTip1.SetToolTip(this.urlPayPal, "MP3 Album Maker is freeware\nif you wish you can make a donation using PayPal");
            this.toolTip1.SetToolTip(this.txtAutoArtist, "this will be the prefix to the album");
            this.toolTip1.SetToolTip(this.txtAutoAlbum, "this will added to the album name");
            this.toolTip1.SetToolTip(this.txtAutoSuffix, "this is used to identify the album package - better to leave to the default");
            this.toolTip1.SetToolTip(this.lstSources, "drag and drop your MP3's here, or whole folders\nyou can remove items by selecting them and pressing Backspace");
            this.toolTip1.SetToolTip(this.btnunSource, "open an album you want to check or unpack");
            this.toolTip1.SetToolTip(this.lstunSource, "drag your album here");
            this.toolTip1.SetToolTip(this.btnunSetFolder, "set the destination folder or\nuse the automatically generated one");
            this.toolTip1.SetToolTip(this.btnPack, "start packing this album");
            this.toolTip1.SetToolTip(this.btnunPack, "start unpacking this album");
            this.toolTip1.SetToolTip(this.btnClear, "clear this form ready for the next album");
            this.toolTip1.SetToolTip(this.btnunClear, "clear this form\nonly needed if you want to change the destination folder");
            // The filter tooltip describes the five cboFilters entries in the same order as the
            // cases in cboFilters_SelectedIndexChanged.
            string strToolTip = "change the filter to suit different albums:\n";
            string strToolTip2 = "'default' = MP3AlbumMaker Version 2.x onwards\n";
            string strToolTip0 = "'TaltaLorv1' = MP3AlbumMaker Version 1.05 and below\n";
            string strToolTip3 = "'ALBW' = standard wrapped ALBW albums\n";
            string strToolTip4 = "'winamp1' = ALBW albums with tags edited by winamp 1st attempt1\n";
            string strToolTip5 = "'winamp2' = ALBW albums with tags edited by winamp 1st attempt2\n";
            toolTip1.SetToolTip (this.cboFilters, strToolTip + strToolTip2 + strToolTip0 + strToolTip3 + strToolTip4 + strToolTip5);
            this.toolTip1.SetToolTip(this.txtunAutoAlbum, "a subfolder will be created with this title");
            this.toolTip1.SetToolTip(this.btnSetFolder, "set the destination folder for the new album");
            
            Resize_Form();

        }//end form_load

        //pb tick update
        private void timer1_Tick(object sender, System.EventArgs e)
        {
            // Repaints the progress bar once a second (the interval set in InitializeComponent),
            // alongside the repaints DoEvents allows during copies.
            pbCopy.Refresh();
        }
        ///////////////////////
        //drag and drop source
        private void lstSources_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Dropped items are sorted by full path before they are added, which sets the pack
            // order.
            string[] strList = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
            System.Array.Sort(strList);
            add_file_to_list(strList);


        }//end of drag drop

        private void add_file_to_list(string[] arrlist)
        {
            // Keeps two lists in step: myFileList holds the full paths packing reads, and
            // lstSources holds the names shown. A file counts only if it exists and ends in .mp3
            // in any case. A folder adds its top-level MP3s only, not those in subfolders.
            // Duplicates are added again.
            foreach (string strPath in arrlist)
            {
                string[] strSplit = strPath.Split(System.IO.Path.DirectorySeparatorChar);
                string pathPart = strSplit[strSplit.Length - 1].Trim();

                //Files
                if (System.IO.File.Exists(strPath) == true && strPath.Substring(strPath.Length - strFileType.Length, strFileType.Length).ToLower() == strFileType)
                {
                    //Get Single File
                    string[] strSplitPath = strPath.Split(System.IO.Path.DirectorySeparatorChar);
                    pathPart = strSplitPath[strSplitPath.Length - 1].Trim();
                    //add to hidden list
                    myFileList.Items.Add(strPath);
                    //add to display list
                    lstSources.Items.Add(pathPart);
                    // Called after each file is added, but update_Auto acts only while exactly one
                    // track is listed, so the first track sets the names.
                    update_Auto();
                }

                //Directory
                if (System.IO.Directory.Exists(strPath) == true)
                {
                    // A folder's files are sorted into name order. For folders, update_Auto runs
                    // through the selection of each new item, which fires
                    // lstSources_SelectedIndexChanged.
                    string[] fileList = System.IO.Directory.GetFiles(strPath);
                    System.Array.Sort(fileList);
                    for (int n = 0; n < fileList.Length; n++)
                    {
                        string s = fileList[n];
                        //Get Each File in the Directory
                        string[] strPathParts = s.Split(System.IO.Path.DirectorySeparatorChar);
                        pathPart = strPathParts[strPathParts.Length - 1].Trim();

                        //Files
                        if (System.IO.File.Exists(s) == true && s.Substring(s.Length - strFileType.Length, strFileType.Length).ToLower() == strFileType)
                        {
                            //add to hidden list
                            myFileList.Items.Add(s);
                            //add to display list
                            lstSources.Items.Add(pathPart);
                            //automatically select last item
                            lstSources.SelectedIndex = lstSources.Items.Count - 1;
                        }
                    }
                }//end if directory


            }
        }



        //drag enter
        private void lstSources_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            // Accepts only file drops, as Copy, so lstSources_DragDrop can cast the data to a
            // FileDrop string array.
            if(e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
                e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }
        //automatic file name checked
        private void chkAuto_Click(object sender, System.EventArgs e)
        {
            // The two checkboxes act as one switch: checking either one unchecks the other, and
            // strwritePath moves to strAutoOut or to txtDest's text.
            if(chkAuto.Checked)
            {
                chkMan.Checked = false;
                strwritePath = strAutoOut;
                enable_auto();

            }
            else
            {
                chkMan.Checked = true;
                strwritePath = txtDest.Text;
                disable_auto();
            }
        }
        //manual file name checked
        private void chkMan_Click(object sender, System.EventArgs e)
        {
            if(chkMan.Checked)
            {
                chkAuto.Checked = false;
                strwritePath = txtDest.Text;
                disable_auto();
            }
            else
            {
                chkAuto.Checked = true;
                strwritePath = strAutoOut;
                enable_auto();
            }

        }
        //diable auto
        private void disable_auto()
        {
            // The folder, prefix and suffix inputs feed only the automatic name, so manual mode
            // turns them off and turns on the destination file controls.
            btnSetFolder.Enabled = false;
            txtAutoPrefix.Enabled = false;
            txtAutoSuffix.Enabled = false;
            btnDest.Enabled = true;
            txtDest.Enabled = true;
        }

        private void enable_auto()
        {
            btnSetFolder.Enabled = true;
            txtAutoPrefix.Enabled = true;
            txtAutoSuffix.Enabled = true;
            btnDest.Enabled = false;
            txtDest.Enabled = false;
        }

        private void lstSources_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // Runs update_Auto only while the button shows the idle text, so selections made
            // during a pack don't rename anything.
            if(btnPack.Text == strGo)
                update_Auto();
        }
        //update credentials
        private void update_Auto()
        {
            // Acts only while exactly one track is listed, so the first track decides the blank
            // data file, the bitrate label and the automatic output name.
            if(myFileList.Items.Count == 1)
            {
                string strPath = Convert.ToString(myFileList.Items[0]);
                System.IO.FileInfo fileDir = new System.IO.FileInfo(strPath);
                // The track's folder also becomes the start folder for the next open dialog.
                strCurrentSourceFolder = fileDir.DirectoryName;

                //get bit rate
                dCurrentBitrate = this.get_bitrate(strPath);
                iReadBitrate = -1;
                // Resets to the bare prefix before appending, so a rerun doesn't stack indexes
                // onto an earlier name.
                strBlank_File = strBlank_prefix;

                iCurrentBitrate = -1;
                // Takes the first bitrate within 5% either side: 131 lies between 121.6 and 134.4,
                // so it picks 128, index 2. A -1 from get_bitrate matches no entry.
                for (int i = 0; i < strbitrates.Length; i++)
                    if (dCurrentBitrate > Convert.ToDouble(strbitrates[i]) * 0.95)
                        if (dCurrentBitrate < Convert.ToDouble(strbitrates[i]) * 1.05)
                        {
                            strBlank_File += i.ToString();//datafile with the bitrate index added
                            this.lblBitrate.Text = strBitrateLable + " " + strbitrates[i];
                            iCurrentBitrate = i;
                            break;
                        }

                // With no match the user picks the bitrate, and InputBitrate.iBitrate is then used
                // as an index into strbitrates.
                if (iCurrentBitrate == -1)
                {
                    //input
                    InputBitrate fBitrate = new InputBitrate(this.strbitrates);
                    fBitrate.ShowDialog();
                    //get user input
                    strBlank_File += InputBitrate.iBitrate.ToString();//datafile with the bitrate index added
                    this.lblBitrate.Text = strBitrateLable + " " + strbitrates[InputBitrate.iBitrate];
                }
                

                strBlank_File += ".pdt"; //finish off the file name  with the same exte


                // The album name is the name of the track's folder: for C:\Music\Live\Band -
                // Song.mp3 the folder is C:\Music\Live and the album is Live.
                strAutoFolder = System.Convert.ToString(System.IO.Directory.GetParent(strPath));
                strAutoFolder = clean_folder(strAutoFolder);


                string[] arrSplit = strAutoFolder.Split(System.IO.Path.DirectorySeparatorChar);
                strAutoAlbum = arrSplit[arrSplit.Length - 1];//last folder of the path

                string[] arrSplitDash = strPath.Split(System.IO.Path.DirectorySeparatorChar);
                // The artist is the file name up to its first "-", trimmed, so "Band - Song.mp3"
                // gives Band. A name with no dash keeps the whole name, and the .mp3 is cut off
                // below.
                strAutoArtist = arrSplitDash[arrSplitDash.Length - 1].Trim(); //last bit of the path
                string[] arrSplitPrefix = strAutoArtist.Split(System.Convert.ToChar("-")); //last bit of the path
                strAutoArtist = arrSplitPrefix[0].Trim();

                //clean up bad pieces of data that MP3 fils are insisting on putting in our files.....
                if (strAutoArtist == "01" || strAutoArtist == "1")  //track numbering
                    strAutoArtist = "Various Artists"; //put this in if others dont.......

                // The length test keeps a name that is only ".mp3" from being cut to nothing and
                // keeps Substring within range.
                if (strAutoArtist.Length > strFileType.Length && strAutoArtist.Substring(strAutoArtist.Length - strFileType.Length,strFileType.Length).ToLower() == strFileType)
                    strAutoArtist = strAutoArtist.Substring(0,strAutoArtist.Length - strFileType.Length);


                //file name
                //let user override path with large albums and many artists and long album paths
                if(bFixedOutputFolder)
                    strAutoFolder = txtAutoFolder.Text;
                else
                    this.txtAutoFolder.Text = strAutoFolder;

                // These assignments fire the TextChanged handlers, which copy the values back and
                // may rebuild the output. strAutoOut is rebuilt in full below anyway.
                this.txtAutoArtist.Text = strAutoArtist;
                this.txtAutoAlbum.Text = strAutoAlbum;
                this.txtAutoFolder.Text = strAutoFolder;

                // The suffix is reread from its box, which replaces a null left by Clear_Pack.
                strAutoSuffix = txtAutoSuffix.Text;

                //create concatenated for write path - Artist - Album - MP3
                strAutoOut = strAutoFolder + "\\" +
                    strAutoPrefix +
                    strAutoArtist + " - "  +
                    strAutoAlbum + 
                    strAutoSuffix + 
                    strFileType;

                // With no prefix or suffix, the example above gives C:\Music\Live\Band - Live.mp3,
                // beside the tracks. In automatic mode this also becomes the pack destination.
                this.txtAutoOut.Text = strAutoOut;
                if(chkAuto.Checked)
                    strwritePath = strAutoOut;

                
            }
        }

        private double get_bitrate(string strPath)
        {
            // First tries the byte after the first 255,251 pair in the file. Only when that
            // matches nothing does it measure the rate through the Quartz filter graph.
            int iReadBitRate = this.read_header_bitrate(strPath);
            if (iReadBitRate != -1)
            {//we got tag
                // The index refers to strReadbitrates, which runs parallel to strbitrates, so the
                // same index gives the bitrate.
                double dRead = System.Convert.ToDouble(this.strbitrates[iReadBitRate]);

                return dRead;
            }


            System.IO.FileInfo infoLen = new System.IO.FileInfo(strPath);
            double dFP = infoLen.Length;

            double dBitRate;
            try
            {
                QuartzTypeLib.FilgraphManagerClass objFG = new QuartzTypeLib.FilgraphManagerClass();
                objFG.RenderFile(strPath);
                QuartzTypeLib.IMediaPosition IMPos = (QuartzTypeLib.IMediaPosition)objFG;
                double duration = IMPos.Duration;
                // Average rate in kbit/s from size and duration in seconds: 4800000 bytes over 300
                // seconds gives 4800000 / (1000 * 300) * 8 = 128.
                dBitRate = ((dFP/(dByteLimit * duration)) *8);
                IMPos = null;
                objFG = null;

                return dBitRate;
            }
            catch(System.Exception)
            {
                // Any failure, such as a file the graph can't render, gives -1. update_Auto's
                // range test never matches -1, so the user is asked to choose.
                return -1;
            }

        }


        //set the folder
        private void btnSetFolder_Click(object sender, System.EventArgs e)
        {
            // strAutoFolder and strCurrentDestination take the browser's result even on cancel;
            // only a chosen folder updates the box.
            SELRARIA.FolderBrowser fBox = new SELRARIA.FolderBrowser(strCurrentDestination);
            strAutoFolder = fBox.GetFolder();
            strCurrentDestination = strAutoFolder;

            if(fBox.GotFolder())
            {
                //get rid of trailing folder
                strAutoFolder = clean_folder(strAutoFolder);
                // strAutoFolder is set before the box because txtAutoFolder_TextChanged rebuilds
                // the output from the field, not from the box.
                this.txtAutoFolder.Text = strAutoFolder;
            }
        }

        //strip the ending
        private string clean_folder(string strFolder)
        {
            // Removes one trailing backslash, so "C:\" becomes "C:" and the callers' + "\\" gives
            // "C:\" again. An empty string makes Substring throw ArgumentOutOfRangeException.
            //strip off trailing \ 
            if (strFolder.Substring(strFolder.Length - 1, 1) == "\\")
                strFolder = strFolder.Substring(0, strFolder.Length - 1); //strip off the trailing \ bit

            return strFolder;
        }


        private void btnunSetFolder_Click(object sender, System.EventArgs e)
        {
            // The unpack browser starts where the pack side last browsed, until a folder is chosen
            // here.
            if (strunCurrentDestination == "") strunCurrentDestination = strCurrentDestination;

            SELRARIA.FolderBrowser fBox = new SELRARIA.FolderBrowser(strunCurrentDestination);
            strunAutoFolder = fBox.GetFolder();
            strunCurrentDestination = strunAutoFolder;

            if (fBox.GotFolder())
            {
                //get rid of trailing folder
                strunAutoFolder = clean_folder(strunAutoFolder);
                // Setting the box runs txtunAutoFolder_TextChanged, which rebuilds strunAutoOut as
                // folder\album.
                this.txtunAutoFolder.Text = strunAutoFolder;
            }
        }

        
        private void btnunPack_Click(object sender, System.EventArgs e)
        {
            this.unPack_Check();

        }
        private bool unPack_Check()
        {
            string path = "";
            // Checks each listed name joined to the output folder: a 250-character strunAutoOut
            // plus "\" and a 15-character name gives 266, so the message asks for 7 fewer
            // characters. read_Album's message lines in the list are checked the same way.
            for (int i = 0; i < lstunSource.Items.Count; i++)
            {
                path = strunAutoOut + "\\" + lstunSource.Items[i].ToString();
                if (path.Length > 259)
                {
                    System.Windows.Forms.MessageBox.Show(this, "the file path\n\n" + path + "\n\nspecified is too long you need to change the destination folder\nor the album name and reduce the full path length by " + System.Convert.ToString(path.Length - 259) + " characters", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                    return false;
                }
            }
            // Unpacks only with an album open and an album name; a null strunAutoAlbum also passes
            // the != "" test.
            if (strunreadPath != null && strunAutoAlbum != "")
            {
                string chk ="Abort Copy";
                
                // As on the pack tab, a click while busy arrives here through DoEvents and only
                // sets bAbort.
                if (btnunPack.Text == chk)
                    bAbort = true;
                else
                {
                    bAbort = false;
                    btnunPack.Text = chk;
                    disable_controls();
                    btnunPack.Refresh();
                    read_Album(strunreadPath, strunAutoOut, false);
                }
            }
            else if (strunreadPath != null && strunAutoAlbum == "")
                System.Windows.Forms.MessageBox.Show(this, "please enter a name for the album", "Album Name Error", MessageBoxButtons.OK, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1);

            return true;
        }


        private string[] read_Album(string unsource_File, string undest_root, bool bPreview)
        {
            // Serves both preview, where bPreview is true and only names are read, and unpack.
            // Both modes disable the controls here and enable them again at the end.
            disable_controls();
            byte[] byteFileBuffer;
            // Equal to the iBlank value the second filter sets, which selects the older scan
            // below.
            const int blank = 8358;

            int iSkipBytesHead;


            // An iID3Headtag of 0 gives -1, the signal to locate the data by scanning; any other
            // filter value n reads past n - 1 bytes instead.
            iSkipBytesHead = this.iID3Headtag - 1;

            string undest_File_Path;

            string strFileCount = "";

            //create file stream
            System.IO.FileStream fsRead = new System.IO.FileStream(unsource_File, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.BinaryReader brRead = new System.IO.BinaryReader(fsRead);


            //Quick and dirty way of checking for album structure just skip all bytes and start reading at the first file chunk
            if (iSkipBytesHead == -1)
            {

                iSkipBytesHead = 10;
                byteFileBuffer = new byte[iSkipBytesHead];
                byteFileBuffer = brRead.ReadBytes(iSkipBytesHead);

                double ID3Size = 0;
                // Rebuilds the tag size from four 7-bit bytes: 0, 0, 2, 44 gives 2 * 128 + 44 =
                // 300. Only tags over 1000 bytes are skipped outright; smaller ones are crossed by
                // the scan that follows.
                ID3Size = byteFileBuffer[iSkipBytesHead - 4] * 2097152;
                ID3Size = ID3Size + byteFileBuffer[iSkipBytesHead - 3] * 16384;
                ID3Size = ID3Size + byteFileBuffer[iSkipBytesHead - 2] * 128;
                ID3Size = ID3Size + byteFileBuffer[iSkipBytesHead - 1];
                if (ID3Size > dByteLimit)
                {
                    //read past the ID3 tag
                    iSkipBytesHead = System.Convert.ToInt32(ID3Size);
                    byteFileBuffer = brRead.ReadBytes(iSkipBytesHead);
                }

                // From here on ID3Size only caps the scan at 1000 bytes. The scan also stops when
                // its count reaches the file length less 10.
                ID3Size = dByteLimit;


                //loop until we get to an mp3 file start
                //find the first mp3 file in the Album package
                byte0 = 0;
                byte1 = 0;
                byte2 = 0;
                byte3 = 0;
                byte4 = 0;
                byte5 = 0;
                byte6 = 0;
                double dTest = 0;
                double dLength = fsRead.Length;

                //loop through the buffer until 1 of the 2 end clauses are met
                if (iBlank == blank)
                {
                    // Older layout: scans for 255,251,144,0,0 and then reads past 8353 more bytes,
                    // 8358 counted from the start of the match.
                    while (byte1 != 255 || byte2 != 251 || byte3 != 144 || byte4 != 0 || byte5 != 0)
                    {
                        byte1 = byte2;
                        byte2 = byte3;
                        byte3 = byte4;
                        byte4 = byte5;
                        byte5 = brRead.ReadByte();
                        dTest = dTest + 1;
                        if (dTest == ID3Size || dTest == dLength - 10)//or end of file
                        {
                            break;
                        }
                    }
                    //we are ready to write the second part 
                    iSkipBytesHead = 8353;

                }
                else
                {
                    iReadBitrate = -1;
                    // A local name, so the blank file update_Auto chose for packing stays.
                    string strBlank_File = strBlank_prefix;
                    // Matches 0,255,0,255 from the marker followed by 255,251, so this layout is
                    // found only when the blank data begins with those two bytes.
                    while (byte1 != 0 || byte2 != 255 || byte3 != 0 || byte4 != 255 || byte5 != 255 || byte6 != 251)
                    {
                        byte1 = byte2;
                        byte2 = byte3;
                        byte3 = byte4;
                        byte4 = byte5;
                        byte5 = byte6;
                        byte6 = brRead.ReadByte();

                        dTest = dTest + 1;
                        if (dTest == ID3Size || dTest == dLength - 10)//or end of file
                        {
                            break;
                        }
                    }
                    // The byte after the match is the blank data's third byte. Looked up in
                    // strReadbitrates, it picks which blank file to measure; for example, 144
                    // picks index 2.
                    byte0 = brRead.ReadByte();
                    for (int i = 0; i < strbitrates.Length; i++)
                        if (strReadbitrates[i] == byte0.ToString()) iReadBitrate = i;

                    string strBlankFile;
                    if (iReadBitrate != -1)
                    {
                        strBlankFile = System.Windows.Forms.Application.StartupPath + "\\" + strBlank_File + iReadBitrate + ".pdt";
                    }
                    else
                        strBlankFile = System.Windows.Forms.Application.StartupPath + "\\" + strBlank_File + ".pdt";


                    // Reads past the rest of that blank file, its length less the 3 bytes already
                    // consumed (255, 251 and byte0), which lands on the track-count field. An
                    // unmatched byte falls back to the bare-prefix ".pdt" file.
                    System.IO.FileInfo infoBlank = new System.IO.FileInfo(strBlankFile);
                    iSkipBytesHead = System.Convert.ToInt16(infoBlank.Length) - 3;
                }
                byteFileBuffer = new byte[iSkipBytesHead];
                byteFileBuffer = brRead.ReadBytes(iSkipBytesHead);
            }
            else//we know the id3 tag size
            {
                // Fixed skip for the header-length filters: iID3Headtag - 1 bytes.
                byteFileBuffer = new byte[iSkipBytesHead];
                byteFileBuffer = brRead.ReadBytes(iSkipBytesHead);
            }
            //read the first chunk i.e. the file offset listing
            //read number of source files written in the first 12 bytes
            iSkipBytesHead = iFileCount;
            // Reads the 12-byte count field. Convert.ToInt32 accepts the trailing spaces, so "3"
            // plus 11 spaces gives 3.
            byteFileBuffer = new byte[iSkipBytesHead];
            byteFileBuffer = brRead.ReadBytes(iSkipBytesHead);
            strFileCount = "";
            //convert them to a string of files
            for (int j = 0; j < byteFileBuffer.Length; j++)
                strFileCount = strFileCount + System.Convert.ToChar(byteFileBuffer[j]).ToString();

            int iFiles = 0;
            try
            {
                // Text that isn't a number, as when the filter or scan stopped in the wrong place,
                // leaves iFiles at 0, and the two message lines are shown instead of names.
                iFiles = System.Convert.ToInt32(strFileCount);
            }
            catch (System.FormatException)
            {
 
            }
            if (iFiles == 0)
            {
                lstunSource.Items.Add("this does not appear to be a valid MP3 album");
                lstunSource.Items.Add("try a different Offset Filter");
            }


            double[] dFileSize = new double[iFiles];
            double[] dtheOffset = new double[iFiles];
            string[] strPath = new string[iFiles];
            //read each file name offset chunk
            for (int i = 0; i < iFiles; i++)
            {
                //read file name chunk
                iSkipBytesHead = iFileNameSpace;
                byteFileBuffer = new byte[iSkipBytesHead];
                chrFileBuffer = new char[iSkipBytesHead];
                // Reads 501 characters per entry with the reader's default UTF-8, the same
                // encoding BinaryWriter.Write(char[]) used in file_Join.
                chrFileBuffer = brRead.ReadChars(iSkipBytesHead);
                strFileCount = "";
                for (int j = 0; j < byteFileBuffer.Length; j++)
                    strFileCount = strFileCount + chrFileBuffer[j].ToString();

                char[] breakChars = new char[2];
                breakChars[0] = System.Convert.ToChar("[");
                breakChars[1] = System.Convert.ToChar("]");
                // Pieces 0, 4 and 8 are the size, the offset and the name:
                // "480[][]0.1515[][]a.mp3" splits into 480, "", "", "", 0.1515, "", "", "", a.mp3.
                string[] strSplit = strFileCount.Split(breakChars);//we have read name offset and size
                //rebuild names that contain brackets
                if (strSplit.Length > 9)
                {
                    // A name with brackets splits further: "a[1].mp3" leaves a in piece 8, 1 in
                    // piece 9 and .mp3 in the last piece, and this loop rejoins them as
                    // "a[1].mp3".
                    for (int j = 9; j < strSplit.Length - 1; j++)
                        strSplit[8] = strSplit[8] + "[" + strSplit[j] + "]";

                    strSplit[8] = strSplit[8] + strSplit[strSplit.Length - 1];
                }
                try
                {
                    dFileSize[i] = System.Convert.ToDouble(strSplit[0]);
                    string strOffset = strSplit[4];
                    dtheOffset[i] = System.Convert.ToDouble(strOffset);
                    string strMP3Name = strSplit[8];
                    strMP3Name = strMP3Name.Trim();
                    strPath[i] = strMP3Name;
                    byteFileBuffer = null;
                    //clean up
                    strOffset = null;
                    strMP3Name = null;
                }
                catch (System.FormatException)
                {
                    // A bad entry sets iFiles to 0, which ends this loop and skips the copy loop.
                    iFiles = 0;
                    lstunSource.Items.Add("this does not appear to be a valid MP3 album");
                    lstunSource.Items.Add("try a different Offset Filter");
                }
            } //end getting name and offset lengths

            //preview mode just show the names
            if (!bPreview)
            {
                //reconstitute files
                for (int i = 0; i < iFiles; i++)
                {
                    // Selecting row i shows which track is being written; the rows are the preview
                    // names, in the same order.
                    lstunSource.SelectedIndex = i;

                    // Stored sizes are turned back into bytes, rounded to the nearest one:
                    // 480.0123 * 10000 gives 4800123.
                    int iFileSize = Convert.ToInt32(dFileSize[i] * 10000);
                    int iReadCount = iFileSize;
                    try
                    {
                        // undest_root is created if missing, checked once per track. A failure
                        // closes the album, restores the controls and returns without copying.
                        if (!System.IO.Directory.Exists(undest_root))
                            System.IO.Directory.CreateDirectory(undest_root);
                    }
                    catch (System.Exception)
                    {
                        System.Windows.Forms.MessageBox.Show(null, "Unable to create path:\n" + undest_root + "\nplease enter a legal path that is not read-only and try again", "Path Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                        fsRead.Close();
                        brRead.Close();
                        this.enable_controls();
                        this.btnunPack.Text = this.strGo;
                        return strPath;
                    }

                    //create the file
                    undest_File_Path = undest_root + "\\" + strPath[i];
                    // Track names come from the album file. A name that resolves outside
                    // undest_root, such as one with ".." or a rooted path, is not written.
                    if (!is_inside_folder(undest_root, undest_File_Path))
                    {
                        //name points outside the destination folder, step over its data
                        int iSkip = iFileSize;
                        // A skipped name's bytes are still read and dropped in chunks, so the next
                        // track starts at the right place; an early end of file stops the skip.
                        while (iSkip > 0)
                        {
                            int iPart = iSkip > iByteChunk ? iByteChunk : iSkip;
                            if (brRead.ReadBytes(iPart).Length == 0) break;
                            iSkip -= iPart;
                        }
                        continue;
                    }
                    // FileMode.Create overwrites an existing file of the same name.
                    System.IO.FileStream fsWriteFile = new System.IO.FileStream(undest_File_Path, System.IO.FileMode.Create, System.IO.FileAccess.Write);
                    System.IO.BinaryWriter bwWriteFile = new System.IO.BinaryWriter(fsWriteFile);
                    int iChunk = iByteChunk;
                    int iPackReadCount = 0;

                    //read in from top
                    while (iReadCount != 0)
                    {
                        // An abort deletes only the partly written track, and finished tracks
                        // stay. Each later track is then created and deleted here, because this
                        // test comes first in the loop.
                        if (bAbort)
                        {
                            bwWriteFile.Close();
                            fsWriteFile.Close();
                            System.IO.File.Delete(undest_File_Path);
                            break;
                        }

                        if (iChunk > iReadCount) iChunk = iReadCount;

                        //chunk the read and write it
                        byteFileBuffer = new byte[iChunk];
                        byteFileBuffer = brRead.ReadBytes(iChunk);
                        try
                        {
                            bwWriteFile.Write(byteFileBuffer);
                            iPackReadCount = iPackReadCount + iChunk;
                            iReadCount = iFileSize - iPackReadCount;
                            double dTemp = Convert.ToDouble(iPackReadCount) / Convert.ToDouble(iFileSize) * 100 ;//for % read here;
                            pbCopy.Value = System.Convert.ToInt32(dTemp);
                            // DoEvents lets a second click on btnunPack reach unPack_Check, which
                            // sets bAbort.
                            System.Windows.Forms.Application.DoEvents();
                        }
                        //disk write error
                        catch (System.IO.IOException)
                        {
                            System.Windows.Forms.MessageBox.Show(this, "disk write error, check you have enough disk space and access to the specified disk", "Disk Write Error", MessageBoxButtons.OK, MessageBoxIcon.Stop, MessageBoxDefaultButton.Button1);
                            bAbort = true;
                        }

                    }//end while
                    bwWriteFile.Close();
                    fsWriteFile.Close();
                    //
                    fsWriteFile = null;
                    bwWriteFile = null;
                    pbCopy.Value = 0;

                }//end of next file
            }

            fsRead.Close();
            brRead.Close();
            fsRead = null;
            brRead = null;
            // Preview leaves the button showing strGo, so only an unpack that wasn't aborted
            // deletes the album.
            if (this.bDeleteAlbum && !this.bAbort && this.btnunPack.Text != this.strGo)
            {
                try
                {
                    System.IO.File.Delete(unsource_File);
                    // Clearing the box fires get_Preview, which finds no file and does nothing.
                    this.txtunSource.Text = null;
                    lstunSource.Items.Clear();
                    strunreadPath = null;

                }
                catch (System.Exception)
                {
                    System.Windows.Forms.MessageBox.Show(this, "Unable to delete:\n" + unsource_File, "File Delete Error");
                }
                this.bAbort = true;
                
            }

            btnunPack.Text = this.strGo;
            this.enable_controls();
            return strPath;
        }

        private bool is_inside_folder(string strFolder, string strFile)
        {
            // Appending the separator keeps "C:\out" from matching "C:\outer\x". Requiring a
            // longer path rejects the folder itself. Case is ignored as Windows paths are.
            string strBase = System.IO.Path.GetFullPath(strFolder).TrimEnd(System.IO.Path.DirectorySeparatorChar) + System.IO.Path.DirectorySeparatorChar;
            // For the folder C:\out, "C:\out\..\x.mp3" resolves to C:\x.mp3 and is rejected, while
            // "C:\out\a.mp3" passes.
            string strFull = System.IO.Path.GetFullPath(strFile);
            return strFull.Length > strBase.Length && strFull.StartsWith(strBase, System.StringComparison.OrdinalIgnoreCase);
        }

        private int read_header_bitrate(string source_File)
        {
            //create file stream
            System.IO.FileStream fsRead = new System.IO.FileStream(source_File, System.IO.FileMode.Open, System.IO.FileAccess.Read);
            System.IO.BinaryReader brRead = new System.IO.BinaryReader(fsRead);

            int iSkipBytesHead;
            byte[] byteFileBuffer;


            iSkipBytesHead = 10;
            byteFileBuffer = new byte[iSkipBytesHead];
            byteFileBuffer = brRead.ReadBytes(iSkipBytesHead);

            double ID3Size = 0;
            string ID3Flag = System.Convert.ToChar(byteFileBuffer[0]).ToString() + System.Convert.ToChar(byteFileBuffer[1]).ToString() + System.Convert.ToChar(byteFileBuffer[2]).ToString();
            // Without "ID3" at the start of the file nothing more is skipped, and the scan begins
            // at byte 10.
            if (ID3Flag.ToUpper() == "ID3")
            {
                ID3Size = byteFileBuffer[iSkipBytesHead - 4] * 2097152;
                ID3Size = ID3Size + byteFileBuffer[iSkipBytesHead - 3] * 16384;
                ID3Size = ID3Size + byteFileBuffer[iSkipBytesHead - 2] * 128;
                ID3Size = ID3Size + byteFileBuffer[iSkipBytesHead - 1];
                if (ID3Size > dByteLimit)
                {
                    //read from the ID3 tag size
                    iSkipBytesHead = System.Convert.ToInt32(ID3Size);

                    byteFileBuffer = new byte[iSkipBytesHead];
                    byteFileBuffer = brRead.ReadBytes(iSkipBytesHead);
                }
            }
            ID3Size = dByteLimit;
            //loop until we get to an mp3 file start
            byte1 = 0;
            byte2 = 0;
            byte3 = 0;
            byte4 = 0;
            double dTest = 0.0;
            // The scan stops just after the pair, leaving the following byte in byte3. It also
            // stops once 1000 bytes have been read or the count reaches the file length less 10.
            double dLength = fsRead.Length;
            //loop through the buffer until 1 of the 2 end clauses are met
            while (byte1 != 255 || byte2 != 251)
            {
                byte1 = byte2;
                byte2 = byte3;
                byte3 = brRead.ReadByte();
                dTest = dTest + 1;
                if (dTest == ID3Size || dTest == dLength - 10)//or end of file
                {
                    break;
                }
            }
            double dTemp = System.Convert.ToDouble(byte3);
            iReadBitrate = -1;
            for (int i = 0; i < strReadbitrates.Length; i++)
            {
                // An exact match sets the index but the loop continues; the 5% test then takes the
                // first entry in range. For example, 150 lies between 136.8 and 151.2, so it picks
                // 144, index 2.
                if (strReadbitrates[i] == byte3.ToString()) iReadBitrate = i;
                if (dTemp > Convert.ToDouble(strReadbitrates[i]) * 0.95)
                    if (dTemp < Convert.ToDouble(strReadbitrates[i]) * 1.05)
                    {
                        iReadBitrate = i;
                        break;
                    }
            }
            brRead.Close();
            fsRead.Close();
            return iReadBitrate;
        }
        //album open
        private void btnunSource_Click(object sender, System.EventArgs e)
        {
                this.open_unSource();
        }
        private bool open_unSource()
        {
            strunreadPath = null;

            System.Windows.Forms.OpenFileDialog fBox = new System.Windows.Forms.OpenFileDialog();
            fBox.Filter = "MP3 Files (*.mp3)|*.mp3";
            if (strCurrentDestination != "")
                fBox.InitialDirectory = strCurrentDestination;
            fBox.ShowDialog();

            // A cancelled dialog gives "", leaving strunreadPath null, which unPack_Check treats
            // as no album. get_Preview then does nothing, since File.Exists("") is false.
            strunreadPath = fBox.FileName;
            if (strunreadPath != "")
            {
                System.IO.FileInfo infoLen = new System.IO.FileInfo(strunreadPath);
                // The album's folder becomes the start folder for the next open and save dialogs.
                strCurrentDestination = infoLen.DirectoryName;
            }
            else
                strunreadPath = null;
            // Assigned after strunreadPath, because the TextChanged handler previews from that
            // field.
            txtunSource.Text = strunreadPath;
            return true;

        }

        private void txtunSource_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if (e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
                e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        private void txtunSource_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            string[] strList = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
            // Only the first dropped item is used, and only if it is an existing file whose name
            // ends in lowercase .mp3.
            string strDrop = strList[0];
            if (System.IO.File.Exists(strDrop) == true && strDrop.Substring(strDrop.Length - strFileType.Length, strFileType.Length) == strFileType)
            {
                strunreadPath = strDrop;
                txtunSource.Text = strunreadPath;

            }
            strList = null;
            strDrop = null;

        }

        private void txtunSource_TextChanged(object sender, System.EventArgs e)
        {

            this.get_Preview();
            // Keeps the caret at the end, so a long path shows its file name.
            this.txtunSource.SelectionStart = this.txtunSource.Text.Length;
        }//end text changed
        private void get_Preview()
        {
            string strFilePath = strunreadPath;
            // Previews only an existing file ending in lowercase .mp3. A null path fails
            // File.Exists, so the Substring call isn't reached.
            if (System.IO.File.Exists(strFilePath) == true && strFilePath.Substring(strFilePath.Length - strFileType.Length, strFileType.Length) == strFileType)
            {
                lstunSource.Items.Clear();
                // read_Album in preview mode returns the names without writing anything; its error
                // lines are added to the list separately.
                string[] strPath = read_Album(strFilePath, "", true);
                for (int i = 0; i < strPath.Length; i++)
                    lstunSource.Items.Add(strPath[i]);


                // An empty result, from an album read as having no tracks, leaves the artist,
                // album and folder fields as they were.
                if (strPath.Length != 0)
                {

                    string strAutoFolder = System.Convert.ToString(System.IO.Directory.GetParent(strFilePath));
                    strAutoFolder = clean_folder(strAutoFolder);
                    if (strunAutoFolder == "") strunAutoFolder = strAutoFolder;

                    string[] arrSplit = strFilePath.Split(System.IO.Path.DirectorySeparatorChar);
                    strunAutoArtist = arrSplit[arrSplit.Length - 1];
                    // Splits the album's file name on "-". "Band - Live.mp3" gives the artist
                    // Band, and because " Live.mp3" is longer than 5 characters, the album Live
                    // once the extension is cut. Otherwise strunAutoAlbum keeps its earlier value.
                    string[] arrSplitDash = strunAutoArtist.Split(System.Convert.ToChar("-"));//get artist by string splitting on '-'
                    strunAutoArtist = arrSplitDash[0].Trim();

                    if (arrSplitDash.Length > 1 && arrSplitDash[1].Length > 5)
                    {
                        strunAutoAlbum = arrSplitDash[1].Trim();//get rid of the artist to leave the album
                        //get rid of the file type...
                        string strElement = strunAutoAlbum.Substring(strunAutoAlbum.Length - strFileType.Length, strFileType.Length);
                        if (strElement.ToLower() == strFileType)
                            strunAutoAlbum = strunAutoAlbum.Substring(0, strunAutoAlbum.Length - strFileType.Length).Trim();
                        //automatically remove _ALBW
                        if (strunAutoAlbum.Length > strSuffix2.Length)
                        {
                            // strSuffix2 and then strSuffix are cut, ignoring case, each only when
                            // the name is longer than that suffix.
                            strElement = strunAutoAlbum.Substring(strunAutoAlbum.Length - strSuffix2.Length, strSuffix2.Length);
                            if (strElement.ToLower() == strSuffix2.ToLower())
                                strunAutoAlbum = strunAutoAlbum.Substring(0, strunAutoAlbum.Length - strSuffix2.Length).Trim();
                        }
                        //strip off _TaltaLor
                        if (strunAutoAlbum.Length > strSuffix.Length)
                        {
                            strElement = strunAutoAlbum.Substring(strunAutoAlbum.Length - strSuffix.Length, strSuffix.Length);
                            if (strElement.ToLower() == strSuffix.ToLower())
                                strunAutoAlbum = strunAutoAlbum.Substring(0, strunAutoAlbum.Length - strSuffix.Length).Trim();
                        }
                    }
                    // These assignments fire their handlers, which rebuild strunAutoOut; the lines
                    // below then set it directly as folder\album.
                    txtunAutoArtist.Text = strunAutoArtist;
                    txtunAutoAlbum.Text = strunAutoAlbum;
                        txtunAutoFolder.Text = strunAutoFolder; //fresh start so use source for reference
                        strunAutoOut = strunAutoFolder + "\\" + strunAutoAlbum;
                        txtunAutoOut.Text = strunAutoOut;
                } //end of we have some results

            }
        }


        //clear button
        private void btnClear_Click(object sender, System.EventArgs e)
        {
            Clear_Pack();
        }
        //clear button
        private void Clear_Pack()
        {
            // With a fixed folder the folder survives Clear; otherwise both the field and its box
            // are emptied.
            if (bFixedOutputFolder)
                strAutoFolder = txtAutoFolder.Text;
            else
            {
                strAutoFolder = null;
                //text box
                this.txtAutoFolder.Text = null;
            }
            byteFileBuffer = null;
            strwritePath = null;
            strAutoArtist = null;
            strAutoAlbum = null;
            strAutoSuffix = null;


            //text boxes
            this.txtAutoAlbum.Text = null;
            this.txtAutoArtist.Text = null;
            this.txtDest.Text = null;
            // Both lists are cleared before the suffix box is reset, so the suffix handler sees an
            // empty list and skips text_Updates. If the box already held strSuffix, no TextChanged
            // event fires and strAutoSuffix stays null until update_Auto rereads the box.
            lstSources.Items.Clear();
            myFileList.Items.Clear();
            //text boxes
            this.txtAutoSuffix.Text = strSuffix;
            strAutoOut = null;
            this.txtAutoOut.Text = null;
            lblBitrate.Text = "";
        }
        //clear button
        private void btnunClear_Click(object sender, System.EventArgs e)
        {
            Clear_unPack();
        }
        //clear button
        private void Clear_unPack()
        {
            byteFileBuffer = null;
            strunAutoFolder = null; 
            strunAutoArtist = null;
            strunAutoAlbum = null;
            strunAutoOut = null;
            strunreadPath = null;

            //text boxes
            this.txtunAutoAlbum.Text = null;
            this.txtunAutoArtist.Text = null;
            // Emptying a box that held text fires its handler. txtunAutoFolder's handler copies
            // the empty text back into strunAutoFolder, so get_Preview fills the folder again from
            // the next album.
            this.txtunAutoFolder.Text = null;
            this.txtunAutoOut.Text = null;
            // Cleared after strunreadPath, so the preview this fires finds no file.
            this.txtunSource.Text = null;
            lstunSource.Items.Clear();
            
        }

        private void disable_controls()
        {
            // btnPack and btnunPack stay enabled, because clicking either one while busy is how a
            // run is aborted.
            txtAutoAlbum.Enabled = false;
            txtAutoArtist.Enabled = false;
            txtAutoPrefix.Enabled = false;
            txtAutoSuffix.Enabled = false;
            txtDest.Enabled = false;
            btnOpenFolder.Enabled = false;
            chkAuto.Enabled = false;
            chkMan.Enabled = false;
            chkFixDestFolder.Enabled = false;
            chkDelete.Enabled = false;
            chkDeleteAlbum.Enabled = false;
            btnDest.Enabled = false;
            btnSetFolder.Enabled = false;

            txtunAutoAlbum.Enabled = false;
            txtunSource.Enabled = false;
            btnunSource.Enabled = false;
            cboFilters.Enabled = false;
            lstSources.Enabled = false;
            lstunSource.Enabled = false;
            btnClear.Enabled = false;
            btnDest.Enabled = false;
            btnOpen.Enabled = false;
            btnunClear.Enabled = false;
            btnunSetFolder.Enabled = false;

        }
        private void enable_controls()
        {
            // Called at the end of every pack, unpack and preview.
            txtAutoAlbum.Enabled = true;
            txtAutoArtist.Enabled = true;
            txtAutoPrefix.Enabled = true;
            txtAutoSuffix.Enabled = true;
            txtDest.Enabled = true;
            txtunAutoAlbum.Enabled = true;
            btnOpenFolder.Enabled = true;
            chkAuto.Enabled = true;
            chkMan.Enabled = true;
            chkFixDestFolder.Enabled = true;
            chkDelete.Enabled = true;
            chkDeleteAlbum.Enabled = true;
            btnDest.Enabled = true;
            btnSetFolder.Enabled = true;

            txtunSource.Enabled = true;
            btnunSource.Enabled = true;
            cboFilters.Enabled = true;
            lstSources.Enabled = true;
            lstunSource.Enabled = true;
            btnClear.Enabled = true;
            btnDest.Enabled = true;
            btnOpen.Enabled = true;
            btnunClear.Enabled = true;
            btnunSetFolder.Enabled = true;
        }

        private void cboFilters_SelectedIndexChanged(object sender, System.EventArgs e)
        {
            // iBlank is reset first, so only the second entry leaves it set; every other entry
            // just chooses the header skip.
            this.iBlank = 0;
            switch (this.cboFilters.Text)
            {
                case ("default"):                    
                    this.iID3Headtag = 0;
                    break;
                case ("TaltaLorv1"):
                    this.iID3Headtag = 0;
                    this.iBlank = 8358;
                    break;
                case ("ALBW"):
                    this.iID3Headtag = iALBW;
                    break;
                case ("winamp1"):
                    this.iID3Headtag = iALBW1winamp;
                    break;
                case ("winamp2"):
                    this.iID3Headtag = iALBW2winamp;
                    break;
                default:
                    this.iID3Headtag = 0;
                    break;
            }

            // Rereads the open album with the new filter, so the list shows whether it now parses.
            this.get_Preview();

        }

        private void Set_Out_Delimit(string strInfo)
        {
            // Empty input gives an empty delimiter; anything else gives " - ".
            if (strInfo == "")
                strunAutoOutDelimiter = "";
            else
                strunAutoOutDelimiter = " - ";
        }

        private void txtunAutoFolder_TextChanged(object sender, System.EventArgs e)
        {
                // Copies the box into the field and rebuilds the output as folder\album.
                strunAutoFolder = this.txtunAutoFolder.Text;
                strunAutoOut = strunAutoFolder + "\\" + strunAutoAlbum;
                this.txtunAutoOut.Text = strunAutoOut;
                this.txtunAutoFolder.SelectionStart = this.txtunAutoFolder.Text.Length;
        }

        private void txtunAutoArtist_TextChanged(object sender, System.EventArgs e)
        {
            strunAutoArtist = this.txtunAutoArtist.Text;
            Set_Out_Delimit(strunAutoArtist);
                // The artist isn't part of the output path; only the delimiter changes, and the
                // path is rebuilt as folder\album.
                strunAutoOut = strunAutoFolder + "\\" + strunAutoAlbum;
                this.txtunAutoOut.Text = strunAutoOut;
        }

        private void txtunAutoAlbum_TextChanged(object sender, System.EventArgs e)
        {
            // The album name is the subfolder the tracks are written into.
            strunAutoAlbum = this.txtunAutoAlbum.Text;
            Set_Out_Delimit(strunAutoAlbum);
                strunAutoOut = strunAutoFolder + "\\" + strunAutoAlbum;
                this.txtunAutoOut.Text = strunAutoOut;
        }

        private void txtAutoArtist_TextChanged(object sender, System.EventArgs e)
        {
            // Each handler for the automatic name copies its box into a field and rebuilds only
            // when tracks are listed, so an empty list never gets an output path.
            strAutoArtist = this.txtAutoArtist.Text;
            if (lstSources.Items.Count > 0) text_Updates();
        }

        private void txtAutoAlbum_TextChanged(object sender, System.EventArgs e)
        {
            strAutoAlbum = this.txtAutoAlbum.Text;
            if (lstSources.Items.Count > 0) text_Updates();
        }

        private void txtAutoSuffix_TextChanged(object sender, System.EventArgs e)
        {
            strAutoSuffix = this.txtAutoSuffix.Text;
            if (lstSources.Items.Count > 0) text_Updates();
        }

        private void txtAutoFolder_TextChanged(object sender, System.EventArgs e)
        {
            // This box isn't copied into strAutoFolder; callers set the field before they set the
            // box.
            if (lstSources.Items.Count > 0) text_Updates();
            this.txtAutoFolder.SelectionStart = this.txtAutoFolder.Text.Length;
        }
        private void txtDest_TextChanged(object sender, System.EventArgs e)
        {
            // Follows the manual box whatever the mode; chkAuto_Click and chkMan_Click set
            // strwritePath again on each switch.
            this.strwritePath =this.txtDest.Text;
        }

        private void lstSources_KeyPress(object sender, System.Windows.Forms.KeyPressEventArgs e)
        {
            //8-backspace
            if ((char)8 == e.KeyChar)
                if (lstSources.Items.Count > 0 && lstSources.SelectedIndex != -1)
                {
                    // The hidden path list goes first, because removing the shown item first can
                    // change SelectedIndex before the second removal.
                    myFileList.Items.RemoveAt(lstSources.SelectedIndex);
                    lstSources.Items.RemoveAt(lstSources.SelectedIndex);
                }
        }

        private void Form1_Resize(object sender, System.EventArgs e)
        {
            this.Resize_Form();
        }

        private void Resize_Form()
        {
            //sort out tab page sizes
            tabControl2.Height = this.ClientRectangle.Height - stbCopy.Height;
            // Lays out from the client area: the inner tab controls and the bottom buttons sit 65
            // and 30 pixels above tabControl2's bottom, and the lists fill the space above the tab
            // controls.
            tabControl2.Width = this.ClientRectangle.Width - 5;
            tabControl1.Width = tabControl2.Width - 15;
            tabControl3.Width = tabControl2.Width - 15;

            //resize textboxes and lists
            tabControl1.Top = tabControl2.Height - tabControl1.Height - 65;
            tabControl3.Top = tabControl2.Height - tabControl3.Height - 65;
            btnClear.Top = tabControl2.Height - btnClear.Height - 30;
            btnPack.Top = tabControl2.Height - btnClear.Height - 30;
            btnunClear.Top = tabControl2.Height - btnClear.Height - 30;
            btnunPack.Top = tabControl2.Height - btnClear.Height - 30;

            lstSources.Height = tabControl1.Top - lstSources.Top - 5;
            // Uses tabControl1.Top for the unpack list as well; it equals tabControl3.Top while
            // the two tab controls keep the same height.
            lstunSource.Height = tabControl1.Top - lstunSource.Top - 5;

            lstSources.Width = tabControl2.Width - lstSources.Left - 15;
            lstunSource.Width = tabControl2.Width - lstunSource.Left - 15;
            txtunSource.Width = tabControl2.Width - txtunSource.Left - 15 - chkDeleteAlbum.Width;
            chkDeleteAlbum.Left = txtunSource.Left + txtunSource.Width + 5;
            this.txtAutoOut.Width = tabControl1.Width - 50;
            this.txtunAutoOut.Width = tabControl3.Width - 50;

            //labels
            urlPayPal.Left = tabControl2.Width - urlPayPal.Width - 20;
            urlHome.Left = tabControl2.Width - urlHome.Width - 50;
            urlHome.Top = this.ClientRectangle.Height - urlHome.Height - 3;
            lblVersion.Top = this.ClientRectangle.Height - lblVersion.Height;
            lblVersion.Left = urlHome.Left + urlHome.Width;

            pbCopy.Top = this.ClientRectangle.Height - pbCopy.Height - 3;
            pbCopy.Width = stbCopy.Width - 60 - urlHome.Width - pbCopy.Left;
            // Keeps the progress bar drawn on top of the status bar it overlaps.
            pbCopy.BringToFront();
        }

        private void lstunSource_DragEnter(object sender, System.Windows.Forms.DragEventArgs e)
        {
            if(e.Data.GetDataPresent(System.Windows.Forms.DataFormats.FileDrop))
                e.Effect = System.Windows.Forms.DragDropEffects.Copy;
        }

        private void lstunSource_DragDrop(object sender, System.Windows.Forms.DragEventArgs e)
        {
            string[] strList = (string[])e.Data.GetData(System.Windows.Forms.DataFormats.FileDrop);
            // Unlike txtunSource_DragDrop, this takes the first item without checking it;
            // get_Preview then ignores anything that isn't an existing .mp3.
            strunreadPath = strList[0];
            txtunSource.Text = strunreadPath;

        }

        private void urlHome_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            // Process.Start with a URL opens it with the shell's default handler.
            System.Diagnostics.Process.Start(strURL);
        }

        private void urlPayPal_LinkClicked(object sender, System.Windows.Forms.LinkLabelLinkClickedEventArgs e)
        {
            System.Diagnostics.Process.Start("https://www.paypal.com/cgi-bin/webscr?cmd=_xclick&business=donate@taltalor.example&item_name=make it one Donation&no_note=1&currency_code=USD&tax=0");
        }

        private void txtAutoPrefix_TextChanged(object sender, System.EventArgs e)
        {
            strAutoPrefix = this.txtAutoPrefix.Text;
            if (lstSources.Items.Count > 0) text_Updates();

        }
        private void text_Updates()
        {
            // Uses the same formula as update_Auto, built from the fields after an edit. The
            // prefix "(audio) ", artist Band, album Live and an empty suffix in C:\Music\Live give
            // C:\Music\Live\(audio) Band - Live.mp3.
            strAutoOut = strAutoFolder + "\\" + strAutoPrefix + strAutoArtist + " - " + strAutoAlbum + strAutoSuffix + strFileType;
            this.txtAutoOut.Text = strAutoOut;
            // Only automatic mode points the pack at the rebuilt path.
            if (chkAuto.Checked)
                strwritePath = strAutoOut;
        }

        private void txtAutoOut_TextChanged(object sender, System.EventArgs e)
        {
            this.txtAutoOut.SelectionStart = this.txtAutoOut.Text.Length;

        }

        private void txtunAutoOut_TextChanged(object sender, System.EventArgs e)
        {
            this.txtunAutoOut.SelectionStart = this.txtunAutoOut.Text.Length;

        }

        private void Form1_Activated(object sender, System.EventArgs e)
        {
            this.Resize_Form();
        }

        private void chkFixDestFolder_Click(object sender, System.EventArgs e)
        {
            // The box can't be checked while no folder is set. While it is checked, btnSetFolder
            // stays off.
            if (txtAutoFolder.Text == "" || txtAutoFolder.Text == null)
                chkFixDestFolder.Checked = false;
            else
                if (chkFixDestFolder.Checked)
                {
                    bFixedOutputFolder = true;
                    btnSetFolder.Enabled = false;

                }
                else
                {
                    bFixedOutputFolder = false;
                    btnSetFolder.Enabled = true;
                }
        }

        private void chkDelete_Click(object sender, System.EventArgs e)
        {
            if (this.chkDelete.Checked)
            {
                // Asks for confirmation, and a No unchecks the box again, so bDeleteSource and the
                // check mark stay in step.
                System.Windows.Forms.DialogResult rgt = System.Windows.Forms.MessageBox.Show(this, "Are you sure you want to delete the source file(s) after packing?", "Delete Source Files"
                , MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (rgt == System.Windows.Forms.DialogResult.Yes)
                    bDeleteSource = true;
                else
                {
                    bDeleteSource = false;
                    chkDelete.Checked = false;
                }
            }
            else
                bDeleteSource = false;
        }
        private void chkDeleteAlbum_Click(object sender, System.EventArgs e)
        {
            if (this.chkDeleteAlbum.Checked)
            {
                // Same confirmation as chkDelete_Click, here for deleting the album after an
                // unpack that finished.
                System.Windows.Forms.DialogResult rgt = System.Windows.Forms.MessageBox.Show(this, "Are you sure you want to delete the source album after unpacking?", "Delete Source Album"
                    , MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                if (rgt == System.Windows.Forms.DialogResult.Yes)
                    bDeleteAlbum = true;
                else
                {
                    bDeleteAlbum = false;
                    chkDeleteAlbum.Checked = false;
                }
            }
            else
                bDeleteAlbum = false;
        }
    }
}
