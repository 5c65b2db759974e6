/*
 * Main window of a case-notes editor: it creates, opens, edits, saves, prints and closes one case
 * at a time, and keeps the case data in static fields of CaseLib that the handlers read and write.
 * Opening runs a Case dialog, appends the verification results to a ".Plain" audit file, then
 * rebuilds the view in order: WriteMeta2RTBox (which builds the user tabs once through
 * CreateTabs), notes, user tab data, audit log, and finally EnableControls. That build fixes the
 * tab layout: index 0 is the read-only case view, indexes 1 to NoteNum hold user tabs named "RTF0"
 * to "RTF3", and the audit tab comes last. Per-tab dirty flags in CaseLib record unsaved edits;
 * CheckDirty shows them as a trailing "*" on tab titles, and Close and exit check them again.
 * Printing sends any chosen text box through one shared PrintDocument, whose page handler hands
 * each page to NoFlickerRTF.Print.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Drawing.Printing;
using Microsoft.Win32;
using CaseLibrary;
using MRU;
using NoFlicker;

namespace CaseNotes
{
    public partial class CaseNotes : System.Windows.Forms.Form
    {
        // following registery key is to retrieve most recently used file list
        private static string mruRegKey = @"SOFTWARE\IXSARIX Information Security\Forensic CaseNotes";
        /// <summary>
        /// Recent-files submenu, loaded from the registry in the constructor and written back in
        /// OnClosing.
        /// </summary>
        protected MruStripMenuInline mruMenu;
        /// <summary>
        /// Path of the case most recently added to the recent-file list. It is compared with
        /// CaseLib.CaseFile plus ".Notes", so reopening the same case does not add a second entry.
        /// </summary>
        protected string curFileName;
        private MenuStrip menuStrip1;
        private ToolStripMenuItem fileToolStripMenuItem;
        private ToolStripMenuItem newToolStripMenuItem;
        private ToolStripMenuItem openToolStripMenuItem;
        private ToolStripMenuItem saveToolStripMenuItem;
        private ToolStripMenuItem editToolStripMenuItem;
        private ToolStripMenuItem caseToolStripMenuItem;
        private ToolStripMenuItem helpToolStripMenuItem;
        private ToolStripMenuItem printToolStripMenuItem;
        private ToolStripMenuItem exitToolStripMenuItem;
        private ToolStripMenuItem cutToolStripMenuItem;
        private ToolStripMenuItem copyToolStripMenuItem;
        private ToolStripMenuItem pasteToolStripMenuItem;
        private ToolStripMenuItem preferencesToolStripMenuItem;
        private ToolStripMenuItem aboutToolStripMenuItem;
        private ToolStrip toolStrip1;
        private ToolStripButton toolStripNew;
        private ToolStripButton toolStripOpen;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripPrint;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripPrefs;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripButton toolStripNewNote;
        private StatusStrip CaseStatusStrip;
        private ToolStripSeparator toolStripSeparator6;
        private ToolStripSeparator toolStripSeparator5;
        private ToolStripSeparator toolStripSeparator7;
        private ToolStripButton toolStripSave;
        private ToolStripStatusLabel toolStripStatusLabel1;
        private ToolStripMenuItem CloseMenuItem;
        private ToolStripButton toolStripEditMeta;
        private ToolStripMenuItem caseNotesToolStripMenuItem;
        private ToolStripMenuItem addANewNoteToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator8;
        private TabControl tabControl;
        private TabPage tabPage1;
        private NoFlickerRTF caseTextBox;
        private ToolStripMenuItem menuRecentFile;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem ClearMRUListMenu;
        /// <summary>
        /// One PrintDocument per printable part: case view, four user tabs and audit log.
        /// toolStripPrint_Click gives each one the chosen printer settings and a document name, and
        /// passes that name to menuFilePrint, which does the printing through printDocument.
        /// </summary>
        private System.Drawing.Printing.PrintDocument CN;
        private System.Drawing.Printing.PrintDocument T1;
        private System.Drawing.Printing.PrintDocument T2;
        private System.Drawing.Printing.PrintDocument T3;
        private System.Drawing.Printing.PrintDocument T4;
        private System.Drawing.Printing.PrintDocument AT;
        private PrintDialog printDialog;
        /// <summary>
        /// Text box being printed. menuFilePrint and the print preview set it before any page is
        /// rendered, and printDocument_PrintPage reads it.
        /// </summary>
        private NoFlicker.NoFlickerRTF richTextBoxEx;
        private System.Drawing.Printing.PrintDocument printDocument;
        /// <summary>
        /// Character offset where the next printed page starts. It is reset to 0 in
        /// printDocument_BeginPrint and moved forward by NoFlickerRTF.Print through its ref
        /// argument.
        /// </summary>
        private int charFrom;
        /// <summary>
        /// True only while the hidden preview pass of a print runs; it is passed to
        /// NoFlickerRTF.Print for each page.
        /// </summary>
        private bool Thinking;
        private int[] PrintStartPos = new int[300];
        private ToolStripMenuItem SetupToolStripMenuItem;
        private ToolStripButton FindStripButton;
        private ToolStripSeparator toolStripSeparator11;
        private ToolStripButton toolStripAbout;
        private PageSetupDialog pageSetupDialog;
        private ToolStripMenuItem undoToolStripMenuItem;
        private ToolStripSeparator toolStripSeparator9;
        private ToolStripSeparator toolStripSeparator10;
        private ToolStripMenuItem selectAllToolStripMenuItem;
        private ToolStripMenuItem FindtoolStripMenuItem;
        private ToolStripMenuItem printPreviewToolStripMenuItem;
        private ToolStripButton toolStripCutButton;
        private ToolStripButton toolStripCopyButton;
        private ToolStripButton toolStripPasteButton;
        private ToolStripSeparator toolStripSeparator14;
        private ToolStripButton toolBarBold;
        private ToolStripButton toolBarItalic;
        private ToolStripButton toolBarUnder;
        private ToolStripSeparator toolStripSeparator15;
        private ToolStripButton TextLeft;
        private ToolStripButton TextCenter;
        private ToolStripButton TextRight;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripButton BulletList;
        private ToolStripButton Outdent;
        private ToolStripButton Indent;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripComboBox FontButton;
        private ToolStripComboBox SizeButton;
        private ToolStripButton FontColour;
        private SaveFileDialog saveFileDialog1;
        private ToolStripSeparator toolStripSeparator12;

        /// <summary>
        /// Context menu for the read-only case view. It has only Copy and Select All, both handled
        /// by CNpopup.
        /// </summary>
        private ContextMenu CNpopUpMenu;
        /// <summary>
        /// Context menu shared by every user tab that CreateTabs makes; UTpopup handles its items.
        /// </summary>
        private ContextMenu UTpopUpMenu;
        /// <summary>
        /// Case file name without its folder, shown in the window title and in the unsaved-changes
        /// prompts.
        /// </summary>
        private string FileNameOnly;
        private ToolStripMenuItem ResetScreenPosMenuItem;
        private ToolStripMenuItem toolStripValidateBackups;

        /// <summary>
        /// When args has a first element, it is opened as a case through OpenFile while the form is
        /// being constructed.
        /// </summary>
        public CaseNotes(String[] args)
        {
            InitializeComponent();

            // Load in state variables from last session
            // Including the form size and location on screen
            MyUserSettings mus = new MyUserSettings();
            // Size and position saved by the previous session are applied after
            // InitializeComponent. The designer sets StartPosition to Manual, so this Location is
            // used as given.
            this.Size = mus.AppSize;
            this.Location = mus.AppLocation;

            // The title shows the version only until a case opens. Opening or creating a case
            // replaces it with the file name, and closing the case puts it back.
            Text = "Forensic CaseNotes version " + CaseLib.AppVersion;

            WriteNewStatus("Welcome to CaseNotes!");

            CaseLib.DebugMe = false;

            // Setup the context menu for the main text box
            CNpopUpMenu = new ContextMenu();
            // Both items share one handler, which tells them apart by their Text, so these
            // captions must match the strings compared in CNpopup; "-" makes a separator line.
            CNpopUpMenu.MenuItems.Add(new MenuItem("Copy", new EventHandler(this.CNpopup)));
            CNpopUpMenu.MenuItems.Add(new MenuItem("-"));
            CNpopUpMenu.MenuItems.Add(new MenuItem("Select All", new EventHandler(this.CNpopup)));
            // Only the case view gets this menu; CreateTabs gives each user tab UTpopUpMenu.
            caseTextBox.ContextMenu = CNpopUpMenu;

            // Setup the context menu for the rich-text controls
            UTpopUpMenu = new ContextMenu();
            // UTpopup also dispatches on item Text, so renaming "Undo", "Cut", "Copy", "Paste" or
            // "Select All" here needs the same change there.
            UTpopUpMenu.MenuItems.Add(new MenuItem("Undo", new EventHandler(this.UTpopup)));
            UTpopUpMenu.MenuItems.Add(new MenuItem("-"));
            UTpopUpMenu.MenuItems.Add(new MenuItem("Cut", new EventHandler(this.UTpopup)));
            UTpopUpMenu.MenuItems.Add(new MenuItem("Copy", new EventHandler(this.UTpopup)));
            UTpopUpMenu.MenuItems.Add(new MenuItem("Paste", new EventHandler(this.UTpopup)));
            UTpopUpMenu.MenuItems.Add(new MenuItem("-"));
            UTpopUpMenu.MenuItems.Add(new MenuItem("Select All", new EventHandler(this.UTpopup)));

            // Setup the recently used file list of files
            mruMenu = new MruStripMenuInline(this.fileToolStripMenuItem, this.menuRecentFile, 
                    new MruStripMenu.ClickedHandler(this.OnMruFile), mruRegKey + @"\MRU");
            // The list is stored under the "\MRU" subkey of the application key, the same subkey
            // that ClearMRUListMenu_Click deletes.
            mruMenu.LoadFromRegistry();

            // tag the font tools so the tool know their options
            FontStyle[] FontStyles = new FontStyle[] { FontStyle.Bold, FontStyle.Italic, FontStyle.Underline };
            // Each style button carries its FontStyle flag in Tag. The bold, italic and underline
            // handlers cast it back and combine it with the selection's current style.
            this.toolBarBold.Tag = FontStyles[0];
            this.toolBarItalic.Tag = FontStyles[1];
            this.toolBarUnder.Tag = FontStyles[2];

            // Read the users font and size choices
            FontFamily[] FontFamilies = FontFamily.Families;
            // Both stay 0 when the saved font or size is not found, which selects the first
            // installed family and size "8".
            int FontIndex = 0;
            int SizeIndex = 0;
            string[] FontSizes = new string[] { "8", "9", "10", "11", "12", "14", "16", "18", "20",
                                                  "22", "24", "26", "28", "36", "48", "72" };

            // Clear the font and size boxes on any toolbar and menu
            this.FontButton.Items.Clear();
            this.SizeButton.Items.Clear();

            int ii;
            // put the users selected font in place of the Arial default
            for (ii = 0; ii < FontFamilies.Length; ii++)
            {
                // Every installed family is listed. The index of the one whose name equals
                // CaseLib.NoteFont is kept and selected after both lists are filled.
                this.FontButton.Items.Add(FontFamilies[ii].Name);
                if (FontFamilies[ii].Name == CaseLib.NoteFont)
                {
                    FontIndex = ii;
                }
            }
            int jj;
            // put the users selected size in place of the 10 default
            for (jj = 0; jj < FontSizes.Length; jj++)
            {
                // Sizes are compared as strings. A saved NoteSize of "10.0" would not match "10",
                // so the default index 0 would be used.
                this.SizeButton.Items.Add(FontSizes[jj]);
                if (FontSizes[jj] == CaseLib.NoteSize)
                {
                    SizeIndex = jj;
                }
            }
            // Setting SelectedIndex raises SelectedIndexChanged, which runs FontButton_Click and
            // SizeButton_Click on the first control of the selected tab; at this point that is the
            // case view.
            this.FontButton.SelectedIndex = FontIndex;
            this.SizeButton.SelectedIndex = SizeIndex;

            // and finally hide or show the toolbox buttons based on the case type
            this.MenuButtons(false);

            // get ready to load the case file
            NoFlicker.NoFlickerRTF._Paint = true;

            // then get ready to open one if the user selected one at startup
            try
            {
                // With no command-line arguments, args[0] throws IndexOutOfRangeException, and the
                // catch below turns that into a normal start with no case open.
                if (args[0] != null)
                {
                    OpenFile(args);
                }
            }
            catch (IndexOutOfRangeException)
            {
                // do nothing
            }

            // Pauses 1.5 seconds before Splash.Fadeout is called, then 25 ms after it.
            System.Threading.Thread.Sleep(1500);
            Splash.Fadeout();
            System.Threading.Thread.Sleep(25);
        }

        private void aboutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // The About dialog is modal; the status line keeps its text after the dialog closes.
            Form newf = new AboutBox();
            WriteNewStatus("About CaseNotes");
            newf.ShowDialog();
        }

        private void toolStripAbout_MouseHover(object sender, EventArgs e)
        {
            WriteNewStatus("About CaseNotes");
        }

        private void toolStripAbout_Click(object sender, EventArgs e)
        {
            // Toolbar buttons and menu items share their logic by having one call PerformClick on
            // the other. Here the toolbar button forwards to the menu item; for New, Open, Save
            // and Print the menu item forwards to the button.
            aboutToolStripMenuItem.PerformClick();
        }

        private void exitToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Close raises OnClosing, which offers to save and stores the recent-file list and
            // window settings.
            this.Close();
        }

        private void toolStripButtonNew_MouseHover(object sender, EventArgs e)
        {
            WriteNewStatus("Create a new case");
        }

        /// <summary>
        /// Creates a case. It asks before replacing an open case, closes that case through the
        /// Close menu item, and runs the Case dialog in "New" mode. On success it draws the
        /// metadata and audit log, enables the case commands, records the file in the recent list
        /// and saves at once.
        /// </summary>
        private void toolStripButtonNew_Click(object sender, EventArgs e)
        {
            // A one-element array whose entry is null, so Case receives no file path from here.
            String[] args = new string[1];
            DialogResult iResult;

            // Check for an open case and close it first
            if (CaseLib.CaseFile != null)
            {
                // A non-null CaseLib.CaseFile is the test for an open case; only the No answer
                // stops the command.
                iResult = MessageBox.Show("This will close your current case, do you want to continue?",
                    "Create New Case", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Update the details
                if (iResult == DialogResult.No)
                {
                    return;
                }
            }

            // Closing first removes the old case's tabs, CaseLib arrays and ".Plain" file before
            // the new case is made.
            this.CloseMenuItem.PerformClick();
            WriteNewStatus("Create a new case file");
            Form newf = new Case("New", args);
            this.caseTextBox.Clear();

            // Check we have a case file and we didn't cancel
            try
            {
                // & binds tighter than &&, so the dialog is shown only when IniExists is true.
                // RetVal is read after the dialog returns.
                if (CaseLib.IniExists && newf.ShowDialog() == DialogResult.OK & CaseLib.RetVal != "fail")
                {
                    this.WriteMeta2RTBox();
                    // WriteMeta2RTBox leaves the header selected for its tab stops; the case view shows
                    // its selection, so the caret goes back to the start.
                    this.caseTextBox.Select(0, 0);
                    // Only metadata and the audit log are written, because a new case has no notes
                    // or saved tab text yet.
                    this.WriteExistAudit2RTBox();
                    this.EnableControls();

                    // The recent list gets an entry only when the path differs from the last one
                    // added.
                    if (curFileName != CaseLib.CaseFile + ".Notes")
                    {
                        // Update the MRU list of files
                        this.mruMenu.AddFile(CaseLib.CaseFile + ".Notes");
                        curFileName = CaseLib.CaseFile + ".Notes";
                    }

                    // update the form header text
                    FileNameOnly = CaseLib.CaseFile.Substring(
                        CaseLib.CaseFile.LastIndexOf("\\") + 1, CaseLib.CaseFile.Length - CaseLib.CaseFile.LastIndexOf("\\") - 1);
                    // FileNameOnly is the text after the last backslash. For "C:\Cases\Job1",
                    // LastIndexOf gives 8, so the substring starts at 9 with length 13 - 8 - 1 =
                    // 4, giving "Job1". With no backslash, -1 gives start 0 and the whole name.
                    this.Text = "Forensic CaseNotes: " + FileNameOnly + ".Notes";
                }

                // save the files (only when a case is open: under Mono PerformClick fires on a disabled item)
                if (toolStripSave.Enabled) toolStripSave.PerformClick();
            }
            // trapping on attempt to write to disposed rich text box so can exit cleanly
            catch (ObjectDisposedException)
            {
                // A disposed text box is caught here, and the handler returns before it touches
                // the status strip again.
                return;
            }

            WriteNewStatus("");
        }

        private void newToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripNew.PerformClick();
        }

        private void toolStripOpenButton_MouseHover(object sender, EventArgs e)
        {
            WriteNewStatus("Open an existing case");
        }

        /// <summary>
        /// Opens a case chosen in the Case dialog. It runs the same verify, log and rebuild steps
        /// as OpenFile, which takes its path from the command line or the recent list instead.
        /// </summary>
        private void toolStripOpenButton_Click(object sender, EventArgs e)
        {
            String[] args = new string[1];
            DialogResult iResult;

            // Check for an open case and close it first
            if (CaseLib.CaseFile != null)
            {
                iResult = MessageBox.Show("This will close your current case, do you want to continue?",
                    "Open Existing Case", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Update the details
                if (iResult == DialogResult.No)
                {
                    return;
                }
            }

            this.CloseMenuItem.PerformClick();
            WriteNewStatus("Open an existing case file");
            // first, test for and open an exiting files
            new Case("Existing", args);
            // exit if fail
            if (CaseLib.RetVal == "fail")
            {
                // The Case constructor sets CaseLib.RetVal; "fail" ends the command with a blank
                // status line and no case open.
                this.WriteNewStatus("");
                return;
            }
            Form OTf;

            // Create variable used in this function
            using (CaseLibrary.HourGlass CNHourGlass = new CaseLibrary.HourGlass())
            {
                // Check for old data version (v2.0 to v2.7)
                if (CaseLib.DataVersion == "OT")
                {
                    // An old-format file goes through the Conversion dialog first; after an OK the
                    // rest of this method treats the data as "NT".
                    WriteNewStatus("Converting old case file format...");
                    OTf = new Conversion();
                    if (OTf.ShowDialog() == DialogResult.OK)
                    {
                        // Only an OK from the conversion dialog marks the data as "NT".
                        CaseLib.DataVersion = "NT";
                    }
                    else
                    {
                        // Cancel leaves the old-format file as it is, and no case open.
                        CloseMenuItem_Click(this, EventArgs.Empty);
                        return;
                    }
                }

                // Create or open the associated plain-text audit file for logging file changes
                FileStream PFile = new FileStream(CaseLib.CaseFile + ".Plain", FileMode.Append);
                // The ".Plain" file is opened in append mode, so each verification result is added
                // after earlier entries. The writer and stream are closed before UpdateFileHash
                // runs, and the file is deleted when the case closes.
                BinaryWriter PFileWriter = new BinaryWriter(PFile);

                // if we verified correctly
                if (CaseLib.RetVal == "match" & CaseLib.MetaValid & CaseLib.NoteValid & CaseLib.AuditValid & CaseLib.CaseValid)
                {
                    // The & operators evaluate all five flags, and all must hold for the verified
                    // message. Otherwise each failed part writes its own status and audit entry in
                    // the order case, audit, note, metadata, so the status strip ends up showing
                    // the last failed check; for example, a bad metadata hash leaves the metadata
                    // message.
                    WriteNewStatus("Your Case File has verified correctly.");
                    CaseLib.WriteAudit(PFileWriter, "All Hash values match" + "\n" +
                        "Case File correctly verified on file open.");
                }
                // inform user that file changed outside of the software
                else
                {
                    if (!CaseLib.CaseValid)
                    {
                        WriteNewStatus("Your Case File has been altered.");
                        CaseLib.WriteAudit(PFileWriter, "Hash value mis-match!" + "\n" +
                            "Case File alterations detected on file open.");
                    }

                    if (!CaseLib.AuditValid)
                    {
                        WriteNewStatus("Your Case Audit Log has been altered.");
                        CaseLib.WriteAudit(PFileWriter, "Hash value mis-match!" + "\n" +
                            "Audit Log alterations detected on file open.");
                    }
                    if (!CaseLib.NoteValid)
                    {
                        WriteNewStatus("Your Case Note Data has been altered.");
                        CaseLib.WriteAudit(PFileWriter, "Hash value mis-match!" + "\n" +
                            "Case Note Data alterations detected on file open.");
                    }
                    if (!CaseLib.MetaValid)
                    {
                        WriteNewStatus("Your Case Metadata has been altered.");
                        CaseLib.WriteAudit(PFileWriter, "Hash value mis-match!" + "\n" +
                            "Case Metadata alterations detected on file open.");
                    }
                }

                // The writer and stream are closed before UpdateFileHash, so the new audit text is
                // on disk when it runs.
                PFileWriter.Close();
                PFile.Close();
                // Update the file hash now that the file is changed
                CaseLib.UpdateFileHash();

                // try to read all data from case file to rich text boxes
                // may catch a ObjectDisposedException if trying to write to a closed RTBox
                try
                {
                    // The rebuild order matters. Metadata comes first because it builds the tabs
                    // through CreateTabs, and the tab-data and audit writers find those tabs by
                    // position.
                    caseTextBox.Clear();
                    WriteMeta2RTBox();
                    WriteExistNote2RTBox();
                    WriteExistTabData2RTBox();
                    WriteExistAudit2RTBox();
                    // EnableControls then clears the dirty flags that MyTextChanged set while the
                    // saved tab text was being loaded.
                    System.Windows.Forms.Application.DoEvents();
                    EnableControls();

                    if (curFileName != CaseLib.CaseFile + ".Notes")
                    {
                        // Update the MRU list of files
                        this.mruMenu.AddFile(CaseLib.CaseFile + ".Notes");
                        curFileName = CaseLib.CaseFile + ".Notes";
                    }

                    // update the form header text
                    FileNameOnly = CaseLib.CaseFile.Substring(
                        CaseLib.CaseFile.LastIndexOf("\\") + 1, CaseLib.CaseFile.Length - CaseLib.CaseFile.LastIndexOf("\\") - 1);
                    this.Text = "Forensic CaseNotes: " + FileNameOnly + ".Notes";
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
            }
        }

        private void openToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripOpen.PerformClick();
        }

        // Called by menu file open and main open on command line
        private void OpenFile(String[] args)
        {
            // args[0] holds the file path for the Case dialog, taken from the command line or from
            // OnMruFile. The steps match toolStripOpenButton_Click, except that this version does
            // not call DoEvents before EnableControls.
            DialogResult iResult;

            // Check for an open case and close it first
            if (CaseLib.CaseFile != null)
            {
                iResult = MessageBox.Show("This will close your current case, do you want to continue?",
                    "Open Existing Case", MessageBoxButtons.YesNo, MessageBoxIcon.Question);

                // Update the details
                if (iResult == DialogResult.No)
                {
                    return;
                }
            }

            this.CloseMenuItem.PerformClick();
            WriteNewStatus("Open an existing case file");
            // first, test for and open an exiting files
            new Case("Existing", args);
            // exit loop if fail
            if (CaseLib.RetVal == "fail")
            {
                this.WriteNewStatus("");
                return;
            }
            Form OTf;

            // Create variable used in this function
            using (CaseLibrary.HourGlass CNHourGlass = new CaseLibrary.HourGlass())
            {
                // Check for old data version (v2.0 to v2.7)
                if (CaseLib.DataVersion == "OT")
                {
                    WriteNewStatus("Converting old case file format...");
                    OTf = new Conversion();
                    if (OTf.ShowDialog() == DialogResult.OK)
                    {
                        // An OK from Conversion marks the data "NT", so the verification check and
                        // the writers below handle it as converted data.
                        CaseLib.DataVersion = "NT";
                    }
                    else
                    {
                        // Cancel leaves the old-format file as it is, and no case open.
                        CloseMenuItem_Click(this, EventArgs.Empty);
                        return;
                    }
                }

                // Create or open the associated plain-text audit file for logging file changes
                FileStream PFile = new FileStream(CaseLib.CaseFile + ".Plain", FileMode.Append);
                BinaryWriter PFileWriter = new BinaryWriter(PFile);

                // if we verified correctly
                if (CaseLib.RetVal == "match" & CaseLib.MetaValid & CaseLib.NoteValid & CaseLib.AuditValid & CaseLib.CaseValid)
                {
                    // Same verification logging as the toolbar open: one audit entry for a full
                    // match, or one entry per failed part.
                    WriteNewStatus("Your Case File has verified correctly.");
                    CaseLib.WriteAudit(PFileWriter, "All Hash values match" + "\n" +
                        "Case File correctly verified on file open.");
                }
                // inform user that file changed outside of the software
                else
                {
                    if (!CaseLib.CaseValid)
                    {
                        WriteNewStatus("Your Case File has been altered.");
                        CaseLib.WriteAudit(PFileWriter, "Hash value mis-match!" + "\n" +
                            "Case File alterations detected on file open.");
                    }

                    if (!CaseLib.AuditValid)
                    {
                        WriteNewStatus("Your Case Audit Log has been altered.");
                        CaseLib.WriteAudit(PFileWriter, "Hash value mis-match!" + "\n" +
                            "Audit Log alterations detected on file open.");
                    }
                    if (!CaseLib.NoteValid)
                    {
                        WriteNewStatus("Your Case Note Data has been altered.");
                        CaseLib.WriteAudit(PFileWriter, "Hash value mis-match!" + "\n" +
                            "Case Note Data alterations detected on file open.");
                    }
                    if (!CaseLib.MetaValid)
                    {
                        WriteNewStatus("Your Case Metadata has been altered.");
                        CaseLib.WriteAudit(PFileWriter, "Hash value mis-match!" + "\n" +
                            "Case Metadata alterations detected on file open.");
                    }
                }

                PFileWriter.Close();
                PFile.Close();

                // Update the file hash now that the file is changed
                CaseLib.UpdateFileHash();

                // try to read all data from case file to rich text boxes
                // may catch a ObjectDisposedException if trying to write to a closed RTBox
                try
                {
                    caseTextBox.Clear();
                    WriteMeta2RTBox();
                    WriteExistNote2RTBox();
                    WriteExistTabData2RTBox();
                    WriteExistAudit2RTBox();
                    // EnableControls runs after the tab text is loaded, so its reset of the dirty
                    // flags undoes the flags MyTextChanged set during loading.
                    EnableControls();

                    if (curFileName != CaseLib.CaseFile + ".Notes")
                    {
                        // Update the MRU list of files
                        this.mruMenu.AddFile(CaseLib.CaseFile + ".Notes");
                        curFileName = CaseLib.CaseFile + ".Notes";
                    }

                    // update the form header text
                    FileNameOnly = CaseLib.CaseFile.Substring(
                        CaseLib.CaseFile.LastIndexOf("\\") + 1, CaseLib.CaseFile.Length - CaseLib.CaseFile.LastIndexOf("\\") - 1);
                    this.Text = "Forensic CaseNotes: " + FileNameOnly + ".Notes";
                }
                catch (ObjectDisposedException)
                {
                    return;
                }
            }
        }

        /// <summary>
        /// Handles a click on a recent file; number is the item's position in the list.
        /// SetFirstFile moves it to the top before the open starts, so the list follows use even
        /// when the open then fails.
        /// </summary>
        void OnMruFile(int number, String filename)
        {
            string[] args = new string[1];
            args[0] = filename;
            mruMenu.SetFirstFile(number);
            OpenFile(args);
        }

        /// <summary>
        /// Writes the case header into caseTextBox at the caret: the title, each metadata label and
        /// value separated by a tab, the start and modified times, and the status. It then sets one
        /// tab stop for the block and builds the user tabs on first use.
        /// </summary>
        private void WriteMeta2RTBox()
        {
            // Shown before the text is formatted: under Mono, a hidden box drops the formatting.
            this.tabControl.Visible = true;
            this.caseTextBox.Visible = true;
            this.caseTextBox.SelectionStart = this.caseTextBox.SelectionLength;
            // A SelectionFont set at an empty caret applies to the text inserted next through
            // SelectedText, so each font change comes just before the text it styles.
            this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Bold | FontStyle.Underline);

            this.caseTextBox.SelectedText += CaseLib.CaseTabTitle.ToUpper() + "\n\n";
            try
            {
                // CaseMetaData[0,0] holds the number of label/value rows, and rows 1 to that
                // number are written; a count of 3 writes rows 1, 2 and 3.
                for (int iCounter = 1; iCounter <= Convert.ToInt16(CaseLib.CaseMetaData[0, 0]); iCounter++)
                {
                    this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Bold);
                    this.caseTextBox.SelectedText += CaseLib.CaseMetaData[iCounter, 0] + "\t";
                    this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Regular);
                    this.caseTextBox.SelectedText += CaseLib.CaseMetaData[iCounter, 1] + "\n";
                }

                this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Bold);
                this.caseTextBox.SelectedText += "\n" + "Case Started: " + "\t";
                this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Regular);
                // Row 11 holds the start time in column 0 and the last-modified time in column 1.
                this.caseTextBox.SelectedText += CaseLib.CaseMetaData[11, 0];

                this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Bold);
                this.caseTextBox.SelectedText += "\n" + "Last Modified: " + "\t";
                this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Regular);
                this.caseTextBox.SelectedText += CaseLib.CaseMetaData[11, 1] + "\n";

                this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Bold);
                this.caseTextBox.SelectedText += "\n" + "Case Status: " + "\t";
                this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Regular);
                // Row 13 column 1 holds a status code from "0" to "3". Any other value, including
                // null, falls to the default and shows "unknown".
                switch (CaseLib.CaseMetaData[13, 1])
                {
                    case "0": this.caseTextBox.SelectedText += "Initiated"; break;
                    case "1": this.caseTextBox.SelectedText += "In Progress"; break;
                    case "2": this.caseTextBox.SelectedText += "Pending"; break;
                    case "3": this.caseTextBox.SelectedText += "Complete"; break;
                    default: this.caseTextBox.SelectedText += "unknown"; break;
                }
            }
            catch (NullReferenceException)
            {
                // A missing metadata entry stops the header part way through. The user is told,
                // and the method then goes on to the trailing blank lines and the tab setup.
                MessageBox.Show("An unexpected error has occurred with your case file." + "\n" +
                    "Please close CaseNotes and open the file again.", "Case File Error Detected",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Regular);
            this.caseTextBox.SelectedText += "\n" + "\n";

            // Set the tab stop from the longest metadata label
            int iMax = 0;
            // The tab stop is set from the longest label at 8 pixels per character; a longest
            // label of 14 characters gives one tab stop at 112.
            for (int iCounter = 1; iCounter <= Convert.ToInt16(CaseLib.CaseMetaData[0, 0]); iCounter++)
            {
                if (iMax < CaseLib.CaseMetaData[iCounter, 0].Length)
                {
                    iMax = CaseLib.CaseMetaData[iCounter, 0].Length;
                }
            }
            iMax = iMax * 8;
            int[] RTBTabs = new int[1];
            RTBTabs[0] = iMax;
            // SelectAll is needed because SelectionTabs applies only to the selected paragraphs.
            // It leaves the whole text selected, and callers move the caret afterwards.
            this.caseTextBox.SelectAll();
            this.caseTextBox.SelectionTabs = RTBTabs;

            // create the notes and audit tabs
            if (!CaseLib.TabsMade)
            {
                // Create case name tab from notes type and additional metadata
                CreateTabs();
            }
            this.caseTextBox.Enabled = true;
        }

        /// <summary>
        /// Appends the notes after the header. For "NR" data the stored notes are RTF and are
        /// spliced into the box's own RTF. For other data each note is plain text whose first line
        /// becomes a bold heading.
        /// </summary>
        private void WriteExistNote2RTBox()
        {
            int Opos = 0;

            // make sure the caret is at the end of the existing text
            this.caseTextBox.SelectionStart = this.caseTextBox.SelectionLength;

            if (CaseLib.DataVersion == "NR")
            {
                // The box's RTF is trimmed of its trailing "}", CR and LF characters, so more
                // content can be added inside the same document.
                CaseLib.RTFA = this.caseTextBox.Rtf.TrimEnd("}\r\n".ToCharArray());
                string ChkString = @"{\f99\fswiss\fcharset0 Arial;}";
                int CkfIndex = 0;
                // If the font table has no Arial entry numbered 99, one is inserted at the table's
                // first brace. RTFIndex + 7 skips the seven letters of "fonttbl" to reach that
                // brace.
                int RTFIndex = CaseLib.RTFA.IndexOf(@"fonttbl{");
                if (RTFIndex > 0)
                {
                    CkfIndex = CaseLib.RTFA.IndexOf(ChkString);
                    if (CkfIndex == -1)
                    {
                        CaseLib.RTFA = CaseLib.RTFA.Insert(RTFIndex + 7, ChkString);
                    }
                }

                CaseLib.RTFB = "";
                // CaseMetaData[12,0] is the note count. Each stored note is appended and trimmed
                // of closing braces and line breaks in the same way, so the notes join into one
                // body.
                for (int ipos = 0; ipos < Convert.ToInt16(CaseLib.CaseMetaData[12, 0]); ipos++)
                {
                    CaseLib.RTFB += CaseLib.ExistNoteData[ipos];
                    CaseLib.RTFB = CaseLib.RTFB.TrimEnd("}\r\n".ToCharArray());
                }

                // One closing brace and a paragraph mark are added back once, after all the pieces
                // are joined.
                this.caseTextBox.Rtf = CaseLib.RTFA + CaseLib.RTFB + "}\r\n\\par\r\n";
            }
            else
            {
                try
                {
                    for (int ipos = 0; ipos < Convert.ToInt16(CaseLib.CaseMetaData[12, 0]); ipos++)
                    {
                        // Write in the note header in metadata text style
                        this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Regular);
                        // Opos is one past the first line break, so the heading keeps its "\n".
                        // For "Heading\nBody", Opos is 8 and the parts are "Heading\n" and "Body".
                        // With no line break, IndexOf gives -1, Opos becomes 0, and the whole note
                        // is set in the note font.
                        Opos = CaseLib.ExistNoteData[ipos].IndexOf("\n") + 1;
                        // A row of underscores in the metadata font separates one note from the
                        // next.
                        this.caseTextBox.SelectedText += "___________________" + "\n";
                        this.caseTextBox.SelectionFont = new Font(CaseLib.MetaFont, Convert.ToInt16(CaseLib.MetaSize), FontStyle.Bold);
                        this.caseTextBox.SelectedText += CaseLib.ExistNoteData[ipos].Substring(0, Opos);
                        this.caseTextBox.SelectionFont = new Font(CaseLib.NoteFont, Convert.ToInt16(CaseLib.NoteSize), FontStyle.Regular);
                        this.caseTextBox.SelectedText += CaseLib.ExistNoteData[ipos].Substring(Opos);
                    }
                }
                catch (NullReferenceException)
                {
                    MessageBox.Show("An unexpected error has occurred with your case file." + "\n" +
                        "Please close CaseNotes and open the file again.", "Case File Error Detected",
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            // Twenty tab-stop entries of 6 are applied to whatever is selected once the notes are
            // written.
            int[] RTBTabs = new int[20];
            for (int ii = 0; ii < RTBTabs.Length; ii++)
            {
                RTBTabs[ii] = 6;
            }
            this.caseTextBox.SelectionTabs = RTBTabs;

            this.tabControl.Visible = true;
            this.caseTextBox.Visible = true;
            this.caseTextBox.Enabled = true;
        }

        /// <summary>
        /// Rebuilds the audit tab from CaseLib.ExistAuditData. The tab is found at position NoteNum
        /// + 1; with two user tabs, the audit log is tab 3.
        /// </summary>
        private void WriteExistAudit2RTBox()
        {
            int NoteNum = Convert.ToInt16(CaseLib.CaseMetaData[14, 0]);
            int Apos = 0;
            try
            {
                // If the tabs do not exist yet, this index or the "AuditRTF" lookup (IndexOfKey
                // returns -1) throws ArgumentOutOfRangeException. The catch below swallows it, and
                // nothing is drawn.
                TabPage auditTabPage = this.tabControl.TabPages[NoteNum + 1];
                int RTBIndex = auditTabPage.Controls.IndexOfKey("AuditRTF");
                NoFlickerRTF Arich = (NoFlickerRTF)auditTabPage.Controls[RTBIndex];
                // The box is cleared first, so the calls after each save, note or print redraw the
                // log instead of appending to it.
                Arich.Clear();
                Arich.SelectionStart = Arich.TextLength;
                Arich.SelectionFont = new Font("Arial", 10F, FontStyle.Bold | FontStyle.Underline);
                Arich.SelectedText += "CASE AUDIT LOG" + "\n" + "\n";
                Arich.SelectionFont = new Font("Courier New", 10F, FontStyle.Regular);
                for (int ipos = 0; ipos < CaseLib.AuditNum; ipos++)
                {
                    // Each entry is split like a note: the first line, with its "\n", is the bold
                    // Arial heading, and the rest is in Courier New, followed by a blank line.
                    Apos = CaseLib.ExistAuditData[ipos].IndexOf("\n") + 1;
                    Arich.SelectionFont = new Font("Arial", 10F, FontStyle.Bold);
                    Arich.SelectedText += CaseLib.ExistAuditData[ipos].Substring(0, Apos);
                    Arich.SelectionFont = new Font("Courier New", 10F, FontStyle.Regular);
                    Arich.SelectedText += CaseLib.ExistAuditData[ipos].Substring(Apos) + "\n" + "\n";
                }
                Arich.Visible = true;
                Arich.Enabled = true;
                Arich.ReadOnly = true;
                Arich.ScrollBars = RichTextBoxScrollBars.Both;
            }
            catch (ArgumentOutOfRangeException)
            {
            }
        }

        /// <summary>
        /// Builds one tab per user note area, at most four, titled from metadata rows 15 and 16,
        /// then adds the audit tab. It runs once per case; CaseLib.TabsMade guards it.
        /// </summary>
        private void CreateTabs()
        {
            // Create the case Note and Audit Tabs based on the metadata of the case file

            int NoteNum = Convert.ToInt16(CaseLib.CaseMetaData[14, 0]);
            // Titles are taken in the order [15,0], [15,1], [16,0], [16,1]; title TLoop goes to
            // the tab at index TLoop + 1.
            string[] TabTitles = new string[4];
            TabTitles[0] = CaseLib.CaseMetaData[15, 0];
            TabTitles[1] = CaseLib.CaseMetaData[15, 1];
            TabTitles[2] = CaseLib.CaseMetaData[16, 0];
            TabTitles[3] = CaseLib.CaseMetaData[16, 1];
            // The tab showing before the build is kept and restored at the end, because each new
            // tab is selected while it is made.
            TabPage TheCurrentTab = this.tabControl.SelectedTab;
            try
            {
                // A NoteNum above 4 runs past TabTitles and throws IndexOutOfRangeException. The
                // message box appears, and the method returns with no audit tab and TabsMade still
                // false.
                for (int TLoop = 0; TLoop < NoteNum; TLoop++)
                {
                    TabPage NewPage = new TabPage(TabTitles[TLoop]);
                    this.tabControl.TabPages.Add(NewPage);
                    // Add focus to the new tab so keystrokes go to that tab
                    this.tabControl.SelectedTab = NewPage;
                    NewPage.Name = TabTitles[TLoop];

                    NoFlickerRTF NewTab = new NoFlickerRTF();
                    NewTab.Dock = DockStyle.Fill;
                    // Other code relies on the names "RTF0" to "RTF3": MyTextChanged reads the
                    // digit at position 3, and the copy, cut, paste and find handlers look boxes
                    // up by these keys.
                    NewTab.Name = "RTF" + TLoop.ToString();
                    NewTab.Font = new Font(CaseLib.NoteFont, Convert.ToInt16(CaseLib.NoteSize), FontStyle.Regular);
                    NewPage.Controls.AddRange(new Control[] { NewTab });
                    NewTab.ScrollBars = RichTextBoxScrollBars.Both;
                    NewTab.AcceptsTab = true;
                    NewTab.HideSelection = false;
                    NewTab.AutoWordSelection = false;

                    NewTab.Clear();
                    NewTab.SelectionStart = NewTab.TextLength;
                    NewTab.SelectionFont = new Font("Arial", 10F, FontStyle.Bold | FontStyle.Underline);
                    // Each new tab starts with its title in bold and underline, and the caret is
                    // then left in the note font for typing. WriteExistTabData2RTBox clears this
                    // text when saved tab text is loaded.
                    NewTab.SelectedText += TabTitles[TLoop] + "\n\n";
                    NewTab.SelectionFont = new Font(CaseLib.NoteFont, Convert.ToInt16(CaseLib.NoteSize), FontStyle.Regular);
                    // The handlers are attached after the title is written, so writing the title
                    // does not mark the tab dirty.
                    NewTab.TextChanged += new System.EventHandler(this.MyTextChanged);
                    NewTab.SelectionChanged += new System.EventHandler(this.Selection_Changed);
                    // Setup the tab context menu
                    NewTab.ContextMenu = UTpopUpMenu;
                }
            }
            catch (IndexOutOfRangeException ipe)
            {
                MessageBox.Show("An unexpected error has ocurred! The error reported is: " + "\n" + ipe.Message, "Data File Error", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            // Add the audit log
            TabPage auditPage = new TabPage("Audit Log");
            this.tabControl.TabPages.Add(auditPage);
            // Add focus to the new tab so keystrokes go to that tab
            this.tabControl.SelectedTab = auditPage;
            // The page and its box share the name "AuditRTF". TabButton_Changed checks the page
            // name, while WriteExistAudit2RTBox and the edit handlers look up the control by it.
            auditPage.Name = "AuditRTF";

            NoFlickerRTF AuditTab = new NoFlickerRTF();
            AuditTab.Dock = DockStyle.Fill;
            AuditTab.Name = auditPage.Name;
            AuditTab.Font = new Font("Courier New", 10F, FontStyle.Regular);
            AuditTab.ReadOnly = true;
            AuditTab.BackColor = Color.White;

            AuditTab.ScrollBars = RichTextBoxScrollBars.Both;
            auditPage.Controls.AddRange(new Control[] { AuditTab });

            // add back the original tab select
            this.tabControl.SelectedTab = TheCurrentTab;

            // Setup flag that form has been set up
            CaseLib.TabsMade = true;
        }

        /// <summary>
        /// Marks one user tab dirty. The digit after "RTF" picks the flag, so "RTF2" gives 2 and
        /// sets User3Dirty; CheckDirty then updates the "*" on the titles.
        /// </summary>
        private void MyTextChanged(object sender, EventArgs e)
        {
            // This method will be called when the text property of the RichTextBox changes.
            // Convert the object back into a Control.
            RichTextBox rtBox = (RichTextBox)sender;
            // Substring(3, 1) reads a single character, which is enough for the four names
            // CreateTabs gives.
            int iTab = Convert.ToInt16(rtBox.Name.Substring(3, 1));
            switch (iTab)
            {
                case 0:
                    CaseLib.User1Dirty = true;
                    break;
                case 1:
                    CaseLib.User2Dirty = true;
                    break;
                case 2:
                    CaseLib.User3Dirty = true;
                    break;
                case 3:
                    CaseLib.User4Dirty = true;
                    break;
            }
            this.CheckDirty();
        }

        #region Displays Status Bar Functions

        /// <summary>
        /// Writes to the first item of the status strip, which is the only item the designer adds.
        /// </summary>
        private void WriteNewStatus(string strMessage)
        {
            this.CaseStatusStrip.Items[0].Text = strMessage;
        }

        #endregion

        #region Main Menu Functions

        private void toolStripNewNote_MouseHover(object sender, EventArgs e)
        {
            WriteNewStatus("Create a new contemporaneous note");
        }

        /// <summary>
        /// Adds a contemporaneous note from the NewNote dialog: the note is written through
        /// CaseLib, saving is enabled, and the case view is redrawn.
        /// </summary>
        private void toolStripNewNote_Click(object sender, EventArgs e)
        {
            Form newf = new NewNote();
            WriteNewStatus("Create a new contemporaneous note");
            // A note is accepted only when the dialog was not cancelled and it left text in
            // NewNoteData.
            if (newf.ShowDialog() != DialogResult.Cancel & CaseLib.NewNoteData != null)
            {
                using (CaseLibrary.HourGlass CNHG = new CaseLibrary.HourGlass())
                {
                    CaseLib.WriteNote(CaseLib.NewNoteData);
                    // Display the File Save Button
                    toolStripSave.Enabled = true;
                    saveToolStripMenuItem.Enabled = true;

                    // Write new note to notedata array  NoteNum - 1
                    CaseLib.ExistNoteData[Convert.ToInt16(CaseLib.CaseMetaData[12, 0]) - 1] = CaseLib.NewNoteData;
                    // The note has just been stored in ExistNoteData at the note count minus one
                    // (a count of 5 fills index 4). Clearing NewNoteData means a later dialog that
                    // sets nothing fails the null test above.
                    CaseLib.NewNoteData = null;
                    // The header and notes are cleared and written again from CaseLib, so the new
                    // note appears in place. User tab text is not reloaded, so unsaved tab edits
                    // stay.
                    caseTextBox.Clear();
                    WriteMeta2RTBox();
                    WriteExistNote2RTBox();
                    WriteExistAudit2RTBox();
                    this.CheckDirty();
                }
            }
            WriteNewStatus("");
        }

        private void addANewNoteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripNewNote.PerformClick();
        }

        private void toolStripEditMeta_MouseHover(object sender, EventArgs e)
        {
            WriteNewStatus("Edit the case metadata");
        }

        /// <summary>
        /// Opens the Case dialog in "Edit" mode and, on OK, redraws the case view from the updated
        /// metadata. caseNotesToolStripMenuItem_Click runs the same steps for the menu item.
        /// </summary>
        private void toolStripEditMeta_Click(object sender, EventArgs e)
        {
            String[] args = new string[1];
            WriteNewStatus("Edit the case file metadata");
            Form newf = new Case("Edit", args);
            try
            {
                if (newf.ShowDialog() == DialogResult.OK)
                {
                    caseTextBox.Clear();
                    WriteMeta2RTBox();
                    WriteExistNote2RTBox();
                    WriteExistAudit2RTBox();
                    this.CheckDirty();
                }
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            WriteNewStatus("");
        }

        /// <summary>
        /// Menu-item version of toolStripEditMeta_Click, with the same dialog and redraw.
        /// </summary>
        private void caseNotesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            String[] args = new string[1];
            WriteNewStatus("Edit the case file metadata");
            Form newf = new Case("Edit", args);
            try
            {
                if (newf.ShowDialog() == DialogResult.OK)
                {
                    caseTextBox.Clear();
                    WriteMeta2RTBox();
                    WriteExistNote2RTBox();
                    WriteExistAudit2RTBox();
                    this.CheckDirty();
                }
            }
            catch (ObjectDisposedException)
            {
                return;
            }
            WriteNewStatus("");
        }

        private void toolStripSave_MouseHover(object sender, EventArgs e)
        {
            WriteNewStatus("Save your case");
        }

        /// <summary>
        /// Saving copies the tab text into CaseLib and logs it, calls SaveChanges, reloads the tabs
        /// and audit log, then clears the dirty flags. The clear must come last, because reloading
        /// the tabs raises TextChanged and marks them dirty again.
        /// </summary>
        private void toolStripSave_Click(object sender, EventArgs e)
        {
            // save tab data
            SaveTabData();

            CaseLib.SaveChanges(false);
            WriteExistTabData2RTBox();
            WriteExistAudit2RTBox();
            // reset all the file dirty flags
            CaseLib.CaseFileDirty = false;
            CaseLib.User1Dirty = false;
            CaseLib.User2Dirty = false;
            CaseLib.User3Dirty = false;
            CaseLib.User4Dirty = false;
            this.CheckDirty();
            WriteNewStatus("CaseNotes Saved.");
        }

        private void saveToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripSave.PerformClick();
        }

        /// <summary>
        /// Handles the case-view context menu by comparing the clicked item's caption.
        /// </summary>
        private void CNpopup(object sender, System.EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            string SelectedMenuOption = menuItem.Text;

            if (SelectedMenuOption == "Copy")
            {
                // SetDataObject with true keeps the text on the clipboard after the program exits.
                // Only plain text is copied, without formatting.
                Clipboard.SetDataObject(caseTextBox.SelectedText, true);
                WriteNewStatus("Selected data copied to the clipboard");
            }
            if (SelectedMenuOption == "Select All")
            {
                caseTextBox.Focus();
                caseTextBox.SelectAll();
                WriteNewStatus("Select all data");
            }
            this.Invalidate();
        }

        /// <summary>
        /// Handles the user-tab context menu. The target is the first control of the selected tab,
        /// which for tabs made by CreateTabs is its "RTF" box.
        /// </summary>
        private void UTpopup(object sender, EventArgs e)
        {
            MenuItem menuItem = (MenuItem)sender;
            string SelectedMenuOption = menuItem.Text;

            TabPage theTabPage = this.tabControl.SelectedTab;
            NoFlickerRTF rTxtBox = (NoFlickerRTF)theTabPage.Controls[0];

            if (SelectedMenuOption == "Undo")
            {
                rTxtBox.Undo();
                WriteNewStatus("Last action has been undone");
            }
            if (SelectedMenuOption == "Cut")
            {
                rTxtBox.Cut();
                WriteNewStatus("Selected data removed to the clipboard");
            }
            if (SelectedMenuOption == "Copy")
            {
                rTxtBox.Copy();
                WriteNewStatus("Selected data copied to the clipboard");
            }
            if (SelectedMenuOption == "Paste")
            {
                rTxtBox.Paste();
                WriteNewStatus("Selected data copied from the clipboard");
            }
            if (SelectedMenuOption == "Select All")
            {
                rTxtBox.Focus();
                rTxtBox.SelectAll();
                WriteNewStatus("Select all data");
            }
            this.Invalidate();
        }

        /// <summary>
        /// Finds the text box on the selected tab by name, trying "caseTextBox", then "RTF0" to
        /// "RTF3", then "AuditRTF". If none matches, Copy acts on the new empty box created here.
        /// Cut, paste and find use the same search.
        /// </summary>
        private void copyToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.SelectedTab;
            NoFlickerRTF rTxtBox = new NoFlickerRTF();
            int RTBIndex = 0;

            RTBIndex = theTabPage.Controls.IndexOfKey("caseTextBox");
            if (RTBIndex != -1)
            {
                rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
            }
            else
            {
                RTBIndex = theTabPage.Controls.IndexOfKey("RTF0");
                if (RTBIndex != -1)
                {
                    rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                }
                else
                {
                    RTBIndex = theTabPage.Controls.IndexOfKey("RTF1");
                    if (RTBIndex != -1)
                    {
                        rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                    }
                    else
                    {
                        RTBIndex = theTabPage.Controls.IndexOfKey("RTF2");
                        if (RTBIndex != -1)
                        {
                            rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                        }
                        else
                        {
                            RTBIndex = theTabPage.Controls.IndexOfKey("RTF3");
                            if (RTBIndex != -1)
                            {
                                rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                            }
                            else
                            {
                                RTBIndex = theTabPage.Controls.IndexOfKey("AuditRTF");
                                if (RTBIndex != -1)
                                {
                                    rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                                }
                            }
                        }
                    }
                }
            }

            rTxtBox.Copy();
            WriteNewStatus("Selected data copied to the clipboard");
        }

        /// <summary>
        /// Same name search as copyToolStripMenuItem_Click, followed by Cut on the box found.
        /// </summary>
        private void cutToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.SelectedTab;
            NoFlickerRTF rTxtBox = new NoFlickerRTF();
            int RTBIndex = 0;

            RTBIndex = theTabPage.Controls.IndexOfKey("caseTextBox");
            if (RTBIndex != -1)
            {
                rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
            }
            else
            {
                RTBIndex = theTabPage.Controls.IndexOfKey("RTF0");
                if (RTBIndex != -1)
                {
                    rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                }
                else
                {
                    RTBIndex = theTabPage.Controls.IndexOfKey("RTF1");
                    if (RTBIndex != -1)
                    {
                        rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                    }
                    else
                    {
                        RTBIndex = theTabPage.Controls.IndexOfKey("RTF2");
                        if (RTBIndex != -1)
                        {
                            rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                        }
                        else
                        {
                            RTBIndex = theTabPage.Controls.IndexOfKey("RTF3");
                            if (RTBIndex != -1)
                            {
                                rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                            }
                            else
                            {
                                RTBIndex = theTabPage.Controls.IndexOfKey("AuditRTF");
                                if (RTBIndex != -1)
                                {
                                    rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                                }
                            }
                        }
                    }
                }
            }
            rTxtBox.Cut();
            WriteNewStatus("Selected data cut to the clipboard");
        }

        /// <summary>
        /// Same name search as copyToolStripMenuItem_Click, followed by Paste into the box found.
        /// </summary>
        private void pasteToolStripMenuItem_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.SelectedTab;
            NoFlickerRTF rTxtBox = new NoFlickerRTF();
            int RTBIndex = 0;

            RTBIndex = theTabPage.Controls.IndexOfKey("caseTextBox");
            if (RTBIndex != -1)
            {
                rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
            }
            else
            {
                RTBIndex = theTabPage.Controls.IndexOfKey("RTF0");
                if (RTBIndex != -1)
                {
                    rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                }
                else
                {
                    RTBIndex = theTabPage.Controls.IndexOfKey("RTF1");
                    if (RTBIndex != -1)
                    {
                        rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                    }
                    else
                    {
                        RTBIndex = theTabPage.Controls.IndexOfKey("RTF2");
                        if (RTBIndex != -1)
                        {
                            rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                        }
                        else
                        {
                            RTBIndex = theTabPage.Controls.IndexOfKey("RTF3");
                            if (RTBIndex != -1)
                            {
                                rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                            }
                            else
                            {
                                RTBIndex = theTabPage.Controls.IndexOfKey("AuditRTF");
                                if (RTBIndex != -1)
                                {
                                    rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                                }
                            }
                        }
                    }
                }
            }
            rTxtBox.Paste();
            WriteNewStatus("Selected data pasted from the clipboard");
        }

        private void preferencesToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripPrefs.PerformClick();
        }

        private void toolStripPrefs_MouseHover(object sender, EventArgs e)
        {
            WriteNewStatus("Edit CaseNotes application preferences");
        }

        /// <summary>
        /// The preferences dialog is modal; the status text is set after it closes.
        /// </summary>
        private void toolStripPrefs_Click(object sender, EventArgs e)
        {
            Form newf = new Prefs();
            newf.ShowDialog();
            WriteNewStatus("Edit your CaseNotes preferences.");
        }

        /// <summary>
        /// Closes the case. It asks about unsaved changes and saves on Yes; if only the audit log
        /// changed, it saves just that. It then deletes ".Plain", removes the tabs and resets the
        /// title. Cancel is the only answer that keeps the case open; No drops the changes.
        /// </summary>
        private void CloseMenuItem_Click(object sender, EventArgs e)
        {
            WriteNewStatus("");
            // | evaluates every flag, and any one that is set brings up the prompt.
            if (CaseLib.CaseFileDirty | CaseLib.User1Dirty | CaseLib.User2Dirty | CaseLib.User3Dirty | CaseLib.User4Dirty)
            {
                DialogResult UResult = MessageBox.Show("Do you want to save the changes to " +
                    FileNameOnly + "?", "Unsaved Changes", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Warning);
                // abort
                if (UResult == DialogResult.Cancel)
                {
                    return;
                }
                // save and close
                if (UResult == DialogResult.Yes)
                {
                    // save tab data
                    SaveTabData();

                    CaseLib.SaveChanges(true);
                }
            }
            else
            {
                // Save just the audit log only if it is set to be dirty
                if (CaseLib.AuditDirty)
                {
                    // When only the audit log is dirty, it is still saved before the case closes.
                    CaseLib.SaveChanges(true);
                }
            }

            // File.Delete raises no error when the file is already absent.
            File.Delete(CaseLib.CaseFile + ".Plain");
            // DisableControls clears the CaseLib arrays, so it must run after any save above.
            this.DisableControls();

            this.Text = "Forensic CaseNotes version " + CaseLib.AppVersion;
        }

        /// <summary>
        /// Copies each user tab's content into CaseLib.ExistTab1Data to ExistTab4Data for the next
        /// SaveChanges, and logs one audit entry per tab to ".Plain". "NR" data keeps the RTF
        /// markup; other data keeps only plain text.
        /// </summary>
        private void SaveTabData()
        {
            // save tabulation data into the data bytes to be written next save
            int NoteNum = Convert.ToInt16(CaseLib.CaseMetaData[14, 0]);
            // The file is opened for append and closed at the end of this method, so SaveChanges,
            // called next, sees these entries on disk.
            FileStream PFile = new FileStream(CaseLib.CaseFile + ".Plain", FileMode.Append, FileAccess.Write);
            BinaryWriter PFileWriter = new BinaryWriter(PFile);
            // Tab n is at index n, so with NoteNum 2 tabs 1 and 2 are copied and the third and
            // fourth blocks are skipped.
            if (NoteNum > 0)
            {
                TabPage useTabPage = this.tabControl.TabPages[1];
                NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];

                if (CaseLib.DataVersion != "NR")
                {
                    CaseLib.ExistTab1Data = useTabBox.Text;
                }
                else
                {
                    CaseLib.ExistTab1Data = useTabBox.Rtf;
                }
                // The entry is written whether or not the tab was edited.
                CaseLib.WriteAudit(PFileWriter, "User Tab data updated for '" + useTabPage.Name + "'.");
            }

            if (NoteNum > 1)
            {
                TabPage useTabPage = this.tabControl.TabPages[2];
                NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];

                if (CaseLib.DataVersion != "NR")
                {
                    CaseLib.ExistTab2Data = useTabBox.Text;
                }
                else
                {
                    CaseLib.ExistTab2Data = useTabBox.Rtf;
                }
                CaseLib.WriteAudit(PFileWriter, "User Tab data updated for '" + useTabPage.Name + "'.");
            }

            if (NoteNum > 2)
            {
                TabPage useTabPage = this.tabControl.TabPages[3];
                NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];

                if (CaseLib.DataVersion != "NR")
                {
                    CaseLib.ExistTab3Data = useTabBox.Text;
                }
                else
                {
                    CaseLib.ExistTab3Data = useTabBox.Rtf;
                }
                CaseLib.WriteAudit(PFileWriter, "User Tab data updated for '" + useTabPage.Name + "'.");
            }

            if (NoteNum > 3)
            {
                TabPage useTabPage = this.tabControl.TabPages[4];
                NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];

                if (CaseLib.DataVersion != "NR")
                {
                    CaseLib.ExistTab4Data = useTabBox.Text;
                }
                else
                {
                    CaseLib.ExistTab4Data = useTabBox.Rtf;
                }
                CaseLib.WriteAudit(PFileWriter, "User Tab data updated for '" + useTabPage.Name + "'.");
            }
            PFileWriter.Close();
            PFile.Close();
        }

        /// <summary>
        /// Reloads the user tabs from CaseLib: plain text in a 10-point NoteFont for older data,
        /// raw RTF for "NR" data. Each box is cleared first, and loading raises TextChanged, so
        /// callers reset the dirty flags afterwards.
        /// </summary>
        private void WriteExistTabData2RTBox()
        {
            int NoteNum = Convert.ToInt16(CaseLib.CaseMetaData[14, 0]);
            try
            {
                if (NoteNum > 0)
                {
                    TabPage useTabPage = this.tabControl.TabPages[1];
                    NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];

                    useTabBox.Clear();
                    if (CaseLib.DataVersion != "NR")
                    {
                        useTabBox.SelectionStart = useTabBox.TextLength;
                        useTabBox.SelectionFont = new Font(CaseLib.NoteFont, 10F, FontStyle.Regular);
                        useTabBox.SelectedText = CaseLib.ExistTab1Data;
                    }
                    else
                    {
                        useTabBox.Rtf = CaseLib.ExistTab1Data;
                    }
                }

                if (NoteNum > 1)
                {
                    TabPage useTabPage = this.tabControl.TabPages[2];
                    NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];

                    useTabBox.Clear();
                    if (CaseLib.DataVersion != "NR")
                    {
                        useTabBox.SelectionStart = useTabBox.TextLength;
                        useTabBox.SelectionFont = new Font(CaseLib.NoteFont, 10F, FontStyle.Regular);
                        useTabBox.SelectedText = CaseLib.ExistTab2Data;
                    }
                    else
                    {
                        useTabBox.Rtf = CaseLib.ExistTab2Data;
                    }
                }

                if (NoteNum > 2)
                {
                    TabPage useTabPage = this.tabControl.TabPages[3];
                    NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];

                    useTabBox.Clear();
                    if (CaseLib.DataVersion != "NR")
                    {
                        useTabBox.SelectionStart = useTabBox.TextLength;
                        useTabBox.SelectionFont = new Font(CaseLib.NoteFont, 10F, FontStyle.Regular);
                        useTabBox.SelectedText = CaseLib.ExistTab3Data;
                    }
                    else
                    {
                        useTabBox.Rtf = CaseLib.ExistTab3Data;
                    }
                }

                if (NoteNum > 3)
                {
                    TabPage useTabPage = this.tabControl.TabPages[4];
                    NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];

                    useTabBox.Clear();
                    if (CaseLib.DataVersion != "NR")
                    {
                        useTabBox.SelectionStart = useTabBox.TextLength;
                        useTabBox.SelectionFont = new Font(CaseLib.NoteFont, 10F, FontStyle.Regular);
                        useTabBox.SelectedText = CaseLib.ExistTab4Data;
                    }
                    else
                    {
                        useTabBox.Rtf = CaseLib.ExistTab4Data;
                    }
                }
            }
            catch (NullReferenceException)
            {
                // A null in the case data during loading closes the case through the Close menu
                // item, which may first ask to save.
                CloseMenuItem.PerformClick();
            }
        }

        /// <summary>
        /// Enables every case command after a case loads and clears the dirty flags. The flags are
        /// cleared here because the loading done just before this call has set them.
        /// </summary>
        private void EnableControls()
        {
            this.toolStripNewNote.Enabled = true;
            this.addANewNoteToolStripMenuItem.Enabled = true;
            this.caseNotesToolStripMenuItem.Enabled = true;
            this.toolStripEditMeta.Enabled = true;
            this.toolStripSave.Enabled = true;

            this.saveToolStripMenuItem.Enabled = true;
            this.CloseMenuItem.Enabled = true;

            this.printToolStripMenuItem.Enabled = true;
            this.toolStripPrint.Enabled = true;
            this.printPreviewToolStripMenuItem.Enabled = true;
            this.SetupToolStripMenuItem.Enabled = true;

            this.FindtoolStripMenuItem.Enabled = true;
            this.FindStripButton.Enabled = true;

            this.toolStripValidateBackups.Enabled = true;

            // reset all the file dirty flags
            CaseLib.CaseFileDirty = false;
            CaseLib.User1Dirty = false;
            CaseLib.User2Dirty = false;
            CaseLib.User3Dirty = false;
            CaseLib.User4Dirty = false;

            this.caseTextBox.ScrollBars = RichTextBoxScrollBars.ForcedBoth;

            this.caseTextBox.Enabled = true;
            this.caseTextBox.Visible = true;
            this.tabControl.Visible = true;
            // DoEvents processes pending window messages, such as painting the newly shown tabs,
            // before CheckDirty runs.
            System.Windows.Forms.Application.DoEvents();
            this.CheckDirty();
        }

        /// <summary>
        /// Undoes EnableControls and removes the user and audit tabs, leaving only the case view,
        /// then clears the CaseLib arrays.
        /// </summary>
        private void DisableControls()
        {
            // NoteNum is read here, before ClearMetaArray at the end of this method empties the
            // metadata.
            int NoteNum = Convert.ToInt16(CaseLib.CaseMetaData[14, 0]);
            this.toolStripNewNote.Enabled = false;
            this.addANewNoteToolStripMenuItem.Enabled = false;
            this.caseNotesToolStripMenuItem.Enabled = false;
            this.toolStripEditMeta.Enabled = false;
            this.toolStripSave.Enabled = false;

            this.saveToolStripMenuItem.Enabled = false;
            this.CloseMenuItem.Enabled = false;

            this.printToolStripMenuItem.Enabled = false;
            this.toolStripPrint.Enabled = false;
            this.printPreviewToolStripMenuItem.Enabled = false;
            this.SetupToolStripMenuItem.Enabled = false;

            this.FindtoolStripMenuItem.Enabled = false;
            this.FindStripButton.Enabled = false;

            this.toolStripValidateBackups.Enabled = false;

            this.caseTextBox.Visible = false;
            this.caseTextBox.Enabled = false;

            try
            {
                // Removing index 1 NoteNum + 1 times deletes the user tabs and the audit tab; with
                // NoteNum 2 the loop runs for ipos 1, 2 and 3. If the tabs were never built,
                // RemoveAt throws, and the catch below ends the loop.
                for (int ipos = 1; ipos < NoteNum + 2; ipos++)
                {
                    this.tabControl.TabPages.RemoveAt(1);
                }
            }
            catch (System.ArgumentOutOfRangeException)
            {
            }

            this.tabControl.Visible = false;
            CaseLib.ClearMetaArray();
            CaseLib.ClearCaseData();
        }

        /// <summary>
        /// Adds a trailing "*" to the title of each tab with unsaved changes and removes it once
        /// the changes are saved. Tab 0 follows CaseFileDirty, and tab n follows the matching
        /// UsernDirty flag for each n up to NoteNum.
        /// </summary>
        private void CheckDirty()
        {
            int NoteNum = Convert.ToInt16(CaseLib.CaseMetaData[14, 0]);
            TabPage theTabPage = this.tabControl.TabPages[0];
            if (CaseLib.CaseFileDirty)
            {
                // The EndsWith test allows at most one "*", however often this runs.
                if (!theTabPage.Text.EndsWith("*"))
                {
                    theTabPage.Text += "*";
                }
            }
            else
            {
                if (theTabPage.Text.EndsWith("*"))
                {
                    theTabPage.Text = theTabPage.Text.Substring(0, theTabPage.Text.Length - 1);
                }
            }

            if (NoteNum > 0)
            {
                TabPage useTabPage = this.tabControl.TabPages[1];
                if (CaseLib.User1Dirty)
                {
                    if (!useTabPage.Text.EndsWith("*"))
                    {
                        useTabPage.Text += "*";
                    }
                }
                else
                {
                    if (useTabPage.Text.EndsWith("*"))
                    {
                        useTabPage.Text = useTabPage.Text.Substring(0, useTabPage.Text.Length - 1);
                    }
                }
            }

            if (NoteNum > 1)
            {
                TabPage useTabPage = this.tabControl.TabPages[2];
                if (CaseLib.User2Dirty)
                {
                    if (!useTabPage.Text.EndsWith("*"))
                    {
                        useTabPage.Text += "*";
                    }
                }
                else
                {
                    if (useTabPage.Text.EndsWith("*"))
                    {
                        useTabPage.Text = useTabPage.Text.Substring(0, useTabPage.Text.Length - 1);
                    }
                }
            }

            if (NoteNum > 2)
            {
                TabPage useTabPage = this.tabControl.TabPages[3];
                if (CaseLib.User3Dirty)
                {
                    if (!useTabPage.Text.EndsWith("*"))
                    {
                        useTabPage.Text += "*";
                    }
                }
                else
                {
                    if (useTabPage.Text.EndsWith("*"))
                    {
                        useTabPage.Text = useTabPage.Text.Substring(0, useTabPage.Text.Length - 1);
                    }
                }
            }

            if (NoteNum > 3)
            {
                TabPage useTabPage = this.tabControl.TabPages[4];
                if (CaseLib.User4Dirty)
                {
                    if (!useTabPage.Text.EndsWith("*"))
                    {
                        useTabPage.Text += "*";
                    }
                }
                else
                {
                    if (useTabPage.Text.EndsWith("*"))
                    {
                        useTabPage.Text = useTabPage.Text.Substring(0, useTabPage.Text.Length - 1);
                    }
                }
            }
        }

        /// <summary>
        /// On exit, offers to save unsaved changes with Yes or No only, so the exit cannot be
        /// cancelled here; if only the audit log is dirty, it saves just that. It then deletes
        /// ".Plain", writes the recent list and window settings, and calls the base handler last.
        /// </summary>
        protected override void OnClosing(CancelEventArgs e)
        {
            WriteNewStatus("");
            if (CaseLib.CaseFileDirty | CaseLib.User1Dirty | CaseLib.User2Dirty | CaseLib.User3Dirty | CaseLib.User4Dirty)
            {
                DialogResult UResult = MessageBox.Show("Do you want to save the changes to " +
                    FileNameOnly + "?", "Unsaved Changes", MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (UResult == DialogResult.Yes)
                {
                    // save notes and tab data
                    using (CaseLibrary.HourGlass CNHourGlass = new CaseLibrary.HourGlass())
                    {
                        SaveTabData();
                        CaseLib.SaveChanges(true);
                    }
                }
            }
            // cancel cause no unsaved changes to save, but save just the audit log first
            else
            {
                // Save just the audit log only if it is set to be dirty
                if (CaseLib.AuditDirty)
                {
                    using (CaseLibrary.HourGlass CNHourGlass = new CaseLibrary.HourGlass())
                    {
                        CaseLib.SaveChanges(true);
                    }
                }
            }

            // Make the hourglass visible on the closing of the program
            using (CaseLibrary.HourGlass CNHourGlass = new CaseLibrary.HourGlass())
            {
                    // remove the temporary plaintext file
                    File.Delete(CaseLib.CaseFile + ".Plain");

                    // Save app settings
                    mruMenu.SaveToRegistry();

                    // Save users screen position info etc
                    MyUserSettings mus = new MyUserSettings();
                    // The constructor reads back the size and location saved here on the next
                    // start.
                    mus.AppSize = Size;
                    mus.AppLocation = Location;
                    mus.Save();

                    // process any pending close events
                    Application.DoEvents();
                    base.OnClosing(e);
            }
        }

        /// <summary>
        /// DeleteSubKey with false does not throw when the subkey is missing; RemoveAll then
        /// empties the menu.
        /// </summary>
        private void ClearMRUListMenu_Click(object sender, EventArgs e)
        {
            // Delete the MRU file list
            RegistryKey currentUser = Registry.CurrentUser;
            currentUser.DeleteSubKey(mruRegKey + @"\MRU", false);
            mruMenu.RemoveAll();
            WriteNewStatus("Your recent file list has been cleared");
        }

        private void ResetScreenPosMenuItem_Click(object sender, EventArgs e)
        {
            // reset the app to its default size and position
            MyUserSettings mus;
            // Fixed defaults of 1010 by 750 at (250, 100) are applied to the window and saved at
            // once, so the next start uses them as well.
            Point SetAppLocation = new Point(250, 100);
            Size SetAppSize = new Size(1010, 750);
            mus = new MyUserSettings();
            this.Size = SetAppSize;
            this.Location = SetAppLocation;
            mus.AppSize = Size;
            mus.AppLocation = Location;
            mus.Save();
        }

        private void FindStripButton_MouseHover(object sender, EventArgs e)
        {
            WriteNewStatus("Search for text in the current tab");
        }

        /// <summary>
        /// Finds the selected tab's text box with the same name search as copy, moves the caret to
        /// the start, sets ReadOnly, and passes the box to a FindDialog shown without blocking.
        /// </summary>
        private void FindStripButton_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.SelectedTab;
            NoFlickerRTF rTxtBox = new NoFlickerRTF();
            int RTBIndex = 0;

            RTBIndex = theTabPage.Controls.IndexOfKey("caseTextBox");
            if (RTBIndex != -1)
            {
                rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
            }
            else
            {
                RTBIndex = theTabPage.Controls.IndexOfKey("RTF0");
                if (RTBIndex != -1)
                {
                    rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                }
                else
                {
                    RTBIndex = theTabPage.Controls.IndexOfKey("RTF1");
                    if (RTBIndex != -1)
                    {
                        rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                    }
                    else
                    {
                        RTBIndex = theTabPage.Controls.IndexOfKey("RTF2");
                        if (RTBIndex != -1)
                        {
                            rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                        }
                        else
                        {
                            RTBIndex = theTabPage.Controls.IndexOfKey("RTF3");
                            if (RTBIndex != -1)
                            {
                                rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                            }
                            else
                            {
                                RTBIndex = theTabPage.Controls.IndexOfKey("AuditRTF");
                                if (RTBIndex != -1)
                                {
                                    rTxtBox = (NoFlickerRTF)theTabPage.Controls[RTBIndex];
                                }
                            }
                        }
                    }
                }
            }

            rTxtBox.SelectionStart = 0;
            rTxtBox.SelectionLength = 0;
            rTxtBox.ReadOnly = true;
            Form newf = new FindDialog(rTxtBox);
            newf.Show();
        }

        private void FindtoolStripMenuItem_Click(object sender, EventArgs e)
        {
            // send this to the dialog box, so it does the seraching when the user requests it
            FindStripButton.PerformClick();
        }

        /// <summary>
        /// Each run starts page setup from new PrinterSettings and PageSettings. The chosen printer
        /// is then copied to printDialog, so the print dialog opens on it.
        /// </summary>
        private void SetupToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // associate the form and printer with the dialog
            this.pageSetupDialog.PrinterSettings = new PrinterSettings();
            this.pageSetupDialog.PageSettings = new PageSettings();
            this.pageSetupDialog.Document = this.printDocument;
            this.pageSetupDialog.ShowNetwork = true;
            this.pageSetupDialog.ShowDialog();
            this.printDialog.PrinterSettings = this.pageSetupDialog.PrinterSettings;
        }

        private void printToolStripMenuItem_Click(object sender, EventArgs e)
        {
            toolStripPrint.PerformClick();
        }

        private void toolStripPrint_MouseHover(object sender, EventArgs e)
        {
            WriteNewStatus("Print the current case");
        }

        /// <summary>
        /// Asks PrintSelector which parts to print, then asks for the printer. Each selected part
        /// is printed through menuFilePrint and logged to ".Plain", and then the file hash and the
        /// audit tab are refreshed.
        /// </summary>
        private void toolStripPrint_Click(object sender, EventArgs e)
        {
            Form newf = new PrintSelector();
            WriteNewStatus("Select printing options");
            // & binds tighter than &&, so the printer dialog opens only when the selector was not
            // cancelled and Tabs2Print is set.
            if (newf.ShowDialog() != DialogResult.Cancel & CaseLib.Tabs2Print != null && printDialog.ShowDialog() == DialogResult.OK)
            {
                FileStream PFile = new FileStream(CaseLib.CaseFile + ".Plain", FileMode.Append);
                BinaryWriter PFileWriter = new BinaryWriter(PFile);

                CN.PrinterSettings = printDialog.PrinterSettings;
                T1.PrinterSettings = printDialog.PrinterSettings;
                T2.PrinterSettings = printDialog.PrinterSettings;
                T3.PrinterSettings = printDialog.PrinterSettings;
                T4.PrinterSettings = printDialog.PrinterSettings;
                AT.PrinterSettings = printDialog.PrinterSettings;

                // Print Case if it is selected
                if (CaseLib.Tabs2Print.Contains("C"))
                {
                    // Tabs2Print is a string of codes: "C" for the case view, "1" to "4" for user
                    // tabs, "A" for the audit log. Each part whose code is present is printed in
                    // that order, and metadata row 1 column 1 supplies the document name prefix.
                    CN.DocumentName = CaseLib.CaseMetaData[1, 1] + " Notes";
                    this.menuFilePrint(this.caseTextBox, CN.DocumentName);

                    CaseLib.WriteAudit(PFileWriter,
                        "Case data sent to printer:" + "\n" +
                        CN.PrinterSettings.PrinterName);
                }

                // Print Case Tab 1
                if (CaseLib.Tabs2Print.Contains("1"))
                {
                    // User tab n is at index n, so code "3" needs at least three user tabs.
                    TabPage useTabPage = this.tabControl.TabPages[1];
                    NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];
                    T1.DocumentName = CaseLib.CaseMetaData[1, 1] + " " + CaseLib.CaseMetaData[15, 0];

                    this.menuFilePrint(useTabBox, T1.DocumentName);

                    CaseLib.WriteAudit(PFileWriter,
                        useTabPage.Name + " data sent to printer:" + "\n" +
                        T1.PrinterSettings.PrinterName);
                }

                // Print Case Tab 2
                if (CaseLib.Tabs2Print.Contains("2"))
                {
                    TabPage useTabPage = this.tabControl.TabPages[2];
                    NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];
                    T2.DocumentName = CaseLib.CaseMetaData[1, 1] + " " + CaseLib.CaseMetaData[15, 1];

                    this.menuFilePrint(useTabBox, T2.DocumentName);

                    CaseLib.WriteAudit(PFileWriter,
                        useTabPage.Name + " data sent to printer:" + "\n" +
                        T2.PrinterSettings.PrinterName);
                }

                // Print Case Tab 3
                if (CaseLib.Tabs2Print.Contains("3"))
                {
                    TabPage useTabPage = this.tabControl.TabPages[3];
                    NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];
                    T3.DocumentName = CaseLib.CaseMetaData[1, 1] + " " + CaseLib.CaseMetaData[16, 0];

                    this.menuFilePrint(useTabBox, T3.DocumentName);

                    CaseLib.WriteAudit(PFileWriter,
                        useTabPage.Name + " data sent to printer:" + "\n" +
                        T3.PrinterSettings.PrinterName);
                }
                // Print Case Tab 4
                if (CaseLib.Tabs2Print.Contains("4"))
                {
                    TabPage useTabPage = this.tabControl.TabPages[4];
                    NoFlickerRTF useTabBox = (NoFlickerRTF)useTabPage.Controls[0];
                    T4.DocumentName = CaseLib.CaseMetaData[1, 1] + " " + CaseLib.CaseMetaData[16, 1];

                    this.menuFilePrint(useTabBox, T4.DocumentName);

                    CaseLib.WriteAudit(PFileWriter,
                        useTabPage.Name + " data sent to printer:" + "\n" +
                        T4.PrinterSettings.PrinterName);
                }
                // Print Audit Log
                if (CaseLib.Tabs2Print.Contains("A"))
                {
                    // The Audit Log is always the last tab
                    TabPage auditTabPage = this.tabControl.TabPages[tabControl.TabCount - 1];
                    // The audit box is the only control on the last tab page, so Controls[0]
                    // reaches it.
                    NoFlickerRTF Arich = (NoFlickerRTF)auditTabPage.Controls[0];
                    AT.DocumentName = CaseLib.CaseMetaData[1, 1] + " Audit Tab";
                    this.menuFilePrint(Arich, AT.DocumentName);

                    CaseLib.WriteAudit(PFileWriter,
                        "Case Audit Log data sent to printer:" + "\n" +
                        AT.PrinterSettings.PrinterName);
                }
                PFileWriter.Close();
                PFile.Close();
                // The audit entries for this print are closed to disk before UpdateFileHash runs
                // and before the audit tab is redrawn.
                CaseLib.UpdateFileHash();
                WriteExistAudit2RTBox();


                WriteNewStatus("");
            }
        }

        /// <summary>
        /// Prints one text box. A hidden preview first runs the page handler with Thinking set and
        /// CaseLib.tPages reset to 0, then the real job runs with Thinking cleared. Both passes go
        /// through printDocument with the current page setup.
        /// </summary>
        private void menuFilePrint(NoFlickerRTF WhichTextBox, string DocName)
        {
            this.richTextBoxEx = WhichTextBox;
            this.Thinking = true;

            CaseLib.tPages = 0;
            PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();
            printPreviewDialog1.AutoScrollMargin = new Size(0, 0);
            printPreviewDialog1.AutoScrollMinSize = new Size(0, 0);
            PageSettings page = this.pageSetupDialog.PageSettings;
            if (page.Landscape && Type.GetType("Mono.Runtime") != null)
            {
                // Mono asks the printer for the portrait paper turned, which clips the page at its
                // portrait width: hand it the paper with its sides swapped instead.
                page = (PageSettings)page.Clone();
                page.PaperSize = new PaperSize(page.PaperSize.PaperName, page.PaperSize.Height, page.PaperSize.Width);
                page.Landscape = false;
            }
            this.printDocument.DefaultPageSettings = page;
            printPreviewDialog1.Document = this.printDocument;
            // Visible false and Opacity 0 keep the preview out of sight while Show and DoEvents
            // make it render the pages.
            printPreviewDialog1.Visible = false;
            printPreviewDialog1.Opacity = 0;
            // Mono's preview keeps the print controller that Mono's print dialog put on the document,
            // and would count the pages on the printer: take it off, so the preview puts in its own.
            printDocument.PrintController = new StandardPrintController();
            printPreviewDialog1.Show();
            System.Windows.Forms.Application.DoEvents();
            printPreviewDialog1.Close();

            this.Thinking = false;

            // The print queue shows the document name set here.
            printDocument.DocumentName = DocName;
            // Mono's preview leaves its own print controller on the document: print to the printer.
            printDocument.PrintController = new StandardPrintController();
            printDocument.Print();
        }

        #endregion

        #region Printing Functions

        /// <summary>
        /// Shows a full-screen preview of the case view. A hidden pass runs first with Thinking
        /// set, as in menuFilePrint, and then the visible dialog opens on the same document.
        /// </summary>
        private void printPreviewToolStripMenuItem_Click(object sender, EventArgs e)
        {
            this.richTextBoxEx = this.caseTextBox;
            this.Thinking = true;

            // wake up the print document so the print preview is accurate
            CaseLib.tPages = 0;
            PrintPreviewDialog printPreviewDialog1 = new PrintPreviewDialog();
            printPreviewDialog1.AutoScrollMargin = new Size(0, 0);
            printPreviewDialog1.AutoScrollMinSize = new Size(0, 0);
            this.printDocument.DefaultPageSettings = this.pageSetupDialog.PageSettings;
            printPreviewDialog1.Document = this.printDocument;
            printPreviewDialog1.Visible = false;
            printPreviewDialog1.Opacity = 0;
            printPreviewDialog1.Show();
            Application.DoEvents();
            printPreviewDialog1.Close();

            this.Thinking = false;
            // Mono's hidden preview leaves its own print controller on the document, where the next
            // preview would draw its pages out of sight: hand the next preview a plain one.
            printDocument.PrintController = new StandardPrintController();

            Point ptLocation = new Point(0, 0);
            printPreviewDialog1 = new PrintPreviewDialog();
            printPreviewDialog1.AutoScrollMargin = new Size(0, 0);
            printPreviewDialog1.AutoScrollMinSize = new Size(0, 0);
            this.printDocument.DefaultPageSettings = this.pageSetupDialog.PageSettings;
            printPreviewDialog1.Document = this.printDocument;
            printPreviewDialog1.Visible = false;
            // The visible preview covers the primary screen, starting at its top-left corner.
            printPreviewDialog1.Bounds = Screen.PrimaryScreen.Bounds;
            printPreviewDialog1.DesktopLocation = ptLocation;

            if (printPreviewDialog1.ShowDialog() == DialogResult.OK)
                printDocument.Print();
        }

        /// <summary>
        /// Each job, preview or print, starts at character 0 of richTextBoxEx.
        /// </summary>
        private void printDocument_BeginPrint(System.Object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            this.charFrom = 0;
        }

        private void printDocument_PrintPage(System.Object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            try
            {
                // NoFlickerRTF.Print draws one page starting at charFrom, moves charFrom past what
                // it drew, and returns whether text remains; that return value sets HasMorePages.
                e.HasMorePages = NoFlickerRTF.Print(this.richTextBoxEx, ref this.charFrom, e, this.Thinking);
            }
            catch (Exception er)
            {
                // Any exception shows its message and cancels the job, which ends the page loop.
                MessageBox.Show(er.Message, "Printing error in main: ", MessageBoxButtons.OK, MessageBoxIcon.Error);
                e.Cancel = true;
            }
        }

        private void printDocument_EndPrint(System.Object sender, System.Drawing.Printing.PrintEventArgs e)
        {
            // Runs when each job ends, including the hidden preview passes.
            this.printDocument.Dispose();
        }

        #endregion

        #region Tool Strip 02

        /// <summary>
        /// Shows the formatting buttons only on a user tab of an "NR" case. The case view (index 0)
        /// and the audit tab ("AuditRTF") hide them in every case, as does any case whose data is
        /// not "NR".
        /// </summary>
        private void TabButton_Changed(Object sender, EventArgs e)
        {
            // Show the formatting buttons only on user tabs of rich-text cases
            if (this.tabControl.SelectedIndex == 0 | this.tabControl.SelectedTab.Name == "AuditRTF")
            {
                this.MenuButtons(false);
                return;
            }
            if (CaseLib.DataVersion == "NR")
            {
                this.MenuButtons(true);
            }
            else
            {
                this.MenuButtons(false);
            }
        }

        /// <summary>
        /// Sets the visibility of the clipboard, style, alignment, list, indent, font, size and
        /// colour buttons, and of separators 13 to 16, all together; separator 12 stays visible.
        /// </summary>
        private void MenuButtons(bool State)
        {
            // Hides or shows the menu buttons on the tool bar

            this.toolStripCutButton.Visible = State;
            this.toolStripCopyButton.Visible = State;
            this.toolStripPasteButton.Visible = State;
            this.toolBarBold.Visible = State;
            this.toolBarItalic.Visible = State;
            this.toolBarUnder.Visible = State;
            this.TextLeft.Visible = State;
            this.TextCenter.Visible = State;
            this.TextRight.Visible = State;
            this.BulletList.Visible = State;
            this.Outdent.Visible = State;
            this.Indent.Visible = State;
            this.FontButton.Visible = State;
            this.SizeButton.Visible = State;
            this.FontColour.Visible = State;
            this.toolStripSeparator13.Visible = State;
            this.toolStripSeparator14.Visible = State;
            this.toolStripSeparator15.Visible = State;
            this.toolStripSeparator16.Visible = State;
        }

        /// <summary>
        /// Wired to SelectionChanged on each user tab; copies the selection's font name, size and
        /// styles into the toolbar controls.
        /// </summary>
        private void Selection_Changed(Object sender, EventArgs e)
        {
            // Update all the toolbars and menu settings
            // This function is called when the selected text is changed in any textbox
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            RichTextBox activeRTBox = (RichTextBox)theTabPage.Controls[0];
            try
            {
                // SelectionFont is null when the selection mixes fonts; SelFont.Name then throws,
                // and the catch leaves the toolbar as it was.
                Font SelFont = activeRTBox.SelectionFont;
                this.FontButton.SelectedItem = SelFont.Name;
                // The size is matched by its text, so a 12-point font selects "12".
                this.SizeButton.SelectedItem = SelFont.Size.ToString();
                this.toolBarBold.Checked = SelFont.Bold;
                this.toolBarItalic.Checked = SelFont.Italic;
                this.toolBarUnder.Checked = SelFont.Underline;
            }
            catch (NullReferenceException) { }
        }

        private void toolStripCutButton_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            // Controls[0] of the selected tab is its text box. Cut and copy act only when the
            // selection is not empty.
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            // Cut Button
            if (activeRTBox.SelectedText.Length > 0) activeRTBox.Cut();
        }

        private void toolStripCopyButton_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            // Copy Button
            if (activeRTBox.SelectedText.Length > 0) activeRTBox.Copy();
        }

        private void toolStripPasteButton_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            // Paste runs only when the clipboard holds one of the ten listed formats, which
            // include text, images, HTML and RTF.
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            // Paste Button
            if (Clipboard.GetDataObject().GetDataPresent(DataFormats.Text) | Clipboard.GetDataObject().GetDataPresent(DataFormats.Bitmap) |
                Clipboard.GetDataObject().GetDataPresent(DataFormats.Dib) | Clipboard.GetDataObject().GetDataPresent(DataFormats.EnhancedMetafile) |
                Clipboard.GetDataObject().GetDataPresent(DataFormats.Html) | Clipboard.GetDataObject().GetDataPresent(DataFormats.MetafilePict) |
                Clipboard.GetDataObject().GetDataPresent(DataFormats.OemText) | Clipboard.GetDataObject().GetDataPresent(DataFormats.Rtf) |
                Clipboard.GetDataObject().GetDataPresent(DataFormats.Tiff) | Clipboard.GetDataObject().GetDataPresent(DataFormats.UnicodeText))
                activeRTBox.Paste();
        }

        /// <summary>
        /// Turns bold on or off for the selection, based on the button's checked state and the bold
        /// flag in its Tag.
        /// </summary>
        private void toolBarBold_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];
            // RichTextBox.SelectionFont is null when the selection spans several fonts. The box's
            // own font is then given to the whole selection before the font is read.
            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionFont = activeRTBox.Font;
            }

            FontStyle theStyle = FontStyle.Regular;
            Font theFont = activeRTBox.SelectionFont;

            // Check if the bold style is set and remove it if it is there
            if (this.toolBarBold.Checked)
            {
                // With Checked set, XOR flips the bold bit: Bold|Italic ^ Bold gives Italic, and
                // Italic ^ Bold gives Bold|Italic. Otherwise OR sets the bit: Italic | Bold gives
                // Bold|Italic.
                theStyle = activeRTBox.SelectionFont.Style ^ (FontStyle)this.toolBarBold.Tag;
            }
            // the style is undefined (Regular) so we add the new style to the font
            else
            {
                theStyle = activeRTBox.SelectionFont.Style | (FontStyle)this.toolBarBold.Tag;
            }
            // replace the current font with the new updated style
            activeRTBox.SelectionFont = new Font(theFont.FontFamily, theFont.Size, theStyle);
        }

        /// <summary>
        /// Same steps as toolBarBold_Click, using the Underline flag from this button's Tag.
        /// </summary>
        private void toolBarUnder_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];
            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionFont = activeRTBox.Font;
            }

            FontStyle theStyle = FontStyle.Regular;
            Font theFont = activeRTBox.SelectionFont;

            // Check if the style is set and remove it if it is there
            if (this.toolBarUnder.Checked)
            {
                theStyle = activeRTBox.SelectionFont.Style ^ (FontStyle)this.toolBarUnder.Tag;
            }
            // the style is undefined (Regular) so we add the new style to the font
            else
            {
                theStyle = activeRTBox.SelectionFont.Style | (FontStyle)this.toolBarUnder.Tag;
            }
            // replace the current font with the new updated style
            activeRTBox.SelectionFont = new Font(theFont.FontFamily, theFont.Size, theStyle);
        }

        /// <summary>
        /// Same steps as toolBarBold_Click, using the Italic flag from this button's Tag.
        /// </summary>
        private void toolBarItalic_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];
            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionFont = activeRTBox.Font;
            }

            FontStyle theStyle = FontStyle.Regular;
            Font theFont = activeRTBox.SelectionFont;

            // Check if the style is set and remove it if it is there
            if (this.toolBarItalic.Checked)
            {
                theStyle = activeRTBox.SelectionFont.Style ^ (FontStyle)this.toolBarItalic.Tag;
            }
            // the style is undefined (Regular) so we add the new style to the font
            else
            {
                theStyle = activeRTBox.SelectionFont.Style | (FontStyle)this.toolBarItalic.Tag;
            }
            // replace the current font with the new updated style
            activeRTBox.SelectionFont = new Font(theFont.FontFamily, theFont.Size, theStyle);
        }

        /// <summary>
        /// The alignment buttons check on click, so Checked already holds the new state here. The
        /// button turned on unchecks the other two and sets the paragraph alignment; turning a
        /// button off leaves the text unchanged.
        /// </summary>
        private void TextLeft_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionLength = activeRTBox.SelectionLength;
            }
            if (this.TextLeft.Checked)
            {
                this.TextCenter.Checked = false;
                this.TextRight.Checked = false;
                activeRTBox.SelectionAlignment = HorizontalAlignment.Left;
            }
        }

        private void TextCenter_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionLength = activeRTBox.SelectionLength;
            }
            if (this.TextCenter.Checked)
            {
                this.TextLeft.Checked = false;
                this.TextRight.Checked = false;
                activeRTBox.SelectionAlignment = HorizontalAlignment.Center;
            }
        }

        private void TextRight_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionLength = activeRTBox.SelectionLength;
            }
            if (this.TextRight.Checked)
            {
                this.TextLeft.Checked = false;
                this.TextCenter.Checked = false;
                activeRTBox.SelectionAlignment = HorizontalAlignment.Right;
            }
        }

        /// <summary>
        /// Turning the bullet on adds 12 pixels of indent along with the bullet, and turning it off
        /// removes 12, so an on/off pair returns to the starting indent.
        /// </summary>
        private void BulletList_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionLength = activeRTBox.SelectionLength;
            }
            if (this.BulletList.Checked)
            {
                activeRTBox.SelectionBullet = true;
                activeRTBox.SelectionIndent += 12;
            }
            else
            {
                activeRTBox.SelectionBullet = false;
                activeRTBox.SelectionIndent -= 12;
            }
        }

        /// <summary>
        /// Moves the selected paragraphs 50 pixels left; Indent_Click adds the same amount, so one
        /// click of each cancels out.
        /// </summary>
        private void Outdent_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionLength = activeRTBox.SelectionLength;
            }
            activeRTBox.SelectionIndent -= 50;
        }

        /// <summary>
        /// Moves the selected paragraphs 50 pixels right.
        /// </summary>
        private void Indent_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionLength = activeRTBox.SelectionLength;
            }
            activeRTBox.SelectionIndent += 50;
        }

        /// <summary>
        /// Applies a colour chosen in ColorDialog to the selection; Cancel leaves the colour
        /// unchanged.
        /// </summary>
        private void FontColour_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionLength = activeRTBox.SelectionLength;
            }

            // display the color dialog box
            ColorDialog ThisDialog = new ColorDialog();
            if (ThisDialog.ShowDialog() == DialogResult.OK)
            {
                activeRTBox.SelectionColor = ThisDialog.Color;
            }
        }

        /// <summary>
        /// Applies the typeface chosen in FontButton to the selection, keeping its size and style.
        /// When the selection mixes fonts, SelectionFont is null, reading currentFont.Size throws
        /// NullReferenceException, and the per-character path below runs instead.
        /// </summary>
        private void FontButton_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionLength = activeRTBox.SelectionLength;
            }
            // keep the existing style and size
            Font currentFont = activeRTBox.SelectionFont;
            string newFontSelected = this.FontButton.SelectedItem.ToString();
            try
            {
                // if there is no selected text this works fine
                activeRTBox.SelectionFont = new Font(newFontSelected, currentFont.Size, currentFont.Style);
            }
            catch (NullReferenceException)
            {
                // Should get here on a selected text length that is > 1
                int idx = activeRTBox.SelectionStart;
                int len = activeRTBox.SelectionLength;
                int pos = 0;

                // apply the font to each character
                NoFlickerRTF fontBox = new NoFlickerRTF();
                // The selection is copied as RTF into a spare box, so positions there start at 0
                // and run to len - 1. Each character gets the new family with its own size and
                // style, and the result then replaces the selection. For 5 characters selected at
                // index 40, characters 0 to 4 of the copy change, and 40 to 44 are selected again
                // afterwards.
                fontBox.Rtf = activeRTBox.SelectedRtf;

                // not the most elegant solution, but it works.
                for (int ii = 0; ii < len; ii++)
                {
                    fontBox.Select(pos + ii, 1);
                    fontBox.SelectionFont = new Font(newFontSelected, fontBox.SelectionFont.Size, fontBox.SelectionFont.Style);
                }
                fontBox.Select(pos, len);
                activeRTBox.SelectedRtf = fontBox.SelectedRtf;

                // put the cursor back where it was
                activeRTBox.Select(idx, len);
            }
            catch (ArgumentException UE)
            {
                // An ArgumentException from the Font constructor is shown to the user, and the
                // selection is left unchanged.
                MessageBox.Show(UE.Message);
            }
        }

        /// <summary>
        /// Works like FontButton_Click but changes the size: choosing "14" gives a 14-point font
        /// that keeps each character's family and style, with the same per-character fallback for
        /// mixed selections.
        /// </summary>
        private void SizeButton_Click(object sender, EventArgs e)
        {
            TabPage theTabPage = this.tabControl.TabPages[this.tabControl.SelectedIndex];
            NoFlickerRTF activeRTBox = (NoFlickerRTF)theTabPage.Controls[0];

            if (activeRTBox.SelectionFont == null)
            {
                activeRTBox.SelectionLength = activeRTBox.SelectionLength;
            }
            // keep the existing style and font
            Font currentFont = activeRTBox.SelectionFont;
            // Convert.ToInt16 parses the item text; every entry in the list is a whole number.
            Int16 newFontSize = Convert.ToInt16(this.SizeButton.SelectedItem.ToString());
            try
            {
                // if there is no selected text this works fine
                activeRTBox.SelectionFont = new Font(currentFont.Name, newFontSize, currentFont.Style);
            }
            catch (NullReferenceException)
            {
                // Should get here on a selected text length that is > 1
                int idx = activeRTBox.SelectionStart;
                int len = activeRTBox.SelectionLength;
                int pos = 0;

                // apply the font to each character
                NoFlickerRTF fontBox = new NoFlickerRTF();
                fontBox.Rtf = activeRTBox.SelectedRtf;

                // not the most elegant solution, but it works.
                for (int ii = 0; ii < len; ii++)
                {
                    fontBox.Select(pos + ii, 1);
                    fontBox.SelectionFont = new Font(fontBox.SelectionFont.Name, newFontSize, fontBox.SelectionFont.Style);
                }
                fontBox.Select(pos, len);
                activeRTBox.SelectedRtf = fontBox.SelectedRtf;

                // put the cursor back where it was
                activeRTBox.Select(idx, len);
            }
            catch (ArgumentException UE)
            {
                MessageBox.Show(UE.Message);
            }
        }

        private void toolStripValidateBackups_Click(object sender, EventArgs e)
        {
            // CaseLib.CheckBackups does all of the backup check; the menu item is enabled only
            // while a case is open.
            CaseLib.CheckBackups();
        }

        #endregion
    }
}
