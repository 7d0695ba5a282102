/*
 * Builds a small modal dialog in code to collect proxy credentials. When the user presses OK, it
 * stores them on the process-wide default web proxy, which later web requests use by default.
 */
using System;
using System.Drawing;
using System.Net;
using System.Windows.Forms;
using SyreVan.Translation;

namespace SyreVan.Deployment.Client.Model.Utils
{
    public static class ProxyHelper
    {
        /// <summary>
        /// Asks for the proxy's user name and password and sets them on the default web proxy.
        /// Returns true when the user pressed OK.
        /// </summary>
        public static bool PromptForPassword(IntPtr ownerHandle)
        {
            // Disposing the form at the end of the using block also disposes the controls added to
            // it.
            using (var form = new Form { Text = StringTranslator.T("Proxy authentication"), FormBorderStyle = FormBorderStyle.FixedDialog, MinimizeBox = false, MaximizeBox = false, StartPosition = FormStartPosition.CenterParent, ClientSize = new Size(300, 110) })
            {
                var userName = new TextBox { Location = new Point(110, 12), Width = 178 };
                var password = new TextBox { Location = new Point(110, 42), Width = 178, UseSystemPasswordChar = true };
                var ok = new Button { Text = StringTranslator.T("&OK"), DialogResult = DialogResult.OK, Location = new Point(132, 75) };
                var cancel = new Button { Text = StringTranslator.T("&Cancel"), DialogResult = DialogResult.Cancel, Location = new Point(213, 75) };
                form.Controls.AddRange(new Control[]
                {
                    new Label { Text = StringTranslator.T("User name:"), Location = new Point(12, 15), AutoSize = true }, userName,
                    new Label { Text = StringTranslator.T("Password:"), Location = new Point(12, 45), AutoSize = true }, password, ok, cancel
                });
                form.AcceptButton = ok;
                form.CancelButton = cancel;

                // Control.FromHandle gives null when no control matches the handle, and
                // ShowDialog(null) then acts like the parameterless call. Escape and the close box
                // both yield Cancel, so the proxy's credentials stay as they were.
                if (form.ShowDialog(Control.FromHandle(ownerHandle)) != DialogResult.OK)
                    return false;

                // Empty fields are stored as empty strings, not skipped.
                WebRequest.DefaultWebProxy.Credentials = new NetworkCredential(userName.Text, password.Text);
                return true;
            }
        }
    }
}
