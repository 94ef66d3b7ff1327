using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Windows.Forms;

namespace SoltiLib
{
    /// <summary>
    /// Programs and documents started, processes looked up, the application restarted.
    /// On Windows a document, folder or URL opens with its associated program (the shell).
    /// Elsewhere (Mono) nothing hands them to a program, so a URL goes to iexplore.exe and a
    /// document or folder to explorer.exe, as Windows' own openers, found on PATH.
    /// </summary>
    public static class SoltiProcess
    {
        static readonly bool IsWindows = Environment.OSVersion.Platform != PlatformID.Unix
            && Environment.OSVersion.Platform != PlatformID.MacOSX;
        static readonly string[] m_Programs = { ".exe", ".bat", ".cmd", ".com" };

        [DllImport("user32.dll")]
        static extern bool SetForegroundWindow(IntPtr hWnd);

        /// <summary>Starts a program with its arguments, or (arguments null) a program, document,
        /// folder or URL alone. No program but arguments: the arguments are opened alone. 0 = started.</summary>
        public static int Start(string file, string arguments = null)
        {
            if (string.IsNullOrEmpty(file)) return string.IsNullOrEmpty(arguments) ? 1 : Start(arguments, null);
            if (!file.Contains("://")) file = SoltiFile.Native(file);
            try
            {
                // Mono reads the arguments as a shell would: a Windows path given alone goes as one native, quoted path.
                if (arguments != null && !IsWindows && File.Exists(SoltiFile.Native(arguments))) arguments = "\"" + SoltiFile.Native(arguments) + "\"";
                if (arguments != null) Process.Start(file, arguments);
                else if (IsWindows || m_Programs.Contains(Path.GetExtension(file).ToLowerInvariant())) Process.Start(file);
                else Process.Start(file.Contains("://") ? "iexplore.exe" : "explorer.exe", "\"" + file + "\"");
                return 0;
            }
            catch (Exception) { return 1; }
        }

        /// <summary>Brings the main window of the named process (Excel, WinWord, Outlook) to the front.</summary>
        public static void BringToFront(string name)
        {
            if (!IsWindows) return;
            Process p = Process.GetProcessesByName(name).FirstOrDefault(x => x.MainWindowHandle != IntPtr.Zero);
            if (p != null) SetForegroundWindow(p.MainWindowHandle);
        }

        /// <summary>True when another process of this program runs.</summary>
        public static bool IsAlreadyStarted()
        {
            Process me = Process.GetCurrentProcess();
            return Process.GetProcessesByName(me.ProcessName).Any(p => p.Id != me.Id);
        }

        /// <summary>The id of a process of that name, 0 when none runs.</summary>
        public static int GetProcID(string name)
        {
            Process p = Process.GetProcessesByName(name).FirstOrDefault();
            return p == null ? 0 : p.Id;
        }

        /// <summary>
        /// Restart: ends the other running processes of that name (another YODA), and starts this
        /// program again Delay ms later, once the caller has quit (it calls Application.Exit()
        /// next). 0 = planned; otherwise a message says so.
        /// </summary>
        public static int Suicide(Control owner, string name, int Delay = 1000)
        {
            Process me = Process.GetCurrentProcess();
            foreach (Process p in Process.GetProcesses())
            {
                try
                {
                    if (p.Id != me.Id && string.Equals(p.ProcessName, name, StringComparison.OrdinalIgnoreCase)) p.Kill();
                }
                catch (Exception) { }
            }
            string exe = Application.ExecutablePath;
            int seconds = Math.Max(1, (Delay + 999) / 1000);
            ProcessStartInfo psi = IsWindows
                ? new ProcessStartInfo("cmd.exe", "/c timeout /t " + seconds + " /nobreak >nul & start \"\" \"" + exe + "\"")
                { CreateNoWindow = true }
                : new ProcessStartInfo("/bin/sh", "-c \"sleep " + seconds + "; exec mono '" + exe + "'\"");
            psi.UseShellExecute = false;
            try { Process.Start(psi); return 0; }
            catch (Exception e)
            {
                MessageBox.Show(owner, "Impossible de relancer " + name + "\r\n" + e.Message);
                return 1;
            }
        }
    }

    /// <summary>A desktop shortcut to a program: a .lnk through Windows Script Host on Windows,
    /// a .desktop file in ~/Desktop elsewhere.</summary>
    public class CShortCut
    {
        /// <summary>0 = made.</summary>
        public int Create(string target, string name)
        {
            try
            {
                if (Environment.OSVersion.Platform != PlatformID.Unix)
                {
                    string desktop = Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);
                    Type t = Type.GetTypeFromProgID("WScript.Shell");
                    object shell = Activator.CreateInstance(t);
                    object link = t.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null, shell,
                        new object[] { Path.Combine(desktop, name + ".lnk") });
                    Type l = link.GetType();
                    l.InvokeMember("TargetPath", BindingFlags.SetProperty, null, link, new object[] { target });
                    l.InvokeMember("WorkingDirectory", BindingFlags.SetProperty, null, link, new object[] { Environment.CurrentDirectory });
                    l.InvokeMember("Save", BindingFlags.InvokeMethod, null, link, null);
                    return 0;
                }
                string dir = Path.Combine(Environment.GetEnvironmentVariable("HOME") ?? "", "Desktop");
                Directory.CreateDirectory(dir);
                string exec = target.EndsWith(".exe", StringComparison.OrdinalIgnoreCase) ? "mono \"" + target + "\"" : target;
                File.WriteAllText(Path.Combine(dir, name + ".desktop"), "[Desktop Entry]\nType=Application\nName=" + name
                    + "\nExec=" + exec + "\nPath=" + Environment.CurrentDirectory + "\n");
                return 0;
            }
            catch (Exception) { return 1; }
        }
    }
}
