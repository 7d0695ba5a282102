/*
 * Drives the installer's WinForms views against a TestServer and reaches private fields and
 * handlers by reflection. No message loop runs, so tests pump Application.DoEvents in a polling
 * loop with a 20-second deadline until the process reaches the awaited state. The tests cover
 * auto-continue with /restart, closing the main window while the finish step runs, the error box
 * growing when a PDF handler is registered, and the proxy credential prompt, which a timer answers
 * by finding the modal dialog and clicking one of its buttons.
 */
using System;
using System.Linq;
using System.Net;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Microsoft.Win32;
using SyreVan.Deployment.Client.Model;
using SyreVan.Deployment.Client.Model.Process;
using SyreVan.Deployment.Client.Model.Utils;
using SyreVan.Deployment.Client.Views;
using Xunit;

namespace SyreVan.Deployment.Client.Tests
{
    /// <summary>The jobs that run through the program's forms and dialogs.</summary>
    public class ViewTests
    {
        /// <summary>
        /// GetField returns null for an unknown name, which makes GetValue throw
        /// NullReferenceException; a wrong T makes the cast throw InvalidCastException.
        /// </summary>
        static T Field<T>(object owner, string name) =>
            (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);

        [Fact]
        public void RestartContinuesPastTheStartPageByItself()
        {
            using (var t = new TestServer())
            {
                // The returned process is discarded; MainForm builds its own from the Settings
                // that Start has just set.
                t.Start("Install", "/restart");
                using (var form = new MainForm())
                {
                    var dp = Field<DeploymentProcess>(form, "_deploymentProcess");
                    // The loop stops at Options or after 20 seconds; the assert then reports a
                    // timeout as a wrong state.
                    for (var until = DateTime.Now.AddSeconds(20); dp.State != State.Options && DateTime.Now < until; Thread.Sleep(20))
                        Application.DoEvents();
                    Assert.Equal(State.Options, dp.State);
                }
            }
        }

        [Fact]
        public void ClosingTheWindowWhileFinishRunsLetsThatFinishEndTheRun()
        {
            using (var t = new TestServer())
            {
                t.Start("Install", "/restart");
                using (var form = new MainForm())
                {
                    form.Show();
                    var dp = Field<DeploymentProcess>(form, "_deploymentProcess");
                    void PumpUntil(State state)
                    {
                        // The loop also waits for _backgroundWorker to become null, so the step
                        // that reached the state has fully completed, not merely raised its state
                        // change.
                        for (var until = DateTime.Now.AddSeconds(20); (dp.State != state || Field<object>(form, "_backgroundWorker") != null) && DateTime.Now < until; Thread.Sleep(20))
                            Application.DoEvents();
                        Assert.Equal(state, dp.State);
                    }
                    var click = typeof(MainForm).GetMethod("ContinueButtonClick", BindingFlags.NonPublic | BindingFlags.Instance);
                    PumpUntil(State.Options);
                    // The first click leaves Options and runs the install through to Finished.
                    click.Invoke(form, new object[] { form, EventArgs.Empty });
                    PumpUntil(State.Finished);
                    // The process's lock holds the Finish run before its step, so the close comes while it runs.
                    lock (Field<object>(dp, "_lock"))
                    {
                        // With the lock held, this click starts Finish but leaves it pending, so
                        // Close arrives before Finish can act.
                        click.Invoke(form, new object[] { form, EventArgs.Empty });
                        form.Close();
                        // The state has not moved, so closing the form neither ended nor reset the
                        // run by itself.
                        Assert.Equal(State.Finished, dp.State);
                    }
                    // After the lock is released, Finish completes and, with /restart set, ends in
                    // Restarting without recording any error from the closed window.
                    PumpUntil(State.Restarting);
                    Assert.Empty(dp.Errors);
                }
            }
        }

        [Fact]
        public void TheAcrobatPanelIsHiddenWhenPdfIsAssociated()
        {
            using (var t = new TestServer())
            {
                var dp = t.Start();
                int ErrorBoxHeight()
                {
                    using (var view = new CompleteView(dp))
                        return Field<TextBox>(view, "TextBoxErrors").Height;
                }
                // Baseline height with whatever .pdf association is currently present.
                var shown = ErrorBoxHeight();
                // Registering .pdf with a document ProgID makes the extension count as associated,
                // which hides the panel and gives the error box more height.
                using (var key = Registry.ClassesRoot.CreateSubKey(".pdf"))
                    key.SetValue("", "AcroExch.Document");
                try
                {
                    Assert.True(FileAssociationHelper.IsExtensionAssociated("pdf"));
                    Assert.True(ErrorBoxHeight() > shown);
                }
                finally
                {
                    // Deletes the key even when an assert fails, so later tests do not see the
                    // association.
                    Registry.ClassesRoot.DeleteSubKeyTree(".pdf", false);
                }
            }
        }

        [Theory]
        [InlineData(DialogResult.OK, true)]
        [InlineData(DialogResult.Cancel, false)]
        public void TheProxyPromptSetsTheCredentialsOnlyOnOk(DialogResult button, bool set)
        {
            // Cleared first so that no credential left from an earlier run can pass the OK case.
            WebRequest.DefaultWebProxy.Credentials = null;
            // PromptForPassword blocks in a modal dialog, and a WinForms timer still ticks inside
            // that dialog's message loop, so the timer can fill the dialog in and close it.
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Modal);
                // Ticks that come before the dialog opens simply wait for the next one.
                if (dialog == null)
                    return;
                timer.Stop();
                // By control order, the first text box is filled as the user name and the second
                // as the password.
                var boxes = dialog.Controls.OfType<TextBox>().ToArray();
                boxes[0].Text = "alice";
                boxes[1].Text = "secret";
                dialog.Controls.OfType<Button>().Single(b => b.DialogResult == button).PerformClick();
            };
            timer.Start();
            // True only when OK closed the dialog; only then should the proxy credentials be set.
            Assert.Equal(set, ProxyHelper.PromptForPassword(IntPtr.Zero));
            var credential = WebRequest.DefaultWebProxy.Credentials as NetworkCredential;
            Assert.Equal(set ? "alice:secret" : null, credential == null ? null : credential.UserName + ":" + credential.Password);
        }
    }
}
