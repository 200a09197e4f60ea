/*
 * Tests the member grid and its context menu against the StandIn: paging, blocking and allowing
 * e-mail, offers, delete, right-click selection, per-domain API discovery, the properties dialog
 * and password reset. The constructor signs in and opens the member list, so each test starts on
 * the first domain's grid. Select mimics clicked selections, Item reads menu entries by position,
 * and Run clicks a bulk entry and waits on the progress bar; the check client then confirms each
 * change on the service. The last test serves one hand-built SOAP fault over an HttpListener to a
 * WorkerThread.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Net;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Ixronor.Domains.Sdk.ManageDomain;
using Xunit;

namespace ManageDomain.Tests
{
    public class MemberGridTests : IDisposable
    {
        readonly StandIn standIn;
        readonly TestMainForm form;
        readonly ManageDomainService check;

        public MemberGridTests()
        {
            standIn = new StandIn();
            form = new TestMainForm(standIn.Url);
            check = standIn.Service();
            form.SignIn();
            Ui.Click(form.Find<Label>("manageMembers"));
        }

        public void Dispose()
        {
            Ui.Settle();
            form.Dispose();
            check.Dispose();
            standIn.Dispose();
        }

        DataGridView Grid
        {
            // The grid is looked up on each read, so the property gives the current grid after
            // page or domain changes.
            get { return form.Find<DataGridView>("members"); }
        }

        static string[] Rows(TestMainForm window)
        {
            // Gives the first column of each row, which holds the member names.
            return window.Find<DataGridView>("members").Rows.Cast<DataGridViewRow>().Select(r => (string)r.Cells[0].Value).ToArray();
        }

        string[] Rows()
        {
            return Rows(form);
        }

        /// <summary>
        /// Selects the members' rows as clicks do: the last one clicked is the current row and
        /// the newest in the selection.
        /// </summary>
        DataGridViewRow Select(params string[] names)
        {
            DataGridViewRow[] rows = names.Select(n => Grid.Rows.Cast<DataGridViewRow>()
                .Single(r => (string)r.Cells[0].Value == n + "@contoso.example")).ToArray();
            // The current cell goes on the last name's row, as it would after a click on that row.
            Grid.CurrentCell = rows.Last().Cells[0];
            foreach (DataGridViewRow row in rows)
            {
                row.Selected = true;
            }
            // Deselecting and then reselecting the last row makes it the newest entry in the
            // selection, even when the loop above had already selected it.
            rows.Last().Selected = false;
            rows.Last().Selected = true;
            // The first named row is returned so that tests can read its ErrorText or its
            // position.
            return rows[0];
        }

        /// <summary>
        /// Positions used in these tests: 0 is e-mail access, with allow at 0 and block at 1 in its
        /// drop-down; 1 is reset password; 3 and 4 provision and deprovision MailPlus; 6 is delete;
        /// 7 is properties.
        /// </summary>
        ToolStripMenuItem Item(int index)
        {
            return (ToolStripMenuItem)form.MemberMenu.Items[index];
        }

        /// <summary>
        /// Runs a bulk action of the menu and waits for its worker to finish.
        /// </summary>
        void Run(ToolStripItem item)
        {
            ProgressBar progress = form.Find<ProgressBar>("progressBar");
            // Resetting to 0 keeps the wait from passing on a value of 100 left over from an
            // earlier action.
            progress.Value = 0;
            item.PerformClick();
            Ui.Until(() => progress.Value == 100, item.Text);
        }

        void ShowDomain(int index)
        {
            form.Find<ComboBox>("domains").SelectedIndex = index;
            // A domain switch reruns API discovery, and the fifth menu item's ContextMenuInfo tag
            // marks its end.
            Ui.Until(() => Item(4).Tag is ContextMenuInfo, "the API discovery");
        }

        [Fact]
        public void NextAndPreviousPagesOfADomainWithMoreMembersThanAPage()
        {
            // A separate StandIn and form with a larger member list, both disposed at the end of
            // the block.
            using (StandIn large = new StandIn(150))
            using (TestMainForm window = new TestMainForm(large.Url))
            {
                window.SignIn();
                Ui.Click(window.Find<Label>("manageMembers"));
                Button next = window.Find<Button>("nextPage");
                Button previous = window.Find<Button>("previousPage");
                // The first page holds 100 rows starting with admin, and previous is disabled.
                Assert.Equal(100, Rows(window).Length);
                Assert.Equal("admin@contoso.example", Rows(window)[0]);
                Assert.False(previous.Enabled);

                Ui.Click(next);
                // The second page holds 55 rows, user0095 through user0149, and next is disabled
                // there.
                Assert.Equal(55, Rows(window).Length);
                Assert.Equal("user0095@contoso.example", Rows(window)[0]);
                Assert.Equal("user0149@contoso.example", Rows(window).Last());
                Assert.False(next.Enabled);

                Ui.Click(previous);
                // Going back restores the first page and re-enables next.
                Assert.Equal(100, Rows(window).Length);
                Assert.Equal("admin@contoso.example", Rows(window)[0]);
                Assert.True(next.Enabled);
                Ui.Settle();
            }
        }

        [Fact]
        public void EmailAccessIsBlockedThenAllowedForTheSelectedRows()
        {
            Select("alice", "carol");
            // Drop-down entry 1 blocks e-mail for the two selected rows only; the unselected
            // member stays unblocked.
            Run(Item(0).DropDownItems[1]);
            Assert.True(check.GetMemberInfo("alice@contoso.example").IsBlockedMail);
            Assert.True(check.GetMemberInfo("carol@contoso.example").IsBlockedMail);
            Assert.False(check.GetMemberInfo("dave@contoso.example").IsBlockedMail);

            // Entry 0 allows e-mail again.
            Run(Item(0).DropDownItems[0]);
            Assert.False(check.GetMemberInfo("alice@contoso.example").IsBlockedMail);
            Assert.False(check.GetMemberInfo("carol@contoso.example").IsBlockedMail);
        }

        [Fact]
        public void OfferIsProvisionedDeprovisionedAndNotProvisionedTwice()
        {
            Select("bob", "dave");
            Run(Item(3));
            Assert.True(check.MemberHasSubscription("bob@contoso.example", "MailPlus"));
            Assert.True(check.MemberHasSubscription("dave@contoso.example", "MailPlus"));

            Run(Item(4));
            Assert.False(check.MemberHasSubscription("bob@contoso.example", "MailPlus"));
            Assert.False(check.MemberHasSubscription("dave@contoso.example", "MailPlus"));

            // This member already has MailPlus, so provisioning fails on the service.
            DataGridViewRow alice = Select("alice");
            Item(3).PerformClick();
            Ui.Until(() => form.Messages.Count > 0, "the error message");
            // The failure is written to the row's ErrorText, with the reason after a CRLF, and the
            // same text appears in the single message shown.
            Assert.Equal("Error in Provisioning Offer [MailPlus] for user alice@contoso.example: Reason: \r\n" +
                "Subscription Services Error: User is already provisioned for this offer.", alice.ErrorText);
            Assert.Contains(alice.ErrorText, form.Messages.Single());
        }

        [Fact]
        public void DeleteRemovesTheSelectedRowsButNotTheAdministrator()
        {
            DataGridViewRow admin = Grid.Rows[0];
            // The administrator's row is deliberately part of the selection.
            Select("admin", "bob", "carol");

            Item(6).PerformClick();

            // Two rows leave the grid, and the count falls from 5 to 3.
            Ui.Until(() => Rows().Length == 3 && form.Find<Label>("memberCount").Text == "3 / 100", "the rows to leave");
            Assert.Equal(new[] { "admin@contoso.example", "alice@contoso.example", "dave@contoso.example" }, Rows());
            // The administrator's row stays in the grid with an error text instead, and no message
            // is recorded.
            Assert.Equal("Cannot delete administrator!", admin.ErrorText);
            Assert.Equal(MemberNameState.Available, check.GetMemberState("carol@contoso.example"));
            Assert.Equal(MemberNameState.ManagedMember, check.GetMemberState("admin@contoso.example"));
            Assert.Empty(form.Messages);
        }

        [Fact]
        public void RightClickOnASelectedRowKeepsTheSelectionForTheMenu()
        {
            DataGridViewRow carol = Select("carol", "bob", "dave");
            // The mouse point sits 5 pixels inside the first cell of the first selected row.
            Rectangle cell = Grid.GetCellDisplayRectangle(0, carol.Index, false);
            Point point = new Point(cell.X + 5, cell.Y + 5);
            // A right-button down and up are raised on a row that is already selected, as a
            // right-click would raise them.
            Ui.Raise(Grid, "OnMouseDown", new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0));
            Ui.Raise(Grid, "OnMouseUp", new MouseEventArgs(MouseButtons.Right, 1, point.X, point.Y, 0));
            // The menu is opened at the clicked point before the action runs, so the action sees
            // the selection left by the right-click.
            form.MemberMenu.Show(Grid, point);

            Run(Item(3));
            form.MemberMenu.Close();
            // All three rows get the offer, so the right-click kept the full selection instead of
            // narrowing it to one row.
            Assert.True(check.MemberHasSubscription("bob@contoso.example", "MailPlus"));
            Assert.True(check.MemberHasSubscription("carol@contoso.example", "MailPlus"));
            Assert.True(check.MemberHasSubscription("dave@contoso.example", "MailPlus"));
        }

        [Fact]
        public void DiscoveryDisablesWhatTheDomainRefuses()
        {
            // On the first domain, the e-mail access, reset password, provision and deprovision
            // entries start enabled.
            Assert.True(Item(0).Enabled && Item(1).Enabled && Item(3).Enabled && Item(4).Enabled);

            ShowDomain(1);
            // After discovery on the second domain, e-mail access, reset password and provision
            // are disabled; deprovision is not checked here.
            Assert.False(Item(0).Enabled);
            Assert.False(Item(1).Enabled);
            Assert.False(Item(3).Enabled);
            // The disabled entry's tag keeps its TextKey.
            Assert.Equal("E-mail Access", ((ContextMenuInfo)Item(0).Tag).TextKey);
            // The grid now lists the second domain's two members.
            Assert.Equal(new[] { "grace@fabrikam.example", "heidi@fabrikam.example" }, Rows());

            ShowDomain(0);
            // Switching back re-enables the entries, so discovery results are not carried over
            // from one domain to another.
            Assert.True(Item(0).Enabled && Item(1).Enabled && Item(3).Enabled && Item(4).Enabled);
        }

        [Fact]
        public void PropertiesShowTheMemberAndConvertItsOffer()
        {
            // These are filled inside the dialog callback and asserted after the dialog closes.
            string netId = null;
            bool? access = null;
            string[] offers = null;
            Select("alice");

            // The properties dialog is opened by menu entry 7, which is passed as the last
            // argument.
            Ui.Modal("MemberProperties", dialog =>
            {
                ListBox list = Ui.Find<ListBox>(dialog, "offers");
                CheckBox canAccessEmail = Ui.Find<CheckBox>(dialog, "canAccessEmail");
                // The dialog's cursor returning to Default is taken as the sign that the member's
                // properties have loaded.
                Ui.Until(() => dialog.Cursor == Cursors.Default, "the properties to load");
                netId = Ui.Find<TextBox>(dialog, "netId").Text;
                access = canAccessEmail.Checked;
                offers = list.Items.Cast<string>().ToArray();

                // Unchecking the box leads to blocked e-mail once the dialog's changes apply, as
                // the assertions after it show.
                canAccessEmail.Checked = false;
                // Converting needs a selected offer, so the first and only offer is selected
                // before the list's context menu opens.
                list.SelectedIndex = 0;
                list.ContextMenuStrip.Show(list, Point.Empty);
                ToolStripMenuItem convert = (ToolStripMenuItem)list.ContextMenuStrip.Items[0];
                // The first context entry's drop-down lists target offers; choosing MailPremium
                // swaps the member's MailPlus for it.
                convert.DropDownItems.Cast<ToolStripItem>().Single(i => i.Text == "MailPremium").PerformClick();
                list.ContextMenuStrip.Close();
            }, () => Item(7).PerformClick());

            // The NetId shown in the dialog matches the one the service gives for the member name.
            Assert.Equal(check.MemberNameToNetId("alice@contoso.example"), netId);
            Assert.True(access);
            Assert.Equal(new[] { "MailPlus" }, offers);
            Assert.True(check.GetMemberInfo("alice@contoso.example").IsBlockedMail);
            Assert.False(check.MemberHasSubscription("alice@contoso.example", "MailPlus"));
            Assert.True(check.MemberHasSubscription("alice@contoso.example", "MailPremium"));
        }

        [Fact]
        public void ResetPasswordSendsTheTypedPasswordAndChoice()
        {
            // The trace is opened first so that it captures the reset request.
            Form trace = form.ShowDebugTrace();
            Select("dave");

            // The prompt is filled in and accepted through its AcceptButton; menu entry 1 opens
            // it.
            Ui.Modal("resetPasswordPrompt", prompt =>
            {
                Ui.Find<TextBox>(prompt, "newPassword").Text = "Dave#New1";
                Ui.Find<CheckBox>(prompt, "mustChange").Checked = true;
                ((Button)prompt.AcceptButton).PerformClick();
            }, () => Item(1).PerformClick());

            // The request body carries the member name, the typed password and the must-change
            // choice as resetPassword true.
            Assert.Contains("<ResetMemberPassword xmlns=\"http://domains.live.com/Service/ManageDomain/V1.0\">" +
                "<memberNameIn>dave@contoso.example</memberNameIn><password>Dave#New1</password><resetPassword>true</resetPassword>",
                Ui.Find<RichTextBox>(trace, "output").Text);
            Assert.Equal("The password of dave@contoso.example was reset.", form.Messages.Single());
            trace.Close();
        }

        /// <summary>
        /// A service fault whose ErrorMessage marker stands at the very start of the message.
        /// </summary>
        [Fact]
        public void ProvisionErrorMessageAtTheStartIsCutOut()
        {
            // A free port and an HttpListener answer exactly one request, so the worker's first
            // call gets the fault built below.
            int port = StandIn.FreePort();
            HttpListener listener = new HttpListener();
            listener.Prefixes.Add(string.Format("http://localhost:{0}/", port));
            listener.Start();
            new Thread(() =>
            {
                HttpListenerContext context = listener.GetContext();
                // The description is escaped twice, so after XML parsing its text still holds the
                // ErrorMessage marker escaped as &lt; and &gt;, right at the start.
                byte[] fault = Encoding.UTF8.GetBytes(
                    "<soap:Envelope xmlns:soap=\"http://schemas.xmlsoap.org/soap/envelope/\"><soap:Body><soap:Fault>" +
                    "<faultcode>soap:Client</faultcode><faultstring>f</faultstring><detail><ErrorCode>9005</ErrorCode>" +
                    "<ErrorDescription>&amp;lt;ErrorMessage&amp;gt;Quota reached&amp;lt;/ErrorMessage&amp;gt;</ErrorDescription>" +
                    "</detail></soap:Fault></soap:Body></soap:Envelope>");
                // Status 500 with a SOAP fault body makes the client raise a SoapException that
                // carries this detail.
                context.Response.StatusCode = 500;
                context.Response.ContentType = "text/xml; charset=utf-8";
                context.Response.OutputStream.Write(fault, 0, fault.Length);
                context.Response.Close();
            }).Start();

            using (ManageDomainService faulting = new ManageDomainService(string.Format("http://localhost:{0}/", port)))
            {
                faulting.AuthorizationType = ManageDomain2AuthorizationType.Certificate;
                DataGridViewRow alice = Select("alice");
                // The worker pairs the form with the faulting client instead of the signed-in one.
                WorkerThread worker = new WorkerThread(form, faulting, StandIn.Domain);
                bool failed = false;
                // ThreadException being raised marks the end of the failed bulk action.
                worker.ThreadException += (sender, e) => failed = true;
                worker.BulkUserAction(Grid, BulkAction.ProvisionOffer, true, "MailPlus");

                Ui.Until(() => failed, "the failure");
                // Only the text inside the marker, Quota reached, follows the fixed prefix.
                Assert.Equal("Error in Provisioning Offer [MailPlus] for user alice@contoso.example: Reason: \r\n" +
                    "Subscription Services Error: Quota reached", alice.ErrorText);
            }
            // The listener is closed after the using block, once the faulting client has been
            // disposed.
            listener.Close();
        }
    }

}
