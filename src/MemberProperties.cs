/*
 * Shows one member's properties and lets the user change email access and convert provisioned
 * offers. The constructor hands the form's controls to a WorkerThread that fills them.
 * finishedLoading stays false until that worker reports progress or an exception, so checkbox
 * changes made during loading don't reach the service. The window caption holds the member name,
 * and later service calls pass this.Text as the member. Right-clicking an offer builds a menu of
 * the other offers, and choosing one converts the subscription and updates the list in place.
 */
using System;
using System.Threading;
using System.Windows.Forms;

namespace Ixronor.Domains.Sdk.ManageDomain
{
    public partial class MemberProperties : Form
    {
        ManageDomainService manageDomain;
        string[] offersToCheck;
        bool finishedLoading;

        public MemberProperties()
        {
            InitializeComponent();
        }

        DialogResult ShowMessage(string caption, string text, MessageBoxIcon icon)
        {
            text += "\r\n\r\n[Press CTRL+C to copy this message]";
            return MessageBox.Show(this, text, caption, MessageBoxButtons.OK, icon);
        }

        public MemberProperties(ManageDomainService manageDomain, string memberName, string[] offersToCheck, bool hasOfferAccess)
            : this()
        {
            this.manageDomain = manageDomain;
            // The caption doubles as the member identifier for ConvertSubscription and
            // SetMemberEmailAccess, so changing it changes which member those calls act on.
            this.Text = memberName;
            this.offersToCheck = offersToCheck;

            this.Cursor = Cursors.WaitCursor;

            // load the property details, in a background thread
            // cache a control on the UI thread here, as we will 
            // set property values of this control from the background thread
            WorkerThread worker = new WorkerThread(this, this.manageDomain, null);
            worker.ThreadException += new EventHandler<ThreadExceptionEventArgs>(worker_ThreadException);
            worker.PercentComplete += new EventHandler<PercentCompleteEventArgs>(worker_PercentComplete);
            // Both events are subscribed before the load starts, so its completion or failure
            // can't be missed; either handler resets the wait cursor set above.
            worker.LoadMemberProperties(memberName, this.tbMemberName, this.netId, this.canAccessEmail, this.offers, offersToCheck, hasOfferAccess);
        }

        void worker_PercentComplete(object sender, PercentCompleteEventArgs e)
        {
            // Any PercentComplete event, whatever its value, marks loading as finished.
            finishedLoading = true;
            this.Cursor = Cursors.Default;
        }

        void worker_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            finishedLoading = true;
            this.Cursor = Cursors.Default;
            ShowMessage(
                string.Format("Error Loading Member Properties; {0}", e.Exception.Message),
                e.Exception.Message, MessageBoxIcon.Error);
        }

        private void contextMenuStrip1_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            if (offers.SelectedItem != null)
            {
                string currOffer = offers.SelectedItem as string;
                ConfigureConvertMenu(currOffer);
            }
            else
            {
                // With no offer selected the menu is suppressed, since a conversion needs a
                // current offer.
                e.Cancel = true;
            }
        }

        private void ConfigureConvertMenu(string offer)
        {
            this.convertOfferToolStripMenuItem.DropDownItems.Clear();

            // The menu is rebuilt on every opening and leaves out the selected offer, compared
            // ignoring case: with offers A, B and C and "b" selected, it lists A and C.
            for (int i = 0; i < offersToCheck.Length; i++)
            {
                if (!offersToCheck[i].Equals(offer, StringComparison.InvariantCultureIgnoreCase))
                {
                    this.convertOfferToolStripMenuItem.DropDownItems.Add(
                        offersToCheck[i], null,
                        new EventHandler(ConvertOffer));
                }
            }
        }

        private void ConvertOffer(object sender, EventArgs e)
        {
            // the text of the menu item sent in sender has the name of
            // the new offer
            ToolStripMenuItem clickedItem = sender as ToolStripMenuItem;
            string currOffer = offers.SelectedItem as string;
            string newOffer = clickedItem.Text;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                // DoEvents lets the wait cursor appear before the blocking service call.
                Application.DoEvents();
                manageDomain.ConvertSubscription(this.Text, currOffer, newOffer);

                // The list entry is replaced only after the service call returns; on an exception
                // it keeps the old offer.
                offers.Items[offers.SelectedIndex] = newOffer;
                this.Cursor = Cursors.Default;
                Application.DoEvents();
            }
            catch (Exception ee)
            {
                this.Cursor = Cursors.Default;
                ExceptionDetail detail = new ExceptionDetail(ee);
                ShowMessage(
                    "Error Converting Subscription",
                    string.Format(
                        "Error converting user subscription from {0} to {1}. {2}",
                        currOffer, newOffer, detail.Message),
                    MessageBoxIcon.Error);
            }
        }

        private void offers_MouseDown(object sender, MouseEventArgs e)
        {
            // this re-selects the current offer if the user has right clicked,
            // but the item under the mouse is not the selected one
            if (e.Button == MouseButtons.Right)
            {
                int clickedItemIndex = offers.IndexFromPoint(e.X, e.Y);
                // IndexFromPoint returns a negative value over empty space, so a right-click there
                // keeps the previous selection.
                if (clickedItemIndex >= 0)
                {
                    offers.SelectedIndex = clickedItemIndex;
                }
            }
        }

        private void canAccessEmail_CheckedChanged(object sender, EventArgs e)
        {
            // if we arent finished loading, we dont want to prod the service
            if (!finishedLoading)
                return;

            try
            {
                this.Cursor = Cursors.WaitCursor;
                manageDomain.SetMemberEmailAccess(this.Text, this.canAccessEmail.Checked);
                this.Cursor = Cursors.Default;
            }
            catch (Exception ex)
            {
                // Reverting Checked raises CheckedChanged again. Clearing the flag first makes
                // that call return at once, so the service isn't called a second time and the box
                // shows its value from before the click.
                finishedLoading = false;
                this.canAccessEmail.Checked = !this.canAccessEmail.Checked;
                finishedLoading = true;
                this.Cursor = Cursors.Default;
                ExceptionDetail detail = new ExceptionDetail(ex);
                ShowMessage(
                    "Error Updating Email Access",
                    string.Format("Unable to update email access; {0}", detail.Message),
                    MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
    }
}
