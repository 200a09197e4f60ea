using System;
using System.Collections.Generic;

namespace Ixronor.Domains.Sdk.ManageDomain
{
	/// <summary>
	/// A list of member names for one page, whose capacity doubles as the number of rows the page
	/// asks for.
	/// </summary>
	public class MemberPage : List<string>
	{
		private int pageNumber;
		private string firstMembername;

		public MemberPage(int pageNumber, int rows) : base(rows)
		{
			this.pageNumber = pageNumber;
		}

		public int PageNumber
		{
			get { return pageNumber;}
		}

		public string FirstMemberName
		{
			get { return firstMembername; }
			set { firstMembername = value; }
		}

        public string[] GetMembers(ManageDomainService manageDomain, string domain)
        {
            List<string> list = new List<string>();
            string[] members;
            string paginationMember = this.FirstMemberName;
            // The list capacity set in the constructor is used as the number of rows still wanted.
            int requestedRows = this.Capacity;

            //call the API until we've retrieved all members for a given page
            do
            {
                // Each request asks only for the rows still missing, so with 1200 rows the
                // requests are 1200, then 700, then 200 after two full pages of 500.
                members = manageDomain.EnumerateMembers(domain, paginationMember, requestedRows);
                list.AddRange(members);

                if (members.Length > 0)
                {
                    //update the pagination member
                    paginationMember = members[members.Length - 1];
                }

                //update our requested rows column
                requestedRows -= members.Length;
            } while (members.Length == 500 && list.Count < this.Capacity) ; //will increment by 1, and every 500 thereafter

            return list.ToArray();
        }
	}
}
