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
        static readonly Queue<KeyValuePair<string, Action<Form>>> steps = new Queue<KeyValuePair<string, Action<Form>>>();
        static readonly List<Form> answered = new List<Form>();
        static Timer timer;
        public static readonly List<string> Messages = new List<string>();

        // Runs act on the next shown form whose title is title.
        public static void When(string title, Action<Form> act)
        {
            steps.Enqueue(new KeyValuePair<string, Action<Form>>(title, act));
            if (timer == null)
            {
                timer = new Timer();
                timer.Interval = 100;
                timer.Tick += Tick;
            }
            timer.Start();
        }

        static void Tick(object sender, EventArgs e)
        {
            if (steps.Count == 0)
            {
                timer.Stop();
                return;
            }
            Form form = Application.OpenForms.Cast<Form>().LastOrDefault(f => f.Visible && f.Text == steps.Peek().Key && !answered.Contains(f));
            if (form != null)
            {
                answered.Add(form);
                steps.Dequeue().Value(form);
            }
        }

        // Answers a message box titled title with result, and keeps its text in Messages.
        public static void Reply(string title, DialogResult result)
        {
            When(title, f => { Messages.Add(Text(f)); f.DialogResult = result; });
        }

        public static string Text(Control c)
        {
            return c.Text + string.Concat(c.Controls.Cast<Control>().Select(Text));
        }

        public static void AllAnswered()
        {
            Assert.Empty(steps.Select(s => s.Key));
        }

        public static T Find<T>(Control parent, string name) where T : Control
        {
            return (T)parent.Controls.Find(name, true)[0];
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

        // Starts the main window as Program does.
        public static CaseNotes Start(params string[] args)
        {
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

        public static void Exit(CaseNotes main)
        {
            main.Close();
            main.Dispose();
            Application.DoEvents();
        }
    }
}
