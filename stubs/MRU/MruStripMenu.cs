// Stand-in for the MRU menu library (outside code that no registry serves): a small working
// replacement with only the members that CaseNotes calls. The recent files are kept as values
// File1, File2, ... under HKEY_CURRENT_USER\registryKey (under Mono, in the user's home).
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Microsoft.Win32;

namespace MRU
{
    public class MruStripMenu
    {
        public delegate void ClickedHandler(int number, string filename);

        protected const int MaxEntries = 9;
        protected readonly List<string> files = new List<string>();
        protected readonly ClickedHandler clickedHandler;
        protected readonly string registryKey;

        public MruStripMenu(ClickedHandler clickedHandler, string registryKey)
        {
            this.clickedHandler = clickedHandler;
            this.registryKey = registryKey;
        }

        public void LoadFromRegistry()
        {
            files.Clear();
            using (RegistryKey key = Registry.CurrentUser.OpenSubKey(registryKey))
            {
                for (int i = 1; key != null && key.GetValue("File" + i) != null; i++)
                {
                    files.Add((string)key.GetValue("File" + i));
                }
            }
            Refresh();
        }

        public void SaveToRegistry()
        {
            Registry.CurrentUser.DeleteSubKey(registryKey, false);
            using (RegistryKey key = Registry.CurrentUser.CreateSubKey(registryKey))
            {
                for (int i = 0; i < files.Count; i++)
                {
                    key.SetValue("File" + (i + 1), files[i]);
                }
            }
        }

        // Puts the file first in the list, without duplicates.
        public void AddFile(string filename)
        {
            files.Remove(filename);
            files.Insert(0, filename);
            if (files.Count > MaxEntries)
            {
                files.RemoveAt(MaxEntries);
            }
            Refresh();
        }

        public void SetFirstFile(int number)
        {
            AddFile(files[number]);
        }

        public void RemoveAll()
        {
            files.Clear();
            Refresh();
        }

        protected virtual void Refresh()
        {
        }
    }

    // Shows the recent files inline in the owning menu, in place of the recent-file item.
    public class MruStripMenuInline : MruStripMenu
    {
        private readonly ToolStripMenuItem owningMenu;
        private readonly ToolStripMenuItem recentFileMenuItem;
        private readonly List<ToolStripMenuItem> items = new List<ToolStripMenuItem>();

        public MruStripMenuInline(ToolStripMenuItem owningMenu, ToolStripMenuItem recentFileMenuItem,
            ClickedHandler clickedHandler, string registryKey)
            : base(clickedHandler, registryKey)
        {
            this.owningMenu = owningMenu;
            this.recentFileMenuItem = recentFileMenuItem;
            recentFileMenuItem.Enabled = false;
        }

        protected override void Refresh()
        {
            foreach (ToolStripMenuItem item in items)
            {
                owningMenu.DropDownItems.Remove(item);
            }
            items.Clear();
            int at = owningMenu.DropDownItems.IndexOf(recentFileMenuItem);
            for (int i = 0; i < files.Count; i++)
            {
                int number = i;
                ToolStripMenuItem item = new ToolStripMenuItem("&" + (i + 1) + " " + files[i]);
                item.Click += delegate { clickedHandler(number, files[number]); };
                owningMenu.DropDownItems.Insert(at + 1 + i, item);
                items.Add(item);
            }
            recentFileMenuItem.Visible = files.Count == 0;
        }
    }
}
