/*
 * Runs the uninstall script found beside this executable. After an optional confirmation, it
 * copies the script to the temp folder and starts it in hidden PowerShell, passing the install
 * folder and this process's id. A first argument of /quiet or /S skips the confirmation and
 * success dialogs; errors still show.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

internal static class Uninstall {
    [STAThread]
    private static void Main(string[] args) {
        // Trimming the trailing backslash stops the later quoted -InstallDir value from ending in
        // \", which Windows argument parsing reads as an escaped quote.
        string baseDir = AppDomain.CurrentDomain.BaseDirectory.TrimEnd('\\');
        string script = Path.Combine(baseDir, "uninstall.ps1");

        bool quiet = args.Length > 0 && (args[0] == "/quiet" || args[0] == "/S");

        if (!File.Exists(script)) {
            MessageBox.Show(
                "找不到卸载脚本 uninstall.ps1，无法卸载。\n请到安装目录手动删除。",
                "佳鸿Buddy 卸载", MessageBoxButtons.OK, MessageBoxIcon.Error);
            return;
        }

        if (!quiet) {
            DialogResult r = MessageBox.Show(
                "确定要卸载 佳鸿Buddy 吗？\n\n会删除程序文件、桌面与开始菜单快捷方式；\n工作区与数据目录会保留。",
                "佳鸿Buddy 卸载", MessageBoxButtons.YesNo, MessageBoxIcon.Question);
            if (r != DialogResult.Yes) {
                return;
            }
        }

        try {
            // The GUID gives each run its own temp copy, so the script does not run from inside
            // the folder it receives as -InstallDir.
            string tempScript = Path.Combine(
                Path.GetTempPath(),
                "galvafen-uninstall-" + Guid.NewGuid().ToString("N") + ".ps1");
            File.Copy(script, tempScript, true);

            ProcessStartInfo psi = new ProcessStartInfo(
                "powershell",
                "-NoProfile -ExecutionPolicy Bypass -File \"" + tempScript +
                "\" -InstallDir \"" + baseDir + "\" -WaitPid " + Process.GetCurrentProcess().Id) {
                UseShellExecute = true,
                WindowStyle = ProcessWindowStyle.Hidden,
                WorkingDirectory = Path.GetTempPath()
            };
            Process.Start(psi);

            if (!quiet) {
                MessageBox.Show(
                    "卸载程序已启动，正在清理安装目录与快捷方式。",
                    "佳鸿Buddy 卸载", MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
        }
        catch (Exception ex) {
            MessageBox.Show("卸载失败：" + ex.Message, "佳鸿Buddy 卸载",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }
}
