/*
 * One working day of an antenne, holding the date, a JT_STATUT string and an agent code.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsJourneetravail
    {
        public string AN_CODEANTENNE { get; set; }
        public DateTime JT_DATEJOURNEETRAVAIL { get; set; }
        public string JT_STATUT { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
