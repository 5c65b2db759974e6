using System;
using System.IO;
using System.Windows.Forms;
using CaseLibrary;

namespace CaseNotes
{
    public static class Program
    {
        // The settings file: one Key=Value line for each setting.
        public static string IniFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "CaseNotes.ini");

        [STAThread]
        public static void Main(string[] args)
        {
            Application.EnableVisualStyles();
            new Splash().Show();
            Application.DoEvents();

            // On the first start there is no settings file yet: the user sets the defaults.
            if (!LoadSettings())
            {
                new Prefs().ShowDialog();
            }
            Application.Run(new CaseNotes(args));
        }

        // Loads the settings file into CaseLib; returns whether there was one.
        public static bool LoadSettings()
        {
            CaseLib.IniExists = File.Exists(IniFile);
            if (!CaseLib.IniExists)
            {
                return false;
            }
            foreach (string line in File.ReadAllLines(IniFile))
            {
                int eq = line.IndexOf('=');
                string value = line.Substring(eq + 1);
                switch (eq < 0 ? "" : line.Substring(0, eq))
                {
                    case "DefPath": CaseLib.DefPath = value; break;
                    case "MetaFont": CaseLib.MetaFont = value; break;
                    case "MetaSize": CaseLib.MetaSize = value; break;
                    case "NoteFont": CaseLib.NoteFont = value; break;
                    case "NoteSize": CaseLib.NoteSize = value; break;
                    case "MakeBackup": CaseLib.MakeBackup = Convert.ToBoolean(value); break;
                }
            }
            return true;
        }
    }
}
