/*
 * Drives the domain administration window. Signing in stores credentials on one shared service
 * object, and a worker fills the domain list. Choosing a domain refreshes the member count, resets
 * the member menu's Tags, reruns API discovery and reloads the grid. The task labels switch
 * between three panels, and the members panel pages through names with MemberPage objects kept in
 * pages. Menu actions and exports hand the grid or a path to a fresh WorkerThread, and every SOAP
 * call the service makes is appended to the debug window's trace.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Drawing;
using System.Windows.Forms;

namespace Ixronor.Domains.Sdk.ManageDomain
{
    /// <summary>
    /// The main window: the administrator signs in, picks a domain and runs the TaskPane's tasks
    /// and the member grid's menu on it. Slow work runs on WorkerThread, which reports back here.
    /// </summary>
    public partial class MainForm : Form
    {
        /// <summary>
        /// Page size for every MemberPage, and also the test for more names: a page that comes back
        /// with exactly 100 names enables Next, while one with 99 does not.
        /// </summary>
        private const int MembersPerPage = 100;

        /// <summary>
        /// Shared by the form and by every worker it creates; Membername and Password are set at
        /// sign-in and read back by deleteMembers_Click.
        /// </summary>
        private ManageDomainService service;
        private DebugForm debugForm;
        /// <summary>
        /// Read once at construction and null when the setting is absent; it is passed to API
        /// discovery and to every bulk action, e-mail access included.
        /// </summary>
        private string offer = ConfigurationManager.AppSettings["ProvisionOffer"];
        /// <summary>
        /// A missing setting gives an empty array rather than null, and "a,,b" gives two entries
        /// because empty pieces are dropped.
        /// </summary>
        private string[] offersToCheck = (ConfigurationManager.AppSettings["OffersToCheck"] ?? string.Empty)
            .Split(new char[] { ',' }, StringSplitOptions.RemoveEmptyEntries);
        /// <summary>
        /// History of the pages shown, page 1 at index 0 up to the current page last; Next reads
        /// the last entry and Previous the one before it.
        /// </summary>
        private List<MemberPage> pages = new List<MemberPage>();
        /// <summary>
        /// Set by members_CellMouseDown and consumed, then cleared, by memberMenu_Opening.
        /// </summary>
        private DataGridViewRow[] rightClickedSelection;

        public MainForm()
            : this(ConfigurationManager.AppSettings["ManageDomainServiceUrl"])
        {
        }

        public MainForm(string serviceUrl)
        {
            // Must run first, since every line below touches designer-created controls.
            InitializeComponent();

            service = new ManageDomainService(serviceUrl);
            debugForm = new DebugForm();
            // Creating the handle now lets worker threads Invoke AppendTrace before the window is
            // first shown.
            IntPtr handle = debugForm.Handle;
            // Every call the service reports is routed to the debug window's trace.
            service.SoapApiCalled += new EventHandler<SoapCallEventArgs>(service_SoapApiCalled);

            // All six task labels share one handler, which tells them apart by their Action.
            foreach (Label task in new Label[] { taskPane.AddNewMember, taskPane.ManageMembers, taskPane.ImportMember,
                taskPane.EvictMember, taskPane.ExportMemberList, taskPane.ImportMemberList })
            {
                task.Click += new EventHandler(task_Click);
            }
            // Import and Evict Existing start hidden below their group; show them, enlarge the
            // group and move the Bulk Tools group down to keep it clear.
            taskPane.ImportMember.Visible = true;
            taskPane.EvictMember.Visible = true;
            // For example, if EvictMember's bottom is at 80, its group becomes 92 high and the
            // Bulk Tools group starts 19 below that group's new bottom.
            taskPane.EvictMember.Parent.Height = taskPane.EvictMember.Bottom + 12;
            taskPane.ExportMemberList.Parent.Top = taskPane.EvictMember.Parent.Bottom + 19;

            importOrEvictUser.ImportOrEvict.Click += new EventHandler(importOrEvict_Click);

            // The text key of each item that API discovery enables or disables.
            emailAccess.Tag = "E-mail Access";
            resetPassword.Tag = "Reset Password";
            provisionOffer.Tag = "Provision Offer";
            deprovisionOffer.Tag = "Deprovision Offer";
        }

        /// <summary>
        /// Null until a domain has been selected.
        /// </summary>
        private string Domain
        {
            get { return domains.SelectedItem as string; }
        }

        /// <summary>
        /// Every message box in this form goes through this one virtual method, so an override
        /// replaces them all.
        /// </summary>
        protected virtual DialogResult ShowMessage(string caption, string text, MessageBoxIcon icon)
        {
            return MessageBox.Show(this, text, caption, MessageBoxButtons.OK, icon);
        }

        /// <summary>
        /// Each operation gets a new worker bound to the domain selected at that moment; its errors
        /// and progress come back through the two handlers wired here.
        /// </summary>
        private WorkerThread NewWorker()
        {
            WorkerThread worker = new WorkerThread(this, service, Domain);
            worker.ThreadException += new EventHandler<ThreadExceptionEventArgs>(worker_ThreadException);
            worker.PercentComplete += new EventHandler<PercentCompleteEventArgs>(worker_PercentComplete);
            return worker;
        }

        private void worker_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            ShowMessage("Manage Domain", e.Exception.Message, MessageBoxIcon.Error);
        }

        private void worker_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            // The cast truncates, so 42.9 percent shows as 42; ProgressBar throws for values
            // outside its 0 to 100 default range.
            progressBar.Value = (int)e.Percent;
        }

        private void service_SoapApiCalled(object sender, SoapCallEventArgs e)
        {
            debugForm.AppendTrace(string.Format("{0}\r\n\r\n{1}\r\n\r\n", e.RawRequestXml, e.RawResponseXml));
        }

        private void debugTrace_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            debugForm.Show();
        }

        /// <summary>
        /// The credentials must be on the service before the worker enumerates; filling the list
        /// then triggers domains_SelectedIndexChanged.
        /// </summary>
        private void signIn_Click(object sender, EventArgs e)
        {
            service.Membername = membername.Text;
            service.Password = password.Text;
            NewWorker().EnumerateDomains(domains);
        }

        private void domains_SelectedIndexChanged(object sender, EventArgs e)
        {
            DomainInfo[] infos = domains.Tag as DomainInfo[];
            // Returns early while nothing is selected or before the worker has stored the domain
            // array in the Tag.
            if (domains.SelectedIndex < 0 || infos == null)
            {
                return;
            }
            // The worker puts the domains in the Tag in the order of the items.
            DomainInfo info = infos[domains.SelectedIndex];
            // For example, 12 members of an allowed 500 shows "12 / 500".
            memberCount.Text = string.Format("{0} / {1}", info.numUsers, info.maxUsers);
            newMemberDomain.Text = "@" + Domain;
            importOrEvictUser.Domain = Domain;

            // A previous discovery leaves a ContextMenuInfo in each Tag; putting the text key back
            // means discovery for the new domain always starts from the plain keys set in the
            // constructor.
            foreach (ToolStripItem item in new ToolStripItem[] { emailAccess, resetPassword, provisionOffer, deprovisionOffer })
            {
                ContextMenuInfo menuInfo = item.Tag as ContextMenuInfo;
                if (menuInfo != null)
                {
                    item.Tag = menuInfo.TextKey;
                }
            }
            NewWorker().DiscoverApiAccess(memberMenu, offer);

            // The grid is reloaded from page 1 only while the member list is showing; otherwise it
            // is loaded when Manage Members is next clicked.
            if (membersPanel.Visible)
            {
                ShowPage(new MemberPage(1, MembersPerPage));
            }
        }

        private void task_Click(object sender, EventArgs e)
        {
            TaskAction action = ((TaskLabel)sender).Action;
            switch (action)
            {
                case TaskAction.AddNewUser:
                    ShowTask(addMemberPanel);
                    break;
                case TaskAction.ManageMembers:
                    ShowTask(membersPanel);
                    ShowPage(new MemberPage(1, MembersPerPage));
                    break;
                case TaskAction.ImportMember:
                case TaskAction.EvictMember:
                    // Import and Evict share one control, and IsImport switches its mode.
                    importOrEvictUser.IsImport = action == TaskAction.ImportMember;
                    ShowTask(importOrEvictUser);
                    break;
                case TaskAction.ExportMemberList:
                    if (saveFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        ExportMemberList(saveFileDialog.FileName);
                    }
                    break;
                case TaskAction.ImportMemberList:
                    if (openFileDialog.ShowDialog(this) == DialogResult.OK)
                    {
                        // The member count is refreshed after the import dialog closes, however it
                        // closed.
                        new ImportForm(service, openFileDialog.FileName).ShowDialog(this);
                        NewWorker().UpdateMemberCount(memberCount);
                    }
                    break;
            }
        }

        /// <summary>
        /// Leaves exactly one of the three panels visible, or none if another control is passed.
        /// </summary>
        private void ShowTask(Control task)
        {
            addMemberPanel.Visible = task == addMemberPanel;
            importOrEvictUser.Visible = task == importOrEvictUser;
            membersPanel.Visible = task == membersPanel;
        }

        internal void ExportMemberList(string path)
        {
            // Reset first, because the export's progress arrives through worker_PercentComplete.
            progressBar.Value = 0;
            NewWorker().ExportMemberList(path);
        }

        private void addMember_Click(object sender, EventArgs e)
        {
            // Domain has no leading "@" here, unlike importOrEvictUser.Domain.
            string member = newMembername.Text + "@" + Domain;
            try
            {
                service.AddNewMember(member, newPassword.Text, mustChangePassword.Checked);
                ShowMessage("Add New Email account", string.Format("The member {0} was added.", member), MessageBoxIcon.Information);
                NewWorker().UpdateMemberCount(memberCount);
            }
            catch (Exception ex)
            {
                // ExceptionDetail supplies the text shown for the failure.
                ShowMessage("Error Adding Member", new ExceptionDetail(ex).Message, MessageBoxIcon.Error);
            }
        }

        private void importOrEvict_Click(object sender, EventArgs e)
        {
            // Domain already starts with "@".
            string member = importOrEvictUser.MemberName + importOrEvictUser.Domain;
            try
            {
                if (importOrEvictUser.IsImport)
                {
                    service.ImportMember(member);
                }
                else
                {
                    service.EvictMember(member);
                }
                ShowMessage(importOrEvictUser.IsImport ? "Import Existing account" : "Evict Existing account",
                    string.Format("The account {0} was {1}.", member, importOrEvictUser.IsImport ? "imported" : "evicted"),
                    MessageBoxIcon.Information);
                NewWorker().UpdateMemberCount(memberCount);
            }
            catch (Exception ex)
            {
                ShowMessage("Error", new ExceptionDetail(ex).Message, MessageBoxIcon.Error);
            }
        }

        private void ShowPage(MemberPage page)
        {
            try
            {
                // The fetch comes first, so a failed call jumps to the catch with the page's
                // names, the history and the grid unchanged.
                string[] names = page.GetMembers(service, Domain);
                page.Clear();
                page.AddRange(names);
                // pages holds page 1 up to the one shown, the last.
                while (pages.Count >= page.PageNumber)
                {
                    pages.RemoveAt(pages.Count - 1);
                }
                pages.Add(page);

                members.Rows.Clear();
                foreach (string name in page)
                {
                    members.Rows.Add(name);
                }
                pageLabel.Text = string.Format("Page {0}", page.PageNumber);
                previousPage.Enabled = page.PageNumber > 1;
                // Next is offered only after a full page, since a shorter one means the list ran
                // out.
                nextPage.Enabled = page.Count == MembersPerPage;
            }
            catch (Exception ex)
            {
                ShowMessage("Error Listing Members", new ExceptionDetail(ex).Message, MessageBoxIcon.Error);
            }
        }

        private void nextPage_Click(object sender, EventArgs e)
        {
            MemberPage shown = pages[pages.Count - 1];
            MemberPage page = new MemberPage(shown.PageNumber + 1, MembersPerPage);
            // The new page is anchored on the last name of the page shown now.
            page.FirstMemberName = shown[shown.Count - 1];
            ShowPage(page);
        }

        private void previousPage_Click(object sender, EventArgs e)
        {
            // Reachable only when Previous is enabled, so the shown page number is above 1 and
            // pages holds at least two entries; the stored page is fetched again by ShowPage.
            ShowPage(pages[pages.Count - 2]);
        }

        private string SelectedMember()
        {
            // With several rows selected this takes SelectedRows[0], in the grid's selection
            // order, and null when none is selected.
            return members.SelectedRows.Count > 0 ? (string)members.SelectedRows[0].Cells[0].Value : null;
        }

        private void allowEmailAccess_Click(object sender, EventArgs e)
        {
            // All four bulk handlers pass the grid itself, so the worker acts on the current
            // selection; the flag is true to allow or provision and false to block or deprovision.
            NewWorker().BulkUserAction(members, BulkAction.EmailAccess, true, offer);
        }

        private void blockEmailAccess_Click(object sender, EventArgs e)
        {
            NewWorker().BulkUserAction(members, BulkAction.EmailAccess, false, offer);
        }

        private void provisionOffer_Click(object sender, EventArgs e)
        {
            NewWorker().BulkUserAction(members, BulkAction.ProvisionOffer, true, offer);
        }

        private void deprovisionOffer_Click(object sender, EventArgs e)
        {
            NewWorker().BulkUserAction(members, BulkAction.DeprovisionOffer, false, offer);
        }

        private void members_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            // Under Mono a right click selects the clicked row alone before the menu opens, yet
            // every item of the menu works on the whole selection: it is kept for the menu when
            // the clicked row was part of it.
            rightClickedSelection = null;
            // Kept only when the clicked row was already selected; a right click on an unselected
            // row or the header row (index -1) leaves null, and the menu acts on whatever the grid
            // selects.
            if (e.Button == MouseButtons.Right && e.RowIndex >= 0 && members.Rows[e.RowIndex].Selected)
            {
                rightClickedSelection = new DataGridViewRow[members.SelectedRows.Count];
                members.SelectedRows.CopyTo(rightClickedSelection, 0);
            }
        }

        private void memberMenu_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (rightClickedSelection != null)
            {
                foreach (DataGridViewRow row in rightClickedSelection)
                {
                    row.Selected = true;
                }
                rightClickedSelection = null;
            }
        }

        private void deleteMembers_Click(object sender, EventArgs e)
        {
            // The worker deletes the selected rows one by one. Under Mono, removing the current
            // row selects the row after it, which would then be deleted too; with no current
            // cell the selection stays as chosen. Clearing the current cell clears the
            // selection, so it is put back.
            DataGridViewRow[] selected = new DataGridViewRow[members.SelectedRows.Count];
            members.SelectedRows.CopyTo(selected, 0);
            members.CurrentCell = null;
            foreach (DataGridViewRow row in selected)
            {
                row.Selected = true;
            }
            // The worker also gets the lower-cased sign-in name and the count label to update.
            NewWorker().DeleteMembers(members, new string[] { service.Membername.ToLower() }, memberCount);
        }

        private void properties_Click(object sender, EventArgs e)
        {
            string member = SelectedMember();
            if (member != null)
            {
                // The Tag holds a ContextMenuInfo only after discovery; before that it is a string
                // and the properties dialog receives false.
                ContextMenuInfo info = provisionOffer.Tag as ContextMenuInfo;
                new MemberProperties(service, member, offersToCheck, info != null && info.Enabled).ShowDialog(this);
            }
        }

        private void resetPassword_Click(object sender, EventArgs e)
        {
            string member = SelectedMember();
            if (member == null)
            {
                return;
            }
            // Built in code; disposal closes it only after its values have been read inside this
            // block.
            using (Form prompt = new Form())
            {
                Label label = new Label();
                TextBox newPassword = new TextBox();
                CheckBox mustChange = new CheckBox();
                Button ok = new Button();
                Button cancel = new Button();
                label.SetBounds(12, 12, 300, 16);
                label.Text = string.Format("New password for {0}:", member);
                newPassword.SetBounds(12, 32, 300, 20);
                newPassword.Name = "newPassword";
                newPassword.PasswordChar = '*';
                mustChange.SetBounds(12, 58, 300, 20);
                mustChange.Name = "mustChange";
                mustChange.Text = "Must change password at next sign-in";
                ok.SetBounds(156, 88, 75, 23);
                ok.Text = "OK";
                ok.DialogResult = DialogResult.OK;
                cancel.SetBounds(237, 88, 75, 23);
                cancel.Text = "Cancel";
                cancel.DialogResult = DialogResult.Cancel;
                prompt.Controls.AddRange(new Control[] { label, newPassword, mustChange, ok, cancel });
                prompt.Name = "resetPasswordPrompt";
                prompt.Text = "Reset Password";
                prompt.ClientSize = new Size(324, 123);
                prompt.FormBorderStyle = FormBorderStyle.FixedDialog;
                prompt.StartPosition = FormStartPosition.CenterParent;
                prompt.AcceptButton = ok;
                prompt.CancelButton = cancel;
                // Cancel or closing the window returns without calling the service.
                if (prompt.ShowDialog(this) != DialogResult.OK)
                {
                    return;
                }
                try
                {
                    // newPassword here is the local text box, which hides the designer field of
                    // the same name.
                    service.ResetPassword(member, newPassword.Text, mustChange.Checked);
                    ShowMessage("Reset Password", string.Format("The password of {0} was reset.", member), MessageBoxIcon.Information);
                }
                catch (Exception ex)
                {
                    ShowMessage("Error Resetting Password", new ExceptionDetail(ex).Message, MessageBoxIcon.Error);
                }
            }
        }
    }
}
