// Stand-in for Microsoft.VisualBasic.Compatibility.VB6 (not in Debian's Mono): the drive, folder
// and file list boxes. They list the machine's drives (on Linux the root "/"), the folders of a
// path and the files that match a pattern, and raise the events the forms handle.
using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace Microsoft.VisualBasic.Compatibility.VB6
{
    public class DriveListBox : ComboBox
    {
        string lastRaisedText;

        public DriveListBox()
        {
            DropDownStyle = ComboBoxStyle.DropDownList;
            string[] drives = Path.DirectorySeparatorChar == '/' ? new[] { "/" } : Directory.GetLogicalDrives();
            Items.AddRange(drives);
        }

        // VB6: the drive of whatever path is given
        public string Drive
        {
            get { return (string)SelectedItem; }
            set
            {
                string root = Path.DirectorySeparatorChar == '/' ? "/" : Path.GetPathRoot(value).ToLowerInvariant();
                int index = Items.Cast<string>().ToList().FindIndex(d => d.ToLowerInvariant() == root);
                if (index < 0) throw new IOException("Laufwerk nicht verfügbar: " + value);
                SelectedIndex = index;
            }
        }

        // A chosen drive changes the text: Mono's ComboBox doesn't say so, .NET's does (raised once)
        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (Text != lastRaisedText) OnTextChanged(EventArgs.Empty);
        }

        protected override void OnTextChanged(EventArgs e)
        {
            lastRaisedText = Text;
            base.OnTextChanged(e);
        }
    }

    public class DirListBox : ListBox
    {
        string path = "";
        public event EventHandler Change;

        public DirListBox()
        {
            DoubleClick += (s, e) => { if (SelectedIndex >= 0) Path = (string)SelectedItem; };
        }

        // The folder, its parents above it and its sub folders below it; a drive root ("c:\") on Linux is "/"
        public string Path
        {
            get { return path; }
            set
            {
                string full = System.IO.Path.GetFullPath(System.IO.Path.DirectorySeparatorChar == '/' && Regex.IsMatch(value, @"^[A-Za-z]:\\?$") ? "/" : value);
                if (!Directory.Exists(full)) throw new DirectoryNotFoundException(value);
                path = full;
                Items.Clear();
                for (var dir = new DirectoryInfo(full); dir != null; dir = dir.Parent) Items.Insert(0, dir.FullName);
                int current = Items.Count - 1;
                foreach (string sub in Directory.GetDirectories(full).OrderBy(d => d)) Items.Add(sub);
                SelectedIndex = current;
                if (Change != null) Change(this, EventArgs.Empty);
            }
        }
    }

    public class FileListBox : ListBox
    {
        string path = "";
        string pattern = "*.*";

        public string Pattern
        {
            get { return pattern; }
            set { pattern = value; Refill(); }
        }

        public string Path
        {
            get { return path; }
            set { path = System.IO.Path.GetFullPath(value); Refill(); }
        }

        public string FileName
        {
            get { return SelectedIndex < 0 ? "" : (string)SelectedItem; }
        }

        void Refill()
        {
            Items.Clear();
            if (path == "" || !Directory.Exists(path)) return;
            var masks = pattern.Split(';').Select(p => new Regex("^" + Regex.Escape(p.Trim()).Replace("\\*", ".*").Replace("\\?", ".") + "$", RegexOptions.IgnoreCase)).ToArray();
            foreach (string file in Directory.GetFiles(path).Select(System.IO.Path.GetFileName).OrderBy(f => f))
                if (masks.Any(m => m.IsMatch(file))) Items.Add(file);
        }
    }
}
