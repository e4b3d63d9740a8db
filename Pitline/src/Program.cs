/*
 * Unpacks embedded WebView2 managed libraries and the matching native loader into a per-user
 * folder, then hooks native DLL lookup and assembly resolution to that folder before any WebView2
 * type is needed. Main does this setup, and Run then opens the window. Once shown, the window
 * extracts the page into the same root and creates a browser environment with its own data folder.
 * It then serves the page through a mapped host name.
 */
using System;
using System.IO;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using System.Runtime.InteropServices;
using Microsoft.Web.WebView2.WinForms;
using Microsoft.Web.WebView2.Core;

class Pitline
{
    /// <summary>
    /// Shared root for the libraries, the page content and the browser data folder.
    /// </summary>
    static string root = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Pitline");
    static string lib = Path.Combine(root, "WebView2Dependencies-1.0.3537.50");

    [DllImport("kernel32.dll", CharSet = CharSet.Unicode, SetLastError = true)]
    static extern bool SetDllDirectory(string path);

    /// <summary>
    /// Overwrites any existing file at path. A missing resource throws, so the caller's message box
    /// shows the name.
    /// </summary>
    static void Extract(string resource, string path)
    {
        using (Stream input = Assembly.GetExecutingAssembly().GetManifestResourceStream(resource))
        {
            if (input == null) throw new Exception("Eksik kaynak: " + resource);
            using (FileStream output = new FileStream(path, FileMode.Create, FileAccess.Write, FileShare.Read))
                input.CopyTo(output);
        }
    }

    [STAThread]
    static void Main()
    {
        try
        {
            Directory.CreateDirectory(lib);
            Extract("core", Path.Combine(lib, "Microsoft.Web.WebView2.Core.dll"));
            Extract("forms", Path.Combine(lib, "Microsoft.Web.WebView2.WinForms.dll"));
            // The native loader must match the process bitness, or loading it fails.
            Extract(Environment.Is64BitProcess ? "loader64" : "loader32", Path.Combine(lib, "WebView2Loader.dll"));
            // Adds lib to the native DLL search path so WebView2Loader.dll is found there.
            SetDllDirectory(lib);
            // Serves only the two WebView2 assemblies from lib. Returning null leaves every other
            // lookup to fail as usual.
            AppDomain.CurrentDomain.AssemblyResolve += delegate (object s, ResolveEventArgs e)
            {
                string name = new AssemblyName(e.Name).Name;
                return name == "Microsoft.Web.WebView2.Core" || name == "Microsoft.Web.WebView2.WinForms"
                    ? Assembly.LoadFrom(Path.Combine(lib, name + ".dll"))
                    : null;
            };
            Run();
        }
        catch (Exception e)
        {
            // Any extraction or setup failure ends here, so no window opens.
            MessageBox.Show(e.Message, "Pitline", MessageBoxButtons.OK, MessageBoxIcon.Error);
        }
    }

    static void Run()
    {
        Application.EnableVisualStyles();
        Application.SetCompatibleTextRenderingDefault(false);
        Application.Run(new MainWindow());
    }

    class MainWindow : Form
    {
        WebView2 view;

        public MainWindow()
        {
            Text = "Pitline";
            Width = 1200;
            Height = 800;
            MinimumSize = new Size(360, 450);
            StartPosition = FormStartPosition.CenterScreen;
            Icon = Icon.ExtractAssociatedIcon(Application.ExecutablePath);
            view = new WebView2();
            view.Dock = DockStyle.Fill;
            Controls.Add(view);
            // Setup runs on Shown, after the window is visible. The handler is async void, so its
            // errors are caught inside it.
            Shown += Start;
        }

        async void Start(object sender, EventArgs e)
        {
            try
            {
                string content = Path.Combine(root, "Content");
                Directory.CreateDirectory(content);
                Extract("html", Path.Combine(content, "index.html"));
                // A null browser folder selects the installed runtime. Browser profile data goes
                // under root.
                CoreWebView2Environment env = await CoreWebView2Environment.CreateAsync(null, Path.Combine(root, "WebView2Data"), null);
                await view.EnsureCoreWebView2Async(env);
                // Maps the host name to the content folder, so the page loads over https from
                // local files.
                view.CoreWebView2.SetVirtualHostNameToFolderMapping("pitline.local", content, CoreWebView2HostResourceAccessKind.DenyCors);
                view.CoreWebView2.Navigate("https://pitline.local/index.html");
            }
            catch (Exception ex)
            {
                MessageBox.Show("Uygulama açılmadı. Microsoft Edge WebView2 Runtime kurulu olduğundan emin olun.\n\n" + ex.Message, "Pitline", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
