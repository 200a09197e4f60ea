/*
 * Drives a TestMainForm connected to the StandIn's URL through sign-in, domain selection, adding,
 * importing and evicting members, export and the debug trace. A second ManageDomainService, check,
 * reads member state directly, so the tests verify what the form changed on the service and not
 * only what it shows. Dispose calls Ui.Settle first, then disposes the form, the check client and
 * the StandIn, in that order.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Ixronor.Domains.Sdk.ManageDomain;
using Xunit;

namespace ManageDomain.Tests
{
    public class MainFormTests : IDisposable
    {
        readonly StandIn standIn = new StandIn();
        readonly TestMainForm form;
        readonly ManageDomainService check;

        public MainFormTests()
        {
            form = new TestMainForm(standIn.Url);
            check = standIn.Service();
        }

        public void Dispose()
        {
            Ui.Settle();
            form.Dispose();
            check.Dispose();
            standIn.Dispose();
        }

        Label Count
        {
            // The label is looked up on each read, so the property gives the form's current
            // memberCount label.
            get { return form.Find<Label>("memberCount"); }
        }

        [Fact]
        public void SignInFillsTheDomainsAndShowsTheFirstOnesCount()
        {
            form.SignIn();

            ComboBox domains = form.Find<ComboBox>("domains");
            // The domains come in the StandIn's order, and the first one is selected after
            // sign-in.
            Assert.Equal(new[] { StandIn.Domain, StandIn.RefusingDomain }, domains.Items.Cast<string>());
            Assert.Equal(0, domains.SelectedIndex);
            // The count label follows the selected domain: the first domain shows 5 / 100 and the
            // second shows 2 / 10.
            Assert.Equal("5 / 100", Count.Text);

            domains.SelectedIndex = 1;
            Assert.Equal("2 / 10", Count.Text);
            // Selecting a domain starts API discovery, and the fifth menu item carrying a
            // ContextMenuInfo tag marks its end, so the test does not finish while discovery is
            // still running.
            Ui.Until(() => form.MemberMenu.Items[4].Tag is ContextMenuInfo, "the API discovery");
        }

        [Fact]
        public void ApiDiscoveryReportsAServiceGoneAfterSignIn()
        {
            form.SignIn();
            // Disposing the StandIn right after sign-in leaves the next domain switch with no
            // service to reach.
            standIn.Dispose();

            form.Find<ComboBox>("domains").SelectedIndex = 1;

            Ui.Until(() => form.Messages.Count > 0, "the error message");
            Ui.Settle();
            // The discovery failure reaches the user as a single message that names the refused
            // connection.
            Assert.Contains("Connection refused", form.Messages.Single());
        }

        [Fact]
        public void WrongPasswordShowsTheSignInError()
        {
            form.SignIn(StandIn.Admin, "wrong");

            Ui.Until(() => form.Messages.Count > 0, "the error message");
            Assert.Contains("The specified username or password is incorrect", form.Messages.Single());
            // A failed sign-in leaves the domain list empty.
            Assert.Empty(form.Find<ComboBox>("domains").Items);
        }

        [Fact]
        public void AddNewEmailAccountAddsOnceAndRefreshesTheCount()
        {
            form.SignIn();
            Ui.Click(form.Find<Label>("addNewMember"));
            Assert.True(form.Find<Panel>("addMemberPanel").Visible);
            // The label next to the name box shows the selected domain with a leading at sign.
            Assert.Equal("@contoso.example", form.Find<Label>("newMemberDomain").Text);

            form.Find<TextBox>("newMembername").Text = "zoe";
            form.Find<TextBox>("newPassword").Text = "Zoe#1234";
            form.Find<CheckBox>("mustChangePassword").Checked = true;
            Ui.Click(form.Find<Button>("addMember"));

            // The count going from 5 to 6 shows that the form refreshed it after the add.
            Ui.Until(() => Count.Text == "6 / 100", "the new count");
            Assert.Equal(MemberNameState.ManagedMember, check.GetMemberState("zoe@contoso.example"));

            Ui.Click(form.Find<Button>("addMember"));
            // Clicking again with the same fields surfaces the service's ManagedMemberExists fault
            // in the last message.
            Assert.Contains("Error Enum: ManagedMemberExists", form.Messages.Last());
        }

        [Fact]
        public void ImportAndEvictExistingAccounts()
        {
            form.SignIn();
            ImportOrEvictUser panel = form.Find<ImportOrEvictUser>("importOrEvictUser");

            Ui.Click(form.Find<Label>("importMember"));
            Assert.True(panel.Visible);
            // One panel serves both commands, and its button text tells which one the last label
            // chose.
            Assert.Equal("&Import Member", panel.ImportOrEvict.Text);
            Ui.Find<TextBox>(panel, "username").Text = "erin";
            Ui.Click(panel.ImportOrEvict);
            Ui.Until(() => Count.Text == "6 / 100", "the new count");
            Assert.Equal(MemberNameState.ManagedMember, check.GetMemberState("erin@contoso.example"));

            Ui.Click(form.Find<Label>("evictMember"));
            Assert.Equal("&Evict Member", panel.ImportOrEvict.Text);
            Ui.Find<TextBox>(panel, "username").Text = "frank";
            Ui.Click(panel.ImportOrEvict);
            // The evicted name becomes available on the service.
            Assert.Equal(MemberNameState.Available, check.GetMemberState("frank@contoso.example"));

            Ui.Click(panel.ImportOrEvict);
            // A second evict of the same name fails with UnmanagedMemberNotExists.
            Assert.Contains("Error Enum: UnmanagedMemberNotExists", form.Messages.Last());
        }

        [Fact]
        public void ExportWritesTheHeaderCommentsAndAnAddRowPerMember()
        {
            form.SignIn();
            string path = Path.Combine(Path.GetTempPath(), Guid.NewGuid() + ".csv");

            form.ExportMemberList(path);

            ProgressBar progress = form.Find<ProgressBar>("progressBar");
            // The export runs in the background, so the file is read only after the progress bar
            // reaches 100.
            Ui.Until(() => progress.Value == 100, "the export to finish");
            Ui.Settle();
            string[] lines = File.ReadAllLines(path);
            // The header lists the action column, the credential columns and three profile
            // columns.
            Assert.Equal("Action, Membername, Password, ResetPassword, Personal2_CS.Name.First, Personal2_CS.Name.Last, Personal_CS.LangPreference", lines[0]);
            Assert.StartsWith("; CSV file generated on ", lines[1]);
            Assert.EndsWith(" for contoso.example", lines[1]);
            // Each non-comment line after the header is an Add row for one member, in name order,
            // with an empty password, ResetPassword false and empty profile fields.
            Assert.Equal(new[] { "admin", "alice", "bob", "carol", "dave" }.Select(n => "Add, " + n + "@contoso.example, , false, , ,"),
                lines.Skip(1).Where(l => !l.StartsWith(";")));
        }

        [Fact]
        public void DebugTraceShowsEachSoapExchange()
        {
            // The trace window is opened before sign-in so that it captures the sign-in's SOAP
            // traffic.
            Form trace = form.ShowDebugTrace();

            form.SignIn();

            string text = Ui.Find<RichTextBox>(trace, "output").Text;
            Assert.Contains("<EnumDomains xmlns=", text);
            // The trace shows requests for the second domain too, not just the domain enumeration.
            Assert.Contains("<domainName>fabrikam.example</domainName>", text);
            trace.Close();
            // Closing the trace hides it.
            Assert.False(trace.Visible);
        }
    }
}
