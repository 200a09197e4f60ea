using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using Ixronor.Domains.Sdk.ManageDomain;

namespace ManageDomain.Tests
{
    /// <summary>
    /// Drives forms as a user would: pumps their messages until a worker's result shows, raises
    /// clicks, and acts on a modal form from a timer while it is shown.
    /// </summary>
    static class Ui
    {
        public static void Until(Func<bool> done, string what)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (!done())
            {
                if (watch.ElapsedMilliseconds > 15000)
                {
                    throw new TimeoutException("Waited in vain for " + what);
                }
                Application.DoEvents();
                Thread.Sleep(10);
            }
        }

        /// <summary>
        /// Pumps messages for a while, so that workers still reporting back can finish.
        /// </summary>
        public static void Settle()
        {
            Stopwatch watch = Stopwatch.StartNew();
            Until(() => watch.ElapsedMilliseconds > 400, "time to pass");
        }

        public static T Find<T>(Control root, string name) where T : Control
        {
            return (T)root.Controls.Find(name, true).Single();
        }

        /// <summary>
        /// Raises the control's event the way a mouse click does, through its protected On method.
        /// </summary>
        public static void Raise(Control control, string onMethod, EventArgs e)
        {
            control.GetType().GetMethod(onMethod, BindingFlags.Instance | BindingFlags.NonPublic, null, new[] { e.GetType() }, null)
                .Invoke(control, new object[] { e });
        }

        public static void Click(Control control)
        {
            Raise(control, "OnClick", EventArgs.Empty);
        }

        /// <summary>
        /// Runs show, which shows a form modally, and meanwhile act on that form, named formName,
        /// from a timer once it is visible; the form is closed after act if act left it open.
        /// What act throws is thrown here once the form is gone.
        /// </summary>
        public static void Modal(string formName, Action<Form> act, Action show)
        {
            Exception failure = null;
            System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
            timer.Interval = 50;
            timer.Tick += delegate
            {
                Form form = Application.OpenForms.Cast<Form>().FirstOrDefault(f => f.Name == formName && f.Visible);
                if (form == null)
                {
                    return;
                }
                timer.Stop();
                try
                {
                    act(form);
                }
                catch (Exception e)
                {
                    failure = e;
                }
                if (form.Visible)
                {
                    form.Close();
                }
            };
            timer.Start();
            show();
            timer.Dispose();
            if (failure != null)
            {
                throw new Exception("Acting on " + formName + " failed", failure);
            }
        }
    }

    /// <summary>
    /// The main window as Program starts it, with its message boxes recorded instead of shown.
    /// </summary>
    class TestMainForm : MainForm
    {
        public readonly List<string> Messages = new List<string>();

        public TestMainForm(string serviceUrl) : base(serviceUrl)
        {
            Show();
        }

        protected override DialogResult ShowMessage(string caption, string text, MessageBoxIcon icon)
        {
            Messages.Add(text);
            return DialogResult.OK;
        }

        public T Find<T>(string name) where T : Control
        {
            return Ui.Find<T>(this, name);
        }

        public ContextMenuStrip MemberMenu
        {
            get { return Find<DataGridView>("members").ContextMenuStrip; }
        }

        /// <summary>
        /// Clicks the Debug Trace link and gives the trace window it shows.
        /// </summary>
        public Form ShowDebugTrace()
        {
            LinkLabel debugTrace = Find<LinkLabel>("debugTrace");
            Ui.Raise(debugTrace, "OnLinkClicked", new LinkLabelLinkClickedEventArgs(debugTrace.Links[0]));
            return Application.OpenForms.Cast<Form>().Single(f => f is DebugForm && f.Visible);
        }

        public void SignIn(string membername, string password)
        {
            Find<TextBox>("membername").Text = membername;
            Find<TextBox>("password").Text = password;
            Ui.Click(Find<Button>("signIn"));
        }

        /// <summary>
        /// Signs in as the seeded administrator and waits for the domains and the API discovery
        /// of the first one.
        /// </summary>
        public void SignIn()
        {
            SignIn(StandIn.Admin, StandIn.AdminPassword);
            Ui.Until(() => MemberMenu.Items[4].Tag is ContextMenuInfo, "the domains and their API discovery");
        }
    }
}
