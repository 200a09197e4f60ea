/*
 * Runs CsvParser over temporary CSV files against the service from a StandIn, then checks the
 * totals that FileCompleted reports and the text of the log the parser writes. Import writes the
 * lines to one fixed file name, and Run subscribes to FileCompleted before calling ParseFile and
 * blocks until the event fires or 15 seconds pass. Each test then reads the log and queries the
 * same service to see what changed. Every test instance gets its own folder, made in the
 * constructor and removed with its contents in Dispose.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using System.Threading;
using Ixronor.Domains.Sdk.ManageDomain;
using Xunit;

namespace ManageDomain.Tests
{
    public class CsvParserTests : IDisposable
    {
        readonly StandIn standIn = new StandIn();
        readonly ManageDomainService service;
        /// <summary>
        /// A new GUID per test instance keeps the folders of different tests apart.
        /// </summary>
        readonly string folder = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());

        public CsvParserTests()
        {
            service = standIn.Service();
            Directory.CreateDirectory(folder);
        }

        public void Dispose()
        {
            service.Dispose();
            standIn.Dispose();
            Directory.Delete(folder, true);
        }

        /// <summary>
        /// Imports the lines as ImportForm does, and gives the totals and the log's text.
        /// </summary>
        FileCompletedEventArgs Import(string[] lines, out string log, CsvParser parser = null)
        {
            // The fixed name matters because the log file name is built from it, as the name
            // pattern checked in the second test shows.
            string path = Path.Combine(folder, "members.csv");
            File.WriteAllLines(path, lines);
            // Without a given parser a new one is made, so only a passed-in parser carries state
            // from one run to the next.
            FileCompletedEventArgs result = Run(parser ?? new CsvParser(service), path);
            log = File.ReadAllText(result.LogPath);
            return result;
        }

        static FileCompletedEventArgs Run(CsvParser parser, string path)
        {
            FileCompletedEventArgs result = null;
            ManualResetEvent done = new ManualResetEvent(false);
            // The handler keeps the event arguments and then signals the waiting test thread.
            EventHandler<FileCompletedEventArgs> completed = (sender, e) => { result = e; done.Set(); };
            // Subscribing before ParseFile ensures that a completion raised before ParseFile
            // returns is not missed.
            parser.FileCompleted += completed;

            parser.ParseFile(path);

            // The 15 second limit turns a hung import into a failed assertion instead of a blocked
            // test run.
            Assert.True(done.WaitOne(15000), "the import did not finish");
            // Unsubscribing keeps a reused parser from signalling the handlers of earlier runs.
            parser.FileCompleted -= completed;
            return result;
        }

        [Fact]
        public void ImportRunsEachActionAndCountsSkipsAndErrors()
        {
            string log;
            FileCompletedEventArgs totals = Import(new[]
            {
                "Action, Membername, Password, ResetPassword, Offers, Personal2_CS.Name.First",
                "; a comment",
                "Personal_CS.LangPreference=1033",
                "Add, ann@contoso.example, Ann#2026, false, MailPlus, Ann",
                "Add, alice@contoso.example, x, false, , ",
                "Add, eve@contoso.example, x, maybe, , ",
                "Update, bob@contoso.example, , , , Bobby",
                "Delete, carol@contoso.example, , , , ",
                "Delete, nobody@contoso.example, , , , ",
                "ProvisionOffer, dave@contoso.example, , , MailPremium, ",
                "DeprovisionOffer, alice@contoso.example, , , MailPlus, ",
                "ResetPassword, dave@contoso.example, Dave#2026, true, , ",
                "ResetPassword, bob@contoso.example, , maybe, , ",
                "ProvisionOffer, nobody@contoso.example, , , MailPlus, ",
            }, out log);

            // Eleven data rows follow the header, the comment and the global line; the comment and
            // the global line are not counted.
            Assert.Equal(11, totals.Total);
            Assert.Equal(3, totals.Skipped);
            Assert.Equal(1, totals.Errors);

            Assert.Contains("Successfully added member ann@contoso.example", log);
            Assert.Contains("Successfully provisioned offer(s) MailPlus for member ann@contoso.example", log);
            Assert.Contains("Skipping alice@contoso.example; member already exists.", log);
            Assert.Contains("Unable to parse column ResetPassword at line 6; boolean values True or False are expected.", log);
            Assert.Contains("Successfully updated profile properties for member bob@contoso.example", log);
            Assert.Contains("Successfully deleted member carol@contoso.example", log);
            Assert.Contains("Skipping nobody@contoso.example; member does not exist.", log);
            Assert.Contains("Successfully reset password for member dave@contoso.example", log);
            // With no password given, the reset logs a generated password of ten non-space
            // characters.
            Assert.Matches("Successfully reset password for member bob@contoso.example with password: \\S{10}", log);
            Assert.Contains("Error provisioning offer(s) MailPlus for member nobody@contoso.example;", log);
            // The summary lines are joined with CRLF, with a tab after each label.
            Assert.Contains("Total Rows Processed:\t11\r\nTotal Rows Skipped:\t3\r\nTotal Rows With Errors:\t1", log);

            Assert.True(service.MemberHasSubscription("ann@contoso.example", "MailPlus"));
            Assert.True(service.MemberHasSubscription("dave@contoso.example", "MailPremium"));
            Assert.False(service.MemberHasSubscription("alice@contoso.example", "MailPlus"));
            Assert.Equal(MemberNameState.Available, service.GetMemberState("carol@contoso.example"));
            // The row with an unparsable ResetPassword value leaves its member unadded.
            Assert.Equal(MemberNameState.Available, service.GetMemberState("eve@contoso.example"));
        }

        [Fact]
        public void LogNameBlankOffersInvalidActionsAndMissingOrEmptyFiles()
        {
            string log;
            FileCompletedEventArgs totals = Import(new[]
            {
                "Action, Membername, Offers",
                "ProvisionOffer, dave@contoso.example, \"MailPlus, ,MailPremium\"",
                "Rename, dave@contoso.example, ",
            }, out log);

            // The log name is the CSV file name, an underscore, six dash-separated numbers and
            // .log; the fourth number is compared with the current hour.
            Match name = Regex.Match(Path.GetFileName(totals.LogPath), @"^members\.csv_(\d+)-(\d+)-(\d+)-(\d+)-(\d+)-(\d+)\.log$");
            Assert.True(name.Success, totals.LogPath);
            Assert.Equal(DateTime.Now.Hour, int.Parse(name.Groups[4].Value));
            Assert.Equal(0, totals.Errors);
            Assert.True(service.MemberHasSubscription("dave@contoso.example", "MailPremium"));
            // An unknown action is logged together with the list of accepted actions.
            Assert.Contains("skipping dave@contoso.example; Invalid action 'Rename' specified. Expecting 'Add', 'Update', 'Delete', 'ProvisionOffer', 'DeprovisionOffer' or 'ResetPassword'.", log);

            // An empty file still completes and writes a log with zero totals.
            totals = Import(new string[0], out log);
            Assert.Equal(0, totals.Total);
            Assert.Contains("Total Rows Processed:\t0", log);

            // A file that does not exist reports one error and no rows, and no log is read for it.
            totals = Run(new CsvParser(service), Path.Combine(folder, "missing.csv"));
            Assert.Equal(0, totals.Total);
            Assert.Equal(1, totals.Errors);
        }

        [Fact]
        public void AParserRunAgainForgetsTheLastFilesGlobalProperties()
        {
            string[] lines =
            {
                "Action, Membername",
                "Offers=MailPremium",
                "ProvisionOffer, dave@contoso.example",
            };
            // One parser is run twice over the same file to check that its second run behaves like
            // a fresh one.
            CsvParser parser = new CsvParser(service);
            string log;
            Import(lines, out log, parser);

            FileCompletedEventArgs totals = Import(lines, out log, parser);

            // On the second run the offer from the Offers global line is already in place, so the
            // row is reported as a skip, not as an error.
            Assert.Equal(0, totals.Errors);
            Assert.Contains("Skipping dave@contoso.example; member is already provisioned with offer MailPremium", log);
        }
    }
}
