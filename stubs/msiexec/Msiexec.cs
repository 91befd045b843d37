// Stand-in for Windows Installer's msiexec (a host that is not available here), for the command that
// setup gives it: msiexec /i <package> [/l*[v] <log>] /qf|/qn [NAME=value ...].
// A package is a zip file holding tables.ini (the product's Property, Directory, Component, Registry,
// RemoveFile and CustomAction tables; values may name properties as [NAME]) and files/ (the files installed
// into INSTALLDIR).
// Installing copies the files, writes the registry values and registers the product where the
// WindowsInstaller.Installer stand-in finds it, with its directories and its package (LocalPackage).
// REMOVE=ALL first runs the package's removal actions, then takes all of that away again. /i of an
// installed product repairs it; with full UI (/qf) it first asks whether to repair or remove.
// Exit codes are msiexec's: 0, 1602 cancelled, 1603 failed, 1605 not installed, 1639 bad command line
// (on Linux only their low 8 bits arrive: 1603 as 67).
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.IO.Compression;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Microsoft.Win32;
using WindowsInstaller;

static class Msiexec
{
    private static readonly Dictionary<string, string> properties = new Dictionary<string, string>();
    private static readonly Dictionary<string, List<KeyValuePair<string, string>>> tables = new Dictionary<string, List<KeyValuePair<string, string>>>();
    /// <summary>
    /// Only the path given to /l is used: the letters after /l are ignored, and only the stub's few
    /// Log lines are written, far less than msiexec's own logging, verbose or not.
    /// </summary>
    private static StreamWriter log;

    [STAThread]
    private static int Main(string[] args)
    {
        string package = null;
        // Without a /q option the stub runs with no UI, while msiexec's default UI level is full.
        bool fullUI = false;
        // Any argument other than /i, /l..., /qf, /qn or NAME=value drops the package and ends in
        // 1639, while msiexec itself accepts many more options, such as /x, /f, /passive and /qb.
        for (int i = 0; i < args.Length; i++)
        {
            string arg = args[i].ToLowerInvariant();
            if (arg == "/i" && i + 1 < args.Length) package = NativePath(args[++i]);
            else if (arg.StartsWith("/l") && i + 1 < args.Length) log = new StreamWriter(args[++i], false, Encoding.Unicode);
            else if (arg == "/qf" || arg == "/qn") fullUI = arg == "/qf";
            else if (args[i].IndexOf('=') > 0) properties[args[i].Substring(0, args[i].IndexOf('='))] = args[i].Substring(args[i].IndexOf('=') + 1);
            else package = null;
        }
        if (package == null)
        {
            Console.Error.WriteLine("usage: msiexec /i <package> [/l*[v] <log>] [/qf|/qn] [NAME=value ...]");
            return 1639;
        }
        try
        {
            return Run(package, fullUI);
        }
        catch (Exception e)
        {
            Log("Error: " + e);
            Console.Error.WriteLine("msiexec: " + e.Message);
            // Files and registry values written before the failure stay in place, while Windows
            // Installer rolls an installation back when it fails.
            return 1603;
        }
        finally
        {
            if (log != null) log.Close();
        }
    }

    private static int Run(string package, bool fullUI)
    {
        using (ZipArchive zip = ZipFile.OpenRead(package))
        using (StreamReader reader = new StreamReader(zip.GetEntry("tables.ini").Open()))
        {
            ReadTables(reader);
        }
        foreach (var row in Table("Property"))
            if (!properties.ContainsKey(row.Key)) properties[row.Key] = row.Value;
        string productKey = Installer.ProductsKey + "\\" + properties["ProductCode"];
        Log("Package: " + package);

        bool installed;
        using (RegistryKey product = Registry.LocalMachine.OpenSubKey(productKey + "\\Directories"))
        {
            // An installed product keeps the directories it was installed to.
            installed = product != null;
            if (installed)
                foreach (string name in product.GetValueNames()) properties[name] = (string)product.GetValue(name);
        }
        string value = Environment.GetFolderPath(Environment.SpecialFolder.ProgramFiles);
        properties["ProgramFilesFolder"] = value != "" ? value : Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Program Files");
        foreach (var row in Table("Directory"))
            properties[row.Key] = NativePath(properties.TryGetValue(row.Key, out value) ? value : Format(row.Value));

        bool remove = properties.TryGetValue("REMOVE", out value) && value == "ALL";
        if (installed && !remove && fullUI)
        {
            DialogResult choice = AskRepairOrRemove(properties["ProductName"]);
            if (choice == DialogResult.Cancel) return 1602;
            remove = choice == DialogResult.No;
        }
        if (remove && !installed) return 1605;
        Log((remove ? "Removing " : installed ? "Repairing " : "Installing ") + properties["ProductName"] + " " + properties["ProductVersion"]);

        string installDir = properties["INSTALLDIR"];
        if (remove)
        {
            // Rows "Remove|<program>=<arguments>" run before anything is removed; a failing one stops the removal.
            foreach (var row in Table("CustomAction"))
                if (row.Key.StartsWith("Remove|")) RunAction(Format(row.Key.Substring("Remove|".Length)), Format(row.Value));
            foreach (var row in Table("RemoveFile"))
                if (File.Exists(Format(row.Value))) File.Delete(Format(row.Value));
        }
        using (ZipArchive zip = ZipFile.OpenRead(package))
        {
            // On removal every file of the package is deleted, with no count of other products
            // sharing a component, which Windows Installer checks before removing a shared file.
            foreach (ZipArchiveEntry entry in zip.Entries)
            {
                string name = entry.FullName.Replace('\\', '/');
                if (!name.StartsWith("files/") || name.EndsWith("/")) continue;
                string target = Path.Combine(installDir, name.Substring("files/".Length).Replace('/', Path.DirectorySeparatorChar));
                if (remove)
                {
                    if (File.Exists(target)) File.Delete(target);
                    for (string dir = Path.GetDirectoryName(target); dir.Length >= installDir.Length && Directory.Exists(dir)
                        && Directory.GetFileSystemEntries(dir).Length == 0; dir = Path.GetDirectoryName(dir))
                        Directory.Delete(dir);
                }
                else
                {
                    Directory.CreateDirectory(Path.GetDirectoryName(target));
                    entry.ExtractToFile(target, true);
                }
                Log("File: " + target);
            }
        }

        foreach (var row in Table("Registry"))
        {
            // Rows are "<key under HKLM>|<value name>=<value>".
            string keyName = row.Key.Substring(0, row.Key.IndexOf('|'));
            string valueName = row.Key.Substring(row.Key.IndexOf('|') + 1);
            if (remove)
            {
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName, true))
                    if (key != null) key.DeleteValue(valueName, false);
                using (RegistryKey key = Registry.LocalMachine.OpenSubKey(keyName))
                    if (key != null && key.ValueCount == 0 && key.SubKeyCount == 0) Registry.LocalMachine.DeleteSubKey(keyName, false);
            }
            else
            {
                using (RegistryKey key = Registry.LocalMachine.CreateSubKey(keyName))
                    key.SetValue(valueName, Format(row.Value));
            }
            Log("Registry: HKLM\\" + keyName + " " + valueName);
        }

        if (remove)
        {
            Registry.LocalMachine.DeleteSubKeyTree(productKey, false);
            return 0;
        }
        using (RegistryKey product = Registry.LocalMachine.CreateSubKey(productKey))
        {
            product.SetValue("InstalledProductName", properties["ProductName"]);
            product.SetValue("VersionString", properties["ProductVersion"]);
            product.SetValue("UpgradeCode", properties["UpgradeCode"]);
            product.SetValue("InstallLocation", installDir);
            // The package's own path is recorded here, while Windows Installer records a copy of
            // the package that it caches under the Windows folder.
            product.SetValue("LocalPackage", package);
            using (RegistryKey components = product.CreateSubKey("Components"))
                foreach (var row in Table("Component")) components.SetValue(row.Key, Format(row.Value));
            using (RegistryKey directories = product.CreateSubKey("Directories"))
                foreach (var row in Table("Directory")) directories.SetValue(row.Key, properties[row.Key]);
        }
        return 0;
    }

    /// <summary>Reads the "[Table]" sections of tables.ini into name=value rows; ';' starts a comment.</summary>
    private static void ReadTables(StreamReader reader)
    {
        List<KeyValuePair<string, string>> rows = null;
        for (string line = reader.ReadLine(); line != null; line = reader.ReadLine())
        {
            line = line.Trim();
            if (line.StartsWith("[") && line.EndsWith("]"))
                tables[line.Substring(1, line.Length - 2)] = rows = new List<KeyValuePair<string, string>>();
            else if (line.Length > 0 && !line.StartsWith(";") && rows != null && line.IndexOf('=') > 0)
                rows.Add(new KeyValuePair<string, string>(line.Substring(0, line.IndexOf('=')), line.Substring(line.IndexOf('=') + 1)));
        }
    }

    private static List<KeyValuePair<string, string>> Table(string name)
    {
        List<KeyValuePair<string, string>> rows;
        return tables.TryGetValue(name, out rows) ? rows : new List<KeyValuePair<string, string>>();
    }

    /// <summary>Puts the value of each [NAME] in; a text that starts with a directory is a path of this system.</summary>
    private static string Format(string text)
    {
        string value;
        string formatted = Regex.Replace(text, @"\[([^\[\]]+)\]", m => properties.TryGetValue(m.Groups[1].Value, out value) ? value : "");
        Match first = Regex.Match(text, @"^\[([^\[\]]+)\]");
        bool isPath = first.Success && (first.Groups[1].Value == "ProgramFilesFolder" || Table("Directory").Exists(row => row.Key == first.Groups[1].Value));
        return isPath ? formatted.Replace('\\', Path.DirectorySeparatorChar) : formatted;
    }

    /// <summary>The full path of a folder or file, with this system's separators and no trailing separator.</summary>
    private static string NativePath(string path)
    {
        return Path.GetFullPath(path.Replace('\\', Path.DirectorySeparatorChar)).TrimEnd(Path.DirectorySeparatorChar);
    }

    private static void RunAction(string program, string arguments)
    {
        using (Process action = Process.Start(new ProcessStartInfo(program, arguments) { UseShellExecute = false }))
        {
            action.WaitForExit();
            Log("Action: " + program + " " + arguments + " returned " + action.ExitCode);
            if (action.ExitCode != 0) throw new InvalidOperationException(program + " " + arguments + " returned " + action.ExitCode);
        }
    }

    private static void Log(string line)
    {
        if (log != null) log.WriteLine(line);
    }

    private static DialogResult AskRepairOrRemove(string productName)
    {
        using (Form form = new Form())
        {
            form.Text = productName + " Setup";
            form.FormBorderStyle = FormBorderStyle.FixedDialog;
            form.MaximizeBox = form.MinimizeBox = false;
            form.StartPosition = FormStartPosition.CenterScreen;
            form.ClientSize = new Size(360, 100);
            Label label = new Label { Text = productName + " is already installed. Repair it or remove it?", Location = new Point(12, 12), Size = new Size(336, 36) };
            Button repair = new Button { Text = "&Repair", DialogResult = DialogResult.Yes, Location = new Point(111, 62) };
            Button removeButton = new Button { Text = "Re&move", DialogResult = DialogResult.No, Location = new Point(192, 62) };
            Button cancel = new Button { Text = "Cancel", DialogResult = DialogResult.Cancel, Location = new Point(273, 62) };
            form.Controls.AddRange(new Control[] { label, repair, removeButton, cancel });
            form.AcceptButton = repair;
            form.CancelButton = cancel;
            return form.ShowDialog();
        }
    }
}
