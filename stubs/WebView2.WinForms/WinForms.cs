/*
 * Stand-in for the WebView2 WinForms control, built off Windows only: a read-only text box that
 * shows the text of the page its CoreWebView2 navigates to.
 */
using System.Threading.Tasks;
using System.Windows.Forms;
using Microsoft.Web.WebView2.Core;

namespace Microsoft.Web.WebView2.WinForms
{
    public class WebView2 : TextBox
    {
        public WebView2()
        {
            Multiline = true;
            ReadOnly = true;
            ScrollBars = ScrollBars.Both;
        }

        /// <summary>
        /// Null until EnsureCoreWebView2Async has run.
        /// </summary>
        public CoreWebView2 CoreWebView2 { get; private set; }

        public Task EnsureCoreWebView2Async(CoreWebView2Environment environment = null)
        {
            if (CoreWebView2 == null) CoreWebView2 = new CoreWebView2(text => { Text = text; Select(0, 0); });
            return Task.FromResult(0);
        }
    }
}
