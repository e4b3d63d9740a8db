/*
 * Stand-in for the WebView2 Core library and the Edge browser behind it, built off Windows only.
 * It renders nothing: Navigate reads the file that a mapped host name and the URL's path point at,
 * and hands its text to the control that shows it.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading.Tasks;

namespace Microsoft.Web.WebView2.Core
{
    public enum CoreWebView2HostResourceAccessKind
    {
        Deny,
        Allow,
        DenyCors
    }

    public class CoreWebView2EnvironmentOptions
    {
    }

    public class CoreWebView2Environment
    {
        /// <summary>
        /// Makes the user data folder, as the browser does for its profile.
        /// </summary>
        public static Task<CoreWebView2Environment> CreateAsync(string browserExecutableFolder, string userDataFolder, CoreWebView2EnvironmentOptions options)
        {
            Directory.CreateDirectory(userDataFolder);
            return Task.FromResult(new CoreWebView2Environment());
        }
    }

    public class CoreWebView2
    {
        Dictionary<string, string> folders = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
        Action<string> show;

        public CoreWebView2(Action<string> show)
        {
            this.show = show;
        }

        public void SetVirtualHostNameToFolderMapping(string hostName, string folderPath, CoreWebView2HostResourceAccessKind accessKind)
        {
            folders[hostName] = folderPath;
        }

        public void Navigate(string uri)
        {
            Uri u = new Uri(uri);
            show(File.ReadAllText(Path.Combine(folders[u.Host], Uri.UnescapeDataString(u.AbsolutePath).TrimStart('/'))));
        }
    }
}
