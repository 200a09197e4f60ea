/*
 * Orders DomainInfo objects by their domainName field using culture-sensitive, case-sensitive
 * string.Compare, where a null name sorts before any other name.
 */
using System;
using System.Collections.Generic;
using System.Collections;
using System.Windows.Forms;

namespace Ixronor.Domains.Sdk.ManageDomain
{
    public class DomainStateComparer : IComparer
    {
        public DomainStateComparer()
        {
        }

        public int Compare(Object x, Object y)
        {
            DomainInfo dinfoX = x as DomainInfo;
            DomainInfo dinfoY = y as DomainInfo;

            return string.Compare(dinfoX.domainName, dinfoY.domainName);
        }
    }
}
