/*
 * Keeps a multi-page notes document in NSO, each page holding optional image bytes (a downloaded
 * screenshot, an image file or a PowerPoint slide), serialized ink and note text; the ink control
 * and text box show only page currPage. gotoPage writes the shown ink and text back into NSO
 * before loading another page, unless currPage is -1. Append, insert and delete paths keep the
 * three page lists equal in length and lastPage at count minus one. Tool choices live in fields
 * that setInkProperties applies and stylus events reapply. A timed background thread finds
 * screenshot servers through UDP beacons.
 */
using System;
using System.Drawing;
using System.Collections;
using System.ComponentModel;
using System.Windows.Forms;
using System.Text;
using System.IO;
using Microsoft.Ink;
using Cursor = System.Windows.Forms.Cursor;
using System.Runtime.Serialization.Formatters.Binary;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Drawing.Imaging;

namespace SimpleNotesAndScreenshots
{
	/// <summary>
	/// Summary description for Form1.
	/// </summary>
	public class Form1 : System.Windows.Forms.Form
	{
        private const int borderWidth = 4;   // from hand fitting
        private const int titlebarHeight = 21; // from hand fitting

        /// <summary>
        /// inkType records the active tool so menuInkPreferences_Click knows whether to reapply the
        /// pen or highlighter width; with Eraser selected it leaves the ink settings alone until
        /// the next pen or highlighter choice.
        /// </summary>
        enum MyInkMode {Pen, Highlighter, Eraser}; // 0, 1, 2
        /// <summary>
        /// FindServer binds a fresh UDP socket to this port on every local address for each beacon
        /// it waits for; a beacon is expected as ASCII "port,description".
        /// </summary>
        private const int UDPbeaconPortNumber = 17312;
        /// <summary>
        /// Seconds: menuServerFind_Click waits howLongToSearch * 1000 ms for the search thread, and
        /// progressThreadMethod spreads its progress steps over about the same span.
        /// </summary>
        private const int howLongToSearch = 10;
        /// <summary>
        /// Page indexes start at 0, so each add handler refuses once lastPage equals currPageMax -
        /// 1, that is at 512 pages; the checks test equality, so lastPage must not be pushed past
        /// the cap by any other route.
        /// </summary>
        private const int currPageMax = 512; // Large document support -- memory purposes (server platform size limits)

        /// <summary>
        /// EraserWidth is this factor times the rounded-up drawing width, e.g. a 160-unit medium
        /// eraser width becomes 800.
        /// </summary>
        private const int inkEraserWidthFactor = 5; // this as the max erase width, since Microsoft.Ink can't erase precisely enough
        /// <summary>
        /// One WebClient serves every screenshot download; DownloadData fetches the raw bytes at
        /// screenURL, which become the page's image bytes unchanged.
        /// </summary>
        private System.Net.WebClient webClient;
        private String screenURL;

        private const string appTitleText = "BIRD Notes And Screenshots";
        /// <summary>
        /// Set in Form1_Load to 96 divided by the screen's horizontal DPI, e.g. 0.8 at 120 DPI;
        /// MyRedraw multiplies the ink view scale by it.
        /// </summary>
        public static float dpiCorrection = 1f;
        public static Single DPIcorrection
        {
            get { return dpiCorrection; }
            set { dpiCorrection = value; }
        }

        /// <summary>
        /// Shared between threads: the search thread creates and closes a socket per packet, and
        /// the UI thread closes whichever one is current on timeout to end a blocked ReceiveFrom.
        /// </summary>
        private static Socket beaconFinder;
        private static String server;
        /// <summary>
        /// Parallel to serverIPList: entry i of both lists comes from the same beacon packet, so
        /// they must be appended together.
        /// </summary>
        private static ArrayList serverIPList;
        private static ArrayList serverPortDescriptionList;
        /// <summary>
        /// Receive buffer, rebuilt as 1024 ASCII spaces before each packet; a new array each time
        /// keeps stored list entries from being overwritten, and the untouched space padding is
        /// trimmed when the description is shown.
        /// </summary>
        private static byte[] buffer;

        /// <summary>
        /// Full-size image of the shown page, or null for a page with no image; MyRedraw scales a
        /// copy of it into inkPicture1.Image.
        /// </summary>
        private Image currentScreenshot;     // no screenshots initially
        /// <summary>
        /// Screen pixels per millimetre, set in Form1_Load; MyRedraw multiplies pixel offsets by
        /// 100 and divides by it to get ink-space units of 0.01 mm.
        /// </summary>
        private float PixelsPerMM;
        private TextBox notePad;   // Text Control
        private Splitter splitter;

        /// <summary>
        /// Status-bar text kept while an operation shows its own message, then put back.
        /// </summary>
        private String holdStatus;

        private Form7 pageJumpDialog;

        /// <summary>
        /// Set by SetBarrelMode when any stylus button whose name contains "Barrel" is down; while
        /// true, SetEditingMode puts the ink control into selection mode.
        /// </summary>
        private bool BarrelButtonDepressed;

        /// <summary>
        /// Zero-based index of the shown page. The value -1 tells gotoPage not to write the
        /// controls back into NSO, used when the controls no longer belong to any page, such as
        /// after opening, importing or deleting.
        /// </summary>
        private int currPage;
        /// <summary>
        /// Index of the final page, kept equal to the page count minus one; a one-page document has
        /// 0.
        /// </summary>
        private int lastPage;

        private SaveFileDialog saveFileDialog1;
        /// <summary>
        /// Document path without the ".snt" extension; an empty string means untitled, which makes
        /// menuFileSaveHelper ask for a name before saving.
        /// </summary>
        private String savePath;   // for MRU handling
        private OpenFileDialog openFileDialog1;
        /// <summary>
        /// First command-line argument, extension included; timerInitialOpen_Tick strips its last
        /// four characters and opens it once the form is showing.
        /// </summary>
        private String initialReadPath;   // for later use, opening file triggered by status flag or file association

        /// <summary>
        /// Set by text edits, strokes, added or deleted pages and alignment changes; New, Open,
        /// Import and Exit ask to save while it is true. gotoPage restores it, so moving between
        /// pages alone never sets it.
        /// </summary>
        private bool dirty;       // for dirty-document watching

        // Ink support...
        private Cursor inkCursor;
        /// <summary>
        /// Cursor kept while the wait cursor is shown, then restored.
        /// </summary>
        private Cursor holdCursor;
        /// <summary>
        /// Loaded from Pencil.cur beside the executable only when no handwriting recognizers are
        /// installed; otherwise null, and both pen and highlighter use whatever pencilCursor holds.
        /// </summary>
        private Cursor pencilCursor;
        private Cursor eraserCursor;
        private Color inkColor;
        /// <summary>
        /// Drawing width is inkBaseWidth * inkWidthFactor in ink-space units, e.g. 200 * 5 = 1000
        /// for a highlighter at the default thickness of 5.
        /// </summary>
        private float inkBaseWidth;
        private float inkWidthFactor;
        /// <summary>
        /// 2, 4 or 8 for the small, medium and large eraser; activateEraser turns it into
        /// inkWidthFactor = 0.2 * eraseWidthFactor.
        /// </summary>
        private int eraseWidthFactor;
        /// <summary>
        /// CopyPen for the pen; MaskPen for highlighters, so a stroke combines with the pixels
        /// beneath it rather than covering them.
        /// </summary>
        private RasterOperation inkRasterOp;
        private MyInkMode inkType;
        private InkOverlayEditingMode inkEditingMode;
        private InkOverlayEraserMode inkEraserMode;
        /// <summary>
        /// The toolbar buttons, their drop-down popups and stylus events restore the last chosen
        /// color of each tool from this field and lastHighlightColor.
        /// </summary>
        private Color lastPenColor;
        private Color lastHighlightColor;

        /// <summary>
        /// 0 fits the image at full scale top-left, 1 at 80% top-left, any other value at 90%
        /// centred (see MyRedraw); it travels with each document, while defaultScreenAlign is the
        /// value read from and written to the prefs file.
        /// </summary>
        private int prefsScreenAlign;      // screenshot alignment
        private int defaultScreenAlign;

        /// <summary>
        /// Multipliers on inkBaseWidth for pen and highlighter, defaulting to 1 and 5; both are
        /// stored in the prefs file.
        /// </summary>
        private Single prefsInkThickness;
        private Single prefsHighlightThickness;

        /// <summary>
        /// Holds every page as three parallel lists indexed by page (image bytes, ink bytes, note
        /// text) plus the alignment; BinaryFormatter writes the whole object on save.
        /// </summary>
        private NotesSerializationObjectV2 NSO;

        // Form Components..
        private MainMenu mainMenu1;
        private MainMenu mainMenuHolder;
        private MenuItem menuFileNew;
        private MenuItem menuFileOpen;
        private MenuItem menuFileSave;
        private MenuItem menuFileSaveAs;
        private MenuItem menuFileExit;
        private MenuItem menuItem9;
        private MenuItem menuItem4;
        private MenuItem menuFile;
        private MenuItem menuServer;
        private MenuItem menuServerFind;
        private MenuItem menuServerManual;
        private MenuItem menuItem7;
        private MenuItem menuDocument;
        private MenuItem menuDocumentAppendScreenshot;
        private MenuItem menuDocumentAppendBlank;
        private MenuItem menuDocumentInsertDuplicate;
        private MenuItem menuDocumentInsertBlank;
        private MenuItem menuItem3;
        private MenuItem menuDocumentPreferences;
        private MenuItem menuInk;
        private MenuItem menuInkBlack;
        private MenuItem menuItem10;
        private MenuItem menuInkBlue;
        private MenuItem menuInkGreen;
        private MenuItem menuInkRed;
        private MenuItem menuInkYellow;
        private MenuItem menuInkHide;
        private MenuItem menuItem1;
        private MenuItem menuInkPurple;
        private MenuItem menuInkCustomPen;
        private ColorDialog colorDialog1;
        private MenuItem menuInkCustomHighlighter;
        private StatusBar statusBar1;
        private System.Windows.Forms.Timer timerInitialOpen;
        private MenuItem menuItem2;
        private MenuItem menuInkEraseStrokes;
        private MenuItem menuItem5;
        private MenuItem menuInkPreferences;
        private System.ComponentModel.IContainer components;
        private MenuItem menuItem6;
        private MenuItem menuFilePreferences;
        private MenuItem menuHelp;
        private MenuItem menuHelpContents;
        private MenuItem menuHelpIndex;
        private MenuItem menuHelpSearch;
        private MenuItem menuHelpAbout;
        private ToolBar toolBar1;
        private ToolBarButton forwardButton;
        private ToolBarButton backButton;
        private ImageList toolbarImageList;
        private ToolBarButton toolBarButton1;
        private ToolBarButton toolBarButton2;
        private ToolBarButton toolBarButton3;
        private ToolBarButton toolBarButton4;
        private ToolBarButton toolBarButton5;
        private ToolBarButton toolBarButton6;
        private ToolBarButton toolBarButton7;
        private ToolBarButton toolBarButton8;
        private ToolBarButton toolBarButton9;
        private ToolBarButton toolBarButton10;
        private ToolBarButton appendScreenButton;
        private ToolBarButton appendBlankButton;
        private ToolBarButton toolBarButton11;
        private ToolBarButton toolBarButton12;
        private ToolBarButton toolBarButton13;
        private ToolBarButton toolBarButton14;
        private ToolBarButton toolBarButton15;
        private ToolBarButton toolBarButton16;
        private ToolBarButton toolBarButton17;
        private ToolBarButton toolBarButton18;
        private ToolBarButton toolBarButton19;
        private ToolBarButton toolBarButton20;
        private ToolBarButton penButton;
        private ToolBarButton highlighterButton;
        private ToolBarButton eraserButton;
        private ContextMenu penContextMenu;
        private ContextMenu highlighterContextMenu;
        private ContextMenu eraserContextMenu;
        private MenuItem menuPCMblack;
        private MenuItem menuPCMblue;
        private MenuItem menuPCMgreen;
        private MenuItem menuPCMred;
        private MenuItem menuPCMcustom;
        private MenuItem menuHCMpurple;
        private MenuItem menuHCMyellow;
        private MenuItem menuHCMcustom;
        private MenuItem menuECMstroke;
        private MenuItem menuInkEraser1;
        private MenuItem menuInkEraser3;
        private MenuItem menuInkEraser2;
        private MenuItem menuECMeraser1;
        private MenuItem menuECMeraser3;
        private MenuItem menuECMeraser2;
        private StatusBarPanel statusBarPanel1;
        private StatusBarPanel statusBarPanel2;
        private StatusBarPanel statusBarPanel3;
        private Panel panel1;
        private InkPicture inkPicture1;
        private MenuItem menuFileSaveAsHTML;
        private SaveFileDialog saveFileDialog2;
        private ToolBarButton gotoButton;
        private ToolBarButton deleteCurrentButton;
        private ImageList variousImages;
        private MenuItem menuItem8;
        private MenuItem menuDocumentDeleteCurrent;
        private MenuItem menuDocumentInsertScreenshot;
        private Label statusPart1;
        private Label statusPart2;
        private ProgressBar statusPart3;
        private Panel statusPanel;
        private MenuItem menuItem15;
        private MenuItem menuDocumentAppendFromFile;
        private OpenFileDialog openFileDialog2;
        private MenuItem menuDocumentInsertFromFile;
        private MenuItem menuFileImport;
        private OpenFileDialog openFileDialog3;

		public Form1(string[] argv)
		{
            screenURL = null; // Clear this--no server as yet.

            InitializeComponent();

            // loadPrefs must follow InitializeComponent because it writes colors and fonts into
            // the designer-built controls, and it sets the thickness fields that the tool clicks
            // further down read.
            loadPrefs();
            webClient = new WebClient(); // for fetching the screenshot from URL

            // Start with focus on the notes
            notePad.Focus();

            // Restricting Minimum size to dimensions of ToolBar
    	    this.MinimumSize = new System.Drawing.Size(toolBar1.Buttons[toolBar1.Buttons.Count-1].Rectangle.Right + (this.Width - toolBar1.Width), this.MinimumSize.Height);

            // Initialize Document
            currPage = 0;
            lastPage = currPage;
            // A new document starts as one page with no image, empty ink and empty text; every add
            // path gives a page one entry in each of the three lists so they stay the same length.
            NSO = new NotesSerializationObjectV2();
            NSO.addScreenBytes(null);
            NSO.addTextNotesString(new String(' ', 0));

            Recognizers recos = new Recognizers();
            // The custom pencil cursor is loaded only on machines with no handwriting recognizers;
            // elsewhere pencilCursor stays null.
            if (recos.Count == 0) 
                pencilCursor = new System.Windows.Forms.Cursor(Application.StartupPath+"\\Pencil.cur");
            else
                pencilCursor = null;
            // The eraser has no custom cursor; activateEraser assigns this null to
            // inkPicture1.Cursor.
            eraserCursor = null;

            inkCursor = pencilCursor;
            inkBaseWidth = 200;  // proper setting determined experimentally
            inkWidthFactor = 1;  // uses the higer resolution defaults (proof of concept, really)
            eraseWidthFactor = 3;
            inkRasterOp = RasterOperation.CopyPen;
            inkType = MyInkMode.Pen; // Pen
            inkEraserMode = InkOverlayEraserMode.PointErase;
            inkEditingMode = InkOverlayEditingMode.Ink;

            // Page 0's ink entry is an empty Ink saved in ink serialized format, so the page has
            // ink bytes to load like any other; it is loaded straight back into the control below.
            NSO.addInkOnScreenBytes(new Ink().Save(PersistenceFormat.InkSerializedFormat));

            // Configure Ink Control
            inkPicture1.Ink = new Ink();
            inkPicture1.Ink.Load(NSO.getInkOnScreenBytes(currPage));
            inkPicture1.Cursor = inkCursor;
            inkPicture1.DefaultDrawingAttributes.Color = inkColor;
            inkPicture1.DefaultDrawingAttributes.RasterOperation = inkRasterOp;
            inkPicture1.DefaultDrawingAttributes.Width = inkBaseWidth * inkWidthFactor;
            inkPicture1.EraserMode = inkEraserMode;
            // With the pen defaults the drawing width is 200 * 1 = 200, so the eraser width is 5 *
            // 200 = 1000.
            inkPicture1.EraserWidth = inkEraserWidthFactor * (int)System.Math.Ceiling(inkPicture1.DefaultDrawingAttributes.Width);
            inkPicture1.EditingMode = inkEditingMode;

            currentScreenshot = null; // No screenshots, yet.

            // Run in this order so the final state is a black pen, while the medium point eraser
            // and yellow highlighter are already recorded in eraseWidthFactor, inkEraserMode and
            // lastHighlightColor for the toolbar buttons to restore; each call also sets the
            // matching menu checks.
            menuInkEraser2_Click(this, new EventArgs()); // Descriptively sets medium eraser
            menuInkYellow_Click(this, new EventArgs()); // Descriptively sets yellow highlighter
            menuInkBlack_Click(this, new EventArgs()); // Descriptively sets black ink

            // The arguments are one-based, so a new document shows "Page 1 of 1".
            displayPageNumber(currPage+1, lastPage+1);

            // Setup persistence dialogs...
            saveFileDialog1.Filter = "BIRD Notes (*.snt)|*.snt";
            saveFileDialog1.AddExtension = true;
            saveFileDialog2.Filter = "BIRD Notes (*.htm)|*.htm";
            saveFileDialog2.AddExtension = true;
            openFileDialog1.Filter = "BIRD Notes (*.snt)|*.snt";
            openFileDialog1.AddExtension = true;
            openFileDialog3.Filter = "PowerPoint Files (*.ppt)|*.ppt";
            openFileDialog3.Multiselect = false;
            
            // The third status panel shows the document's file name and stays empty while
            // untitled.
            statusBar1.Panels[2].Text = savePath = "";

            this.Text = appTitleText;

            // Assign main menu
            mainMenuHolder = mainMenu1;
            // ResizeRedraw is off, so a resize does not invalidate the whole form; Form1_Resize
            // refits the picture through MyRedraw instead.
            SetStyle(ControlStyles.AllPaintingInWmPaint, true);
            SetStyle(ControlStyles.DoubleBuffer, true);
            SetStyle(ControlStyles.UserPaint, true);
            SetStyle(ControlStyles.ResizeRedraw, false);

            // Figure out path to load for "argv"...should be only 1 parameter off the command line, as far as I know:
            if (argv.Length > 0)
            {
                // Only the first argument is read; it must end in a four-character extension such
                // as ".snt", since the open step strips four characters.
                initialReadPath = argv[0];
            }
            else
                initialReadPath = null;

            BarrelButtonDepressed = false;

            dirty = false;
		}

		/// <summary>
		/// The main entry point for the application.
		/// </summary>
        [STAThread]
		public static void Main(string[] argv) 
		{
			Application.Run(new Form1(argv));
		}

        private void Form1_Load(object sender, System.EventArgs e)
        {
            using (Graphics screen = base.CreateGraphics())
            {
                // 25.4 mm per inch, so 96 DPI gives about 3.78 pixels per millimetre.
                PixelsPerMM = (Single)(screen.DpiX / 25.4);
                // e.g. 144 DPI gives about 0.667.
                DPIcorrection = 96.0f / screen.DpiX; // Assume 96 DPI "base"
            }

            // statusPart1 fills the hidden search panel as its bordered backdrop; the label and
            // progress bar sit over it.
            statusPart1.Top = statusPart1.Left = 0;
            statusPart1.Width = statusPanel.Width;
            statusPart1.Height = statusPanel.Height;

            // MyRedraw divides by PixelsPerMM, so this redraw comes only after that value is set
            // above.
            MyRedraw();
            penClicked();

            inkPicture1.SizeMode = PictureBoxSizeMode.CenterImage;
            SetInkEnabled(inkPicture1, true);

            holdStatus = statusBar1.Panels[0].Text = " Server not set...";
            holdCursor = System.Windows.Forms.Cursor.Current;

            // The open is deferred to the timer's first tick, after Load returns; the tick
            // disables the timer so the file opens once.
            if (initialReadPath != null)
                timerInitialOpen.Enabled = true;

            this.Refresh();

            dirty = false; // Form loaded, no changes, yet...Server component is dynamic status.
        }


        /// <summary>
        /// Closing goes through the exit handler, which can set Cancel on these CancelEventArgs to
        /// keep the window open if the user cancels the save prompt or dialog.
        /// </summary>
        private void Form1_Closing(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Based on MenuFileExit
            this.menuFileExit_Click(sender,e);
        }

        /// <summary>
        /// Enabling is one assignment. Disabling loops while InkEnabled is true, assigning
        /// CollectingInk, which is true while a stroke is still being collected, so the loop keeps
        /// going until collection ends and the false assignment sticks; any exception is swallowed
        /// and the loop tries again. Callers disable collection before swapping the control's Ink
        /// object or serializing.
        /// </summary>
        private void SetInkEnabled(InkPicture ip, bool val)
        {
            if (val)
                ip.InkEnabled = true;
            else
                while (ip.InkEnabled)
                    try
                    {
                        ip.InkEnabled = ip.CollectingInk; // this isn't quite right, but works
                    } 
                    catch (System.Exception)
                    {
                        // Catch exception; Don't really care about them
                        // The goal was to capture any outstanding ink packets, so follow up with inkEnabled check
                    }
        }

        /// <summary>
		/// Clean up any resources being used.
		/// </summary>
		protected override void Dispose( bool disposing )
		{
			if( disposing )
			{
				if (components != null) 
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
            this.toolBar1 = new System.Windows.Forms.ToolBar();
            this.backButton = new System.Windows.Forms.ToolBarButton();
            this.gotoButton = new System.Windows.Forms.ToolBarButton();
            this.forwardButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton1 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton2 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton3 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton4 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton5 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton6 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton7 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton8 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton9 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton10 = new System.Windows.Forms.ToolBarButton();
            this.appendScreenButton = new System.Windows.Forms.ToolBarButton();
            this.appendBlankButton = new System.Windows.Forms.ToolBarButton();
            this.deleteCurrentButton = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton11 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton12 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton13 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton14 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton15 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton16 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton17 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton18 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton19 = new System.Windows.Forms.ToolBarButton();
            this.toolBarButton20 = new System.Windows.Forms.ToolBarButton();
            this.penButton = new System.Windows.Forms.ToolBarButton();
            this.penContextMenu = new System.Windows.Forms.ContextMenu();
            this.menuPCMblack = new System.Windows.Forms.MenuItem();
            this.menuPCMblue = new System.Windows.Forms.MenuItem();
            this.menuPCMgreen = new System.Windows.Forms.MenuItem();
            this.menuPCMred = new System.Windows.Forms.MenuItem();
            this.menuPCMcustom = new System.Windows.Forms.MenuItem();
            this.highlighterButton = new System.Windows.Forms.ToolBarButton();
            this.highlighterContextMenu = new System.Windows.Forms.ContextMenu();
            this.menuHCMpurple = new System.Windows.Forms.MenuItem();
            this.menuHCMyellow = new System.Windows.Forms.MenuItem();
            this.menuHCMcustom = new System.Windows.Forms.MenuItem();
            this.eraserButton = new System.Windows.Forms.ToolBarButton();
            this.eraserContextMenu = new System.Windows.Forms.ContextMenu();
            this.menuECMeraser1 = new System.Windows.Forms.MenuItem();
            this.menuECMeraser2 = new System.Windows.Forms.MenuItem();
            this.menuECMeraser3 = new System.Windows.Forms.MenuItem();
            this.menuECMstroke = new System.Windows.Forms.MenuItem();
            this.toolbarImageList = new System.Windows.Forms.ImageList(this.components);
            this.notePad = new System.Windows.Forms.TextBox();
            this.splitter = new System.Windows.Forms.Splitter();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.menuFile = new System.Windows.Forms.MenuItem();
            this.menuFileNew = new System.Windows.Forms.MenuItem();
            this.menuFileOpen = new System.Windows.Forms.MenuItem();
            this.menuFileImport = new System.Windows.Forms.MenuItem();
            this.menuItem9 = new System.Windows.Forms.MenuItem();
            this.menuFileSave = new System.Windows.Forms.MenuItem();
            this.menuFileSaveAs = new System.Windows.Forms.MenuItem();
            this.menuFileSaveAsHTML = new System.Windows.Forms.MenuItem();
            this.menuItem6 = new System.Windows.Forms.MenuItem();
            this.menuFilePreferences = new System.Windows.Forms.MenuItem();
            this.menuItem4 = new System.Windows.Forms.MenuItem();
            this.menuFileExit = new System.Windows.Forms.MenuItem();
            this.menuServer = new System.Windows.Forms.MenuItem();
            this.menuServerFind = new System.Windows.Forms.MenuItem();
            this.menuServerManual = new System.Windows.Forms.MenuItem();
            this.menuDocument = new System.Windows.Forms.MenuItem();
            this.menuDocumentAppendScreenshot = new System.Windows.Forms.MenuItem();
            this.menuDocumentAppendBlank = new System.Windows.Forms.MenuItem();
            this.menuDocumentAppendFromFile = new System.Windows.Forms.MenuItem();
            this.menuItem7 = new System.Windows.Forms.MenuItem();
            this.menuDocumentInsertScreenshot = new System.Windows.Forms.MenuItem();
            this.menuDocumentInsertDuplicate = new System.Windows.Forms.MenuItem();
            this.menuDocumentInsertBlank = new System.Windows.Forms.MenuItem();
            this.menuDocumentInsertFromFile = new System.Windows.Forms.MenuItem();
            this.menuItem8 = new System.Windows.Forms.MenuItem();
            this.menuDocumentDeleteCurrent = new System.Windows.Forms.MenuItem();
            this.menuItem3 = new System.Windows.Forms.MenuItem();
            this.menuDocumentPreferences = new System.Windows.Forms.MenuItem();
            this.menuInk = new System.Windows.Forms.MenuItem();
            this.menuInkBlack = new System.Windows.Forms.MenuItem();
            this.menuInkBlue = new System.Windows.Forms.MenuItem();
            this.menuInkGreen = new System.Windows.Forms.MenuItem();
            this.menuInkRed = new System.Windows.Forms.MenuItem();
            this.menuInkCustomPen = new System.Windows.Forms.MenuItem();
            this.menuItem2 = new System.Windows.Forms.MenuItem();
            this.menuInkPurple = new System.Windows.Forms.MenuItem();
            this.menuInkYellow = new System.Windows.Forms.MenuItem();
            this.menuInkCustomHighlighter = new System.Windows.Forms.MenuItem();
            this.menuItem10 = new System.Windows.Forms.MenuItem();
            this.menuInkEraser1 = new System.Windows.Forms.MenuItem();
            this.menuInkEraser2 = new System.Windows.Forms.MenuItem();
            this.menuInkEraser3 = new System.Windows.Forms.MenuItem();
            this.menuInkEraseStrokes = new System.Windows.Forms.MenuItem();
            this.menuItem1 = new System.Windows.Forms.MenuItem();
            this.menuInkHide = new System.Windows.Forms.MenuItem();
            this.menuItem5 = new System.Windows.Forms.MenuItem();
            this.menuInkPreferences = new System.Windows.Forms.MenuItem();
            this.menuHelp = new System.Windows.Forms.MenuItem();
            this.menuHelpContents = new System.Windows.Forms.MenuItem();
            this.menuHelpIndex = new System.Windows.Forms.MenuItem();
            this.menuHelpSearch = new System.Windows.Forms.MenuItem();
            this.menuItem15 = new System.Windows.Forms.MenuItem();
            this.menuHelpAbout = new System.Windows.Forms.MenuItem();
            this.colorDialog1 = new System.Windows.Forms.ColorDialog();
            this.statusBar1 = new System.Windows.Forms.StatusBar();
            this.statusBarPanel1 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel2 = new System.Windows.Forms.StatusBarPanel();
            this.statusBarPanel3 = new System.Windows.Forms.StatusBarPanel();
            this.timerInitialOpen = new System.Windows.Forms.Timer(this.components);
            this.panel1 = new System.Windows.Forms.Panel();
            this.statusPanel = new System.Windows.Forms.Panel();
            this.statusPart3 = new System.Windows.Forms.ProgressBar();
            this.statusPart2 = new System.Windows.Forms.Label();
            this.statusPart1 = new System.Windows.Forms.Label();
            this.inkPicture1 = new Microsoft.Ink.InkPicture();
            this.saveFileDialog2 = new System.Windows.Forms.SaveFileDialog();
            this.variousImages = new System.Windows.Forms.ImageList(this.components);
            this.openFileDialog2 = new System.Windows.Forms.OpenFileDialog();
            this.openFileDialog3 = new System.Windows.Forms.OpenFileDialog();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).BeginInit();
            this.panel1.SuspendLayout();
            this.statusPanel.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolBar1
            // 
            this.toolBar1.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
                                                                                         this.backButton,
                                                                                         this.gotoButton,
                                                                                         this.forwardButton,
                                                                                         this.toolBarButton1,
                                                                                         this.toolBarButton2,
                                                                                         this.toolBarButton3,
                                                                                         this.toolBarButton4,
                                                                                         this.toolBarButton5,
                                                                                         this.toolBarButton6,
                                                                                         this.toolBarButton7,
                                                                                         this.toolBarButton8,
                                                                                         this.toolBarButton9,
                                                                                         this.toolBarButton10,
                                                                                         this.appendScreenButton,
                                                                                         this.appendBlankButton,
                                                                                         this.deleteCurrentButton,
                                                                                         this.toolBarButton11,
                                                                                         this.toolBarButton12,
                                                                                         this.toolBarButton13,
                                                                                         this.toolBarButton14,
                                                                                         this.toolBarButton15,
                                                                                         this.toolBarButton16,
                                                                                         this.toolBarButton17,
                                                                                         this.toolBarButton18,
                                                                                         this.toolBarButton19,
                                                                                         this.toolBarButton20,
                                                                                         this.penButton,
                                                                                         this.highlighterButton,
                                                                                         this.eraserButton});
            this.toolBar1.DropDownArrows = true;
            this.toolBar1.ImageList = this.toolbarImageList;
            this.toolBar1.Name = "toolBar1";
            this.toolBar1.ShowToolTips = true;
            this.toolBar1.Size = new System.Drawing.Size(792, 55);
            this.toolBar1.TabIndex = 11;
            this.toolBar1.Wrappable = false;
            this.toolBar1.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolBar1_ButtonClick);
            // 
            // backButton
            // 
            this.backButton.ImageIndex = 0;
            this.backButton.Text = "Back";
            // 
            // gotoButton
            // 
            this.gotoButton.ImageIndex = 1;
            this.gotoButton.Text = "GoTo";
            // 
            // forwardButton
            // 
            this.forwardButton.ImageIndex = 2;
            this.forwardButton.Text = "Next";
            // 
            // toolBarButton1
            // 
            this.toolBarButton1.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton2
            // 
            this.toolBarButton2.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton3
            // 
            this.toolBarButton3.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton4
            // 
            this.toolBarButton4.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton5
            // 
            this.toolBarButton5.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton6
            // 
            this.toolBarButton6.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton7
            // 
            this.toolBarButton7.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton8
            // 
            this.toolBarButton8.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton9
            // 
            this.toolBarButton9.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton10
            // 
            this.toolBarButton10.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // appendScreenButton
            // 
            this.appendScreenButton.ImageIndex = 3;
            this.appendScreenButton.Text = "Append Screenshot";
            // 
            // appendBlankButton
            // 
            this.appendBlankButton.ImageIndex = 4;
            this.appendBlankButton.Text = "Append Blank Page";
            // 
            // deleteCurrentButton
            // 
            this.deleteCurrentButton.ImageIndex = 5;
            this.deleteCurrentButton.Text = "Delete Current Page";
            // 
            // toolBarButton11
            // 
            this.toolBarButton11.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton12
            // 
            this.toolBarButton12.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton13
            // 
            this.toolBarButton13.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton14
            // 
            this.toolBarButton14.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton15
            // 
            this.toolBarButton15.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton16
            // 
            this.toolBarButton16.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton17
            // 
            this.toolBarButton17.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton18
            // 
            this.toolBarButton18.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton19
            // 
            this.toolBarButton19.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // toolBarButton20
            // 
            this.toolBarButton20.Style = System.Windows.Forms.ToolBarButtonStyle.Separator;
            // 
            // penButton
            // 
            this.penButton.DropDownMenu = this.penContextMenu;
            this.penButton.ImageIndex = 6;
            this.penButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.penButton.Text = "Pen Tool";
            // 
            // penContextMenu
            // 
            this.penContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                            this.menuPCMblack,
                                                                                            this.menuPCMblue,
                                                                                            this.menuPCMgreen,
                                                                                            this.menuPCMred,
                                                                                            this.menuPCMcustom});
            this.penContextMenu.Popup += new System.EventHandler(this.penContextMenu_Popup);
            // 
            // menuPCMblack
            // 
            this.menuPCMblack.Index = 0;
            this.menuPCMblack.Text = "Black";
            this.menuPCMblack.Click += new System.EventHandler(this.menuPCMblack_Click);
            // 
            // menuPCMblue
            // 
            this.menuPCMblue.Index = 1;
            this.menuPCMblue.Text = "Blue";
            this.menuPCMblue.Click += new System.EventHandler(this.menuPCMblue_Click);
            // 
            // menuPCMgreen
            // 
            this.menuPCMgreen.Index = 2;
            this.menuPCMgreen.Text = "Green";
            this.menuPCMgreen.Click += new System.EventHandler(this.menuPCMgreen_Click);
            // 
            // menuPCMred
            // 
            this.menuPCMred.Index = 3;
            this.menuPCMred.Text = "Red";
            this.menuPCMred.Click += new System.EventHandler(this.menuPCMred_Click);
            // 
            // menuPCMcustom
            // 
            this.menuPCMcustom.Index = 4;
            this.menuPCMcustom.Text = "Custom...";
            this.menuPCMcustom.Click += new System.EventHandler(this.menuPCMcustom_Click);
            // 
            // highlighterButton
            // 
            this.highlighterButton.DropDownMenu = this.highlighterContextMenu;
            this.highlighterButton.ImageIndex = 7;
            this.highlighterButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.highlighterButton.Text = "Highlighter";
            // 
            // highlighterContextMenu
            // 
            this.highlighterContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                                    this.menuHCMpurple,
                                                                                                    this.menuHCMyellow,
                                                                                                    this.menuHCMcustom});
            this.highlighterContextMenu.Popup += new System.EventHandler(this.highlighterContextMenu_Popup);
            // 
            // menuHCMpurple
            // 
            this.menuHCMpurple.Index = 0;
            this.menuHCMpurple.Text = "Purple";
            this.menuHCMpurple.Click += new System.EventHandler(this.menuHCMpurple_Click);
            // 
            // menuHCMyellow
            // 
            this.menuHCMyellow.Index = 1;
            this.menuHCMyellow.Text = "Yellow";
            this.menuHCMyellow.Click += new System.EventHandler(this.menuHCMyellow_Click);
            // 
            // menuHCMcustom
            // 
            this.menuHCMcustom.Index = 2;
            this.menuHCMcustom.Text = "Custom...";
            this.menuHCMcustom.Click += new System.EventHandler(this.menuHCMcustom_Click);
            // 
            // eraserButton
            // 
            this.eraserButton.DropDownMenu = this.eraserContextMenu;
            this.eraserButton.ImageIndex = 8;
            this.eraserButton.Style = System.Windows.Forms.ToolBarButtonStyle.DropDownButton;
            this.eraserButton.Text = "Eraser";
            // 
            // eraserContextMenu
            // 
            this.eraserContextMenu.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                               this.menuECMeraser1,
                                                                                               this.menuECMeraser2,
                                                                                               this.menuECMeraser3,
                                                                                               this.menuECMstroke});
            this.eraserContextMenu.Popup += new System.EventHandler(this.eraserContextMenu_Popup);
            // 
            // menuECMeraser1
            // 
            this.menuECMeraser1.Index = 0;
            this.menuECMeraser1.Text = "Small Eraser";
            this.menuECMeraser1.Click += new System.EventHandler(this.menuECMeraser1_Click);
            // 
            // menuECMeraser2
            // 
            this.menuECMeraser2.Index = 1;
            this.menuECMeraser2.Text = "Medium Eraser";
            this.menuECMeraser2.Click += new System.EventHandler(this.menuECMeraser2_Click);
            // 
            // menuECMeraser3
            // 
            this.menuECMeraser3.Index = 2;
            this.menuECMeraser3.Text = "Large Eraser";
            this.menuECMeraser3.Click += new System.EventHandler(this.menuECMeraser3_Click);
            // 
            // menuECMstroke
            // 
            this.menuECMstroke.Index = 3;
            this.menuECMstroke.Text = "Erase Strokes";
            this.menuECMstroke.Click += new System.EventHandler(this.menuECMstroke_Click);
            // 
            // toolbarImageList
            // 
            this.toolbarImageList.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.toolbarImageList.ImageSize = new System.Drawing.Size(32, 32);
            this.toolbarImageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("toolbarImageList.ImageStream")));
            this.toolbarImageList.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // notePad
            // 
            this.notePad.AcceptsTab = true;
            this.notePad.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.notePad.Font = new System.Drawing.Font("Courier New", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            this.notePad.Location = new System.Drawing.Point(0, 461);
            this.notePad.Multiline = true;
            this.notePad.Name = "notePad";
            this.notePad.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.notePad.Size = new System.Drawing.Size(792, 88);
            this.notePad.TabIndex = 0;
            this.notePad.Text = "";
            this.notePad.KeyDown += new System.Windows.Forms.KeyEventHandler(this.notePad_KeyDown);
            // Mono's ContainerControl.ProcessDialogKey takes Alt+Left/Right as focus moves before KeyDown: mark them input keys
            this.notePad.PreviewKeyDown += delegate(object s, PreviewKeyDownEventArgs e) { if (e.Alt && (e.KeyCode == Keys.Left || e.KeyCode == Keys.Right)) e.IsInputKey = true; };
            this.notePad.TextChanged += new System.EventHandler(this.notePad_TextChanged);
            // 
            // splitter
            // 
            this.splitter.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(192)), ((System.Byte)(192)));
            this.splitter.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.splitter.Location = new System.Drawing.Point(0, 453);
            this.splitter.Name = "splitter";
            this.splitter.Size = new System.Drawing.Size(792, 8);
            this.splitter.TabIndex = 9;
            this.splitter.TabStop = false;
            this.splitter.Move += new System.EventHandler(this.splitter_Move);
            // 
            // saveFileDialog1
            // 
            this.saveFileDialog1.FileName = "doc1";
            // 
            // mainMenu1
            // 
            this.mainMenu1.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.menuFile,
                                                                                       this.menuServer,
                                                                                       this.menuDocument,
                                                                                       this.menuInk,
                                                                                       this.menuHelp});
            // 
            // menuFile
            // 
            this.menuFile.Index = 0;
            this.menuFile.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.menuFileNew,
                                                                                      this.menuFileOpen,
                                                                                      this.menuFileImport,
                                                                                      this.menuItem9,
                                                                                      this.menuFileSave,
                                                                                      this.menuFileSaveAs,
                                                                                      this.menuFileSaveAsHTML,
                                                                                      this.menuItem6,
                                                                                      this.menuFilePreferences,
                                                                                      this.menuItem4,
                                                                                      this.menuFileExit});
            this.menuFile.Text = "&File";
            // 
            // menuFileNew
            // 
            this.menuFileNew.Index = 0;
            this.menuFileNew.Shortcut = System.Windows.Forms.Shortcut.CtrlN;
            this.menuFileNew.Text = "&New";
            this.menuFileNew.Click += new System.EventHandler(this.menuFileNew_Click);
            // 
            // menuFileOpen
            // 
            this.menuFileOpen.Index = 1;
            this.menuFileOpen.Shortcut = System.Windows.Forms.Shortcut.CtrlO;
            this.menuFileOpen.Text = "&Open";
            this.menuFileOpen.Click += new System.EventHandler(this.menuFileOpen_Click);
            // 
            // menuFileImport
            // 
            this.menuFileImport.Index = 2;
            this.menuFileImport.Shortcut = System.Windows.Forms.Shortcut.CtrlI;
            this.menuFileImport.Text = "&Import PowerPoint...";
            this.menuFileImport.Click += new System.EventHandler(this.menuFileImport_Click);
            // 
            // menuItem9
            // 
            this.menuItem9.Index = 3;
            this.menuItem9.Text = "-";
            // 
            // menuFileSave
            // 
            this.menuFileSave.Index = 4;
            this.menuFileSave.Shortcut = System.Windows.Forms.Shortcut.CtrlS;
            this.menuFileSave.Text = "&Save";
            this.menuFileSave.Click += new System.EventHandler(this.menuFileSave_Click);
            // 
            // menuFileSaveAs
            // 
            this.menuFileSaveAs.Index = 5;
            this.menuFileSaveAs.Shortcut = System.Windows.Forms.Shortcut.CtrlA;
            this.menuFileSaveAs.Text = "Save &As...";
            this.menuFileSaveAs.Click += new System.EventHandler(this.menuFileSaveAs_Click);
            // 
            // menuFileSaveAsHTML
            // 
            this.menuFileSaveAsHTML.Index = 6;
            this.menuFileSaveAsHTML.Text = "Save As &HTML...";
            this.menuFileSaveAsHTML.Visible = false;
            this.menuFileSaveAsHTML.Click += new System.EventHandler(this.menuFileSaveAsHTML_Click);
            // 
            // menuItem6
            // 
            this.menuItem6.Index = 7;
            this.menuItem6.Text = "-";
            // 
            // menuFilePreferences
            // 
            this.menuFilePreferences.Index = 8;
            this.menuFilePreferences.Text = "BIRD Preferences...";
            this.menuFilePreferences.Click += new System.EventHandler(this.menuFilePreferences_Click);
            // 
            // menuItem4
            // 
            this.menuItem4.Index = 9;
            this.menuItem4.Text = "-";
            // 
            // menuFileExit
            // 
            this.menuFileExit.Index = 10;
            this.menuFileExit.Text = "E&xit";
            this.menuFileExit.Click += new System.EventHandler(this.menuFileExit_Click);
            // 
            // menuServer
            // 
            this.menuServer.Index = 1;
            this.menuServer.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                       this.menuServerFind,
                                                                                       this.menuServerManual});
            this.menuServer.Text = "&ServerSettings";
            // 
            // menuServerFind
            // 
            this.menuServerFind.Index = 0;
            this.menuServerFind.Shortcut = System.Windows.Forms.Shortcut.CtrlF;
            this.menuServerFind.Text = "&Automatically Find";
            this.menuServerFind.Click += new System.EventHandler(this.menuServerFind_Click);
            // 
            // menuServerManual
            // 
            this.menuServerManual.Index = 1;
            this.menuServerManual.Shortcut = System.Windows.Forms.Shortcut.CtrlM;
            this.menuServerManual.Text = "&Manually Set...";
            this.menuServerManual.Click += new System.EventHandler(this.menuServerManual_Click);
            // 
            // menuDocument
            // 
            this.menuDocument.Index = 2;
            this.menuDocument.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                          this.menuDocumentAppendScreenshot,
                                                                                          this.menuDocumentAppendBlank,
                                                                                          this.menuDocumentAppendFromFile,
                                                                                          this.menuItem7,
                                                                                          this.menuDocumentInsertScreenshot,
                                                                                          this.menuDocumentInsertDuplicate,
                                                                                          this.menuDocumentInsertBlank,
                                                                                          this.menuDocumentInsertFromFile,
                                                                                          this.menuItem8,
                                                                                          this.menuDocumentDeleteCurrent,
                                                                                          this.menuItem3,
                                                                                          this.menuDocumentPreferences});
            this.menuDocument.Text = "&Document";
            // 
            // menuDocumentAppendScreenshot
            // 
            this.menuDocumentAppendScreenshot.Index = 0;
            this.menuDocumentAppendScreenshot.Shortcut = System.Windows.Forms.Shortcut.CtrlG;
            this.menuDocumentAppendScreenshot.Text = "Append New &Screenshot Page To End";
            this.menuDocumentAppendScreenshot.Click += new System.EventHandler(this.menuDocumentAppendScreenshot_Click);
            // 
            // menuDocumentAppendBlank
            // 
            this.menuDocumentAppendBlank.Index = 1;
            this.menuDocumentAppendBlank.Shortcut = System.Windows.Forms.Shortcut.CtrlB;
            this.menuDocumentAppendBlank.Text = "Append New &Blank Page To End";
            this.menuDocumentAppendBlank.Click += new System.EventHandler(this.menuDocumentAppendBlank_Click);
            // 
            // menuDocumentAppendFromFile
            // 
            this.menuDocumentAppendFromFile.Index = 2;
            this.menuDocumentAppendFromFile.Text = "Append Image(s) From File(s)...";
            this.menuDocumentAppendFromFile.Click += new System.EventHandler(this.menuDocumentAppendFromFile_Click);
            // 
            // menuItem7
            // 
            this.menuItem7.Index = 3;
            this.menuItem7.Text = "-";
            // 
            // menuDocumentInsertScreenshot
            // 
            this.menuDocumentInsertScreenshot.Index = 4;
            this.menuDocumentInsertScreenshot.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftG;
            this.menuDocumentInsertScreenshot.Text = "Ins&ert New Screenshot Page After Current";
            this.menuDocumentInsertScreenshot.Click += new System.EventHandler(this.menuDocumentInsertScreenshot_Click);
            // 
            // menuDocumentInsertDuplicate
            // 
            this.menuDocumentInsertDuplicate.Index = 5;
            this.menuDocumentInsertDuplicate.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftD;
            this.menuDocumentInsertDuplicate.Text = "&Insert Duplicate Screenshot After Current";
            this.menuDocumentInsertDuplicate.Click += new System.EventHandler(this.menuDocumentInsertDuplicate_Click);
            // 
            // menuDocumentInsertBlank
            // 
            this.menuDocumentInsertBlank.Index = 6;
            this.menuDocumentInsertBlank.Shortcut = System.Windows.Forms.Shortcut.CtrlShiftB;
            this.menuDocumentInsertBlank.Text = "I&nsert New Blank Page After Current";
            this.menuDocumentInsertBlank.Click += new System.EventHandler(this.menuDocumentInsertBlank_Click);
            // 
            // menuDocumentInsertFromFile
            // 
            this.menuDocumentInsertFromFile.Index = 7;
            this.menuDocumentInsertFromFile.Text = "Insert Image(s) From File(s)...";
            this.menuDocumentInsertFromFile.Click += new System.EventHandler(this.menuDocumentInsertFromFile_Click);
            // 
            // menuItem8
            // 
            this.menuItem8.Index = 8;
            this.menuItem8.Text = "-";
            // 
            // menuDocumentDeleteCurrent
            // 
            this.menuDocumentDeleteCurrent.Index = 9;
            this.menuDocumentDeleteCurrent.Text = "&Delete Current Page";
            this.menuDocumentDeleteCurrent.Click += new System.EventHandler(this.menuDocumentDeleteCurrent_Click);
            // 
            // menuItem3
            // 
            this.menuItem3.Index = 10;
            this.menuItem3.Text = "-";
            // 
            // menuDocumentPreferences
            // 
            this.menuDocumentPreferences.Index = 11;
            this.menuDocumentPreferences.Text = "Screenshot Alignment...";
            this.menuDocumentPreferences.Click += new System.EventHandler(this.menuDocumentPreferences_Click);
            // 
            // menuInk
            // 
            this.menuInk.Index = 3;
            this.menuInk.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                     this.menuInkBlack,
                                                                                     this.menuInkBlue,
                                                                                     this.menuInkGreen,
                                                                                     this.menuInkRed,
                                                                                     this.menuInkCustomPen,
                                                                                     this.menuItem2,
                                                                                     this.menuInkPurple,
                                                                                     this.menuInkYellow,
                                                                                     this.menuInkCustomHighlighter,
                                                                                     this.menuItem10,
                                                                                     this.menuInkEraser1,
                                                                                     this.menuInkEraser2,
                                                                                     this.menuInkEraser3,
                                                                                     this.menuInkEraseStrokes,
                                                                                     this.menuItem1,
                                                                                     this.menuInkHide,
                                                                                     this.menuItem5,
                                                                                     this.menuInkPreferences});
            this.menuInk.Text = "&Ink";
            // 
            // menuInkBlack
            // 
            this.menuInkBlack.Checked = true;
            this.menuInkBlack.Index = 0;
            this.menuInkBlack.RadioCheck = true;
            this.menuInkBlack.Text = "&Black";
            this.menuInkBlack.Click += new System.EventHandler(this.menuInkBlack_Click);
            // 
            // menuInkBlue
            // 
            this.menuInkBlue.Index = 1;
            this.menuInkBlue.RadioCheck = true;
            this.menuInkBlue.Text = "B&lue";
            this.menuInkBlue.Click += new System.EventHandler(this.menuInkBlue_Click);
            // 
            // menuInkGreen
            // 
            this.menuInkGreen.Index = 2;
            this.menuInkGreen.RadioCheck = true;
            this.menuInkGreen.Text = "&Green";
            this.menuInkGreen.Click += new System.EventHandler(this.menuInkGreen_Click);
            // 
            // menuInkRed
            // 
            this.menuInkRed.Index = 3;
            this.menuInkRed.RadioCheck = true;
            this.menuInkRed.Text = "&Red";
            this.menuInkRed.Click += new System.EventHandler(this.menuInkRed_Click);
            // 
            // menuInkCustomPen
            // 
            this.menuInkCustomPen.Index = 4;
            this.menuInkCustomPen.RadioCheck = true;
            this.menuInkCustomPen.Text = "Custom...";
            this.menuInkCustomPen.Click += new System.EventHandler(this.menuInkCustomPen_Click);
            // 
            // menuItem2
            // 
            this.menuItem2.Index = 5;
            this.menuItem2.Text = "-";
            // 
            // menuInkPurple
            // 
            this.menuInkPurple.Index = 6;
            this.menuInkPurple.RadioCheck = true;
            this.menuInkPurple.Text = "&Purple Highlighter";
            this.menuInkPurple.Click += new System.EventHandler(this.menuInkPurple_Click);
            // 
            // menuInkYellow
            // 
            this.menuInkYellow.Index = 7;
            this.menuInkYellow.RadioCheck = true;
            this.menuInkYellow.Text = "&Yellow Highlighter";
            this.menuInkYellow.Click += new System.EventHandler(this.menuInkYellow_Click);
            // 
            // menuInkCustomHighlighter
            // 
            this.menuInkCustomHighlighter.Index = 8;
            this.menuInkCustomHighlighter.RadioCheck = true;
            this.menuInkCustomHighlighter.Text = "Custom Highlighter...";
            this.menuInkCustomHighlighter.Click += new System.EventHandler(this.menuInkCustomHighlighter_Click);
            // 
            // menuItem10
            // 
            this.menuItem10.Index = 9;
            this.menuItem10.Text = "-";
            // 
            // menuInkEraser1
            // 
            this.menuInkEraser1.Index = 10;
            this.menuInkEraser1.RadioCheck = true;
            this.menuInkEraser1.Text = "Small Eraser";
            this.menuInkEraser1.Click += new System.EventHandler(this.menuInkEraser1_Click);
            // 
            // menuInkEraser2
            // 
            this.menuInkEraser2.Index = 11;
            this.menuInkEraser2.Text = "Medium Eraser";
            this.menuInkEraser2.Click += new System.EventHandler(this.menuInkEraser2_Click);
            // 
            // menuInkEraser3
            // 
            this.menuInkEraser3.Index = 12;
            this.menuInkEraser3.Text = "Large Eraser";
            this.menuInkEraser3.Click += new System.EventHandler(this.menuInkEraser3_Click);
            // 
            // menuInkEraseStrokes
            // 
            this.menuInkEraseStrokes.Index = 13;
            this.menuInkEraseStrokes.RadioCheck = true;
            this.menuInkEraseStrokes.Text = "Erase Strokes";
            this.menuInkEraseStrokes.Click += new System.EventHandler(this.menuInkEraseStrokes_Click);
            // 
            // menuItem1
            // 
            this.menuItem1.Index = 14;
            this.menuItem1.RadioCheck = true;
            this.menuItem1.Text = "-";
            // 
            // menuInkHide
            // 
            this.menuInkHide.Index = 15;
            this.menuInkHide.Text = "&Hide Ink";
            this.menuInkHide.Click += new System.EventHandler(this.menuInkHide_Click);
            // 
            // menuItem5
            // 
            this.menuItem5.Index = 16;
            this.menuItem5.Text = "-";
            // 
            // menuInkPreferences
            // 
            this.menuInkPreferences.Index = 17;
            this.menuInkPreferences.Text = "Ink and Highlighter Settings...";
            this.menuInkPreferences.Click += new System.EventHandler(this.menuInkPreferences_Click);
            // 
            // menuHelp
            // 
            this.menuHelp.Index = 4;
            this.menuHelp.MenuItems.AddRange(new System.Windows.Forms.MenuItem[] {
                                                                                      this.menuHelpContents,
                                                                                      this.menuHelpIndex,
                                                                                      this.menuHelpSearch,
                                                                                      this.menuItem15,
                                                                                      this.menuHelpAbout});
            this.menuHelp.Text = "&Help";
            // 
            // menuHelpContents
            // 
            this.menuHelpContents.Enabled = false;
            this.menuHelpContents.Index = 0;
            this.menuHelpContents.Text = "&Contents...";
            // 
            // menuHelpIndex
            // 
            this.menuHelpIndex.Enabled = false;
            this.menuHelpIndex.Index = 1;
            this.menuHelpIndex.Text = "&Index...";
            // 
            // menuHelpSearch
            // 
            this.menuHelpSearch.Enabled = false;
            this.menuHelpSearch.Index = 2;
            this.menuHelpSearch.Text = "&Search...";
            // 
            // menuItem15
            // 
            this.menuItem15.Index = 3;
            this.menuItem15.Text = "-";
            // 
            // menuHelpAbout
            // 
            this.menuHelpAbout.Index = 4;
            this.menuHelpAbout.Text = "&About...";
            this.menuHelpAbout.Click += new System.EventHandler(this.menuHelpAbout_Click);
            // 
            // statusBar1
            // 
            this.statusBar1.Location = new System.Drawing.Point(0, 549);
            this.statusBar1.Name = "statusBar1";
            this.statusBar1.Panels.AddRange(new System.Windows.Forms.StatusBarPanel[] {
                                                                                           this.statusBarPanel1,
                                                                                           this.statusBarPanel2,
                                                                                           this.statusBarPanel3});
            this.statusBar1.ShowPanels = true;
            this.statusBar1.Size = new System.Drawing.Size(792, 22);
            this.statusBar1.TabIndex = 12;
            this.statusBar1.Text = "statusBar1";
            // 
            // statusBarPanel1
            // 
            this.statusBarPanel1.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanel1.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarPanel1.Text = "Status";
            this.statusBarPanel1.Width = 258;
            // 
            // statusBarPanel2
            // 
            this.statusBarPanel2.Alignment = System.Windows.Forms.HorizontalAlignment.Center;
            this.statusBarPanel2.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanel2.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarPanel2.Text = "Page #";
            this.statusBarPanel2.Width = 258;
            // 
            // statusBarPanel3
            // 
            this.statusBarPanel3.Alignment = System.Windows.Forms.HorizontalAlignment.Right;
            this.statusBarPanel3.AutoSize = System.Windows.Forms.StatusBarPanelAutoSize.Spring;
            this.statusBarPanel3.BorderStyle = System.Windows.Forms.StatusBarPanelBorderStyle.None;
            this.statusBarPanel3.Text = "Unused";
            this.statusBarPanel3.Width = 258;
            // 
            // timerInitialOpen
            // 
            this.timerInitialOpen.Tick += new System.EventHandler(this.timerInitialOpen_Tick);
            // 
            // panel1
            // 
            this.panel1.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                 this.statusPanel,
                                                                                 this.inkPicture1});
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 55);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(792, 406);
            this.panel1.TabIndex = 13;
            this.panel1.Paint += new System.Windows.Forms.PaintEventHandler(this.panel1_Paint);
            // 
            // statusPanel
            // 
            this.statusPanel.BackColor = System.Drawing.Color.Transparent;
            this.statusPanel.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                                      this.statusPart3,
                                                                                      this.statusPart2,
                                                                                      this.statusPart1});
            this.statusPanel.Location = new System.Drawing.Point(264, 72);
            this.statusPanel.Name = "statusPanel";
            this.statusPanel.Size = new System.Drawing.Size(184, 72);
            this.statusPanel.TabIndex = 19;
            this.statusPanel.Visible = false;
            // 
            // statusPart3
            // 
            this.statusPart3.Location = new System.Drawing.Point(8, 32);
            this.statusPart3.Maximum = 10;
            this.statusPart3.Name = "statusPart3";
            this.statusPart3.Size = new System.Drawing.Size(168, 24);
            this.statusPart3.Step = 1;
            this.statusPart3.TabIndex = 20;
            // 
            // statusPart2
            // 
            this.statusPart2.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.statusPart2.Location = new System.Drawing.Point(8, 8);
            this.statusPart2.Name = "statusPart2";
            this.statusPart2.Size = new System.Drawing.Size(168, 16);
            this.statusPart2.TabIndex = 19;
            this.statusPart2.Text = "Searching for BIRD Servers...";
            this.statusPart2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // statusPart1
            // 
            this.statusPart1.BackColor = System.Drawing.SystemColors.InactiveBorder;
            this.statusPart1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.statusPart1.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.statusPart1.ForeColor = System.Drawing.SystemColors.ActiveCaption;
            this.statusPart1.Name = "statusPart1";
            this.statusPart1.Size = new System.Drawing.Size(184, 72);
            this.statusPart1.TabIndex = 17;
            this.statusPart1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // inkPicture1
            // 
            this.inkPicture1.BackColor = System.Drawing.Color.Yellow;
            this.inkPicture1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.inkPicture1.MarginX = -2147483648;
            this.inkPicture1.MarginY = -2147483648;
            this.inkPicture1.Name = "inkPicture1";
            this.inkPicture1.Size = new System.Drawing.Size(792, 406);
            this.inkPicture1.TabIndex = 15;
            this.inkPicture1.NewInAirPackets += new Microsoft.Ink.InkCollectorNewInAirPacketsEventHandler(this.inkPicture1_NewInAirPackets);
            this.inkPicture1.CursorButtonDown += new Microsoft.Ink.InkCollectorCursorButtonDownEventHandler(this.inkPicture1_CursorButtonDown);
            this.inkPicture1.Stroke += new Microsoft.Ink.InkCollectorStrokeEventHandler(this.StrokeHappened);
            this.inkPicture1.CursorInRange += new Microsoft.Ink.InkCollectorCursorInRangeEventHandler(this.inkPicture1_CursorInRange);
            this.inkPicture1.CursorButtonUp += new Microsoft.Ink.InkCollectorCursorButtonUpEventHandler(this.inkPicture1_CursorButtonUp);
            // 
            // saveFileDialog2
            // 
            this.saveFileDialog2.FileName = "doc1";
            // 
            // variousImages
            // 
            this.variousImages.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.variousImages.ImageSize = new System.Drawing.Size(16, 16);
            this.variousImages.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // Form1
            // 
            this.AutoScaleBaseSize = new System.Drawing.Size(5, 13);
            this.BackColor = System.Drawing.Color.FromArgb(((System.Byte)(255)), ((System.Byte)(128)), ((System.Byte)(0)));
            this.ClientSize = new System.Drawing.Size(792, 571);
            this.Controls.AddRange(new System.Windows.Forms.Control[] {
                                                                          this.splitter,
                                                                          this.panel1,
                                                                          this.toolBar1,
                                                                          this.notePad,
                                                                          this.statusBar1});
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Menu = this.mainMenu1;
            this.MinimumSize = new System.Drawing.Size(640, 480);
            this.Name = "Form1";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "7";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.Closing += new System.ComponentModel.CancelEventHandler(this.Form1_Closing);
            this.Load += new System.EventHandler(this.Form1_Load);
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.statusBarPanel3)).EndInit();
            this.panel1.ResumeLayout(false);
            this.statusPanel.ResumeLayout(false);
            this.ResumeLayout(false);

        }
		#endregion

        //----------------------------------------------------------------------------
        private void MyRedraw()
        {
            // Constrain scale of image to maximum that fits view...both X and Y
            if (this.WindowState != FormWindowState.Minimized)
            {
                // The splitter keeps the picture area at least half the form height and the notes
                // at least a tenth, e.g. 400 and 80 pixels for an 800-pixel form.
                this.splitter.MinExtra = this.Height / 2;
                this.splitter.MinSize = this.Height / 10;
                int notesHeight = this.splitter.Top;

                int top;
                int left;
                float zoomConstraint;
                // The previous scaled bitmap is kept so it can be disposed once replaced;
                // inkPicture1.Image is a scaled copy made here, not currentScreenshot itself, so
                // anything else assigned to it is disposed on the next redraw.
                Image lastScaled = inkPicture1.Image; // replaced below
                if(currentScreenshot != null)
                {
                    // Fit to the control: for a 1024x768 image in an 800x500 control with an
                    // 8-pixel splitter, Y is 492/768 = 0.640625 and X is 800/1024 = 0.78125, so
                    // the smaller, 0.640625, limits the fit.
                    Single scaleConstraintY = (Single)(inkPicture1.Height - splitter.Height) / currentScreenshot.Height;
                    Single scaleConstraintX = (Single)inkPicture1.Width / currentScreenshot.Width;
                    // Continuing the example, mode 0 gives 656x492 at top-left, mode 1 scales by a
                    // further 0.8 to 524x393 at top-left, and any other mode scales by 0.9 to
                    // 590x442, centred at offsets 105 and 29.
                    switch (prefsScreenAlign)
                    {
                        case 0:
                            zoomConstraint = System.Math.Min(scaleConstraintY, scaleConstraintX) * 1.0f;
                            inkPicture1.Image = new Bitmap(currentScreenshot, new Size((int)(currentScreenshot.Width * zoomConstraint), (int)(currentScreenshot.Height * zoomConstraint)));
                            left = 0;
                            top = 0;
                            // Normal size mode draws the bitmap at the top-left corner, matching
                            // the zero offset given to the ink view.
                            inkPicture1.SizeMode = PictureBoxSizeMode.Normal;
                            break;
                        case 1:// 80% middle
                            zoomConstraint = System.Math.Min(scaleConstraintY, scaleConstraintX) * .8f;
                            inkPicture1.Image = new Bitmap(currentScreenshot, new Size((int)(currentScreenshot.Width * zoomConstraint), (int)(currentScreenshot.Height * zoomConstraint)));
                            left = 0;
                            top = 0;
                            inkPicture1.SizeMode = PictureBoxSizeMode.Normal;
                            break;
                        default:// 90% middle
                            zoomConstraint = System.Math.Min(scaleConstraintY, scaleConstraintX) * .9f;
                            inkPicture1.Image = new Bitmap(currentScreenshot, new Size((int)(currentScreenshot.Width * zoomConstraint), (int)(currentScreenshot.Height * zoomConstraint)));
                            left = (inkPicture1.Width - inkPicture1.Image.Width) / 2;
                            top = (inkPicture1.Height - inkPicture1.Image.Height) / 2;

                            // CenterImage centres the bitmap by itself; the same left and top
                            // offsets go into the ink transform so strokes stay over the same spot
                            // of the image.
                            inkPicture1.SizeMode = PictureBoxSizeMode.CenterImage;
                            break;
                    }
                }
                else
                {
                    // A page with no image scales ink as if for a 768-pixel-tall page at 90% of
                    // the control height, e.g. 500 / 768 * 0.9 ≈ 0.586.
                    zoomConstraint = this.inkPicture1.Height / 768.0f * .9f;
                    this.inkPicture1.Image = null;
                    left = 0;
                    top = 0;
                }
                if (lastScaled != null)
                    lastScaled.Dispose();

                // The ink view is offset by the image's pixel offset converted to ink units, e.g.
                // 105 pixels at 96 DPI is 105 * 100 / 3.78 ≈ 2778, and scaled by the zoom times
                // DPIcorrection, so strokes land on the same image spot after any resize or
                // alignment change.
                System.Drawing.Drawing2D.Matrix viewTransform = new System.Drawing.Drawing2D.Matrix();
                viewTransform.Translate(left * 100 / PixelsPerMM, top * 100 / PixelsPerMM);
                viewTransform.Scale(zoomConstraint * DPIcorrection, zoomConstraint * DPIcorrection);
                this.inkPicture1.Renderer.SetViewTransform(viewTransform);

                // In case we were "looking at" a text widget, like the filename widget
                this.notePad.Focus();
                this.notePad.ScrollToCaret();

            }
        }

        /// <summary>
        /// A resize changes the picture area, so the image and the ink view are refitted; splitter
        /// moves below do the same.
        /// </summary>
        private void Form1_Resize(object sender, System.EventArgs e)
        {
            MyRedraw();
        }

        private void splitter_Move(object sender, System.EventArgs e)
        {
            MyRedraw();
        }



        /// <summary>
        /// Any change counts, including the Text assignments in gotoPage and
        /// emptyTheDocumentBuffer; those callers restore or clear dirty afterwards.
        /// </summary>
        private void notePad_TextChanged(object sender, System.EventArgs e)
        {
            dirty = true;
        }

        private void showAbout()
        {
            Form6 theAboutForm = new Form6();
            theAboutForm.Text = this.Text + ": About...";
            theAboutForm.ShowDialog(this);

        }

        private void hcilButton_Click(object sender, System.EventArgs e)
        {
            showAbout();
            notePad.Focus();
        }

        /// <summary>
        /// Takes one-based numbers; callers pass currPage + 1 and lastPage + 1, e.g. "Page 3 of 5".
        /// </summary>
        private void displayPageNumber(int page, int of)
        {
            statusBar1.Panels[1].Text = "Page " + Convert.ToString(page) + " of " + Convert.ToString(of);
        }

        /// <summary>
        /// i must lie in 0..lastPage. The page being left is written back at its current index, so
        /// callers that have shifted page indexes set currPage to -1 first to skip that write.
        /// </summary>
        private void gotoPage(int i)
        {
            // put away ink, save, goto page...dirty status is maintained
            bool origDirty = dirty;

            if (currPage != -1)
            {
                // we are going to obliterate what got done on the current page, so save onto the object
                // currPage == -1 only for initial page load of first page ==> holds no significant value
                NSO.addTextNotesString(notePad.Text, currPage);
                NSO.addInkOnScreenBytes(inkPicture1.Ink.Save(PersistenceFormat.InkSerializedFormat), currPage);
            }

            // Proceed with loading page
            currPage = i;
            displayPageNumber(currPage + 1, lastPage + 1);
            // Null when the page has no image, which MyRedraw treats as having no screenshot.
            currentScreenshot = NSO.getScreenIMAGE(currPage);
            // Collection stops before the Ink object is replaced, and AutoRedraw is off until
            // SetInkByHiddenVal turns it and collection back on, unless ink is hidden.
            SetInkEnabled(inkPicture1, false);
            inkPicture1.AutoRedraw = false;

            // Each page load builds a new Ink from the page's stored bytes, so the old one is
            // disposed first.
            inkPicture1.Ink.Dispose();
            inkPicture1.Ink = new Ink();
            inkPicture1.Ink.Load(NSO.getInkOnScreenBytes(currPage));
            SetInkByHiddenVal();

            notePad.Text = NSO.getTextNotesString(currPage);
            // Caret to the end of the notes; set again after MyRedraw refocuses the text box.
            notePad.Select(notePad.Text.Length, 0);

            System.GC.Collect(System.GC.MaxGeneration); // Large document support -- memory purposes (server platform size limits)
            System.GC.WaitForPendingFinalizers();

            MyRedraw();
            notePad.Focus();
            notePad.Select(notePad.TextLength, 0); // Set caret to end of text!

            dirty = origDirty; // "Re-load" dirty status
        }

        /// <summary>
        /// Deleting first means the new file holds only what is written now; OpenWrite on an
        /// existing longer file would leave its old tail in place.
        /// </summary>
        private System.IO.FileStream fileDeleteAndRecreate(string filename)
        {
            System.IO.File.Delete(filename);
            return System.IO.File.OpenWrite(filename);
        }

        /// <summary>
        /// Writes one comma-separated ASCII line to prefs.&lt;user name&gt; beside the executable:
        /// a "B" marker, ink and highlight thickness, picture background ARGB, default alignment,
        /// splitter, note background and note text ARGB, then the font's name, size, style, unit
        /// and character set. The default alignment is written, not the open document's.
        /// </summary>
        private void savePrefs()
        {
            System.IO.FileStream myFile = fileDeleteAndRecreate(Application.StartupPath+"\\prefs."+Environment.UserName);
            System.Text.Encoding encPrefs = System.Text.Encoding.ASCII;
            byte[] prefsBytes = encPrefs.GetBytes("B,"+prefsInkThickness.ToString()+","+prefsHighlightThickness.ToString()+","+inkPicture1.BackColor.ToArgb().ToString()+","+defaultScreenAlign.ToString()+","+splitter.BackColor.ToArgb().ToString()+","+notePad.BackColor.ToArgb().ToString()+","+notePad.ForeColor.ToArgb().ToString()+","+notePad.Font.Name+","+notePad.Font.Size+","+notePad.Font.Style+","+notePad.Font.Unit+","+notePad.Font.GdiCharSet);
            myFile.Write(prefsBytes,0,prefsBytes.Length);
            myFile.Close();
        }

        /// <summary>
        /// Reads the file savePrefs writes, or applies built-in defaults when it is missing.
        /// </summary>
        private void loadPrefs()
        {
            string fileName = Application.StartupPath+"\\prefs."+Environment.UserName;
            // Defaults: pen thickness 1, highlight 5, light blue picture background, centred 90%
            // alignment, system colors and 14.25-point Courier New for the notes.
            if (!File.Exists(fileName))
            {
                prefsInkThickness = 1.0f;
                prefsHighlightThickness = 5.0f;
                inkPicture1.BackColor = panel1.BackColor = Color.LightBlue;
                prefsScreenAlign = 2; // Natural Alignment default
                defaultScreenAlign = prefsScreenAlign;
                splitter.BackColor = SystemColors.Control;
                notePad.BackColor = System.Drawing.SystemColors.Window;
                notePad.ForeColor = System.Drawing.SystemColors.WindowText;
                notePad.Font = new System.Drawing.Font("Courier New", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((System.Byte)(0)));
            }
            else // File exists open "do it"
            {
                // The whole file is read at once and split on commas.
                System.IO.FileStream myFile = File.OpenRead(fileName);
                Byte[] prefsBytes = new Byte[myFile.Length];
                myFile.Read(prefsBytes,0,(int)myFile.Length);
                System.String str = System.Text.Encoding.ASCII.GetString(prefsBytes);
                // Format: ['B',A,B,C,D,E]
                string[] strArr = str.Split(",".ToCharArray());// This splits command from params for now
                try
                {
                    // Fields are read by the position savePrefs gives them; the "B" marker in
                    // field 0 is not checked.
                    prefsInkThickness = Single.Parse(strArr[1]);
                    prefsHighlightThickness =Single.Parse(strArr[2]);
                    inkPicture1.BackColor = panel1.BackColor = Color.FromArgb(Int32.Parse(strArr[3]));
                    prefsScreenAlign = Int32.Parse(strArr[4]); // Screen Motion
                    this.defaultScreenAlign = prefsScreenAlign;
                    splitter.BackColor = Color.FromArgb(Int32.Parse(strArr[5]));
                    notePad.BackColor = Color.FromArgb(Int32.Parse(strArr[6]));
                    notePad.ForeColor = Color.FromArgb(Int32.Parse(strArr[7]));

                    // The text after the first "=", or the whole field when there is none.
                    String fontName = strArr[8].Substring(strArr[8].IndexOf("=")+1);
                    Single fontSize = Single.Parse(strArr[9].Substring(strArr[9].IndexOf("=")+1));
                    FontStyle fontFlags = FontStyle.Regular; // Defaults to all flags down!
                    // The style is written as its enum text, which for several flags is
                    // comma-separated, so it may span several fields; every field from index 10 to
                    // the one before the last is scanned by name. For "Courier New,14.25,Bold,
                    // Italic,Point,0" the fields "Bold", " Italic" and "Point" give Bold|Italic,
                    // and the unit field matches nothing.
                    for (int i=10; i<(strArr.Length-1); i++)
                    {
                        if (strArr[i].IndexOf("Bold")!=-1)
                            fontFlags = fontFlags | FontStyle.Bold;
                        if (strArr[i].IndexOf("Italic")!=-1)
                            fontFlags = fontFlags | FontStyle.Italic;
                        if (strArr[i].IndexOf("Underline")!=-1)
                            fontFlags = fontFlags | FontStyle.Underline;
                        if (strArr[i].IndexOf("Strikeout")!=-1)
                            fontFlags = fontFlags | FontStyle.Strikeout;
                    }
                
                    // The character set is the last field, whatever number of style fields comes
                    // before it.
                    byte charSet = Byte.Parse(strArr[strArr.Length-1]);
                    notePad.Font = new System.Drawing.Font(fontName, fontSize, fontFlags, System.Drawing.GraphicsUnit.Point, charSet);
                    myFile.Close();
                }
                catch (Exception)
                {
                    // Unreadable prefs: remove the file and fall back to defaults
                    myFile.Close();
                    File.Delete(fileName);
                    // The recursive call finds no file and takes the default branch, which
                    // overwrites every field the failed parse may already have set.
                    loadPrefs();
                }
            }
        }

        private void doSaveAsHTML(String filePath)
        {
        }

        private void doSave()
        {
            // Status and cursor are saved here and restored at the end.
            holdStatus = statusBar1.Panels[0].Text;
            holdCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            statusBar1.Panels[0].Text = " Saving...";

            // The shown page is copied into NSO first, because NSO holds it only as it was when
            // last entered.
            NSO.addTextNotesString(notePad.Text, currPage);
            NSO.addInkOnScreenBytes(inkPicture1.Ink.Save(PersistenceFormat.InkSerializedFormat),currPage);

            // Collection pauses during the write and returns to its earlier state afterwards.
            bool wasEnabled = inkPicture1.InkEnabled;
            SetInkEnabled(inkPicture1, false);

            // Serialize page to file
            NSO.setAlignment(prefsScreenAlign);

            // The document's alignment has just been stored in NSO, so reopening restores it;
            // FileMode.Create replaces any existing file of that name.
            Stream stream = File.Open(savePath+".snt", FileMode.Create);
            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Serialize(stream, NSO);
            stream.Close();

            Cursor.Current = holdCursor;
            SetInkEnabled(inkPicture1, wasEnabled);
            // Cleared only after the stream closes; if writing throws, dirty stays set.
            dirty = false;
            statusBar1.Panels[0].Text = holdStatus;
        }

        //----------------------------------------------------------------------------
        private void notePad_KeyDown(object sender, System.Windows.Forms.KeyEventArgs e)
        {
            // Alt+Left and Alt+Right page back and forward from the notes; Handled keeps the keys
            // from also acting in the text box.
            if(e.Alt)
            {
                if(e.KeyCode == Keys.Left)
                {
                    this.backButton_Click(sender, e);
                    e.Handled = true;
                }
                else if(e.KeyCode == Keys.Right)
                {
                    this.forwardButton_Click(sender, e);
                    e.Handled = true;
                }
            }
        }

        //----------------------------------------------------------------------------
        private void flushCurrent()
        {
            // Stops collection and empties NSO, leaving no pages; callers must add at least one
            // page, or replace NSO, before the next gotoPage.
            SetInkEnabled(inkPicture1, false);

            inkPicture1.AutoRedraw = false;
            NSO.Clear();
            System.GC.Collect(System.GC.MaxGeneration); // Large document support -- memory purposes (server platform size limits)
            System.GC.WaitForPendingFinalizers();

        }

        //----------------------------------------------------------------------------
        private void setInkProperties(InkPicture inkParam)
        {
            // Copies the tool fields into the ink control. Width is set before EraserWidth, which
            // is derived from it as 5 times the rounded-up width.
            inkParam.DefaultDrawingAttributes.Color = inkColor;
            inkParam.DefaultDrawingAttributes.RasterOperation = inkRasterOp;
            inkParam.DefaultDrawingAttributes.Width = inkBaseWidth * inkWidthFactor;
            inkParam.EraserMode = inkEraserMode;
            inkParam.EraserWidth = inkEraserWidthFactor * (int)System.Math.Ceiling(inkParam.DefaultDrawingAttributes.Width);
            inkParam.EditingMode = inkEditingMode;
        }

        //----------------------------------------------------------------------------
        private void emptyTheDocumentBuffer()
        {
            // Resets to a single blank page with the current tool settings: NSO is cleared, one
            // empty image, ink and text entry is added for page 0, and the ink control gets a
            // fresh Ink from those bytes. loadPrefs returns alignment and colors to the saved
            // defaults after a document set its own.
            saveFileDialog1.FileName = "doc1.snt";
            flushCurrent();
            loadPrefs();
            currPage = 0;
            lastPage = 0;

            currentScreenshot = null; // Visually, empty
            NSO.addScreenBytes(null); // Should permanently clear
            NSO.addInkOnScreenBytes(new Ink().Save(PersistenceFormat.InkSerializedFormat));// Funny-peculiar, but it works--not really wasteful

            inkPicture1.Ink.Dispose();
            inkPicture1.Ink = new Ink();
            inkPicture1.Ink.Load(NSO.getInkOnScreenBytes(currPage));

            inkPicture1.Cursor = inkCursor;
            inkPicture1.DefaultDrawingAttributes.Color = inkColor;
            inkPicture1.DefaultDrawingAttributes.RasterOperation = inkRasterOp;
            inkPicture1.DefaultDrawingAttributes.Width = inkBaseWidth * inkWidthFactor;
            inkPicture1.EraserMode = inkEraserMode;
            inkPicture1.EraserWidth = inkEraserWidthFactor * (int)System.Math.Ceiling(inkPicture1.DefaultDrawingAttributes.Width);
            inkPicture1.EditingMode = inkEditingMode;
            
            SetInkByHiddenVal();

            currentScreenshot = null;
            // This fires TextChanged; dirty is cleared at the end.
            notePad.Text = "";   
            // The text entry completes page 0, so all three lists hold one entry again.
            NSO.addTextNotesString(new String(' ',0));

            displayPageNumber(currPage + 1, lastPage + 1);

            loadPrefs();

            dirty = false;
        }
        //----------------------------------------------------------------------------
        private void menuFileNew_Click(object sender, System.EventArgs e)
        {
            if (dirty)
            {
                // The save prompt appears only when dirty. Yes saves, and stops here if the user
                // cancels the file dialog; No discards; Cancel returns with nothing changed. Open
                // and Import use the same prompt.
                DialogResult result = MessageBox.Show(this, "Save before switching documents?", this.Text + ": Save?", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                {
                    bool saved = this.menuFileSaveHelper(sender, e);
                    statusBar1.Panels[0].Text = holdStatus;
                    Cursor.Current = holdCursor;
                    if (!saved)
                        return; // the save was cancelled: keep the document
                }
                else if (result == DialogResult.Cancel)
                {
                    notePad.Focus();
                    return;
                }
            }

            // The emptied document is untitled; the status panel and caption lose the file name.
            emptyTheDocumentBuffer();
            MyRedraw();

            statusBar1.Panels[2].Text = savePath = "";
            this.Text = appTitleText;
        }

        /// <summary>
        /// Loads filename + ".snt". The current format is read directly; if that fails, the old
        /// format is tried and converted page by page; if both fail the user is told and a new
        /// empty document replaces the one that was flushed.
        /// </summary>
        private void doOpen(String filename)
        {
            this.Refresh(); // Help with simulated click selected drawn button

            holdStatus = statusBar1.Panels[0].Text;
            holdCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            statusBar1.Panels[0].Text = " Opening...";

            // NSO is emptied before reading, so every exit path must leave it holding a document.
            flushCurrent();
            
            Stream stream = File.Open(filename+".snt", FileMode.Open);
            BinaryFormatter bFormatter = new BinaryFormatter();
            bFormatter.Binder = new NotesSerializationObjectV2(); // reads the notes types alone
            try
            {
                NSO = (NotesSerializationObjectV2)bFormatter.Deserialize(stream);
            }
            catch (Exception)
            {
                // backwards compat
                // when converting this way, alignment has already been forced to 0-2
                stream.Close();

                statusBar1.Panels[0].Text = " Opening from old format...";
                // Reopened for the second attempt, since the failed read left the stream partway
                // through the file.
                stream = File.Open(filename+".snt", FileMode.Open);
                try
                {
                    NotesSerializationObject NSOold = (NotesSerializationObject)bFormatter.Deserialize(stream);
                    NSO = new NotesSerializationObjectV2();
                    NSO.setAlignment(NSOold.getAlignment());
                    // Old pages are converted in order: an image is re-encoded as JPEG bytes, a
                    // missing one stays null so blank pages stay blank, and ink bytes and text are
                    // copied as they are.
                    for (int i = 0; i < NSOold.getSize(); i++)
                    {
                        Image currImg = NSOold.getScreenGIF(i);
                        if (currImg != null)
                        {
                            MemoryStream currMem = new MemoryStream();
                            currImg.Save(currMem, ImageFormat.Jpeg);
                            NSO.addScreenBytes(currMem.ToArray());
                        }
                        else
                            NSO.addScreenBytes(null);
                        NSO.addInkOnScreenBytes(NSOold.getInkBytes(i));
                        NSO.addTextNotesString(NSOold.getTextString(i));
                    }
                }
                catch (Exception)
                {
                    MessageBox.Show(this, "For some reason, you attempted to open a Non-BIRD file.", this.Text + ": Non-BIRD file...");
                    dirty = false; // flushed, and the user has answered already
                    // With dirty already false this skips the save prompt and just empties the
                    // document.
                    menuFileNew_Click(this, new EventArgs());
                    // the new document stays untitled: not bound to the non-BIRD file, nor given the last document's alignment
                    stream.Close();
                    statusBar1.Panels[0].Text = holdStatus;
                    Cursor.Current = holdCursor;
                    return;
                }
            }
            
            stream.Close();
            saveFileDialog1.FileName=filename+".snt";

            // e.g. a three-page file gives lastPage 2.
            lastPage = NSO.getSize()-1;
            // The document's own alignment replaces the current one.
            prefsScreenAlign = NSO.getAlignment();
            // -1 keeps gotoPage from writing the previous document's text and ink into page 0 of
            // the loaded one.
            currPage = -1;
            gotoPage(0);

            savePath = filename;
            // The trailing spaces pad the file name inside its status panel.
            statusBar1.Panels[2].Text = Path.GetFileName(savePath)+".snt   ";
            this.Text = appTitleText + ": " + statusBar1.Panels[2].Text;

            // gotoPage restored the pre-open dirty value, so it is cleared here.
            dirty = false;
            statusBar1.Panels[0].Text = holdStatus;

            Cursor.Current = holdCursor;
        }

        //----------------------------------------------------------------------------
        private void menuFileOpen_Click(object sender, System.EventArgs e)
        {
            if (dirty)
            {
                DialogResult result = MessageBox.Show(this, "Save before switching documents?", this.Text + ": Save?", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                {
                    bool saved = this.menuFileSaveHelper(sender, e);
                    statusBar1.Panels[0].Text = holdStatus;
                    Cursor.Current = holdCursor;
                    if (!saved)
                        return; // the save was cancelled: keep the document
                }
                else if (result == DialogResult.Cancel)
                {
                    notePad.Focus();
                    return;
                }
            }

            if (openFileDialog1.ShowDialog(this) == DialogResult.OK)
            {
                // The four-character ".snt" is cut off since doOpen appends it again.
                String filename = openFileDialog1.FileName.Substring(0,openFileDialog1.FileName.Length-4);
                doOpen(filename);
            }

            notePad.Focus();
        }

        private void menuFileImport_Click(object sender, System.EventArgs e)
        {
            // Configuring locals for file operations
            holdStatus = statusBar1.Panels[0].Text;
            // Status and cursor change before the prompt, so each early return below puts them
            // back.
            holdCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            statusBar1.Panels[0].Text = " Importing PowerPoint file...";

            // Double checking with user...

            DialogResult result;
            if (dirty)
            {
                result = MessageBox.Show(this, "Save before switching documents?", this.Text + ": Save?", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.Yes)
                {
                    bool saved = this.menuFileSaveHelper(sender, e);
                    statusBar1.Panels[0].Text = holdStatus;
                    Cursor.Current = holdCursor;
                    if (!saved)
                        return; // the save was cancelled: keep the document
                }
                else if (result == DialogResult.Cancel)
                {
                    notePad.Focus();
                    statusBar1.Panels[0].Text = holdStatus;
                    Cursor.Current = holdCursor;
                    return;
                }
            }

            // Any result but Cancel starts the import.
            result = openFileDialog3.ShowDialog();
            if (result != DialogResult.Cancel)
            {
                try
                {
                    // Starting conversion...
                    emptyTheDocumentBuffer();
                    // The import becomes a new untitled document; saveFileDialog1's name is set
                    // below to the presentation path without its extension as the suggested name.
                    statusBar1.Panels[2].Text = savePath = "";
                    this.Text = appTitleText;
                    Cursor.Current = Cursors.WaitCursor;

                    // The chosen presentation is opened through PowerPoint's COM automation; any
                    // failure from here on lands in the catch below.
                    PowerPoint._Application powerPoint = new PowerPoint.ApplicationClass();
                    PowerPoint._Presentation onePPT = powerPoint.Presentations.Open(openFileDialog3.FileName, Office.MsoTriState.msoTrue, Office.MsoTriState.msoTrue, Office.MsoTriState.msoFalse);

                    // We're "in" the PPT now.
                    saveFileDialog1.FileName = openFileDialog3.FileName.Substring(0, openFileDialog3.FileName.Length - 4);

                    // Need a "safe" filename for exporting images
                    String tempPathSpec = Path.GetTempFileName();
                    // GetTempFileName creates an empty file with a unique name; it is deleted and
                    // its name minus the four-character ".tmp" extension becomes a new folder for
                    // the slide images.
                    File.Delete(tempPathSpec); // don't need an empty file
                    tempPathSpec = tempPathSpec.Substring(0, tempPathSpec.Length - 4);
                    // To directory with images for each slide
                    Directory.CreateDirectory(tempPathSpec);

                    // Slide Dimensions!

                    float pptRatio = onePPT.PageSetup.SlideWidth / (float)onePPT.PageSetup.SlideHeight;

                    // For 720x540 slides the ratio is 1.333, so imageWidth is 1024 and imageHeight
                    // 1365; Export receives them as its third and fourth arguments, which
                    // PowerPoint reads as width and height, giving 1365x1024 images.
                    int imageWidth, imageHeight;
                    if (pptRatio > 0.0f)
                    {
                        imageWidth = 1024;
                        imageHeight = (int)(imageWidth * pptRatio);
                    }
                    else
                    {
                        imageHeight = 1024;
                        imageWidth= (int)(imageHeight * pptRatio);
                    } 

                    // Export all slides to the directory, set to pick up JPG files in correct page order
                    Cursor.Current = Cursors.WaitCursor;
                    // Every slide is written into the folder; the loop reads them back as
                    // Slide1.jpg, Slide2.jpg and so on in slide order.
                    onePPT.Export(tempPathSpec, "JPG", imageHeight, imageWidth);

                    // Add new pages
                    for (int i = 1; i <= onePPT.Slides.Count; i++)
                    {
                        // Stops at the page cap; slides left in the folder are removed with it
                        // below.
                        if (this.lastPage == (currPageMax - 1))
                        {
                            MessageBox.Show(this, "No more pages may be added to this document.  This version only allows up to " + currPageMax + " pages.", this.Text + ": Page Limit Reached");
                            break;
                        }
                        // Add Slide to the document
                        Image currImage = new Bitmap(tempPathSpec + Path.DirectorySeparatorChar + "Slide" + i + ".jpg");
                        MemoryStream currMem = new MemoryStream();
                        currImage.Save(currMem, ImageFormat.Jpeg);
                        // Each slide is re-encoded as JPEG and appended without moving to it, so
                        // the view changes only at the end.
                        appendPageWith(currMem.ToArray(), false);
                        currImage.Dispose();

                        // Delete the temp JPG after conversion
                        File.Delete(tempPathSpec + Path.DirectorySeparatorChar + "Slide" + i + ".jpg");

                        // After the first slide the document is the blank page 0 from
                        // emptyTheDocumentBuffer plus the slide at 1. deletePage(0) drops the
                        // blank page, taking currPage from 0 to -1 and lastPage from 1 to 0, so
                        // gotoPage(0) shows the slide without writing the controls over it.
                        if (i == 1)
                        {
                            // Get preferences...default config
                            loadPrefs();

                            // First in/out...convert some settings to be the default
                            deletePage(0);
                            gotoPage(0);
                            Cursor.Current = Cursors.WaitCursor;

                        }
                    }

                    // Remove the temporary directory, with the slides left past the page limit
                    Directory.Delete(tempPathSpec, true);

                    // Detach from PPT
                    onePPT.Close();

                    // Revamp note pad reset and final document navigation
                    notePad.Focus();

                    // -1 makes the final load show page 0 without writing the controls back.
                    currPage = -1;
                    gotoPage(0);
                }
                catch (Exception importError)
                {
                    // Any failure resets to a new document; if slides were already appended dirty
                    // is set, so the reset asks whether to save first.
                    menuFileNew_Click(this, new EventArgs());

                    MessageBox.Show(this, importError.Message + " You need to have PowerPoint 2000 or later installed to use this feature.", this.Text + ": PowerPoint not installed...");
                }
            }


            // Reached whenever no early return was taken.
            statusBar1.Panels[0].Text = holdStatus;
            Cursor.Current = holdCursor;
        }

        /// <summary>
        /// Returns false only when an untitled document's name dialog is cancelled. An untitled
        /// document takes the chosen name minus its four-character extension as savePath, e.g.
        /// lecture.snt gives lecture and the status text "lecture.snt   "; a titled one is saved in
        /// place.
        /// </summary>
        private bool menuFileSaveHelper(object sender, System.EventArgs e)
        {
            bool result = true;
            if (savePath == "")
            {
                if (saveFileDialog1.ShowDialog(this) == DialogResult.OK)
                {
                    savePath = saveFileDialog1.FileName.Substring(0,saveFileDialog1.FileName.Length-4);
                    statusBar1.Panels[2].Text = Path.GetFileName(savePath)+".snt   ";
                    doSave();
                    this.Text = appTitleText + ": " + statusBar1.Panels[2].Text;
                }
                else
                {
                    result = false;
                }

            }
            else
            {
                // A full collection runs before saving an already-titled document.
                System.GC.Collect();
                System.GC.WaitForPendingFinalizers();
                doSave();
            }
            notePad.Focus();
            return result;
        }

        /// <summary>
        /// Strips the chosen name's four-character extension and makes a "&lt;name&gt;_files"
        /// folder beside it if absent before calling doSaveAsHTML; returns false when cancelled.
        /// </summary>
        private bool menuFileSaveAsHTMLHelper(object sender, System.EventArgs e)
        {
            bool result = true;
            if (saveFileDialog2.ShowDialog(this) == DialogResult.OK)
            {
                String localSavePath = saveFileDialog2.FileName.Substring(0,saveFileDialog2.FileName.Length-4);
                if (! Directory.Exists(localSavePath + "_files"))
                    Directory.CreateDirectory(localSavePath + "_files");
                doSaveAsHTML(localSavePath);
            }
            else
            {
                result = false;
            }
            notePad.Focus();
            return result;
        }

        private void menuFileSave_Click(object sender, System.EventArgs e)
        {
            menuFileSaveHelper(sender, e);
        }

        private void menuFileSaveAs_Click(object sender, System.EventArgs e)
        {
            // savePath is cleared so menuFileSaveHelper always asks for a name; a cancelled dialog
            // puts the old path and file text back.
            String holdSavePath = savePath, holdFileText = statusBar1.Panels[2].Text;
            statusBar1.Panels[2].Text = savePath = "";
            if (!menuFileSaveHelper(sender, e))
            {
                // cancelled: the document keeps its file
                savePath = holdSavePath;
                statusBar1.Panels[2].Text = holdFileText;
            }

            this.Text = appTitleText + ": " + statusBar1.Panels[2].Text;
        }

        private void menuFileSaveAsHTML_Click(object sender, System.EventArgs e)
        {
            menuFileSaveAsHTMLHelper(sender, e);
        }

        private void menuFilePreferences_Click(object sender, System.EventArgs e)
        {
            // The dialog starts from the current colors and font. On OK they are applied and
            // written to the prefs file; they are not document data, so dirty is untouched.
            Form5 colorPrefsForm = new Form5(inkPicture1.BackColor, splitter.BackColor, notePad.BackColor, notePad.ForeColor, notePad.Font);
            colorPrefsForm.Text = this.Text + ": BIRD Color Scheme...";
            DialogResult result = colorPrefsForm.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                inkPicture1.BackColor = panel1.BackColor = colorPrefsForm.newScreenColor;
                splitter.BackColor = colorPrefsForm.newSplitterColor;
                notePad.BackColor = colorPrefsForm.newTextBackColor;
                notePad.ForeColor = colorPrefsForm.newTextForeColor;
                notePad.Font = colorPrefsForm.newTextFont;

                savePrefs();// Whole set to go
            }
            colorPrefsForm.Dispose();
            MyRedraw();
            notePad.Focus();
        }

        private bool exiting; // Application.Exit raises Closing (since .NET 2.0, and in Mono): that nested call must not ask again

        /// <summary>
        /// Runs from the menu with plain EventArgs and from Form1_Closing with CancelEventArgs.
        /// Only in the Closing case can Cancel be set, which keeps the window open when the user
        /// cancels the prompt or the save dialog; the type test matches that exact class name. From
        /// the menu a cancel simply falls through.
        /// </summary>
        private void menuFileExit_Click(object sender, System.EventArgs e)
        {
            if (exiting)
                return;
            exiting = true;
            if (dirty)
            {
                DialogResult result = MessageBox.Show(this, "Save before exiting?", this.Text + ": Save?", MessageBoxButtons.YesNoCancel);
                if (result == DialogResult.No)
                {
                    Application.Exit();
                }
                else if (result == DialogResult.Yes)
                {
                    // check for cancel on the save
                    if (this.menuFileSaveHelper(sender, e))
                    {
                        Application.Exit();
                    }
                    else if (e.GetType().ToString() == "System.ComponentModel.CancelEventArgs")
                    {
                        ((System.ComponentModel.CancelEventArgs) e).Cancel = true;
                    }
                }
                else if (result == DialogResult.Cancel && e.GetType().ToString() == "System.ComponentModel.CancelEventArgs")
                {
                    ((System.ComponentModel.CancelEventArgs) e).Cancel = true;
                }
            }
            else
            {
                Application.Exit();
            }

            // Cleared so a later exit attempt asks again.
            exiting = false;
            notePad.Focus();
        }

        /// <summary>
        /// Runs on the search thread and loops until the thread is aborted or its socket is closed
        /// under it. Each pass binds a new UDP socket to the beacon port, blocks for one datagram,
        /// records the sender's address and the raw bytes when the payload contains a comma, then
        /// closes the socket.
        /// </summary>
        private void FindServer()
        {
            EndPoint endPoint = new IPEndPoint(IPAddress.Any, UDPbeaconPortNumber);
            server = "";
            serverIPList = new ArrayList();
            serverPortDescriptionList = new ArrayList();

            while (true)
            {
                // A new 1024-byte array each pass, so arrays already stored in the list keep their
                // contents.
                buffer = Encoding.ASCII.GetBytes(new string(' ', 1024));

                // Receive the data and store it in the byte array
                EndPoint ep = new IPEndPoint(IPAddress.None, 0);

                beaconFinder = new Socket(AddressFamily.InterNetwork, SocketType.Dgram, ProtocolType.Udp);

                beaconFinder.Bind(endPoint);
                beaconFinder.ReceiveFrom(buffer, ref ep);

                if (Array.IndexOf(buffer, (byte)',') != -1) // a beacon is "Port#,Description": pass by other packets
                {
                    serverIPList.Add(((IPEndPoint)ep).Address.ToString()); // IP@
                    // The whole buffer is stored; its space padding is trimmed when the
                    // description is shown.
                    serverPortDescriptionList.Add(buffer); // Port# + Description
                }

                beaconFinder.Close(); // To have new beacons reach (persistent connections don't!)
            }
        }

        private void progressThreadMethod()
        {
                // Milliseconds per step: with Maximum 20 and a 10-second search, 1000 / (20 / 10)
                // = 500. The loop performs 21 steps, about 10.5 seconds, so the timeout stops it
                // before the last step while the search thread is still running.
                int time = (int)Math.Ceiling(1000 / (statusPart3.Maximum / (double)howLongToSearch));
                for(int i = statusPart3.Minimum; i <= statusPart3.Maximum; i++) 
                {
                    Thread.Sleep(time);
                    statusPart3.PerformStep();
                    statusPart3.Refresh();
                }
        }
        private void menuServerFind_Click(object sender, System.EventArgs e)
        {
            // First, inform user
            holdCursor = Cursor.Current;
            Cursor.Current = Cursors.WaitCursor;
            statusBar1.Panels[0].Text = " Searching for server...";

            // Two threads: one gathers beacons and one advances the progress bar while this
            // handler waits on Join.
            Thread searchThread = new Thread(new ThreadStart(this.FindServer));
            Thread progress = new Thread(new ThreadStart(this.progressThreadMethod));

            // Center the status panel
            statusPanel.Top = (panel1.Height - statusPanel.Height) / 2;
            statusPanel.Left = (panel1.Width - statusPanel.Width) / 2;
            // Progress runs 0 to 20 in steps of 1, which progressThreadMethod paces at 500 ms a
            // step for the 10-second search.
            statusPart3.Minimum = 0;
            statusPart3.Maximum = 20;
            statusPart3.Step = 1;
            statusPart3.Value = statusPart3.Minimum;
            statusPanel.Show();
            statusPanel.Refresh();

            progress.Start();
            searchThread.Start();

            // Stop the search thread upon timeout
            if (!searchThread.Join(howLongToSearch * 1000))
            {
                // On timeout the search thread is aborted and the shared socket closed so a
                // blocked ReceiveFrom ends; the progress thread is then stopped.
                searchThread.Abort();
                beaconFinder.Close();
                progress.Abort();
            }

            statusPanel.Hide();

            // Pick up the list of found servers: Host IP:Port: Description
            if (serverIPList.Count == 0)
            {
                // The socket may already be closed by the timeout path, so errors here are
                // ignored.
                try
                {
                    beaconFinder.Shutdown(SocketShutdown.Both);
                    beaconFinder.Close();
                }
                catch (System.Exception)
                {
                    // Already closed by different means
                }
                statusBar1.Panels[0].Text = " Server not set...";

                MessageBox.Show(this, "Server Not Found - Either search for, or manually set a new one.", this.Text + ": Server Not Found");
                screenURL = null; // Clear this
                Cursor.Current = holdCursor;
            }
            else
            {
                ListBox serverDisp = new ListBox();

                String serverResponse;

                ArrayList uniqueURLs = new ArrayList();

                for (int i = 0; i < serverIPList.Count; i++)
                {
                    server = (string)serverIPList[i];
                    serverResponse = Encoding.ASCII.GetString((byte [])serverPortDescriptionList[i]);
                    // A comma is present, since FindServer keeps only packets that contain one.
                    int commaIndex = serverResponse.IndexOf(",");

                    screenURL = "http://" + server + ":" + serverResponse.Substring(0, commaIndex);
                    // uniqueURLs and the list box grow together, so the index Form8 returns in
                    // selectedServer picks the matching URL.
                    if (uniqueURLs.IndexOf(screenURL) == -1)
                    {
                        uniqueURLs.Add(screenURL);
                        serverDisp.Items.Add(serverResponse.Substring(commaIndex + 1).Trim(' ')+"   [ "+screenURL+" ]");
                    }
                }

                Form8 pickServer = new Form8(serverDisp);
                DialogResult result = pickServer.ShowDialog(this);
                if (result == DialogResult.OK)
                {
                    screenURL = (String)uniqueURLs[pickServer.selectedServer];
                    statusBar1.Panels[0].Text = " Server is set.";
                }
                else
                {
                    // Cancel clears the server, even if one was set before.
                    screenURL = null;
                    statusBar1.Panels[0].Text = " Server not set...";
                }

                pickServer.Dispose();
            }

            notePad.Focus();
        }

        private void menuServerManual_Click(object sender, System.EventArgs e)
        {
            String holdURL;
            // The dialog is pre-filled with the current URL, or empty when none is set.
            if (screenURL == null)
                holdURL = "";
            else
                holdURL = screenURL;

            Form2 manualServer = new Form2(this.Location, this.Size, holdURL);
            manualServer.Text = this.Text + ": Manually Set URL...";
            DialogResult result = manualServer.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // An empty entry leaves the existing server unchanged; any other text is taken as
                // the URL as it stands.
                if (manualServer.userSetURL.Text != "")
                {
                    screenURL = manualServer.userSetURL.Text;
                    statusBar1.Panels[0].Text = " Ready";
                }
            }
            manualServer.Dispose();
            notePad.Focus();
        }


        /// <summary>
        /// Adds one page at the end: image bytes (null for blank), empty ink and empty text, one
        /// entry in each list, and raises lastPage. Callers check the page cap first. gotoNewPage
        /// false lets the import append many slides and navigate once.
        /// </summary>
        private void appendPageWith(byte[] imageForPage, bool gotoNewPage)
        {
            // Generic append an empty, screenshot, or ink-only page...
            SetInkEnabled(inkPicture1, false);
            inkPicture1.AutoRedraw = false;

            NSO.addScreenBytes(imageForPage);
            NSO.addInkOnScreenBytes(new Ink().Save(PersistenceFormat.InkSerializedFormat));
            NSO.addTextNotesString(new String(' ', 0));

            dirty = true;
            // Raised after the adds, so gotoPage(lastPage) reads a page that exists.
            lastPage++;

            if (gotoNewPage)
            {
                gotoPage(lastPage);
                SetInkByHiddenVal();
                MyRedraw();
            }
        }

        private void menuDocumentAppendScreenshot_Click(object sender, System.EventArgs e)
        {
            // The cap is checked before anything is fetched.
            if (this.lastPage == (currPageMax - 1))
            {
                // On error go here...
                MessageBox.Show(this, "No more pages may be added to this document.  This version only allows up to " + currPageMax + " pages.", this.Text + ": Page Limit Reached");
                return;
            }

            holdStatus = statusBar1.Panels[0].Text;
            statusBar1.Panels[0].Text = " Getting screenshot...";


            byte[] currScreen;
            if (screenURL != null)
            {
                try
                {
                    // The download happens before the page is added, so a failed fetch leaves the
                    // document unchanged.
                    currScreen = webClient.DownloadData(screenURL);
                    appendPageWith(currScreen, true);
                    statusBar1.Panels[0].Text = " Ready";
                }
                catch (Exception downloadError)
                {
                    MessageBox.Show(this, downloadError.Message + " Server Not Available - Either search for, or manually set a new one.", this.Text + ": Server Not Available");
                    statusBar1.Panels[0].Text = holdStatus;
                }
            }
            else
            {
                MessageBox.Show(this, "Server Not Set - Either search for, or manually set one.", this.Text + ": Server Not Set");
                statusBar1.Panels[0].Text = holdStatus;
            }
            notePad.Focus();
            base.InvokeGotFocus(notePad, e);
        }

        private void menuDocumentAppendBlank_Click(object sender, System.EventArgs e)
        {
            if (this.lastPage == (currPageMax - 1))
            {
                MessageBox.Show(this, "No more pages may be added to this document.  This version only allows up to " + currPageMax + " pages.", this.Text + ": Page Limit Reached");
                return;
            }

            // A blank page has null image bytes.
            appendPageWith(null, true);
            notePad.Focus();
            base.InvokeGotFocus(notePad, e);
        }

        private void menuDocumentAppendFromFile_Click(object sender, System.EventArgs e)
        {
            // GIF files are stored as GIF bytes and all others re-encoded as JPEG.
            openFileDialog2.Filter = "Images (*.gif,*.jpg,*.jpeg)|*.gif;*.jpg;*.jpeg";
            openFileDialog2.AddExtension = true;
            openFileDialog2.Multiselect = true;
            DialogResult result = openFileDialog2.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // Each file is appended and shown, then the view returns to the first appended
                // page: with lastPage 4 and three files, pages 5 to 7 are added and index 5 is
                // shown as "Page 6 of 8".
                int origLastPage = this.lastPage;

                for (int i = 0; i < openFileDialog2.FileNames.Length; i++)
                {
                    if (this.lastPage == (currPageMax - 1))
                    {
                        MessageBox.Show(this, "No more pages may be added to this document.  This version only allows up to " + currPageMax + " pages.", this.Text + ": Page Limit Reached");
                        break;
                    }
                    // Add the file as image!
                    Image currImage = new Bitmap(openFileDialog2.FileNames[i]);
                    MemoryStream currMem = new MemoryStream();
                    if (Path.GetExtension(openFileDialog2.FileNames[i]).ToLower() == ".gif")
                        currImage.Save(currMem, ImageFormat.Gif);
                    else
                        currImage.Save(currMem, ImageFormat.Jpeg);
                    appendPageWith(currMem.ToArray(), true);
                    currImage.Dispose();
                }

                // Go to the first of the appended pages
                if (this.lastPage > origLastPage)
                    gotoPage(origLastPage + 1);
            }
        }


        /// <summary>
        /// Inserts a page right after the shown one in all three lists, raises lastPage and shows
        /// it. gotoPage first saves the page being left at its own index, which the insertion after
        /// it did not move.
        /// </summary>
        private void insertPageWith(byte[] imageForPage)
        {
            // Generic inserting an empty, screenshot, or ink-only page...
            SetInkEnabled(inkPicture1, false);
            inkPicture1.AutoRedraw = false;

            NSO.insertScreenBytes(imageForPage, this.currPage+1);
            NSO.insertInkOnScreenBytes(new Ink().Save(PersistenceFormat.InkSerializedFormat), this.currPage + 1);
            NSO.insertTextNotesString(new String(' ', 0), this.currPage + 1);

            dirty = true;
            this.lastPage++;

            gotoPage(this.currPage + 1);
            SetInkByHiddenVal();
            MyRedraw();
        }

        private void menuDocumentInsertScreenshot_Click(object sender, System.EventArgs e)
        {
            if (this.lastPage == (currPageMax - 1))
            {
                MessageBox.Show(this, "No more pages may be added to this document.  This version only allows up to " + currPageMax + " pages.", this.Text + ": Page Limit Reached");
                notePad.Focus();
                return;
            }

            holdStatus = statusBar1.Panels[0].Text;
            statusBar1.Panels[0].Text = " Getting screenshot...";


            byte[] currScreen;
            if (screenURL != null)
            {
                try
                {
                    currScreen = webClient.DownloadData(screenURL);
                    insertPageWith(currScreen);
                    statusBar1.Panels[0].Text = " Ready";
                }
                catch (Exception downloadError)
                {
                    MessageBox.Show(this, downloadError.Message + " Server Not Available - Either search for, or manually set a new one.", this.Text + ": Server Not Available");
                    statusBar1.Panels[0].Text = holdStatus;
                }
            }
            else
            {
                MessageBox.Show(this, "Server Not Set - Either search for, or manually set one.", this.Text + ": Server Not Set");
                statusBar1.Panels[0].Text = holdStatus;
            }
            notePad.Focus();
            base.InvokeGotFocus(notePad, e);
        }

        private void menuDocumentInsertDuplicate_Click(object sender, System.EventArgs e)
        {
            if (this.lastPage == (currPageMax - 1))
            {
                MessageBox.Show(this, "No more pages may be added to this document.  This version only allows up to " + currPageMax + " pages.", this.Text + ": Page Limit Reached");
                notePad.Focus();
                return;
            }

            // The new page gets a separate copy of the current page's stored image bytes; its ink
            // and text start empty rather than copied.
            if (NSO.getScreenIMAGE(currPage) != null)
                insertPageWith((byte[])(NSO.getScreenBYTES(currPage)).Clone());
            else
                insertPageWith(null);
            notePad.Focus();
            base.InvokeGotFocus(notePad, e);
        }

        private void menuDocumentInsertBlank_Click(object sender, System.EventArgs e)
        {
            if (this.lastPage == (currPageMax - 1))
            {
                MessageBox.Show(this, "No more pages may be added to this document.  This version only allows up to " + currPageMax + " pages.", this.Text + ": Page Limit Reached");
                notePad.Focus();
                return;
            }

            insertPageWith(null);
            notePad.Focus();
            base.InvokeGotFocus(notePad, e);
        }

        private void menuDocumentInsertFromFile_Click(object sender, System.EventArgs e)
        {
            openFileDialog2.Filter = "Images (*.gif,*.jpg,*.jpeg)|*.gif;*.jpg;*.jpeg";
            openFileDialog2.AddExtension = true;
            openFileDialog2.Multiselect = true;
            DialogResult result = openFileDialog2.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                // Each insert lands after the page just shown, so files keep their selection
                // order: from page index 2, three files go to 3, 4 and 5, and the view then
                // returns to 3.
                int origCurrentPage = this.currPage;

                for (int i = 0; i < openFileDialog2.FileNames.Length; i++)
                {
                    if (this.lastPage == (currPageMax - 1))
                    {
                        MessageBox.Show(this, "No more pages may be added to this document.  This version only allows up to " + currPageMax + " pages.", this.Text + ": Page Limit Reached");
                        break;
                    }
                    // Add the file as image!
                    Image currImage = new Bitmap(openFileDialog2.FileNames[i]);
                    MemoryStream currMem = new MemoryStream();
                    if (Path.GetExtension(openFileDialog2.FileNames[i]).ToLower() == ".gif")
                        currImage.Save(currMem, ImageFormat.Gif);
                    else
                        currImage.Save(currMem, ImageFormat.Jpeg);
                    insertPageWith(currMem.ToArray());
                    currImage.Dispose();
                }

                // Go to the first of the inserted pages
                if (this.currPage != origCurrentPage)
                    gotoPage(origCurrentPage + 1);
            }
        }

        private void menuDocumentPreferences_Click(object sender, System.EventArgs e)
        {
            // Alignment is saved with the document, hence dirty; saveAsDefault also makes it the
            // default and rewrites the prefs file.
            Form3 prefsScreenForm = new Form3(prefsScreenAlign);
            prefsScreenForm.Text = this.Text + ": Screenshot Alignment...";
            DialogResult result = prefsScreenForm.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                prefsScreenAlign = prefsScreenForm.newPrefsScreenAlign;
                dirty = true; // Alignment is part of the dirty doc, not part of the noted color scheme
                if (prefsScreenForm.saveAsDefault)
                {
                    this.defaultScreenAlign = prefsScreenAlign;
                    savePrefs(); // Whole set, include the new alignment, to go            
                }
            }
            prefsScreenForm.Dispose();
            MyRedraw();
            notePad.Focus();
        }

        /// <summary>
        /// Removes the page from all three lists and lowers both currPage and lastPage, whichever
        /// page was removed; callers correct currPage afterwards.
        /// </summary>
        private void deletePage(int pageToDelete)
        {
            NSO.removeAtScreenBytes(pageToDelete);
            NSO.removeAtInkOnScreenBytes(pageToDelete);
            NSO.removeAtTextNotesString(pageToDelete);
            currPage--;
            lastPage--;
        }

        /// <summary>
        /// Deleting page 3 of 0..5 leaves currPage 2 and lastPage 4, showing the page before;
        /// deleting page 0 takes currPage to -1, corrected to 0; deleting the only page makes
        /// lastPage -1, so a blank page is added back. currPage is set to -1 before loading so the
        /// deleted page's controls are not written over a page that remains.
        /// </summary>
        private void deleteCurrentPage()
        {
            deletePage(this.currPage);
            if (this.currPage < 0)
            {
                if (this.lastPage < 0)
                {
                    NSO.addScreenBytes(null);
                    NSO.addInkOnScreenBytes(new Ink().Save(PersistenceFormat.InkSerializedFormat));
                    NSO.addTextNotesString(new String(' ', 0));
                    this.lastPage = 0;
                }
                this.currPage = 0;
            }
            dirty = true;

            int pageToGoTo = this.currPage;
            this.currPage = -1;
            gotoPage(pageToGoTo); // Simply force "go"
        }

        private void menuDocumentDeleteCurrent_Click(object sender, System.EventArgs e)
        {
            if (MessageBox.Show(this, "Delete current page?", this.Text + ": Delete page?", MessageBoxButtons.YesNo) == DialogResult.No)
                return;

            deleteCurrentPage();
        }

        // ink manipulation

        private void StrokeHappened(object sender, InkCollectorStrokeEventArgs e) 
        { 
            // After a stroke, focus goes back to the notes and the document counts as changed.
            this.notePad.Focus(); // Clearly indicate where new text lands
            dirty = true; 
        }

        private void clearInkChecks()
        {
            // Clears indexes 0 to 14 of the 18 Ink menu items, leaving Hide Ink and the last two;
            // adding items to that menu shifts what this loop touches.
            for (int i = 0; i < this.menuInk.MenuItems.Count-3; i++) // Don't clear checks related to show/hide and settings dialog (-3)
                this.menuInk.MenuItems[i].Checked = false;
        }

        private void clearPenChecks()
        {
            for (int i = 0; i < this.penContextMenu.MenuItems.Count; i++)
                this.penContextMenu.MenuItems[i].Checked = false;
        }

        private void clearHighlighterChecks()
        {
            for (int i = 0; i < this.highlighterContextMenu.MenuItems.Count; i++)
                this.highlighterContextMenu.MenuItems[i].Checked = false;
        }

        private void clearEraserChecks()
        {
            for (int i = 0; i < this.eraserContextMenu.MenuItems.Count; i++)
                this.eraserContextMenu.MenuItems[i].Checked = false;
        }

        /// <summary>
        /// Applies a pen or highlighter: width factor w, MaskPen when highlight is true, ink
        /// editing mode and the pencil cursor. It does not touch inkType; callers set that. For a
        /// highlighter at thickness 5 the width becomes 1000 and the eraser width 5000.
        /// </summary>
        private void changeInkAndTurnOnInk(Color c, bool highlight, Single w)
        {
            inkColor = c;
            inkWidthFactor = w;
            if (highlight) inkRasterOp = RasterOperation.MaskPen;
            else inkRasterOp = RasterOperation.CopyPen;
            inkEditingMode = InkOverlayEditingMode.Ink;
            
            inkCursor = pencilCursor;

            setInkProperties(inkPicture1);
            inkPicture1.Cursor = inkCursor;
        }

        /// <summary>
        /// Each color handler sets the tool, remembers its color for the toolbar, sets inkType,
        /// checks the matching Ink menu and drop-down items, and pushes the matching toolbar
        /// button; the handlers below follow the same steps.
        /// </summary>
        private void menuInkBlack_Click(object sender, System.EventArgs e)
        {
            changeInkAndTurnOnInk(Color.Black, false, prefsInkThickness);
            lastPenColor = Color.Black;
            inkType = MyInkMode.Pen;

            clearInkChecks();
            this.menuInkBlack.Checked = true;
            clearPenChecks();
            this.menuPCMblack.Checked = true;
            penClicked();
        }

        private void menuInkBlue_Click(object sender, System.EventArgs e)
        {
            changeInkAndTurnOnInk(Color.Blue, false, prefsInkThickness);
            lastPenColor = Color.Blue;
            inkType = MyInkMode.Pen;

            clearInkChecks();
            this.menuInkBlue.Checked = true;
            clearPenChecks();
            this.menuPCMblue.Checked = true;
            penClicked();
        }

        private void menuInkGreen_Click(object sender, System.EventArgs e)
        {
            changeInkAndTurnOnInk(Color.ForestGreen, false, prefsInkThickness);
            lastPenColor = Color.ForestGreen;
            inkType = MyInkMode.Pen;

            clearInkChecks();
            this.menuInkGreen.Checked = true;
            clearPenChecks();
            this.menuPCMgreen.Checked = true;
            penClicked();
        }

        private void menuInkRed_Click(object sender, System.EventArgs e)
        {
            changeInkAndTurnOnInk(Color.Red, false, prefsInkThickness);
            lastPenColor = Color.Red;
            inkType = MyInkMode.Pen;

            clearInkChecks();
            this.menuInkRed.Checked = true;
            clearPenChecks();
            this.menuPCMred.Checked = true;
            penClicked();
        }

        private void menuInkCustomPen_Click(object sender, System.EventArgs e)
        {
            // Cancelling the color dialog leaves the current tool unchanged.
            DialogResult result = colorDialog1.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                changeInkAndTurnOnInk(colorDialog1.Color, false, prefsInkThickness);
                lastPenColor = colorDialog1.Color;
                inkType = MyInkMode.Pen;

                clearInkChecks();
                this.menuInkCustomPen.Checked = true;
                clearPenChecks();
                this.menuPCMcustom.Checked = true;
                penClicked();
            }
        }

        private void menuInkPurple_Click(object sender, System.EventArgs e)
        {
            changeInkAndTurnOnInk(Color.MediumPurple, true, prefsHighlightThickness);
            lastHighlightColor = Color.MediumPurple;
            inkType = MyInkMode.Highlighter;

            clearInkChecks();
            this.menuInkPurple.Checked = true;
            clearHighlighterChecks();
            this.menuHCMpurple.Checked = true;
            highlighterClicked();
        }

        private void menuInkYellow_Click(object sender, System.EventArgs e)
        {
            // Sets the preferred color for the highlighter: Yellowish
            changeInkAndTurnOnInk(Color.FromArgb(255, 255, 47), true, prefsHighlightThickness);
            lastHighlightColor = Color.FromArgb(255,255,47);
            inkType = MyInkMode.Highlighter;

            clearInkChecks();
            this.menuInkYellow.Checked = true;
            clearHighlighterChecks();
            this.menuHCMyellow.Checked = true;
            highlighterClicked();
        }

        private void menuInkCustomHighlighter_Click(object sender, System.EventArgs e)
        {
            DialogResult result = colorDialog1.ShowDialog(this);
            if (result != DialogResult.OK)
                return;
            changeInkAndTurnOnInk(colorDialog1.Color, true, prefsHighlightThickness);
            lastHighlightColor = colorDialog1.Color;
            inkType = MyInkMode.Highlighter;

            clearInkChecks();
            this.menuInkCustomHighlighter.Checked = true;
            clearHighlighterChecks();
            this.menuHCMcustom.Checked = true;
            highlighterClicked();
        }

        /// <summary>
        /// Switches the control to delete mode with eMode, point or stroke erasing. The width
        /// factor is 0.2 * eraseWidthFactor, so small, medium and large give 80, 160 and 320 units,
        /// and eraser widths of 400, 800 and 1600.
        /// </summary>
        private void activateEraser(InkOverlayEraserMode eMode)
        {
            inkWidthFactor = (Single)(.2*eraseWidthFactor);
            inkEraserMode = eMode;
            inkType = MyInkMode.Eraser;
            inkEditingMode = InkOverlayEditingMode.Delete;
            inkCursor = eraserCursor;

            setInkProperties(inkPicture1);
            inkPicture1.Cursor = inkCursor;
        }
        
        private void menuInkEraser1_Click(object sender, System.EventArgs e)
        {
            this.eraseWidthFactor = 2;
            activateEraser(InkOverlayEraserMode.PointErase);
            clearInkChecks();
            this.menuInkEraser1.Checked = true;
            clearEraserChecks();
            this.menuECMeraser1.Checked = true;
            eraserClicked();
        }

        private void menuInkEraser2_Click(object sender, System.EventArgs e)
        {
            this.eraseWidthFactor = 4;
            activateEraser(InkOverlayEraserMode.PointErase);
            clearInkChecks();
            this.menuInkEraser2.Checked = true;
            clearEraserChecks();
            this.menuECMeraser2.Checked = true;
            eraserClicked();
        }

        private void menuInkEraser3_Click(object sender, System.EventArgs e)
        {
            this.eraseWidthFactor = 8;
            activateEraser(InkOverlayEraserMode.PointErase);
            clearInkChecks();
            this.menuInkEraser3.Checked = true;
            clearEraserChecks();
            this.menuECMeraser3.Checked = true;
            eraserClicked();
        }

        private void menuInkEraseStrokes_Click(object sender, System.EventArgs e)
        {
            // Stroke erasing removes whole strokes; the last point-eraser size stays in
            // eraseWidthFactor.
            activateEraser(InkOverlayEraserMode.StrokeErase);
            clearInkChecks();
            this.menuInkEraseStrokes.Checked = true;
            clearEraserChecks();
            this.menuECMstroke.Checked = true;
            eraserClicked();
        }

        /// <summary>
        /// Hidden ink gets the default cursor, no collection and no automatic redraw, so strokes
        /// are not painted; they stay in the Ink object and are saved as usual. Shown ink gets the
        /// tool cursor and both back on.
        /// </summary>
        private void SetInkByHiddenVal()
        {
            if (!this.menuInkHide.Checked)
                inkPicture1.Cursor = inkCursor;
            else
                inkPicture1.Cursor = Cursors.Default;
            SetInkEnabled(inkPicture1, !this.menuInkHide.Checked);
            inkPicture1.AutoRedraw = !this.menuInkHide.Checked;
        }
        private void menuInkHide_Click(object sender, System.EventArgs e)
        {
            // Toggles the check, which drives SetInkByHiddenVal, then repaints.
            this.menuInkHide.Checked = !this.menuInkHide.Checked;
            SetInkByHiddenVal();
            this.Refresh();
        }

        private void menuInkPreferences_Click(object sender, System.EventArgs e)
        {
            // New thicknesses apply at once to a pen or highlighter, keeping the current color;
            // with the eraser active they take effect at the next pen or highlighter choice. Both
            // are written to the prefs file.
            Form4 prefsInkForm = new Form4(prefsInkThickness, prefsHighlightThickness);
            prefsInkForm.Text = this.Text + ": Ink Settings...";
            DialogResult result = prefsInkForm.ShowDialog(this);
            if (result == DialogResult.OK)
            {
                prefsInkThickness = prefsInkForm.newPrefsInkThickness;
                prefsHighlightThickness = prefsInkForm.newPrefsHighlightThickness;

                if (inkType == MyInkMode.Pen)
                {
                    changeInkAndTurnOnInk(inkColor, false, prefsInkThickness);
                }
                else if (inkType == MyInkMode.Highlighter)
                {
                    changeInkAndTurnOnInk(inkColor, true, prefsHighlightThickness);
                }
                    
                savePrefs();
            }
            prefsInkForm.Dispose();
            MyRedraw();
            notePad.Focus();
        }
        

        private void menuHelpAbout_Click(object sender, System.EventArgs e)
        {
            showAbout();
            notePad.Focus();
        }

        private void timerInitialOpen_Tick(object sender, System.EventArgs e)
        {
            // Disabled first so the tick fires once.
            this.timerInitialOpen.Enabled = false;

            // This is here to avoid flickering in the caption at the beginning
            if (initialReadPath != null)
            {
                // Four characters are cut off because doOpen adds ".snt" back.
                doOpen(initialReadPath.Substring(0,initialReadPath.Length-4));
            }
        }
        private void backButton_Click(object sender, System.EventArgs e)
        {
            // Does nothing on the first page.
            if (this.currPage > 0)
            {
                gotoPage(this.currPage - 1);
            }
            notePad.Focus();
        }

        private void gotoButton_Click(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The page dialog opens at the GoTo button's position offset from the form's location;
            // its chosenPage is passed straight to gotoPage as a zero-based index.
            pageJumpDialog = new Form7(this.currPage, this.lastPage);
            System.Drawing.Point pt = this.Location;
            pt.X = pt.X + e.Button.Rectangle.X;
            pt.Y = pt.Y + e.Button.Rectangle.Y;

            pageJumpDialog.Location = pt;
            if (pageJumpDialog.ShowDialog(this) == DialogResult.OK)
                this.gotoPage(pageJumpDialog.chosenPage);
            pageJumpDialog.Dispose();
        }

        private void forwardButton_Click(object sender, System.EventArgs e)
        {
            // Does nothing on the last page.
            if (this.currPage < this.lastPage)
            {
                gotoPage(this.currPage + 1);
            }
            notePad.Focus();
        }

        /// <summary>
        /// Exactly one of the three tool buttons is pushed; SetEditingMode reads these flags to
        /// choose the tool to restore, so they must stay in step with the active tool.
        /// </summary>
        private void penClicked()
        {
            penButton.Pushed = true;
            highlighterButton.Pushed = false;
            eraserButton.Pushed = false;
        }
        private void highlighterClicked()
        {
            penButton.Pushed = false;
            highlighterButton.Pushed = true;
            eraserButton.Pushed = false;
        }
        private void eraserClicked()
        {
            penButton.Pushed = false;
            highlighterButton.Pushed = false;
            eraserButton.Pushed = true;
        }

        /// <summary>
        /// Page and document buttons forward to their menu handlers. Tool buttons restore the last
        /// color or eraser mode of that tool; clearInkChecks leaves no Ink menu color checked
        /// afterwards.
        /// </summary>
        private void toolBar1_ButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            if(e.Button == this.backButton)
                this.backButton_Click(sender, e);
            else if(e.Button == this.gotoButton)
                this.gotoButton_Click(sender, e);
            else if(e.Button == this.forwardButton)
                this.forwardButton_Click(sender, e);
            else if(e.Button == this.appendScreenButton)
                this.menuDocumentAppendScreenshot_Click(sender, e);
            else if (e.Button == this.appendBlankButton)
                this.menuDocumentAppendBlank_Click(sender, e);
            else if (e.Button == this.deleteCurrentButton)
                this.menuDocumentDeleteCurrent_Click(sender, e);
            else if (e.Button == this.penButton)
            {
                this.clearInkChecks();
                changeInkAndTurnOnInk(lastPenColor, false, prefsInkThickness);
                inkType = MyInkMode.Pen;
                penClicked();
            }
            else if (e.Button == this.highlighterButton)
            {
                this.clearInkChecks();
                changeInkAndTurnOnInk(lastHighlightColor, true, prefsHighlightThickness);
                inkType = MyInkMode.Highlighter;
                highlighterClicked();
            }
            else if (e.Button == this.eraserButton)
            {
                this.clearInkChecks();
                this.activateEraser(inkEraserMode);
                eraserClicked();
            }
        }

        //----------------------------------------------------------------------------
        private void penContextMenu_Popup(object sender, System.EventArgs e)
        {
            // Opening a tool's drop-down also switches to that tool, before any item is chosen.
            this.clearInkChecks();
            changeInkAndTurnOnInk(lastPenColor, false, prefsInkThickness);
            inkType = MyInkMode.Pen;
            penClicked();
        }

        private void menuPCMblack_Click(object sender, System.EventArgs e)
        {
            this.menuInkBlack_Click(sender, e);
        }

        private void menuPCMblue_Click(object sender, System.EventArgs e)
        {
            this.menuInkBlue_Click(sender, e);
        }

        private void menuPCMgreen_Click(object sender, System.EventArgs e)
        {
            this.menuInkGreen_Click(sender, e);
        }

        private void menuPCMred_Click(object sender, System.EventArgs e)
        {
            this.menuInkRed_Click(sender, e);
        }

        private void menuPCMcustom_Click(object sender, System.EventArgs e)
        {
            this.menuInkCustomPen_Click(sender, e);
        }

        private void highlighterContextMenu_Popup(object sender, System.EventArgs e)
        {
            this.clearInkChecks();
            changeInkAndTurnOnInk(lastHighlightColor, true, prefsHighlightThickness);
            inkType = MyInkMode.Highlighter;
            highlighterClicked();
        }

        private void menuHCMpurple_Click(object sender, System.EventArgs e)
        {
            this.menuInkPurple_Click(sender, e);
        }

        private void menuHCMyellow_Click(object sender, System.EventArgs e)
        {
            this.menuInkYellow_Click(sender, e);
        }

        private void menuHCMcustom_Click(object sender, System.EventArgs e)
        {
            this.menuInkCustomHighlighter_Click(sender, e);
        }

        private void eraserContextMenu_Popup(object sender, System.EventArgs e)
        {
            this.clearInkChecks();
            this.activateEraser(inkEraserMode);
            eraserClicked();
        }

        private void menuECMeraser1_Click(object sender, System.EventArgs e)
        {
            this.menuInkEraser1_Click(sender, e);
        }

        private void menuECMeraser2_Click(object sender, System.EventArgs e)
        {
            this.menuInkEraser2_Click(sender, e);
        }

        private void menuECMeraser3_Click(object sender, System.EventArgs e)
        {
            this.menuInkEraser3_Click(sender, e);
        }

        private void menuECMstroke_Click(object sender, System.EventArgs e)
        {
            this.menuInkEraseStrokes_Click(sender, e);
        }

        /// <summary>
        /// True when any stylus button whose name contains "Barrel" is down; the scan stops at the
        /// first one found.
        /// </summary>
        private void SetBarrelMode(Microsoft.Ink.Cursor c)
        {
            this.BarrelButtonDepressed = false;
            for (int i = 0; i < c.Buttons.Count; i++)
            {
                if (c.Buttons[i].Name.IndexOf("Barrel") != -1)
                {
                    if (c.Buttons[i].State == CursorButtonState.Down)
                    {
                        this.BarrelButtonDepressed = true;
                        break;
                    }
                }
            }
        }
        /// <summary>
        /// Priority: a held barrel button selects strokes; otherwise, only when nothing is
        /// selected, so an active selection is kept, an inverted stylus or pushed eraser button
        /// gives the eraser, a pushed pen button the pen, and anything else the highlighter.
        /// </summary>
        private void SetEditingMode(Microsoft.Ink.Cursor c)
        {
            if (this.BarrelButtonDepressed)
            {
                this.inkPicture1.EditingMode = InkOverlayEditingMode.Select;
            }
            else if (this.inkPicture1.Selection.Count == 0)
            {
                if (c.Inverted || this.eraserButton.Pushed)
                {
                    this.activateEraser(inkEraserMode);
                }
                else if (this.penButton.Pushed)
                {
                    changeInkAndTurnOnInk(lastPenColor, false, prefsInkThickness);
                }
                else
                {
                    changeInkAndTurnOnInk(lastHighlightColor, true, prefsHighlightThickness);
                }

            }
        }

        /// <summary>
        /// Each paint of the picture panel refits and rebuilds the scaled image.
        /// </summary>
        private void panel1_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
            this.MyRedraw();
        }

        /// <summary>
        /// Button presses, coming into range and in-air movement all re-read the barrel state and
        /// reapply the tool, so flipping the stylus or pressing its button switches modes without a
        /// click.
        /// </summary>
        private void inkPicture1_CursorButtonDown(object sender, Microsoft.Ink.InkCollectorCursorButtonDownEventArgs e)
        {
            this.SetBarrelMode(e.Cursor);
            this.SetEditingMode(e.Cursor);
        }

        private void inkPicture1_CursorButtonUp(object sender, Microsoft.Ink.InkCollectorCursorButtonUpEventArgs e)
        {
            // Release clears the barrel flag before the tool is reapplied.
            this.BarrelButtonDepressed = false;
            this.SetEditingMode(e.Cursor);
        }

        private void inkPicture1_CursorInRange(object sender, Microsoft.Ink.InkCollectorCursorInRangeEventArgs e)
        {
            this.SetBarrelMode(e.Cursor);
            this.SetEditingMode(e.Cursor);
        }

        private void inkPicture1_NewInAirPackets(object sender, Microsoft.Ink.InkCollectorNewInAirPacketsEventArgs e)
        {
            this.SetBarrelMode(e.Cursor);
            this.SetEditingMode(e.Cursor);
        }

        //----------------------------------------------------------------------------
        private void screenAndNotesPanel_Paint(object sender, System.Windows.Forms.PaintEventArgs e)
        {
        }
	}

}
