/*
 * Runs a CSV-driven member import on a background thread, applying each row to a
 * ManageDomainService and writing one timestamped entry per outcome to a log file beside the
 * input. ParseFile stores the path and starts the worker. The worker reads the first line as the
 * header, then for each later line it skips comments and blank lines, collects name=value global
 * properties, or parses a data row and dispatches on its Action column to a handler. Handlers read
 * values with the row's own non-empty columns overriding earlier globals, and share the skipped
 * and error counters by reference. RowCompleted fires after each data row and FileCompleted once
 * at the end, both on the worker thread, while Cancel stops the loop through a lock-guarded flag.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Threading;
using System.IO;
using System.Text.RegularExpressions;
using System.Configuration;
using System.Security.Cryptography;
using System.Web.Services.Protocols;

namespace Ixronor.Domains.Sdk.ManageDomain
{
    public class CsvParser : IDisposable
    {
        #region Fileds

        /// <summary>
        /// Guards the quit flag and the log path, which both the worker thread and calling threads
        /// read or write through the properties below.
        /// </summary>
        private Object syncLock = new Object();
        /// <summary>
        /// Every action handler calls this service; it is supplied by the constructor and is not
        /// disposed by this class.
        /// </summary>
        private ManageDomainService manageDomain;
        private static Regex globalPropsRegex = new Regex("^([a-zA-Z0-9\\._-]+)=([^\\r\\n]+)$", RegexOptions.Compiled | RegexOptions.Singleline);
        /// <summary>
        /// The alphabet for generated passwords, read once from the PasswordCharacters application
        /// setting when the type is first used.
        /// </summary>
        private static char[] passwordChars = ConfigurationManager.AppSettings["PasswordCharacters"].ToCharArray();
        /// <summary>
        /// One generator shared by all instances and used only by GeneratePassword(int).
        /// </summary>
        private static RandomNumberGenerator rng = RandomNumberGenerator.Create();
        /// <summary>
        /// Emptied when a file's import starts and filled as name=value lines are read, so a global
        /// property applies only to rows that come after it in the same file. A repeated name throws
        /// from Add and the line is counted as an error.
        /// </summary>
        private Dictionary<String, String> globalProps = new Dictionary<String, String>();

        /// <summary>
        /// Written by ParseFile before the worker starts and read by the worker to open the input.
        /// </summary>
        private String filePath;
        private String logPath;
        private Thread workerThread;
        private bool quit;
        private bool isDisposed = false;

        #endregion

        #region Events

        /// <summary>
        /// Handlers run on the worker thread and receive running totals after each data row.
        /// </summary>
        public event EventHandler<RowCompletedEventArgs> RowCompleted;
        /// <summary>
        /// Raised once per import from the worker's finally block, after the log is closed, whether
        /// the import finished, was canceled or failed.
        /// </summary>
        public event EventHandler<FileCompletedEventArgs> FileCompleted;

        #endregion

        #region Public Methods

        public CsvParser(ManageDomainService manageDomain)
        {
            this.manageDomain = manageDomain;
        }

        /// <summary>
        /// Set by the worker at the start of each import, so callers can read it from a
        /// FileCompleted handler or while the import runs.
        /// </summary>
        public String ResultLogPath
        {
            get
            {
                lock (syncLock) { return logPath; }
            }
            set
            {
                lock (syncLock) { logPath = value; }
            }
        }

        /// <summary>
        /// Private; Cancel sets it and the worker polls it once per loop pass.
        /// </summary>
        private bool Quit
        {
            get
            {
                lock (syncLock) { return quit; }
            }
            set
            {
                lock (syncLock) { quit = value; }
            }
        }

        /// <summary>
        /// Returns at once, with results arriving only through the events. Quit is cleared before
        /// the thread starts so a cancel left over from an earlier run does not stop this one.
        /// </summary>
        public void ParseFile(String filePath)
        {
            this.filePath = filePath;
            Quit = false;
            workerThread = new Thread(ParseFileWorker);
            workerThread.Start();
        }

        public void Cancel()
        {
            // Only sets the flag; the row being handled finishes first, and the worker stops at
            // the top of its next loop pass.
            Quit = true;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// The log name has day, month, year, hour, minute and second. For example "members.csv"
        /// at 14:05:09 on 3 March 2024 gives "members.csv_3-3-2024-14-5-9.log".
        /// </summary>
        private void ParseFileWorker()
        {
            // Stays null until the input opens and the log file is created; the outer handlers
            // check it before writing.
            StreamWriter log = null;
            globalProps.Clear();
            //open the input stream and and create/open the log file
            FileInfo f = new FileInfo(filePath);
            // Set before the input is opened so the path is known to FileCompleted even if opening
            // the input fails.
            ResultLogPath = Path.Combine(f.DirectoryName,
                String.Format("{0}_{1}-{2}-{3}-{4}-{5}-{6}.log",
                f.Name, DateTime.Now.Day, DateTime.Now.Month, DateTime.Now.Year,
                DateTime.Now.Hour, DateTime.Now.Minute, DateTime.Now.Second));

            // rowsProcessed counts every data row that reaches dispatch, including those also
            // counted as skipped or with errors; for example 5 data rows with one skip and one
            // error log totals 5, 1 and 1.
            int rowsProcessed = 0;//total number of rows processed
            int rowsSkipped = 0;//total number of rows skipped
            int rowsWithErrors = 0;//total number of rows encountered errors
            bool isRowProcessed = true;//flag to track that a row was processed

            //Execute Rows
            try
            {
                // FileShare.Read lets other readers open the input while the import runs.
                using (StreamReader input = new StreamReader(new FileStream(
                    filePath, FileMode.Open, FileAccess.Read, FileShare.Read)))
                {
                    log = new StreamWriter(new FileStream(ResultLogPath, FileMode.Create,
                        FileAccess.Write, FileShare.Read), Encoding.UTF8);
                    // Each entry reaches the file as it is written, so the log, opened with
                    // FileShare.Read, can be read by others during the import.
                    log.AutoFlush = true;
                    int lineNumber = 2;
                    String rowdata = input.ReadLine();
                    // An empty file, with no header line, and an input with only a header row both
                    // skip the loop and log zero totals.
                    String[] header = rowdata == null ? null : CsvDataRow.ParseHeaderRow(rowdata);
                    // The header is non-null inside the loop, since a file with no first line has
                    // no later lines either.
                    while (!input.EndOfStream)
                    {
                        try
                        {
                            isRowProcessed = true;
                            // Checked before each line is read, so cancellation takes effect
                            // between rows; Abort raises ThreadAbortException, which the inner
                            // catch passes on to the outer one that logs the cancel.
                            if (Quit)
                            {
                                Thread.CurrentThread.Abort();
                                return;
                            }
                            // Not null here because EndOfStream was false.
                            rowdata = input.ReadLine();
                            //skip comments and empty lines
                            if (rowdata.StartsWith(";") || String.IsNullOrEmpty(rowdata))
                            {
                                isRowProcessed = false;
                                continue;
                            }
                            //check if this is a global property
                            if (globalPropsRegex.IsMatch(rowdata))
                            {
                                Match m = globalPropsRegex.Match(rowdata);
                                // The dictionary uses the default case-sensitive comparer, so
                                // "offers=A" will not be found by lookups for "Offers".
                                globalProps.Add(m.Groups[1].Value.Trim(), m.Groups[2].Value.Trim());
                                isRowProcessed = false;
                                continue;
                            }
                            // The row's values are tied to the header's columns.
                            CsvDataRow row = CsvDataRow.Parse(rowdata, header);
                            // Action names match ignoring case under the invariant culture, so
                            // "add" and "ADD" both run AddNewMember.
                            if (row.Action.Equals("Add", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // Only Add receives the line number, because only its
                                // ResetPassword parse message reports it.
                                AddNewMember(row, log, lineNumber, ref rowsSkipped, ref rowsWithErrors);
                            }
                            else if (row.Action.Equals("Update", StringComparison.InvariantCultureIgnoreCase))
                            {
                                UpdateMember(row, log, ref rowsSkipped, ref rowsWithErrors);
                            }
                            else if (row.Action.Equals("Delete", StringComparison.InvariantCultureIgnoreCase))
                            {
                                DeleteMember(row, log, ref rowsSkipped, ref rowsWithErrors);
                            }
                            else if (row.Action.Equals("ProvisionOffer", StringComparison.InvariantCultureIgnoreCase))
                            {
                                // True makes a row with no offers a logged skip; Add and Update
                                // reach ProvisionOffer with false, where no offers is silent.
                                ProvisionOffer(row, true, log, ref rowsSkipped, ref rowsWithErrors);
                            }
                            else if (row.Action.Equals("DeprovisionOffer", StringComparison.InvariantCultureIgnoreCase))
                            {
                                DeprovisionOffer(row, log, ref rowsSkipped, ref rowsWithErrors);
                            }
                            else if (row.Action.Equals("ResetPassword", StringComparison.InvariantCultureIgnoreCase))
                            {
                                ResetPassword(row, log, ref rowsSkipped, ref rowsWithErrors);
                            }
                            else
                            {
                                // The member name goes through GetCredentialProperty so it can
                                // come from a global property as well as the row.
                                log.WriteLine(FormatLogEntry(
                                    "skipping {0}; Invalid action '{1}' specified. Expecting 'Add', 'Update', 'Delete', 'ProvisionOffer', 'DeprovisionOffer' or 'ResetPassword'.",
                                    GetCredentialProperty(row, "Membername"), row.Action));
                                rowsSkipped++;
                            }
                        }
                        catch (ThreadAbortException)
                        {
                            // Caught ahead of the general catch so a cancel is not logged and
                            // counted as a row error.
                            throw;
                        }
                        catch (Exception ex)
                        {
                            // Reached for failures in parsing or dispatch outside the handlers'
                            // own catches, such as a repeated global property name; the row still
                            // counts as processed.
                            log.WriteLine(FormatLogEntry("Unexpected exception occurred while parsing data at line {0}; {1}  Continuing...", lineNumber, ex.Message));
                            rowsWithErrors++;
                        }
                        finally
                        {
                            // Runs even after continue, which is why the comment and property
                            // branches clear the flag first; every line read counts for lineNumber.
                            lineNumber++;
                            if (isRowProcessed)
                            {
                                rowsProcessed++;
                                // Raised after the handler has updated the counters, so handlers
                                // see totals that include this row.
                                OnRowCompleted(rowsProcessed, rowsSkipped, rowsWithErrors);
                            }
                        }
                    }
                }
            }
            catch (ThreadAbortException) 
            {
                // The runtime rethrows ThreadAbortException at the end of this catch, but the
                // finally below still writes the totals and raises FileCompleted.
                log.WriteLine(FormatLogEntry("Member import canceled."));
            }
            catch (Exception ex)
            {
                // An input or log file that cannot be opened ends the import as one error, not the
                // process.
                if (log != null)
                {
                    log.WriteLine(FormatLogEntry("Unexpected exception occurred; {0}", ex.Message));
                }
                // Counted even when no log could be opened, so FileCompleted reports the failure.
                rowsWithErrors++;
            }
            finally
            {
                if (log != null)
                {
                    // The totals block is always the last text in the log.
                    log.WriteLine(String.Format("\r\nFinished!\r\n\r\nTotal Rows Processed:\t{0}\r\nTotal Rows Skipped:\t{1}\r\nTotal Rows With Errors:\t{2}",
                        rowsProcessed, rowsSkipped, rowsWithErrors));
                    log.Close();
                }
                // Raised after Close, so handlers can open the finished log file.
                OnFileCompleted(ResultLogPath, rowsProcessed, rowsSkipped, rowsWithErrors);
            }
        }

        protected void OnRowCompleted(int total, int skipped, int errors)
        {
            if (RowCompleted != null)
            {
                RowCompleted(this, new RowCompletedEventArgs(total, skipped, errors));
            }
        }

        protected void OnFileCompleted(String logPath, int total, int skipped, int errors)
        {
            if (FileCompleted != null)
            {
                FileCompleted(this, new FileCompletedEventArgs(logPath, total, skipped, errors));
            }
        }

        /// <summary>
        /// Only requests cancellation and does not wait for the worker, so an import can still be
        /// finishing when Dispose returns; with disposing false nothing is done besides setting the
        /// flag.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!isDisposed)
            {
                if (disposing)
                {
                    Cancel();
                }
                isDisposed = true;
            }
        }

        #endregion

        #region Helper Methods

        /// <summary>
        /// Starts from the global value, then replaces it with the row's column only when that
        /// column is present and non-empty. For example, with global Offers=A a row Offers of ""
        /// returns "A", "B" returns "B", and with neither set the result is null.
        /// </summary>
        private String GetCredentialProperty(CsvDataRow row, String name)
        {
            String retVal = null;
            // Look in global properties first
            if (globalProps.ContainsKey(name))
            {
                retVal = globalProps[name];
            }
            // Next look in the local profile properties - this will override global properties
            if (row.CredentialProperties.ContainsKey(name) && !String.IsNullOrEmpty(row.CredentialProperties[name]))
            {
                retVal = row.CredentialProperties[name];
            }
            return retVal;
        }

        private static String FormatLogEntry(String format, params Object[] args)
        {
            return FormatLogEntry(String.Format(format, args));
        }

        private static String FormatLogEntry(String message)
        {
            // Each entry is the current local time formatted by the current culture, a tab, then
            // the message.
            return String.Format("{0}:\t{1}", DateTime.Now.ToString(), message);
        }

        /// <summary>
        /// bool.TryParse accepts "True" or "False" in any case with surrounding whitespace, so a
        /// missing or other ResetPassword value makes the row a skip with no service call. Offers
        /// are provisioned only after the member is created. ProvisionOffer catches its own
        /// failures, so a row can log a successful add and also count offer skips or errors against
        /// the same counters.
        /// </summary>
        private void AddNewMember(CsvDataRow row, StreamWriter log, int lineNumber, ref int skipped, ref int errors)
        {
            bool resetPassword;
            bool generatedPassword = false;

            //Check to see if the New Member is to be required to change the password or not
            if (!bool.TryParse(GetCredentialProperty(row, "ResetPassword"), out resetPassword))
            {
                log.WriteLine(FormatLogEntry(
                    "Unable to parse column ResetPassword at line {0}; boolean values True or False are expected.", lineNumber));
                skipped++;
                return;
            }

            //Obtain the new member details
            String membername = GetCredentialProperty(row, "Membername");
            String password = GetCredentialProperty(row, "Password");
            if (String.IsNullOrEmpty(password))
            {
                //Generate a password instead
                password = GeneratePassword(membername);
                generatedPassword = true;
            }
            try
            {
                //Create the member or throw exception
                manageDomain.AddNewMemberWithProperties(membername, password, resetPassword, row.ProfileToPropertyArray(globalProps));

                //Log results
                if (!generatedPassword)
                {
                    log.WriteLine(FormatLogEntry("Successfully added member {0}", membername));
                }
                else
                {
                    // A generated password is reported only through this log line.
                    log.WriteLine(FormatLogEntry("Successfully added member {0} with password: {1}", membername, password));
                }

                //Provision the Offers (Services)
                ProvisionOffer(row, false, log, ref skipped, ref errors);
            }
            catch (SoapException se)
            {
                ExceptionDetail ex = new ExceptionDetail(se);
                // An existing member counts as a skip, not an error, so a file can be loaded again
                // without failing its earlier rows.
                if (ex.IsError(DomainError.ManagedMemberExists))
                {
                    //This is just a file load, you can safely skip records that already exist
                    log.WriteLine(FormatLogEntry("Skipping {0}; member already exists.", membername));
                    skipped++;
                }
                else
                {
                    log.WriteLine(FormatLogEntry(
                        "Error adding member {0}; {1}  Error Code: {2} - {3}",
                        membername, se.Message, ex.ErrorEnum, ex.ErrorCode));
                    errors++;
                }
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                log.WriteLine(FormatLogEntry("Unexpected exception while adding member {0}; {1}  Continuing...", membername, ex.Message));
                errors++;
            }
        }

        /// <summary>
        /// Updates the profile without first checking that the member exists, so a missing member
        /// surfaces as a service error rather than a skip; offers are then provisioned as in
        /// AddNewMember.
        /// </summary>
        private void UpdateMember(CsvDataRow row, StreamWriter log, ref int skipped, ref int errors)
        {
            String membername = GetCredentialProperty(row, "Membername");
            try
            {
                //Update the member profile properties
                manageDomain.SetMemberProperties(membername, row.ProfileToPropertyArray(globalProps));
                log.WriteLine(FormatLogEntry("Successfully updated profile properties for member {0}", membername));

                //Provision the Offers (Services)
                ProvisionOffer(row, false, log, ref skipped, ref errors);
            }
            catch (SoapException se)
            {
                ExceptionDetail ex = new ExceptionDetail(se);
                log.WriteLine(FormatLogEntry(
                    "Error updating profile properties for member {0}; {1}  Error Code: {2} - {3}",
                    membername, se.Message, ex.ErrorEnum, ex.ErrorCode));
                errors++;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                log.WriteLine(FormatLogEntry("Unexpected exception while updating member {0}; {1}  Continuing...", membername, ex.Message));
                errors++;
            }
        }

        private void DeleteMember(CsvDataRow row, StreamWriter log, ref int skipped, ref int errors)
        {
            String membername = GetCredentialProperty(row, "Membername");
            try
            {
                manageDomain.DeleteMember(membername);
                log.WriteLine(FormatLogEntry("Successfully deleted member {0}", membername));
            }
            catch (SoapException se)
            {
                ExceptionDetail ex = new ExceptionDetail(se);
                // A missing member counts as a skip, so repeated deletes in one or more runs do
                // not add errors.
                if (ex.IsError(DomainError.ManagedMemberNotExists))
                {
                    //This is just a file load, you can safely skip records that do not exist
                    log.WriteLine(FormatLogEntry("Skipping {0}; member does not exist.", membername));
                    skipped++;
                }
                else
                {
                    log.WriteLine(FormatLogEntry(
                        "Error deleting member {0}; {1}  Error Code: {2} - {3}",
                        membername, se.Message, ex.ErrorEnum, ex.ErrorCode));
                    errors++;
                }
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                log.WriteLine(FormatLogEntry("Unexpected exception while deleting member {0}; {1}  Continuing...", membername, ex.Message));
                errors++;
            }
        }

        /// <summary>
        /// Each listed offer is checked with MemberHasSubscription; offers already held are logged
        /// and counted as one skip each, the rest are provisioned. A failure stops the remaining
        /// offers, while earlier ones stay provisioned. For example, with Offers " A, B" and A
        /// already held, one skip is logged, B is provisioned, and the success line still lists "
        /// A, B" as given, since it prints the raw Offers value.
        /// </summary>
        private void ProvisionOffer(CsvDataRow row, bool explicitProvision, StreamWriter log, ref int skipped, ref int errors)
        {
            String membername = GetCredentialProperty(row, "Membername");
            try
            {
                List<String> offers = GetOffers(row);
                if (offers.Count == 0)
                {
                    if (explicitProvision)
                    {
                        log.WriteLine(FormatLogEntry(
                            "Skipping {0}; unable to find any offers in the CSV input file.  Expecting column or global property \"Offers\".",
                            membername));
                        skipped++;
                    }
                    return;
                }
                for (int i = 0; i < offers.Count; i++)
                {
                    if (manageDomain.MemberHasSubscription(membername, offers[i]))
                    {
                        log.WriteLine(FormatLogEntry("Skipping {0}; member is already provisioned with offer {1}", membername, offers[i]));
                        skipped++;
                    }
                    else
                    {
                        manageDomain.ProvisionOffer(membername, offers[i]);
                    }
                }
                log.WriteLine(FormatLogEntry("Successfully provisioned offer(s) {1} for member {0}",
                        membername, GetCredentialProperty(row, "Offers")));
            }
            catch (SoapException se)
            {
                ExceptionDetail ex = new ExceptionDetail(se);
                log.WriteLine(FormatLogEntry(
                    "Error provisioning offer(s) {4} for member {0}; {1}  Error Code: {2} - {3}",
                    membername, se.Message, ex.ErrorEnum, ex.ErrorCode,
                    GetCredentialProperty(row, "Offers")));
                errors++;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                log.WriteLine(FormatLogEntry("Unexpected exception while provisioning offer(s) {2} for member {0}; {1}  Continuing...", membername, ex.Message,
                    GetCredentialProperty(row, "Offers")));
                errors++;
            }
        }

        /// <summary>
        /// Mirrors ProvisionOffer: offers the member does not hold are counted as skips, and a row
        /// with no offers is always a skip because this action only comes from an explicit row.
        /// </summary>
        private void DeprovisionOffer(CsvDataRow row, StreamWriter log, ref int skipped, ref int errors)
        {
            String membername = GetCredentialProperty(row, "Membername");
            try
            {
                List<String> offers = GetOffers(row);
                if (offers.Count == 0)
                {
                    log.WriteLine(FormatLogEntry("Skipping {0}; unable to find any offers in the CSV input file.  Expecting column or global property \"Offers\".", membername));
                    skipped++;
                    return;
                }
                for (int i = 0; i < offers.Count; i++)
                {
                    if (!(manageDomain.MemberHasSubscription(membername, offers[i])))
                    {
                        log.WriteLine(FormatLogEntry("Skipping {0}; member is not provisioned with offer {1}", membername, offers[i]));
                        skipped++;
                    }
                    else
                    {
                        manageDomain.DeprovisionOffer(membername, offers[i]);
                    }
                }
                log.WriteLine(FormatLogEntry("Successfully deprovisioned offer(s) {1} for member {0}",
                        membername, GetCredentialProperty(row, "Offers")));
            }
            catch (SoapException se)
            {
                ExceptionDetail ex = new ExceptionDetail(se);
                log.WriteLine(FormatLogEntry(
                    "Error deprovisioning offer(s) {4} for member {0}; {1}  Error Code: {2} - {3}",
                    membername, se.Message, ex.ErrorEnum, ex.ErrorCode,
                    GetCredentialProperty(row, "Offers")));
                errors++;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                log.WriteLine(FormatLogEntry("Unexpected exception while deprovisioning offer(s) {2} for member {0}; {1}  Continuing...", membername, ex.Message,
                    GetCredentialProperty(row, "Offers")));
                errors++;
            }
        }

        /// <summary>
        /// Unlike AddNewMember, a missing or unparseable ResetPassword value defaults to true
        /// instead of skipping the row.
        /// </summary>
        private void ResetPassword(CsvDataRow row, StreamWriter log, ref int skipped, ref int errors)
        {
            bool resetPassword;
            bool generatedPassword = false;

            //Check to see if the member is to be required to change the password or not
            if (!bool.TryParse(GetCredentialProperty(row, "ResetPassword"), out resetPassword))
            {
                resetPassword = true;
            }

            //Obtain the member details
            String membername = GetCredentialProperty(row, "Membername");
            String password = GetCredentialProperty(row, "Password");
            if (String.IsNullOrEmpty(password))
            {
                //Generate a password instead
                password = GeneratePassword(membername);
                generatedPassword = true;
            }
            try
            {
                //Reset the password or throw exception
                manageDomain.ResetPassword(membername, password, resetPassword);

                //Log results
                if (!generatedPassword)
                {
                    log.WriteLine(FormatLogEntry("Successfully reset password for member {0}", membername));
                }
                else
                {
                    log.WriteLine(FormatLogEntry("Successfully reset password for member {0} with password: {1}", membername, password));
                }
            }
            catch (SoapException se)
            {
                ExceptionDetail ex = new ExceptionDetail(se);
                log.WriteLine(FormatLogEntry(
                    "Error resetting password for member {0}; {1}  Error Code: {2} - {3}",
                    membername, se.Message, ex.ErrorEnum, ex.ErrorCode));
                errors++;
            }
            catch (ThreadAbortException)
            {
                throw;
            }
            catch (Exception ex)
            {
                log.WriteLine(FormatLogEntry("Unexpected exception while resetting password for member {0}; {1}  Continuing...", membername, ex.Message));
                errors++;
            }
        }

        /// <summary>
        /// Returns an empty list when no Offers value is found in the row or globals; for example "
        /// A , B " gives "A" and "B".
        /// </summary>
        private List<String> GetOffers(CsvDataRow row)
        {
            List<String> retVal = new List<String>();
            String offers = GetCredentialProperty(row, "Offers");
            if (offers != null)
            {
                // Each piece is trimmed, and a piece left empty, as in "A, ,B" or "A,,B", is
                // dropped.
                String[] offerArray = offers.Split(',');
                for (int i = 0; i < offerArray.Length; i++)
                {
                    if (!String.IsNullOrEmpty(offerArray[i].Trim()))
                    {
                        retVal.Add(offerArray[i].Trim());
                    }
                }
            }
            return retVal;
        }

        private static String GeneratePassword(String membername)
        {
            //Generate a password that does not contain the local part of the member name
            String firstPart = membername.Split('@')[0];
            String generatedPass;
            do
            {
                generatedPass = GeneratePassword(10);
            }
            while (generatedPass.Contains(firstPart));
            return generatedPass;
        }

        private static String GeneratePassword(int length)
        {
            StringBuilder builder = new StringBuilder(length);
            byte[] buffer = new byte[4];
            for (int i = 0; i < length; i++)
            {
                rng.GetBytes(buffer);
                // Each character takes four random bytes as an unsigned integer reduced modulo the
                // alphabet length; with a 62-character alphabet, a value of 1000 gives 1000 % 62 =
                // 8, the ninth character.
                builder.Append(passwordChars[(int)(BitConverter.ToUInt32(buffer, 0) % (uint)passwordChars.Length)]);
            }
            return builder.ToString();
        }

        #endregion

        #region IDisposable Members

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
