using Microsoft.Win32;

namespace CaseNotes
{
    partial class CaseNotes
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CaseNotes));
            this.menuStrip1 = new System.Windows.Forms.MenuStrip();
            this.fileToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.newToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.openToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CloseMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.saveToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.SetupToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printPreviewToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.printToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.menuRecentFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.exitToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.editToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.undoToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator9 = new System.Windows.Forms.ToolStripSeparator();
            this.cutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.copyToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.pasteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator10 = new System.Windows.Forms.ToolStripSeparator();
            this.selectAllToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.caseToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.preferencesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.ClearMRUListMenu = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator7 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripValidateBackups = new System.Windows.Forms.ToolStripMenuItem();
            this.ResetScreenPosMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.caseNotesToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.FindtoolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator8 = new System.Windows.Forms.ToolStripSeparator();
            this.addANewNoteToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.aboutToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripNew = new System.Windows.Forms.ToolStripButton();
            this.toolStripOpen = new System.Windows.Forms.ToolStripButton();
            this.toolStripSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripNewNote = new System.Windows.Forms.ToolStripButton();
            this.toolStripEditMeta = new System.Windows.Forms.ToolStripButton();
            this.FindStripButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripPrefs = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator11 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripAbout = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.FontColour = new System.Windows.Forms.ToolStripButton();
            this.SizeButton = new System.Windows.Forms.ToolStripComboBox();
            this.FontButton = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.Indent = new System.Windows.Forms.ToolStripButton();
            this.Outdent = new System.Windows.Forms.ToolStripButton();
            this.BulletList = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.TextRight = new System.Windows.Forms.ToolStripButton();
            this.TextCenter = new System.Windows.Forms.ToolStripButton();
            this.TextLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator15 = new System.Windows.Forms.ToolStripSeparator();
            this.toolBarUnder = new System.Windows.Forms.ToolStripButton();
            this.toolBarItalic = new System.Windows.Forms.ToolStripButton();
            this.toolBarBold = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator14 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripPasteButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripCopyButton = new System.Windows.Forms.ToolStripButton();
            this.toolStripCutButton = new System.Windows.Forms.ToolStripButton();
            this.CaseStatusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
            this.tabControl = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.caseTextBox = new NoFlicker.NoFlickerRTF();
            this.printDialog = new System.Windows.Forms.PrintDialog();
            this.printDocument = new System.Drawing.Printing.PrintDocument();
            this.CN = new System.Drawing.Printing.PrintDocument();
            this.T1 = new System.Drawing.Printing.PrintDocument();
            this.T2 = new System.Drawing.Printing.PrintDocument();
            this.T3 = new System.Drawing.Printing.PrintDocument();
            this.T4 = new System.Drawing.Printing.PrintDocument();
            this.AT = new System.Drawing.Printing.PrintDocument();
            this.pageSetupDialog = new System.Windows.Forms.PageSetupDialog();
            this.saveFileDialog1 = new System.Windows.Forms.SaveFileDialog();
            this.menuStrip1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.CaseStatusStrip.SuspendLayout();
            this.tabControl.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStrip1
            // 
            this.menuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.fileToolStripMenuItem,
            this.editToolStripMenuItem,
            this.caseToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.menuStrip1.Location = new System.Drawing.Point(0, 0);
            this.menuStrip1.Name = "menuStrip1";
            this.menuStrip1.Size = new System.Drawing.Size(894, 24);
            this.menuStrip1.TabIndex = 0;
            this.menuStrip1.Text = "menuStrip1";
            // 
            // fileToolStripMenuItem
            // 
            this.fileToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.newToolStripMenuItem,
            this.openToolStripMenuItem,
            this.CloseMenuItem,
            this.saveToolStripMenuItem,
            this.toolStripSeparator6,
            this.SetupToolStripMenuItem,
            this.printPreviewToolStripMenuItem,
            this.printToolStripMenuItem,
            this.toolStripSeparator5,
            this.menuRecentFile,
            this.toolStripSeparator3,
            this.exitToolStripMenuItem});
            this.fileToolStripMenuItem.Name = "fileToolStripMenuItem";
            this.fileToolStripMenuItem.Size = new System.Drawing.Size(37, 20);
            this.fileToolStripMenuItem.Text = "&File";
            // 
            // newToolStripMenuItem
            // 
            this.newToolStripMenuItem.Image = ((System.Drawing.Image)(resources.GetObject("newToolStripMenuItem.Image")));
            this.newToolStripMenuItem.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.newToolStripMenuItem.Name = "newToolStripMenuItem";
            this.newToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.newToolStripMenuItem.Text = "&New";
            this.newToolStripMenuItem.Click += new System.EventHandler(this.newToolStripMenuItem_Click);
            // 
            // openToolStripMenuItem
            // 
            this.openToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.openHS;
            this.openToolStripMenuItem.Name = "openToolStripMenuItem";
            this.openToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.openToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.openToolStripMenuItem.Text = "&Open";
            this.openToolStripMenuItem.Click += new System.EventHandler(this.openToolStripMenuItem_Click);
            // 
            // CloseMenuItem
            // 
            this.CloseMenuItem.Enabled = false;
            this.CloseMenuItem.Image = global::CaseNotes.Properties.Resources.DeleteHS;
            this.CloseMenuItem.Name = "CloseMenuItem";
            this.CloseMenuItem.Size = new System.Drawing.Size(146, 22);
            this.CloseMenuItem.Text = "Close";
            this.CloseMenuItem.Click += new System.EventHandler(this.CloseMenuItem_Click);
            // 
            // saveToolStripMenuItem
            // 
            this.saveToolStripMenuItem.Enabled = false;
            this.saveToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.disk_blue1;
            this.saveToolStripMenuItem.Name = "saveToolStripMenuItem";
            this.saveToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.S)));
            this.saveToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.saveToolStripMenuItem.Text = "&Save";
            this.saveToolStripMenuItem.Click += new System.EventHandler(this.saveToolStripMenuItem_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(143, 6);
            // 
            // SetupToolStripMenuItem
            // 
            this.SetupToolStripMenuItem.Enabled = false;
            this.SetupToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.fit_to_size;
            this.SetupToolStripMenuItem.Name = "SetupToolStripMenuItem";
            this.SetupToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.SetupToolStripMenuItem.Text = "Page Setup";
            this.SetupToolStripMenuItem.Click += new System.EventHandler(this.SetupToolStripMenuItem_Click);
            // 
            // printPreviewToolStripMenuItem
            // 
            this.printPreviewToolStripMenuItem.Enabled = false;
            this.printPreviewToolStripMenuItem.Name = "printPreviewToolStripMenuItem";
            this.printPreviewToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.printPreviewToolStripMenuItem.Text = "Print Preview";
            this.printPreviewToolStripMenuItem.Click += new System.EventHandler(this.printPreviewToolStripMenuItem_Click);
            // 
            // printToolStripMenuItem
            // 
            this.printToolStripMenuItem.Enabled = false;
            this.printToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.PrintHS;
            this.printToolStripMenuItem.Name = "printToolStripMenuItem";
            this.printToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.P)));
            this.printToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.printToolStripMenuItem.Text = "&Print";
            this.printToolStripMenuItem.Click += new System.EventHandler(this.printToolStripMenuItem_Click);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(143, 6);
            // 
            // menuRecentFile
            // 
            this.menuRecentFile.Name = "menuRecentFile";
            this.menuRecentFile.Size = new System.Drawing.Size(146, 22);
            this.menuRecentFile.Text = "Recent Files";
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(143, 6);
            // 
            // exitToolStripMenuItem
            // 
            this.exitToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.exit;
            this.exitToolStripMenuItem.Name = "exitToolStripMenuItem";
            this.exitToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.exitToolStripMenuItem.Size = new System.Drawing.Size(146, 22);
            this.exitToolStripMenuItem.Text = "Exit";
            this.exitToolStripMenuItem.Click += new System.EventHandler(this.exitToolStripMenuItem_Click);
            // 
            // editToolStripMenuItem
            // 
            this.editToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.undoToolStripMenuItem,
            this.toolStripSeparator9,
            this.cutToolStripMenuItem,
            this.copyToolStripMenuItem,
            this.pasteToolStripMenuItem,
            this.toolStripSeparator10,
            this.selectAllToolStripMenuItem});
            this.editToolStripMenuItem.Name = "editToolStripMenuItem";
            this.editToolStripMenuItem.Size = new System.Drawing.Size(39, 20);
            this.editToolStripMenuItem.Text = "Edit";
            // 
            // undoToolStripMenuItem
            // 
            this.undoToolStripMenuItem.Name = "undoToolStripMenuItem";
            this.undoToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.undoToolStripMenuItem.Text = "Undo";
            // 
            // toolStripSeparator9
            // 
            this.toolStripSeparator9.Name = "toolStripSeparator9";
            this.toolStripSeparator9.Size = new System.Drawing.Size(141, 6);
            // 
            // cutToolStripMenuItem
            // 
            this.cutToolStripMenuItem.Enabled = false;
            this.cutToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.CutHS;
            this.cutToolStripMenuItem.Name = "cutToolStripMenuItem";
            this.cutToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.X)));
            this.cutToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.cutToolStripMenuItem.Text = "Cut";
            this.cutToolStripMenuItem.Click += new System.EventHandler(this.cutToolStripMenuItem_Click);
            // 
            // copyToolStripMenuItem
            // 
            this.copyToolStripMenuItem.Enabled = false;
            this.copyToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.CopyHS;
            this.copyToolStripMenuItem.Name = "copyToolStripMenuItem";
            this.copyToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.C)));
            this.copyToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.copyToolStripMenuItem.Text = "Copy";
            this.copyToolStripMenuItem.Click += new System.EventHandler(this.copyToolStripMenuItem_Click);
            // 
            // pasteToolStripMenuItem
            // 
            this.pasteToolStripMenuItem.Enabled = false;
            this.pasteToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.PasteHS;
            this.pasteToolStripMenuItem.Name = "pasteToolStripMenuItem";
            this.pasteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.V)));
            this.pasteToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.pasteToolStripMenuItem.Text = "Paste";
            this.pasteToolStripMenuItem.Click += new System.EventHandler(this.pasteToolStripMenuItem_Click);
            // 
            // toolStripSeparator10
            // 
            this.toolStripSeparator10.Name = "toolStripSeparator10";
            this.toolStripSeparator10.Size = new System.Drawing.Size(141, 6);
            // 
            // selectAllToolStripMenuItem
            // 
            this.selectAllToolStripMenuItem.Name = "selectAllToolStripMenuItem";
            this.selectAllToolStripMenuItem.Size = new System.Drawing.Size(144, 22);
            this.selectAllToolStripMenuItem.Text = "Select All";
            // 
            // caseToolStripMenuItem
            // 
            this.caseToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.preferencesToolStripMenuItem,
            this.ClearMRUListMenu,
            this.toolStripSeparator7,
            this.toolStripValidateBackups,
            this.ResetScreenPosMenuItem,
            this.caseNotesToolStripMenuItem,
            this.FindtoolStripMenuItem,
            this.toolStripSeparator8,
            this.addANewNoteToolStripMenuItem});
            this.caseToolStripMenuItem.Name = "caseToolStripMenuItem";
            this.caseToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.caseToolStripMenuItem.Text = "&Case";
            // 
            // preferencesToolStripMenuItem
            // 
            this.preferencesToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.OptionsHS;
            this.preferencesToolStripMenuItem.Name = "preferencesToolStripMenuItem";
            this.preferencesToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.preferencesToolStripMenuItem.Text = "Preferences";
            this.preferencesToolStripMenuItem.Click += new System.EventHandler(this.preferencesToolStripMenuItem_Click);
            // 
            // ClearMRUListMenu
            // 
            this.ClearMRUListMenu.Image = global::CaseNotes.Properties.Resources.delete2;
            this.ClearMRUListMenu.Name = "ClearMRUListMenu";
            this.ClearMRUListMenu.Size = new System.Drawing.Size(213, 22);
            this.ClearMRUListMenu.Text = "Clear Recent File List";
            this.ClearMRUListMenu.Click += new System.EventHandler(this.ClearMRUListMenu_Click);
            // 
            // toolStripSeparator7
            // 
            this.toolStripSeparator7.Name = "toolStripSeparator7";
            this.toolStripSeparator7.Size = new System.Drawing.Size(210, 6);
            // 
            // toolStripValidateBackups
            // 
            this.toolStripValidateBackups.Enabled = false;
            this.toolStripValidateBackups.Image = global::CaseNotes.Properties.Resources.check2;
            this.toolStripValidateBackups.Name = "toolStripValidateBackups";
            this.toolStripValidateBackups.Size = new System.Drawing.Size(213, 22);
            this.toolStripValidateBackups.Text = "Validate Case File Backups";
            this.toolStripValidateBackups.Click += new System.EventHandler(this.toolStripValidateBackups_Click);
            // 
            // ResetScreenPosMenuItem
            // 
            this.ResetScreenPosMenuItem.Image = global::CaseNotes.Properties.Resources.fit_to_size;
            this.ResetScreenPosMenuItem.Name = "ResetScreenPosMenuItem";
            this.ResetScreenPosMenuItem.Size = new System.Drawing.Size(213, 22);
            this.ResetScreenPosMenuItem.Text = "Reset Screen Position Data";
            this.ResetScreenPosMenuItem.Click += new System.EventHandler(this.ResetScreenPosMenuItem_Click);
            // 
            // caseNotesToolStripMenuItem
            // 
            this.caseNotesToolStripMenuItem.Enabled = false;
            this.caseNotesToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.ActualSizeHS;
            this.caseNotesToolStripMenuItem.Name = "caseNotesToolStripMenuItem";
            this.caseNotesToolStripMenuItem.ShortcutKeyDisplayString = "";
            this.caseNotesToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.M)));
            this.caseNotesToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.caseNotesToolStripMenuItem.Text = "Case &Metadata";
            this.caseNotesToolStripMenuItem.Click += new System.EventHandler(this.caseNotesToolStripMenuItem_Click);
            // 
            // FindtoolStripMenuItem
            // 
            this.FindtoolStripMenuItem.Enabled = false;
            this.FindtoolStripMenuItem.Image = global::CaseNotes.Properties.Resources.find;
            this.FindtoolStripMenuItem.Name = "FindtoolStripMenuItem";
            this.FindtoolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F)));
            this.FindtoolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.FindtoolStripMenuItem.Text = "Find";
            this.FindtoolStripMenuItem.Click += new System.EventHandler(this.FindtoolStripMenuItem_Click);
            // 
            // toolStripSeparator8
            // 
            this.toolStripSeparator8.Name = "toolStripSeparator8";
            this.toolStripSeparator8.Size = new System.Drawing.Size(210, 6);
            // 
            // addANewNoteToolStripMenuItem
            // 
            this.addANewNoteToolStripMenuItem.Enabled = false;
            this.addANewNoteToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.NoteHS;
            this.addANewNoteToolStripMenuItem.Name = "addANewNoteToolStripMenuItem";
            this.addANewNoteToolStripMenuItem.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.N)));
            this.addANewNoteToolStripMenuItem.Size = new System.Drawing.Size(213, 22);
            this.addANewNoteToolStripMenuItem.Text = "Add a &New Note";
            this.addANewNoteToolStripMenuItem.Click += new System.EventHandler(this.addANewNoteToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.aboutToolStripMenuItem});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // aboutToolStripMenuItem
            // 
            this.aboutToolStripMenuItem.Image = global::CaseNotes.Properties.Resources.Help1;
            this.aboutToolStripMenuItem.Name = "aboutToolStripMenuItem";
            this.aboutToolStripMenuItem.Size = new System.Drawing.Size(166, 22);
            this.aboutToolStripMenuItem.Text = "About CaseNotes";
            this.aboutToolStripMenuItem.Click += new System.EventHandler(this.aboutToolStripMenuItem_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripNew,
            this.toolStripOpen,
            this.toolStripSave,
            this.toolStripSeparator1,
            this.toolStripPrint,
            this.toolStripSeparator4,
            this.toolStripNewNote,
            this.toolStripEditMeta,
            this.FindStripButton,
            this.toolStripSeparator2,
            this.toolStripPrefs,
            this.toolStripSeparator11,
            this.toolStripAbout,
            this.toolStripSeparator12,
            this.FontColour,
            this.SizeButton,
            this.FontButton,
            this.toolStripSeparator13,
            this.Indent,
            this.Outdent,
            this.BulletList,
            this.toolStripSeparator16,
            this.TextRight,
            this.TextCenter,
            this.TextLeft,
            this.toolStripSeparator15,
            this.toolBarUnder,
            this.toolBarItalic,
            this.toolBarBold,
            this.toolStripSeparator14,
            this.toolStripPasteButton,
            this.toolStripCopyButton,
            this.toolStripCutButton});
            this.toolStrip1.Location = new System.Drawing.Point(0, 24);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.RenderMode = System.Windows.Forms.ToolStripRenderMode.Professional;
            this.toolStrip1.Size = new System.Drawing.Size(894, 25);
            this.toolStrip1.TabIndex = 1;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // toolStripNew
            // 
            this.toolStripNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripNew.Image = ((System.Drawing.Image)(resources.GetObject("toolStripNew.Image")));
            this.toolStripNew.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripNew.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNew.Name = "toolStripNew";
            this.toolStripNew.Size = new System.Drawing.Size(23, 22);
            this.toolStripNew.Text = "toolStripButton";
            this.toolStripNew.ToolTipText = "Create a new case";
            this.toolStripNew.MouseHover += new System.EventHandler(this.toolStripButtonNew_MouseHover);
            this.toolStripNew.Click += new System.EventHandler(this.toolStripButtonNew_Click);
            // 
            // toolStripOpen
            // 
            this.toolStripOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripOpen.Image = global::CaseNotes.Properties.Resources.openHS;
            this.toolStripOpen.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripOpen.Name = "toolStripOpen";
            this.toolStripOpen.Size = new System.Drawing.Size(23, 22);
            this.toolStripOpen.Text = "toolStripOpenButton";
            this.toolStripOpen.ToolTipText = "Open an existing case";
            this.toolStripOpen.MouseHover += new System.EventHandler(this.toolStripOpenButton_MouseHover);
            this.toolStripOpen.Click += new System.EventHandler(this.toolStripOpenButton_Click);
            // 
            // toolStripSave
            // 
            this.toolStripSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripSave.Enabled = false;
            this.toolStripSave.Image = global::CaseNotes.Properties.Resources.disk_blue1;
            this.toolStripSave.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripSave.Name = "toolStripSave";
            this.toolStripSave.Size = new System.Drawing.Size(23, 22);
            this.toolStripSave.Text = "toolStripButton1";
            this.toolStripSave.ToolTipText = "Save case    Ctrl-S";
            this.toolStripSave.MouseHover += new System.EventHandler(this.toolStripSave_MouseHover);
            this.toolStripSave.Click += new System.EventHandler(this.toolStripSave_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripPrint
            // 
            this.toolStripPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPrint.Enabled = false;
            this.toolStripPrint.Image = global::CaseNotes.Properties.Resources.PrintHS;
            this.toolStripPrint.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPrint.Name = "toolStripPrint";
            this.toolStripPrint.Size = new System.Drawing.Size(23, 22);
            this.toolStripPrint.Text = "toolStripButton3";
            this.toolStripPrint.ToolTipText = "Print the current item    Ctrl-P";
            this.toolStripPrint.MouseHover += new System.EventHandler(this.toolStripPrint_MouseHover);
            this.toolStripPrint.Click += new System.EventHandler(this.toolStripPrint_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripNewNote
            // 
            this.toolStripNewNote.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripNewNote.Enabled = false;
            this.toolStripNewNote.Image = global::CaseNotes.Properties.Resources.NoteHS;
            this.toolStripNewNote.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripNewNote.Name = "toolStripNewNote";
            this.toolStripNewNote.Size = new System.Drawing.Size(23, 22);
            this.toolStripNewNote.Text = "toolStripButton9";
            this.toolStripNewNote.ToolTipText = "Add a new note to your case    Ctrl-N";
            this.toolStripNewNote.MouseHover += new System.EventHandler(this.toolStripNewNote_MouseHover);
            this.toolStripNewNote.Click += new System.EventHandler(this.toolStripNewNote_Click);
            // 
            // toolStripEditMeta
            // 
            this.toolStripEditMeta.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripEditMeta.Enabled = false;
            this.toolStripEditMeta.Image = global::CaseNotes.Properties.Resources.EditInformationHS;
            this.toolStripEditMeta.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripEditMeta.Name = "toolStripEditMeta";
            this.toolStripEditMeta.Size = new System.Drawing.Size(23, 22);
            this.toolStripEditMeta.Text = "toolStripButton1";
            this.toolStripEditMeta.ToolTipText = "Edit the case metadata    Ctrl-M";
            this.toolStripEditMeta.MouseHover += new System.EventHandler(this.toolStripEditMeta_MouseHover);
            this.toolStripEditMeta.Click += new System.EventHandler(this.toolStripEditMeta_Click);
            // 
            // FindStripButton
            // 
            this.FindStripButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FindStripButton.Enabled = false;
            this.FindStripButton.Image = global::CaseNotes.Properties.Resources.find;
            this.FindStripButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FindStripButton.Name = "FindStripButton";
            this.FindStripButton.Size = new System.Drawing.Size(23, 22);
            this.FindStripButton.Text = "Search your case";
            this.FindStripButton.ToolTipText = "Search your case    Ctrl-F";
            this.FindStripButton.MouseHover += new System.EventHandler(this.FindStripButton_MouseHover);
            this.FindStripButton.Click += new System.EventHandler(this.FindStripButton_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripPrefs
            // 
            this.toolStripPrefs.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPrefs.Image = global::CaseNotes.Properties.Resources.ActualSizeHS;
            this.toolStripPrefs.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.toolStripPrefs.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPrefs.Name = "toolStripPrefs";
            this.toolStripPrefs.Size = new System.Drawing.Size(23, 22);
            this.toolStripPrefs.Text = "toolStripButton8";
            this.toolStripPrefs.ToolTipText = "Modify CaseNotes preferences";
            this.toolStripPrefs.MouseHover += new System.EventHandler(this.toolStripPrefs_MouseHover);
            this.toolStripPrefs.Click += new System.EventHandler(this.toolStripPrefs_Click);
            // 
            // toolStripSeparator11
            // 
            this.toolStripSeparator11.Name = "toolStripSeparator11";
            this.toolStripSeparator11.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripAbout
            // 
            this.toolStripAbout.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripAbout.Image = global::CaseNotes.Properties.Resources.Help1;
            this.toolStripAbout.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripAbout.Name = "toolStripAbout";
            this.toolStripAbout.Size = new System.Drawing.Size(23, 22);
            this.toolStripAbout.Text = "toolStripButton2";
            this.toolStripAbout.ToolTipText = "About CaseNotes";
            this.toolStripAbout.MouseHover += new System.EventHandler(this.toolStripAbout_MouseHover);
            this.toolStripAbout.Click += new System.EventHandler(this.toolStripAbout_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            this.toolStripSeparator12.Size = new System.Drawing.Size(6, 25);
            // 
            // FontColour
            // 
            this.FontColour.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.FontColour.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.FontColour.Image = global::CaseNotes.Properties.Resources.Color_font;
            this.FontColour.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.FontColour.Name = "FontColour";
            this.FontColour.Size = new System.Drawing.Size(23, 22);
            this.FontColour.Text = "Font colour";
            this.FontColour.Click += new System.EventHandler(this.FontColour_Click);
            // 
            // SizeButton
            // 
            this.SizeButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.SizeButton.AutoSize = false;
            this.SizeButton.DropDownWidth = 30;
            this.SizeButton.Name = "SizeButton";
            this.SizeButton.Size = new System.Drawing.Size(50, 23);
            this.SizeButton.Text = "Select a size";
            this.SizeButton.SelectedIndexChanged += new System.EventHandler(this.SizeButton_Click);
            // 
            // FontButton
            // 
            this.FontButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.FontButton.Name = "FontButton";
            this.FontButton.Size = new System.Drawing.Size(160, 25);
            this.FontButton.Text = "Select a typeface";
            this.FontButton.SelectedIndexChanged += new System.EventHandler(this.FontButton_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            this.toolStripSeparator13.Size = new System.Drawing.Size(6, 25);
            // 
            // Indent
            // 
            this.Indent.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.Indent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Indent.Image = global::CaseNotes.Properties.Resources.IndentHS;
            this.Indent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Indent.Name = "Indent";
            this.Indent.Size = new System.Drawing.Size(23, 22);
            this.Indent.Text = "Indent Selection";
            this.Indent.Click += new System.EventHandler(this.Indent_Click);
            // 
            // Outdent
            // 
            this.Outdent.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.Outdent.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.Outdent.Image = global::CaseNotes.Properties.Resources.OutdentHS;
            this.Outdent.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.Outdent.Name = "Outdent";
            this.Outdent.Size = new System.Drawing.Size(23, 22);
            this.Outdent.Text = "Outdent selection";
            this.Outdent.Click += new System.EventHandler(this.Outdent_Click);
            // 
            // BulletList
            // 
            this.BulletList.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.BulletList.CheckOnClick = true;
            this.BulletList.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.BulletList.Image = global::CaseNotes.Properties.Resources.List_BulletsHS;
            this.BulletList.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.BulletList.Name = "BulletList";
            this.BulletList.Size = new System.Drawing.Size(23, 22);
            this.BulletList.Text = "Bullet List";
            this.BulletList.Click += new System.EventHandler(this.BulletList_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            this.toolStripSeparator16.Size = new System.Drawing.Size(6, 25);
            // 
            // TextRight
            // 
            this.TextRight.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TextRight.CheckOnClick = true;
            this.TextRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TextRight.Image = global::CaseNotes.Properties.Resources.AlignTableCellMiddleRightHS;
            this.TextRight.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TextRight.Name = "TextRight";
            this.TextRight.Size = new System.Drawing.Size(23, 22);
            this.TextRight.Text = "Align right";
            this.TextRight.Click += new System.EventHandler(this.TextRight_Click);
            // 
            // TextCenter
            // 
            this.TextCenter.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TextCenter.CheckOnClick = true;
            this.TextCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TextCenter.Image = global::CaseNotes.Properties.Resources.AlignTableCellMiddleCenterHS;
            this.TextCenter.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TextCenter.Name = "TextCenter";
            this.TextCenter.Size = new System.Drawing.Size(23, 22);
            this.TextCenter.Text = "Align center";
            this.TextCenter.Click += new System.EventHandler(this.TextCenter_Click);
            // 
            // TextLeft
            // 
            this.TextLeft.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.TextLeft.CheckOnClick = true;
            this.TextLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.TextLeft.Image = global::CaseNotes.Properties.Resources.AlignTableCellLeftHS;
            this.TextLeft.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.TextLeft.Name = "TextLeft";
            this.TextLeft.Size = new System.Drawing.Size(23, 22);
            this.TextLeft.Text = "Align left";
            this.TextLeft.Click += new System.EventHandler(this.TextLeft_Click);
            // 
            // toolStripSeparator15
            // 
            this.toolStripSeparator15.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator15.Name = "toolStripSeparator15";
            this.toolStripSeparator15.Size = new System.Drawing.Size(6, 25);
            // 
            // toolBarUnder
            // 
            this.toolBarUnder.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolBarUnder.CheckOnClick = true;
            this.toolBarUnder.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarUnder.Image = ((System.Drawing.Image)(resources.GetObject("toolBarUnder.Image")));
            this.toolBarUnder.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarUnder.Name = "toolBarUnder";
            this.toolBarUnder.Size = new System.Drawing.Size(23, 22);
            this.toolBarUnder.Text = "Underline";
            this.toolBarUnder.Click += new System.EventHandler(this.toolBarUnder_Click);
            // 
            // toolBarItalic
            // 
            this.toolBarItalic.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolBarItalic.CheckOnClick = true;
            this.toolBarItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarItalic.Image = global::CaseNotes.Properties.Resources.ItalicHS;
            this.toolBarItalic.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarItalic.Name = "toolBarItalic";
            this.toolBarItalic.Size = new System.Drawing.Size(23, 22);
            this.toolBarItalic.Text = "Italics";
            this.toolBarItalic.Click += new System.EventHandler(this.toolBarItalic_Click);
            // 
            // toolBarBold
            // 
            this.toolBarBold.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolBarBold.CheckOnClick = true;
            this.toolBarBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolBarBold.Image = global::CaseNotes.Properties.Resources.boldhs;
            this.toolBarBold.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolBarBold.Name = "toolBarBold";
            this.toolBarBold.Size = new System.Drawing.Size(23, 22);
            this.toolBarBold.Text = "Bold";
            this.toolBarBold.Click += new System.EventHandler(this.toolBarBold_Click);
            // 
            // toolStripSeparator14
            // 
            this.toolStripSeparator14.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripSeparator14.Name = "toolStripSeparator14";
            this.toolStripSeparator14.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripPasteButton
            // 
            this.toolStripPasteButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripPasteButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripPasteButton.Image = global::CaseNotes.Properties.Resources.PasteHS;
            this.toolStripPasteButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripPasteButton.Name = "toolStripPasteButton";
            this.toolStripPasteButton.Size = new System.Drawing.Size(23, 22);
            this.toolStripPasteButton.Text = "Paste";
            this.toolStripPasteButton.Click += new System.EventHandler(this.toolStripPasteButton_Click);
            // 
            // toolStripCopyButton
            // 
            this.toolStripCopyButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripCopyButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripCopyButton.Image = global::CaseNotes.Properties.Resources.CopyHS;
            this.toolStripCopyButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripCopyButton.Name = "toolStripCopyButton";
            this.toolStripCopyButton.Size = new System.Drawing.Size(23, 22);
            this.toolStripCopyButton.Text = "Copy";
            this.toolStripCopyButton.Click += new System.EventHandler(this.toolStripCopyButton_Click);
            // 
            // toolStripCutButton
            // 
            this.toolStripCutButton.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripCutButton.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripCutButton.Image = global::CaseNotes.Properties.Resources.CutHS;
            this.toolStripCutButton.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.toolStripCutButton.Name = "toolStripCutButton";
            this.toolStripCutButton.Size = new System.Drawing.Size(23, 22);
            this.toolStripCutButton.Text = "Cut";
            this.toolStripCutButton.Click += new System.EventHandler(this.toolStripCutButton_Click);
            // 
            // CaseStatusStrip
            // 
            this.CaseStatusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1});
            this.CaseStatusStrip.Location = new System.Drawing.Point(0, 549);
            this.CaseStatusStrip.Name = "CaseStatusStrip";
            this.CaseStatusStrip.Size = new System.Drawing.Size(894, 22);
            this.CaseStatusStrip.TabIndex = 2;
            this.CaseStatusStrip.Text = "statusStrip1";
            // 
            // toolStripStatusLabel1
            // 
            this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
            this.toolStripStatusLabel1.Size = new System.Drawing.Size(39, 17);
            this.toolStripStatusLabel1.Text = "Status";
            // 
            // tabControl
            // 
            this.tabControl.Controls.Add(this.tabPage1);
            this.tabControl.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl.Location = new System.Drawing.Point(0, 49);
            this.tabControl.Name = "tabControl";
            this.tabControl.SelectedIndex = 0;
            this.tabControl.Size = new System.Drawing.Size(894, 500);
            this.tabControl.TabIndex = 3;
            this.tabControl.Visible = false;
            this.tabControl.SelectedIndexChanged += new System.EventHandler(this.TabButton_Changed);
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.caseTextBox);
            this.tabPage1.Location = new System.Drawing.Point(4, 22);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(886, 474);
            this.tabPage1.TabIndex = 0;
            this.tabPage1.Text = "Case Notes";
            this.tabPage1.UseVisualStyleBackColor = true;
            // 
            // caseTextBox
            // 
            this.caseTextBox.AcceptsTab = true;
            this.caseTextBox.BackColor = System.Drawing.Color.White;
            this.caseTextBox.DetectUrls = false;
            this.caseTextBox.Dock = System.Windows.Forms.DockStyle.Fill;
            this.caseTextBox.Font = new System.Drawing.Font("Arial", 10F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.caseTextBox.Location = new System.Drawing.Point(0, 0);
            this.caseTextBox.HideSelection = false;
            this.caseTextBox.Name = "caseTextBox";
            this.caseTextBox.ReadOnly = true;
            this.caseTextBox.Size = new System.Drawing.Size(886, 474);
            this.caseTextBox.TabIndex = 4;
            this.caseTextBox.Text = "";
            // 
            // printDialog
            // 
            this.printDialog.Document = this.printDocument;
            // 
            // printDocument
            // 
            this.printDocument.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(this.printDocument_PrintPage);
            this.printDocument.EndPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument_EndPrint);
            this.printDocument.BeginPrint += new System.Drawing.Printing.PrintEventHandler(this.printDocument_BeginPrint);
            // 
            // pageSetupDialog
            // 
            this.pageSetupDialog.Document = this.printDocument;
            // 
            // CaseNotes
            // 
            this.AllowDrop = true;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(894, 571);
            this.Controls.Add(this.tabControl);
            this.Controls.Add(this.CaseStatusStrip);
            this.Controls.Add(this.toolStrip1);
            this.Controls.Add(this.menuStrip1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.menuStrip1;
            this.Name = "CaseNotes";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Forensic CaseNotes";
            this.menuStrip1.ResumeLayout(false);
            this.menuStrip1.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.CaseStatusStrip.ResumeLayout(false);
            this.CaseStatusStrip.PerformLayout();
            this.tabControl.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
