/*
 * Turns lines of a CSV member list into rows of named values, using one shared regex.
 * ParseHeaderRow runs first on the header line. Its array of column names is then passed to Parse
 * for every data line, as the map from field position to name. Parse puts each value in the
 * profile dictionary when its column name contains a dot, and in the credential dictionary
 * otherwise; both dictionaries ignore case. ProfileToPropertyArray later merges a row's profile
 * values with file-wide defaults into Property objects.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Text.RegularExpressions;

namespace Ixronor.Domains.Sdk.ManageDomain
{
    public class CsvDataRow
    {
        Dictionary<string, string> credProps;
        Dictionary<string, string> profileProps;
        List<string> columnMap;

        public CsvDataRow()
        {
            credProps = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            profileProps = new Dictionary<string, string>(StringComparer.InvariantCultureIgnoreCase);
            columnMap = new List<string>();
        }

        public Dictionary<string, string> CredentialProperties
        {
            get { return credProps; }
        }

        public Dictionary<string, string> ProfileProperties
        {
            get { return profileProps; }
        }

        /// <summary>
        /// The column is looked up ignoring case and its value is trimmed; an absent column gives
        /// an empty string.
        /// </summary>
        public string Action
        {
            get
            {
                if (credProps.ContainsKey("Action"))
                    return credProps["Action"].Trim();
                else
                    return string.Empty;
            }
        }

        public static string[] ParseHeaderRow(string input)
        {
            if (!csvRegex.IsMatch(input))
            {
                throw new CsvParseException("Unable to parse header row.", input);
            }

            MatchCollection matches = csvRegex.Matches(input);
            // Matches ends with an empty match at the end of the input, and that match is dropped:
            // "Name,Domain" matches "Name,", "Domain" and "", giving two columns.
            string[] columns = new string[matches.Count - 1];
            for (int i = 0; i < matches.Count - 1; i++)
            {
                columns[i] = NormalizeInput(matches[i].Groups[1].Value);
            }
            return columns;
        }

        /// <summary>
        /// A field is a double-quoted run, a single-quoted run, or text up to a comma, followed by
        /// at most one comma and any whitespace. Group 1 holds the field, so commas inside quotes
        /// stay part of it.
        /// </summary>
        static Regex csvRegex = new Regex(@"(""[^""]*""|'[^']*'|[^,]*),{0,1}[\s]*", RegexOptions.Compiled | RegexOptions.Singleline);

        public static CsvDataRow Parse(string inputLine, string[] columnMapping)
        {
            if (!csvRegex.IsMatch(inputLine))
            {
                throw new CsvParseException("Unable to parse row.", inputLine);
            }
            MatchCollection matches = csvRegex.Matches(inputLine);

            CsvDataRow row = new CsvDataRow();

            // columnMapping needs a name for every field, and a name repeated in any letter case
            // makes Add throw.
            for (int i = 0; i < matches.Count - 1; i++)
            {
                if (columnMapping[i].Contains("."))
                {
                    row.profileProps.Add(columnMapping[i], NormalizeInput(matches[i].Groups[1].Value));
                }
                else
                {
                    row.credProps.Add(columnMapping[i], NormalizeInput(matches[i].Groups[1].Value));
                }
            }

            return row;
        }

        public Property[] ProfileToPropertyArray(Dictionary<string, string> globalProps)
        {
            List<Property> list = new List<Property>(profileProps.Count + globalProps.Count);
            Property p;

            // A global value only fills a row value that is null or empty: with a global
            // "Contact.City" of "Oslo", a row value of "" gives Oslo, and a row value of "Bergen"
            // stays Bergen.
            foreach (string name in profileProps.Keys)
            {
                p = new Property();
                p.Name = name;
                // give precedence to the profile property specified in the de-norm entry
                if (globalProps.ContainsKey(name) && string.IsNullOrEmpty(profileProps[name]))
                {
                    p.Value = globalProps[name];
                }
                else
                {
                    p.Value = profileProps[name];
                }
                list.Add(p);
            }

            // Globals without a dot in their name are never emitted, and a name the row already
            // has was written by the first loop, so it is not added twice.
            foreach (string name in globalProps.Keys)
            {
                // give precedence to the profile property specified for a member if both
                // member and global properties specify the same property name
                if (name.Contains(".") && !profileProps.ContainsKey(name))
                {
                    p = new Property();
                    p.Name = name;
                    p.Value = globalProps[name];
                    list.Add(p);
                }
            }

            return list.ToArray();
        }

        // Removes any matching leading and trailing qutation marks
        static string NormalizeInput(string column)
        {
            // Trim strips every leading and trailing quote, not just one pair, and double quotes
            // go before single ones: "'x'" inside double quotes becomes x, and a lone quote
            // becomes empty.
            string result = column;

            if (result.StartsWith("\"") && result.EndsWith("\""))
            {
                result = result.Trim('\"');
            }

            if (result.StartsWith("'") && result.EndsWith("'"))
            {
                result = result.Trim('\'');
            }

            return result.Trim();
        }

        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            string[] keys = new string[credProps.Keys.Count];
            credProps.Keys.CopyTo(keys, 0);
            Array.Sort<string>(keys);

            sb.Append("Credential Properties:\r\n");
            for (int i = 0; i < keys.Length; i++)
            {
                sb.AppendFormat("{0}: {1}\r\n", keys[i], credProps[keys[i]]);
            }

            keys = new string[profileProps.Keys.Count];
            profileProps.Keys.CopyTo(keys, 0);
            Array.Sort<string>(keys);
            sb.Append("Profile Properties:\r\n");
            for (int i = 0; i < keys.Length; i++)
            {
                sb.AppendFormat("{0}: {1}\r\n", keys[i], profileProps[keys[i]]);
            }

            return sb.ToString();
        }
    }
}
