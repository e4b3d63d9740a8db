/*
 * Installs a bundled program for the current user. Main asks for a yes/no confirmation, then
 * copies an embedded resource into LocalApplicationData\Programs\Pitline. It then calls Shortcut
 * twice, for a Start menu link and a desktop link, and finally offers to launch the copied
 * executable. Every step runs inside one try block, so the first exception stops the remaining
 * steps and shows its message instead.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

class Installer {
  /// <summary>
  /// Drives the WScript.Shell COM object through reflection to build a .lnk at path whose target is
  /// target and whose working directory is target's folder. Nothing is written until Save runs.
  /// </summary>
  static void Shortcut(string path, string target) {
    Type shell = Type.GetTypeFromProgID("WScript.Shell");
    object instance = Activator.CreateInstance(shell);
    object link = shell.InvokeMember("CreateShortcut", BindingFlags.InvokeMethod, null,
                                     instance, new object[] { path });
    Type linkType = link.GetType();
    linkType.InvokeMember("TargetPath", BindingFlags.SetProperty, null, link, new object[] { target });
    linkType.InvokeMember("WorkingDirectory", BindingFlags.SetProperty, null, link,
                          new object[] { Path.GetDirectoryName(target) });
    linkType.InvokeMember("Save", BindingFlags.InvokeMethod, null, link, null);
  }

  /// <summary>
  /// The COM shell object and the Windows Forms dialogs expect a single-threaded apartment.
  /// </summary>
  [STAThread]
  static void Main() {
    try {
      bool ok = MessageBox.Show(
        "Pitline bu kullanıcı için kurulacak. Başlat menüsüne ve masaüstüne kısayol eklenecek. Devam edilsin mi?",
        "Pitline Kurulumu", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes;
      if (!ok) return;

      string root = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        "Programs", "Pitline");
      Directory.CreateDirectory(root);
      string target = Path.Combine(root, "Pitline.exe");
      using (Stream src = Assembly.GetExecutingAssembly().GetManifestResourceStream("Pitline.exe"))
      using (FileStream dst = new FileStream(target, FileMode.Create)) src.CopyTo(dst);

      string programs = Environment.GetFolderPath(Environment.SpecialFolder.Programs);
      Shortcut(Path.Combine(programs, "Pitline.lnk"), target);
      Shortcut(Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory),
        "Pitline.lnk"), target);
      if (MessageBox.Show("Pitline kuruldu. Şimdi açılsın mı?", "Pitline Kurulumu",
        MessageBoxButtons.YesNo, MessageBoxIcon.Information) == DialogResult.Yes) Process.Start(target);
    } catch (Exception ex) {
      // Steps that finished before the failure, such as the copied file or the first shortcut,
      // stay in place.
      MessageBox.Show(ex.Message, "Kurulum hatası", MessageBoxButtons.OK, MessageBoxIcon.Error);
    }
  }
}
