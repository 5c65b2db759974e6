using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using CaseLibrary;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace CaseNotes.Tests
{
    // Answers the program's dialogs and message boxes, in order, from a timer on the test's own
    // thread, and reaches the controls of the program's windows by name.
    static class Ui
    {
        static readonly Queue<string> steps = new Queue<string>();
        static readonly List<Form> answered = new List<Form>();
        public static readonly List<string> Messages = new List<string>();

        // Runs act on the next shown form whose title is title, after the steps queued before it.
        // Each step has its own timer, so that a step can answer a dialog that another step opened.
        public static void When(string title, Action<Form> act)
        {
            string step = title + "#" + Guid.NewGuid();
            steps.Enqueue(step);
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == title && !answered.Contains(f));
                if (steps.Peek() == step && form != null)
                {
                    steps.Dequeue();
                    timer.Stop();
                    answered.Add(form);
                    act(form);
                }
            };
            timer.Start();
        }

        // Answers a message box titled title with result, and keeps its text in Messages.
        public static void Reply(string title, DialogResult result)
        {
            When(title, f => { Messages.Add(Text(f)); f.DialogResult = result; });
        }

        // The text a form shows; Mono's message box keeps its message in a field of its own.
        public static string Text(Control c)
        {
            System.Reflection.FieldInfo message = c.GetType().GetField("msgbox_text", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance);
            return c.Text + (message == null ? "" : message.GetValue(c)) + string.Concat(c.Controls.Cast<Control>().Select(Text));
        }

        public static void AllAnswered()
        {
            Assert.Empty(steps);
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return parent.Controls.Find(name, true).OfType<T>().First();
        }

        public static void Set(Control parent, string name, string text)
        {
            Find<Control>(parent, name).Text = text;
        }

        public static void Click(Control parent, string name)
        {
            Find<Button>(parent, name).PerformClick();
        }

        public static ToolStripItem Item(Form form, string name)
        {
            Stack<ToolStripItem> items = new Stack<ToolStripItem>();
            foreach (ToolStrip strip in form.Controls.OfType<ToolStrip>())
            {
                foreach (ToolStripItem item in strip.Items) items.Push(item);
            }
            while (items.Count > 0)
            {
                ToolStripItem item = items.Pop();
                if (item.Name == name) return item;
                if (item is ToolStripDropDownItem)
                {
                    foreach (ToolStripItem sub in ((ToolStripDropDownItem)item).DropDownItems) items.Push(sub);
                }
            }
            throw new ArgumentException(name);
        }

        // File > Recent Files, newest first.
        public static ToolStripItem[] RecentFiles(Form main)
        {
            return ((ToolStripMenuItem)Item(main, "fileToolStripMenuItem")).DropDownItems.Cast<ToolStripItem>()
                .Where(i => i.Text.StartsWith("&") && char.IsDigit(i.Text[1])).ToArray();
        }

        public static string Status(Form main)
        {
            return Find<StatusStrip>(main, "CaseStatusStrip").Items[0].Text;
        }

        public static TabControl Tabs(Form main)
        {
            return Find<TabControl>(main, "tabControl");
        }

        // A fresh folder for cases and settings, set as the program's defaults.
        public static string NewFolder()
        {
            string dir = Path.Combine(Path.GetTempPath(), "casenotes-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            Program.IniFile = Path.Combine(dir, "CaseNotes.ini");
            CaseLib.DefPath = dir;
            CaseLib.IniExists = true;
            CaseLib.MakeBackup = true;
            Messages.Clear();
            return dir;
        }

        // Starts the main window as Program does, in a fresh process.
        public static CaseNotes Start(params string[] args)
        {
            CaseLib.ClearCaseData();
            CaseLib.ClearMetaArray();
            CaseNotes main = new CaseNotes(args);
            main.Show();
            Application.DoEvents();
            return main;
        }

        // File > New through the main window: fills the case dialog and presses OK.
        public static void NewCase(CaseNotes main, string file, int tabs, bool rich, string pass)
        {
            When("Create a New Case", f =>
            {
                Set(f, "TitleBox", "Burglary at 5 Elm Street");
                Set(f, "ValueBox0", "CN-42");
                Set(f, "LabelBox1", "Examiner");
                Set(f, "ValueBox1", "J. Smith");
                Find<NumericUpDown>(f, "TabCountBox").Value = tabs;
                Find<CheckBox>(f, "RichBox").Checked = rich;
                Set(f, "PassBox", pass);
                Set(f, "Pass2Box", pass);
                Set(f, "FileBox", file);
                Click(f, "OKButton");
            });
            Item(main, "newToolStripMenuItem").PerformClick();
            AllAnswered();
        }

        // Adds a note through Case > Add a new note.
        public static void AddNote(CaseNotes main, string text)
        {
            When("New Contemporaneous Note", f =>
            {
                Set(f, "NoteBox", text);
                Click(f, "OKButton");
            });
            Item(main, "addANewNoteToolStripMenuItem").PerformClick();
            AllAnswered();
        }

        // File > Exit, answering save (Yes, by default) to any unsaved changes.
        public static void Exit(CaseNotes main, DialogResult save = DialogResult.Yes)
        {
            if (CaseLib.CaseFileDirty | CaseLib.User1Dirty | CaseLib.User2Dirty | CaseLib.User3Dirty | CaseLib.User4Dirty)
            {
                Reply("Unsaved Changes", save);
            }
            Item(main, "exitToolStripMenuItem").PerformClick();
            AllAnswered();
            main.Dispose();
            Application.DoEvents();
        }
    }
}
