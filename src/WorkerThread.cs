using System;
using System.IO;
using System.Text;
using System.Threading;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Configuration;

namespace Ixronor.Domains.Sdk.ManageDomain
{
	/// <summary>
	/// Runs one slow service operation per call on a new thread and marshals every control read or
	/// write back to the GUI thread through Invoke. Each public starter stores its arguments in
	/// instance fields that the thread method reads, so starting a second operation on the same
	/// instance before the first finishes lets it read the newer arguments.
	/// </summary>
	public class WorkerThread
	{
		#region Event Handling
		//delegates
		private delegate void ModifyDataGridViewRowHandler(DataGridViewRow item);
		private delegate void ModifyDataGridViewRowColorHandler(DataGridViewRow item, Color newBackgroundColor);
		private delegate void ModifyDataGridViewRowErrorTextHandler(DataGridViewRow item, string errorText);
		private delegate void ModifyControlTextHandler(string text);
		private delegate int GetCountHandler();
		private delegate DataGridViewRow GetDataGridViewRowHandler(int index);
		private delegate void SetComboBoxIndexHandler(int index);
        private delegate void SetComboBoxTagHandler(DomainInfo[] domains);
		private delegate void EnableMenuItemHandler(ToolStripItem item, bool value);
        private delegate void SetControlPropertyHandler(bool value);

		//event
        public event EventHandler<PercentCompleteEventArgs> PercentComplete;

        //trigger
        private void OnPercentComplete(object sender, PercentCompleteEventArgs e)
        {
            // Invoke blocks the worker until the handler has run on the GUI thread, so subscribers
            // always run on the GUI thread and progress events arrive in order.
            if (sync.InvokeRequired)
            {
                sync.Invoke(new EventHandler<PercentCompleteEventArgs>(OnPercentComplete), new object[] { sender, e });
            }
            else
            {
                if (PercentComplete != null)
                {
                    PercentComplete(sender, e);
                }
            }
        }

        //event
        public event EventHandler<ThreadExceptionEventArgs> ThreadException;

        //trigger
        private void OnThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Handlers run on the GUI thread, where they may show a MessageBox. Invoke keeps the
            // worker waiting until the handler returns.
            if (sync.InvokeRequired)
            {
                sync.Invoke(new EventHandler<ThreadExceptionEventArgs>(OnThreadException), new object[] { sender, e });
            }
            else
            {
                if (ThreadException != null)
                {
                    ThreadException(sender, e);
                }
            }
        }
		#endregion

		#region Fields
		private ManageDomainService manageDomain = null;
		private string domain = null;
		private DataGridView members = null;
		private Label totalMembers = null;
		private Control sync = null;
		private string file = null;
		private int percent = 0;
		private ComboBox domains = null;
		private BulkAction action = BulkAction.None;
		private bool value = false;
		private ContextMenuStrip menu = null;
		private string offer = null;
		private string memberName = null;
		private TextBox netId = null;
        private TextBox tbMemberName = null;
		private CheckBox emailAccess = null;
		private ListBox offers = null;
		private string[] offersToCheck = null;
        private List<string> excludeMembers = null;
		#endregion

		#region Public Methods
		/// <summary>
		/// Allows this object to post updates to the GUI thread.
		/// </summary>
		/// <param name="syncControl">Control on the GUI thread</param>
		public WorkerThread(Control syncControl)
		{
			// This constructor leaves manageDomain and domain null, so only operations that never
			// call the service should be started on an instance built this way.
			this.sync = syncControl;
		}


		/// <summary>
		/// Allows this object to post updates to the GUI thread.
		/// </summary>
		/// <param name="syncControl">Control on the GUI thread</param>
		/// <param name="manageDomain">ManageDomainService object use for all requests to the Subscription Services API Gateway</param>
		/// <param name="domain">Subscription Services domain name</param>
		public WorkerThread(Control syncControl, ManageDomainService manageDomain, string domain)
		{
			this.sync = syncControl;
			this.manageDomain = manageDomain;
			this.domain = domain;
		}

        /// <summary>
        /// Start a thread to delete members, and make callbacks to the UI thread to update the DataGridView.
        /// </summary>
        /// <param name="members">DataGridView containing the selected members to be deleted</param>
        public void DeleteMembers(DataGridView members, string[] excludeMembers, Label totalMembers)
        {
            this.members = members;
            this.totalMembers  = totalMembers;
            // The list is always created, so an exclude array of null means nothing is excluded
            // rather than causing a null reference in the thread.
            this.excludeMembers = new List<string>();
            if (excludeMembers != null)
            {
                this.excludeMembers.AddRange(excludeMembers);
            }
            Thread thread = new Thread(new ThreadStart(DeleteMembersThread));
            thread.Start();
        }

		/// <summary>
		/// Start a thread to export domain members, and make callbacks to the UI thread to update a ProgressBar.
		/// </summary>
		/// <param name="filepath">File to export to</param>
		public void ExportMemberList(string filepath)
		{
			this.file = filepath;
			Thread thread = new Thread(new ThreadStart(ExportMemberListThread));
			thread.Start();
		}

		/// <summary>
		/// Start a thread to enumerate a list of domains the authenticating user is a domain administrator for, and make callbacks to the UI thread to update a ComboBox.
		/// </summary>
		public void EnumerateDomains(ComboBox domains)
		{
			this.domains = domains;
			Thread thread = new Thread(new ThreadStart(EnumerateDomainsThread));
			thread.Start();
		}

		/// <summary>
		/// Start a thread to perform the specified action on members, and make callbacks to the UI thread to update the DataGridView.
		/// </summary>
		/// <param name="members">DataGridView containing the selected members to be updated</param>
		/// <param name="action">Action to be performed (EmailAccess, ProvisionOffer, DeprovisionOffer)</param>
		/// <param name="value">True to grant email access; false to revoke</param>
		/// <param name="offer">Offer to be provisioned/deprovisioned</param>
		public void BulkUserAction(DataGridView members, BulkAction action, bool value, string offer)
		{
			this.members = members;
			this.action = action;
			this.value = value;
			this.offer = offer;
			Thread thread = new Thread(new ThreadStart(BulkUserActionThread));
			thread.Start();
		}

		/// <summary>
		/// Start a thread to discover API access for specified domain.
		/// </summary>
		public void DiscoverApiAccess(ContextMenuStrip menu, string offer)
		{
			this.menu = menu;
			this.offer = offer;
			Thread thread = new Thread(new ThreadStart(DiscoverApiAccessThread));
			thread.Start();
		}

		/// <summary>
		/// Start a thread to load member properties for the specified member, and make callbacks to the UI thread to update a TextBox, CheckBox and ListBox.
		/// </summary>
		public void LoadMemberProperties(string memberName, TextBox tbMemberName, TextBox netId, CheckBox emailAccess, ListBox offers, string[] offersToCheck, bool hasOfferAccess)
		{
			this.memberName = memberName;
			this.emailAccess = emailAccess;
			this.netId = netId;
			this.tbMemberName = tbMemberName;
			this.offers = offers;
			this.offersToCheck = offersToCheck;
			this.value = hasOfferAccess;
			Thread thread = new Thread(new ThreadStart(LoadMemberPropertiesThread));
			thread.Start();
		}

		public void UpdateMemberCount(Label memberCount)
		{
			this.totalMembers = memberCount;
			Thread thread = new Thread(new ThreadStart(UpdateMemberCountThread));
			thread.Start();
		}
		#endregion
		
		#region Private Methods
        /// <summary>
        /// Delete the selected members (from DataGridView) from the domain.
        /// </summary>
        private void DeleteMembersThread()
        {
            try
            {
                // complete keeps the starting selection size as the percentage denominator, while
                // total shrinks as rows leave the selection.
                int complete = this.GetSelectedRowsCount();
                int total = complete;

                int percent = 1;
                bool hasErrors = false;

                // The index only advances when a row stays selected. A deleted row is removed from
                // the grid, so the next row moves down to the same index.
                for (int i = 0; i < total; )
                {
                    DataGridViewRow item = this.GetSelectedRow(i);

                    //username to delete
                    string username = item.Cells[0].Value.ToString();

                    try
                    {
                        // The username is lower-cased before the lookup, so the exclude list must
                        // hold lower-case names for the match to work.
                        if (this.excludeMembers.Contains(username.ToLower()))
                        {
                            this.UpdateDataGridViewErrorText(item, "Cannot delete administrator!");
                            i++; //the row stays in the selection, so move past it
                            continue;
                        }

                        //delete user from domain
                        this.manageDomain.DeleteMember(username);

                        // Each successful delete shrinks the selection by one row, so the loop
                        // bound must shrink too. Otherwise GetSelectedRow would index past the
                        // end.
                        total--; //decrement total

                        //remove from grid
                        this.RemoveDataGridViewRow(item);
                    }
                    catch (Exception e)
                    {
                        i++; //just to avoid *flow errors (since total will decrement and this for loop will never end)
                        hasErrors = true;
                        ExceptionDetail info = new ExceptionDetail(e);

                        //if an exception was caught, update the error text for the row, and skip moving it to the bottom
                        this.UpdateDataGridViewErrorText(item, info.Message);
                    }
                    finally
                    {
                        // percent counts attempts, not deletions, so it reaches complete after the
                        // last row. For example, with 4 rows the events report 25, 50, 75 and 100.
                        this.OnPercentComplete(this, new PercentCompleteEventArgs((double)percent++ / complete * 100, hasErrors));
                    }
                }

                //update member count
                this.UpdateMemberCountThread();

                //if any users failed, throw a new exception to be printed in an error MessageBox
                if (hasErrors)
                {
                    // This is thrown inside the outer try, so it reaches the GUI only as a
                    // ThreadException event once the member count has been refreshed.
                    throw new WorkerThreadException("Failed to delete one or more members.\r\nView the members grid for more details.");
                }
            }
            catch (Exception e)
            {
                this.OnThreadException(this, new ThreadExceptionEventArgs(new ExceptionDetail(e)));
            }
        }
		/// <summary>
		/// Export all members of the domain to CSV file.
		/// </summary>
		private void ExportMemberListThread()
		{
            // A missing or unparsable setting leaves isSendNetId false, so the NetID column is
            // written only when the setting reads true.
            string strSendUserNetId = ConfigurationManager.AppSettings["ExportMemberNetIdInCsvFile"];
            bool isSendNetId = false;
            bool.TryParse(strSendUserNetId, out isSendNetId);

			try
			{
				// Progress starts at 0, so transformedPercent later equals 1 and the loop scales
				// memberIndex / memberCount straight to 0 through 100.
				percent = 0;

				StreamWriter writer = null;

				String outputStr = "";
				
				try
				{
					//open the file
                    writer = new StreamWriter(new FileStream(file, FileMode.Create, FileAccess.Write, FileShare.Read), Encoding.UTF8);

					// Write Header Information for file
                    outputStr = "Action, Membername, Password, ResetPassword, Personal2_CS.Name.First, Personal2_CS.Name.Last, Personal_CS.LangPreference";
                    // The extra header column must stay in step with the extra value that is
                    // appended to each row when isSendNetId is set.
                    if (isSendNetId) outputStr += ", NetID";
					writer.WriteLine(outputStr);
					writer.WriteLine("; CSV file generated on {0} for {1}", DateTime.Now.ToString(), domain);
					writer.WriteLine("; Lines that begin with a semi-colon (';') are treated as comments.");
					writer.WriteLine("; The first row MUST define the column names of the data.  Columns can appear in any order.");
					writer.WriteLine("; The Action column is required.  Valid values are:");
					writer.WriteLine(";\t\tAdd - Adds new members to the domain.  Membername and profile columns are required, Offers column is optional.");
					writer.WriteLine(";\t\tUpdate - Updates existing members profile properties.  Membername and profile columns are required, Offers column is optional.");
					writer.WriteLine(";\t\tDelete - Deletes existing members from a domain.  Membername column required.");
					writer.WriteLine(";\t\tProvisionOffer - Applies the specified offer(s) to members in the domain.  Membername and Offers column required.");
					writer.WriteLine(";\t\tDeprovisionOffer - Removes the specified offer(s) from members in the domain.  Membername and Offers column required.");
					writer.WriteLine(";\t\tResetPassword - Resets the password for the specified members to a new, or generated password.  Membername column required.  Password and ResetPassword columns are optional.");
					writer.WriteLine("; Note that any CSV file for import can use one or more Actions, but the columns required for each Action must be defined and values supplied.");
					writer.WriteLine(";     For example, to use Add and ProvisionOffer in one CSV file, the columns required by both the Add and ProvisionOffer verbs must be defined in the CSV file.");
					writer.WriteLine("; All supported properties (columns) can be found in the SDK documentation.");
					writer.WriteLine("; Values that contain whitespace should be wrapped in double (\" \") or single (' ') quotes.");
					writer.WriteLine("; Global properties can, optionally, be defined prior to the actual data rows.");
					writer.WriteLine("; Global properties appear in the form of ColumnName=value.");
					writer.WriteLine(";");
					writer.WriteLine("; Global Properties (examples - currently commented-out) :");
					writer.WriteLine("; ResetPassword=true");
					writer.WriteLine("; Personal_CS.LangPreference=1033");
					writer.WriteLine("; Note that Global Properties serve as the default value for a column, but are overridden by a column value specified in a row.");
					writer.WriteLine(";");
					writer.WriteLine("; Data rows:");

					string paginationMember = null;
					// The count is read once before paging starts. If members are added while the
					// export runs, the computed percentage can pass 100, and
					// PercentCompleteEventArgs caps it there.
					int memberCount = manageDomain.GetMemberCount(domain);
					int memberIndex = 1;
					string[] members;
					//loop until all members are enumerated
					do
					{
						//enumerate 500 domain members
                        members = manageDomain.EnumerateMembers(domain, paginationMember);
						// With percent at 0 this equals 1. For example, member 250 of 1000 reports
						// 250 / 1000 * 100 * 1 + 0 = 25.
						double transformedPercent = (((double)(100 - percent)) / 100);

						//write entries to CSV file
                        string netId = "";
						for (int i = 0; i < members.Length; i++)
						{
                            outputStr = "";
                            netId = "";
                            // This writes one Add row per member with the name as the only value.
                            // Password, ResetPassword set to false, and the name and language
                            // columns are left empty to match the header.
                            outputStr = string.Format("Add, {0}, , false, , ,", members[i]);
                            if (isSendNetId)
                            {
                                // This is one extra service call per member, so exporting with
                                // NetID costs a round trip for every row.
                                netId = manageDomain.MemberNameToNetId(members[i]);
                                outputStr = outputStr + "," + netId;
                            }
							writer.WriteLine(outputStr);
							double newPercent = (((double)memberIndex) / memberCount) * 100 * transformedPercent + percent;
							OnPercentComplete(this, new PercentCompleteEventArgs(newPercent));
							memberIndex++;
						}

						//update pagination
						if (members.Length > 0)
						{
							// The last name of the page is passed back as the starting point for
							// the next request. This assumes the service returns the names after
							// that member.
							paginationMember = members[members.Length - 1];
						}
					}
                    while (members.Length == 500); //will increment by 1, and every 500 thereafter
				}
				finally
				{
					// The writer is closed even when a service call throws, so the partial file is
					// flushed and released before the error event is raised.
					if (writer != null)
					{
						writer.Close();
					}
				}
			}
			catch (Exception e)
			{
				//if an exception was caught, raise an event.
				OnThreadException(this, new ThreadExceptionEventArgs(new ExceptionDetail(e)));
			}
		}

		/// <summary>
		/// Get a list of domains in the Subscription Services where the authenticating user/certificate is the domain administrator.
		/// </summary>
		private void EnumerateDomainsThread()
		{
			try
			{
                //clean the ComboBox
                ClearComboBox();

                //reset percent
                percent = 0;

				//call API to enumerate domains
                DomainInfo[] domains = manageDomain.EnumerateDomains();

				//sort the returned domains by name
                Array.Sort(domains, new DomainStateComparer());

				// With percent at 0 this is 1. For example, 4 domains report 25, 50, 75 and 100.
				double transformedPercent = (((double)(100 - percent))/100);

				//insert the domain names in the combobox
                if (domains.Length > 0)
				{
                    for (int i = 0; i < domains.Length; i++)
					{
						//fnd domain names
                        AddComboBoxItem(domains[i].domainName);

						//notify the main thread with our progress
						double newPercent = (((double)(i+1))/ domains.Length) * 100 * transformedPercent + percent;
						OnPercentComplete(this, new PercentCompleteEventArgs(newPercent));
					}
                    // Set ComboBox.Tag.
                    SetComboBoxTag(domains);
				}
				else
				{
					// With no domains, the loop never reports progress, so the bar is completed
					// here instead.
					OnPercentComplete(this, new PercentCompleteEventArgs(100));
				}

				// The count is read back from the control, so the fallback message also appears
				// when the box was already empty.
				if (GetComboBoxCount() == 0)
				{
					SetComboBoxText("The user or certificate is not an administrator for any domain(s).");
				}
				else
				{
					SetComboBoxIndex(0);
				}
			}
			catch (Exception e)
			{
				OnThreadException(this, new ThreadExceptionEventArgs(new ExceptionDetail(e)));
			}
		}
		
		/// <summary>
		/// Perform bulk operation of the specified action on the selected members in the grid.
		/// </summary>
		private void BulkUserActionThread()
		{
			try
			{
			//first record the number of rows for calculation of percentage
			int complete = this.GetSelectedRowsCount();

			bool hasErrors = false;
			string errorStr = string.Empty;
			for (int i = 0; i < complete; i++)
			{
				//get the current row for targetting of UI updates
				DataGridViewRow item = this.GetSelectedRow(i);

				//set action throughout bulk action, user name
				string user = item.Cells[0].Value.ToString();
                
				// The message prefix is set before the service call, so a failure keeps the
				// context of the action that was attempted.
				string errorPrefix = string.Empty;

				try
				{
					//based on the requested action, select the service method to use
					switch (action)
					{
						case BulkAction.EmailAccess:
							// BulkAction.None matches no case, so the row is cleared of errors
							// without any service call.
							errorPrefix = String.Format("Error in setting Email Access to [{0}] for user {1}: Reason: \r\n", value, user);
							manageDomain.SetMemberEmailAccess(user, value);
							break;
						case BulkAction.ProvisionOffer:
							errorPrefix = String.Format("Error in Provisioning Offer [{0}] for user {1}: Reason: \r\n", offer, user);
							manageDomain.ProvisionOffer(user, offer);
							break;
						case BulkAction.DeprovisionOffer:
							errorPrefix = String.Format("Error in Deprovisioning Offer [{0}] for user {1}: Reason: \r\n", offer, user);
							manageDomain.DeprovisionOffer(user, offer);
							break;
					}

					//if we get here, success!  Clear any errors.
					UpdateDataGridViewErrorText(item, string.Empty);
				}
				catch (Exception e)
				{
					//record an error has occurred.
					hasErrors = true;

					ExceptionDetail info = new ExceptionDetail(e);
					string error = info.Message;

					// ErrorCode may be missing or not a number. TryParse then leaves 0, which
					// matches no case, so the generic message is kept.
					int errorCode = 0; //some errors dont have codes - so, init to 0 to avoid no-default-case missing
					int.TryParse(info.ErrorCode, out errorCode);

					switch (errorCode)
					{
						case 9005:
                            // The message carries an escaped inner ErrorMessage element. Twenty is
                            // the length of that opening marker, so start points just past it.
                            int start = error.IndexOf("&lt;ErrorMessage&gt;");
                            int last = error.Length ;
                            if (start >= 0) { start = start + 20; last = error.IndexOf("&lt;/ErrorMessage&gt;", start); }
                            // If the closing marker is missing, IndexOf returns -1, which is less
                            // than start, so the "details unknown" text is used.
                            if (last > start && start != -1)
                                error = "Subscription Services Error: " + error.Substring(start, last - start);
                            else
                                error = "Subscription Services Error. (details unknown)";
                            if (error.Contains("Cannot exceed max ownership for the offering"))
                            {
                                error = "Subscription Services Error: User is already provisioned for this offer.";
                            }
							break;

						//User is not provisioned for offer.
						case 9001:
							error = "User is not provisioned for this offer.";
							break;

						//3020 - Offer not associated with the domain.
						case 3020:
							error = "Offer not associated with the domain.";
							break;
					}

					// errorStr is overwritten for each failing row, so the exception raised at the
					// end carries only the last error. The full per-row messages stay in the grid.
					errorStr = errorPrefix + error;

					//update the current row
					UpdateDataGridViewErrorText(item, errorStr);
				}

				//update percent
				OnPercentComplete(this, new PercentCompleteEventArgs(((double)(i + 1)) / complete * 100, action, hasErrors));
			}

			//if an error occurred, throw an exception to the main thread
			if (hasErrors)
			{
				string exceptionMessage = "\r\n" + errorStr;
				throw new WorkerThreadException(exceptionMessage);
			}
			}
			catch (Exception e)
			{
				// The action is passed with the exception so the handler can tell which bulk
				// operation failed.
				OnThreadException(this, new ThreadExceptionEventArgs(new ExceptionDetail(e), action));
			}
		}

		/// <summary>
		/// Specify a dummy user in the selected domain, and call all API's with the selected offer to determine what
		/// API's / offers / etc. is available to the authenticating user.
		/// By specifying a dummy user we avoid affecting any actual users in the target domain.
		/// </summary>
		private void DiscoverApiAccessThread()
		{
			// Each probe expects the service to reject this user. Only the SOAP fault code tells
			// whether the operation is permitted, so a call that succeeds leaves the menu item
			// unchanged.
			string user = string.Format("hopefully-this-user-doesnt-exist@{0}", domain);

			try
			{
			try
			{
				//call with dummy user
				manageDomain.SetMemberEmailAccess(user, true);
			}
			catch (System.Web.Services.Protocols.SoapException e)
			{
				ExceptionDetail info = new ExceptionDetail(e);
				// Any fault other than NotPermittedForDomain, such as an unknown member, means the
				// call was allowed, so the item stays enabled.
				EnableMenuItem(this.menu.Items[0], !info.IsError(DomainError.NotPermittedForDomain));
			}

			try
			{
				//call with dummy user
				manageDomain.ResetPassword(user, "DI63hj%#", false); //do not force password change
			}
			catch (System.Web.Services.Protocols.SoapException e)
			{
				ExceptionDetail info = new ExceptionDetail(e);
				EnableMenuItem(this.menu.Items[1], !info.IsError(DomainError.NotPermittedForDomain));
			}

			try
			{
				//only check if the provisioning offer is set
				if (!string.IsNullOrEmpty(offer))
				{
				//call with dummy user
				manageDomain.ProvisionOffer(user, offer);
			}
				else
				{
					EnableMenuItem(this.menu.Items[3], false);
			}
			}
			catch (System.Web.Services.Protocols.SoapException e)
			{
				ExceptionDetail info = new ExceptionDetail(e);
				// For offers the deciding fault is InvalidOffer, not a permissions fault.
				EnableMenuItem(this.menu.Items[3], !info.IsError(DomainError.InvalidOffer));
			}

			try
			{
				//only check if the deprovisioning offer is set
				if (!string.IsNullOrEmpty(offer))
				{
				//call with dummy user
				manageDomain.DeprovisionOffer(user, offer);
			}
				else
				{
					EnableMenuItem(this.menu.Items[4], false);
				}
			}
			catch (System.Web.Services.Protocols.SoapException e)
			{
				ExceptionDetail info = new ExceptionDetail(e);
                EnableMenuItem(this.menu.Items[4], !info.IsError(DomainError.InvalidOffer));
			}
			}
			catch (Exception e)
			{
				// A failure that is no SOAP fault, such as an unreachable service, ends the probes
				// and is reported instead of ending the application.
				OnThreadException(this, new ThreadExceptionEventArgs(new ExceptionDetail(e)));
			}
		}

		/// <summary>
		/// Load members properties for the selected domain, and possibly for the selected offer.
		/// This method queries Membername, NetId, EmailAccess, and (optionally) offers that user
		/// is provisioned for and/or available offers for provisioning.
		/// </summary>
		private void LoadMemberPropertiesThread()
		{
			StringBuilder errorList = new StringBuilder();

			//Get Member Name.
            this.UpdateMemberNameTextbox(memberName);


			//Get NetId.
			try
			{
				// Each property is fetched in its own try, so one failure still lets the later
				// fields load. The errors are collected and reported together.
				string netId = manageDomain.MemberNameToNetId(memberName);
				this.UpdateTextbox(netId);
			}
			catch (Exception e)
			{
				errorList.Append(String.Format("Error getting NetID for '{0}'; {1}\r\n", memberName, e.Message));
			}

			//Get Email access.
			try 
			{
				MemberInfo memberInfo = manageDomain.GetMemberInfo(memberName);
                // The checkbox shows access allowed, which is the inverse of IsBlockedMail.
                this.UpdateCheckbox(!memberInfo.IsBlockedMail);
			}
			catch (Exception e)
			{
				errorList.Append(String.Format("Error getting Member info for '{0}'; {1}\r\n", memberName, e.Message));
			}

			//Check offers.
			if (value == true)
			{
				for (int i = 0; i < offersToCheck.Length; i++)
				{
					try
					{
						bool hasOffer = manageDomain.MemberHasSubscription(memberName, offersToCheck[i]);
						
						if (hasOffer == true)
						{
							this.AddItemToListBox(offersToCheck[i]);
						}
					}
					catch (Exception e)
					{
						ExceptionDetail info = new ExceptionDetail(e);
						if (info.IsSoapException == true)
						{
							// An InvalidOffer fault is taken to mean the member has no such offer,
							// so it is skipped silently and not listed as an error.
							if (String.Equals(info.ErrorEnum, "InvalidOffer", StringComparison.InvariantCultureIgnoreCase) == false)
							{
								this.AddItemToListBox(String.Format("Error checking for offer {0}; {1}", offersToCheck[i], info.ErrorEnum));
							}
						}
						else
						{
							this.AddItemToListBox(String.Format("Error checking for offer {0}; {1}", offersToCheck[i], e.Message));
						}
					}
				}
			}

			if (errorList.Length > 0)
			{
				//Simulate a thread exception is we accumulated any import errors.
				OnThreadException(this, new ThreadExceptionEventArgs(new ExceptionDetail(new WorkerThreadException(errorList.ToString()))));
			}

			//Finish by setting the progress bar to complete regardless.
			OnPercentComplete(this, new PercentCompleteEventArgs(100));
		}

		private void UpdateMemberCountThread()
		{
			// Refreshing the count is best effort. A failure leaves the label unchanged and raises
			// no event.
			try
			{
				int count = manageDomain.GetMemberCount(domain);
				UpdateLabelText(count.ToString());
			}
			catch
			{
			}
		}

		private void ClearDataGridView()
		{
			if (members.InvokeRequired)
			{
				members.Invoke(new MethodInvoker(ClearDataGridView));
			}
			else
			{
				members.Rows.Clear();
			}
		}
		private void AddDataGridViewRow(DataGridViewRow item)
		{
			if (members.InvokeRequired)
			{
				members.Invoke(new ModifyDataGridViewRowHandler(AddDataGridViewRow), new object[] { item });
			}
			else
			{
				members.Rows.Add(item);
			}
		}
		private void RemoveDataGridViewRow(DataGridViewRow item)
		{
			if (members.InvokeRequired)
			{
				members.Invoke(new ModifyDataGridViewRowHandler(RemoveDataGridViewRow), new object[] { item });
			}
			else
			{
				members.Rows.Remove(item);
			}
		}
		private void UpdateDataGridViewRowColor(DataGridViewRow item, Color newBackgroundColor)
		{
			if (members.InvokeRequired)
			{
				members.Invoke(new ModifyDataGridViewRowColorHandler(UpdateDataGridViewRowColor), new object[] { item, newBackgroundColor});
			}
			else
			{
				item.InheritedStyle.BackColor = newBackgroundColor;
			}
		}
		private void UpdateDataGridViewErrorText(DataGridViewRow item, string errorText)
		{
			if (members.InvokeRequired)
			{
				members.Invoke(new ModifyDataGridViewRowErrorTextHandler(UpdateDataGridViewErrorText), new object[] { item, errorText });
			}
			else
			{
				item.ErrorText = errorText;
			}
		}
		private int GetItemsCount()
		{
			if (members.InvokeRequired)
			{
				return (int)members.Invoke(new GetCountHandler(GetItemsCount));
			}
			else
			{
				return members.Rows.Count;
			}
		}
		private int GetSelectedRowsCount()
		{
			if (members.InvokeRequired)
			{
				return (int)members.Invoke(new GetCountHandler(GetSelectedRowsCount));
			}
			else
			{
				return members.SelectedRows.Count;
			}
		}

		private DataGridViewRow GetSelectedRow(int index)
		{
			if (members.InvokeRequired)
			{
				return members.Invoke(new GetDataGridViewRowHandler(GetSelectedRow), index) as DataGridViewRow;
			}
			else
			{
				return members.SelectedRows[index];
			}
		}

		private void UpdateLabelText(string text)
		{
			if (totalMembers.InvokeRequired)
			{
				totalMembers.Invoke(new ModifyControlTextHandler(UpdateLabelText), new object[] { text });
			}
			else
			{
				string[] counts = totalMembers.Text.Split(new char[] { '/' });
				// The label must already hold "current / total", because counts[1] throws on any
				// text without a slash. Only the part before the slash is replaced.
				totalMembers.Text = string.Format("{0} / {1}", text, counts[1].Trim());
			}
		}

		private void ClearComboBox()
		{
			if (domains.InvokeRequired)
			{
				domains.Invoke(new MethodInvoker(ClearComboBox));
			}
			else
			{
				domains.Items.Clear();
			}
		}
		private void AddComboBoxItem(string text)
		{
			if (domains.InvokeRequired)
			{
				domains.Invoke(new ModifyControlTextHandler(AddComboBoxItem), new object[] { text });
			}
			else
			{
				domains.Items.Add(text);
			}
		}
		private void SetComboBoxIndex(int index)
		{
			if (domains.InvokeRequired)
			{
				domains.Invoke(new SetComboBoxIndexHandler(SetComboBoxIndex), new object[] { index });
			}
			else
			{
				domains.SelectedIndex = index;
			}
		}
        private void SetComboBoxTag(DomainInfo[] domains)
		{
			if (this.domains.InvokeRequired)
			{
                this.domains.Invoke(new SetComboBoxTagHandler(SetComboBoxTag), new object[] { domains });
			}
			else
			{
                this.domains.Tag = domains;
			}
		}
		private void SetComboBoxText(string text)
		{
			if (domains.InvokeRequired)
			{
				domains.Invoke(new ModifyControlTextHandler(SetComboBoxText), new object[] { text });
			}
			else
			{
				domains.Text = text;
			}
		}
		private int GetComboBoxCount()
		{
			if (this.domains.InvokeRequired)
			{
				return (int)this.domains.Invoke(new GetCountHandler(GetComboBoxCount));
			}
			else
			{
				return this.domains.Items.Count;
			}
		}

		private void UpdateTextbox(string text)
		{
			if (netId.InvokeRequired)
			{
				netId.Invoke(new ModifyControlTextHandler(UpdateTextbox), new object[] { text });
			}
			else
			{
				netId.Text = text;
			}
		}

		private void UpdateMemberNameTextbox(string text)
		{
            if (tbMemberName.InvokeRequired)
            {
                tbMemberName.Invoke(new ModifyControlTextHandler(UpdateMemberNameTextbox), new object[] { text });
            }
            else
            {
                tbMemberName.Text = text;
            }
		}

		private void AddItemToListBox(string item)
		{
			if (offers.InvokeRequired)
			{
				offers.Invoke(new ModifyControlTextHandler(AddItemToListBox), new object[] { item });
			}
			else
			{
				offers.Items.Add(item);
			}
		}

		private void UpdateCheckbox(bool checkedState)
		{
			if (emailAccess.InvokeRequired)
			{
				emailAccess.Invoke(new SetControlPropertyHandler(UpdateCheckbox), new object[] { checkedState});
			}
			else
			{
				emailAccess.Checked = checkedState;
			}
		}

		private void EnableMenuItem(ToolStripItem item, bool value)
		{
			if (sync.InvokeRequired)
			{
				sync.Invoke(new EnableMenuItemHandler(EnableMenuItem), new object[] { item, value });
			}
			else
			{
				item.Enabled = value;
				// The previous Tag must be a string or null, because any other type becomes null
				// here. The menu text key and the enabled state are kept together.
				item.Tag = new ContextMenuInfo(item.Tag as string, value);
			}
		}
		#endregion
	}

	/// <summary>
	/// Subclass of EventArgs which serves to be the argument for our events.
	/// This is required by .NET for custom event arguments.
	/// </summary>
	public class PercentCompleteEventArgs : EventArgs
	{
		private readonly double percent;
		private readonly BulkAction action;
		private readonly bool hasErrors;

		/// <summary>
		/// Initialize a new instance of the PercentCompleteEventsArg class.
		/// </summary>
		/// <param name="percent">Percent complete (between 0 and 100)</param>
		public PercentCompleteEventArgs(double percent)
		{
			//record percent complete which should be between 1 and 100.
			this.percent = (percent <= 100) ? percent : 100;
			this.action = BulkAction.None; //make it clear that we aren't responding to an action
		}

		/// <summary>
		/// Initialize a new instance of the PercentCompleteEventsArg class.
		/// </summary>
		/// <param name="percent">Percent complete (between 0 and 100)</param>
		/// <param name="hasErrors">True if any errors occurred for the current set; false otherwise.</param>
		public PercentCompleteEventArgs(double percent, bool hasErrors)
			: this(percent)
		{
			this.hasErrors = hasErrors;
		}

		/// <summary>
		/// Initialize a new instance of the PercentCompleteEventArgs class.
		/// </summary>
		/// <param name="percent">Percent complete (between 0 and 100)</param>
		/// <param name="action">Action the thread is currently performing (for BulkUserAction)</param>
		public PercentCompleteEventArgs(double percent, BulkAction action)
			: this(percent)
		{
			this.action = action;
		}

		/// <summary>
		/// Initialize a new instance of the PercentCompleteEventArgs class.
		/// </summary>
		/// <param name="percent">Percent complete (between 0 and 100)</param>
		/// <param name="action">Action the thread is currently performing (for BulkUserAction)</param>
		/// <param name="hasErrors">True if any errors occurred for the current set; false otherwise.</param>
		public PercentCompleteEventArgs(double percent, BulkAction action, bool hasErrors)
			: this(percent, action)
		{
			this.hasErrors = hasErrors;
		}

		/// <summary>
		/// Percent complete (from 0 to 100)
		/// </summary>
		public double Percent
		{
			get
			{
				return percent;
			}
		}

		/// <summary>
		/// Action the thread is currently performing (for BulkUserAction)
		/// </summary>
		public BulkAction Action
		{
			get
			{
				return action;
			}
		}

		public bool HasErrors
		{
			get
			{
				return hasErrors;
			}
		}
	}
}
