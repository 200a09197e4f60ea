/*
 * Checks the CSV row model: header and row parsing, and how a row's profile values merge with a
 * file's global values. Parallel test runs are switched off for the whole assembly, so these tests
 * and the form tests run one at a time.
 */
using System.Collections.Generic;
using System.Linq;
using Ixronor.Domains.Sdk.ManageDomain;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace ManageDomain.Tests
{
    public class CsvDataRowTests
    {
        [Fact]
        public void HeaderAndRowParseQuotedFieldsAndSplitProfileProperties()
        {
            string[] header = CsvDataRow.ParseHeaderRow("Action, Membername, \"Password\", Personal2_CS.Name.First");
            Assert.Equal(new[] { "Action", "Membername", "Password", "Personal2_CS.Name.First" }, header);

            // The member name is wrapped in single quotes, the password is a double-quoted field
            // holding a comma, and the last field has spaces inside its quotes; all three must
            // come out bare.
            CsvDataRow row = CsvDataRow.Parse("Add, 'ann@contoso.example', \"a, b\", \" Ann \"", header);

            Assert.Equal("Add", row.Action);
            // The header says Membername but the lookup uses membername, so credential keys match
            // without regard to case.
            Assert.Equal("ann@contoso.example", row.CredentialProperties["membername"]);
            Assert.Equal("a, b", row.CredentialProperties["Password"]);
            // The Personal2_CS column lands among the profile values and, as the next assertion
            // confirms, not among the credential values.
            Assert.Equal("Ann", row.ProfileProperties["Personal2_CS.Name.First"]);
            Assert.False(row.CredentialProperties.ContainsKey("Personal2_CS.Name.First"));
        }

        [Fact]
        public void RowWithMoreFieldsThanTheHeaderThrows()
        {
            string[] header = CsvDataRow.ParseHeaderRow("Action, Membername");

            // Three fields against a two-column header fail with IndexOutOfRangeException rather
            // than the extra field being dropped.
            Assert.Throws<System.IndexOutOfRangeException>(() => CsvDataRow.Parse("Add, ann@contoso.example, extra", header));
        }

        [Fact]
        public void MemberValuesWinOverGlobalOnesAndEmptyMemberValuesFallBack()
        {
            // The trailing comma leaves Name.Last empty for this member.
            CsvDataRow row = CsvDataRow.Parse("x@contoso.example, Ann, ", new[] { "Membername", "Name.First", "Name.Last" });
            Dictionary<string, string> globals = new Dictionary<string, string>
            {
                { "Name.First", "Global" }, { "Name.Last", "Doe" }, { "Lang.Preference", "1033" }, { "ResetPassword", "true" }
            };

            Dictionary<string, string> properties = row.ProfileToPropertyArray(globals).ToDictionary(p => p.Name, p => p.Value);

            // The row's Ann wins over Global; Doe fills the empty Name.Last; Lang.Preference
            // exists only globally and is still returned; ResetPassword is a global value yet is
            // not returned as a profile property.
            Assert.Equal("Ann", properties["Name.First"]);
            Assert.Equal("Doe", properties["Name.Last"]);
            Assert.Equal("1033", properties["Lang.Preference"]);
            Assert.False(properties.ContainsKey("ResetPassword"));
        }
    }
}
