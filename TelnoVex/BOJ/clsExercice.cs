/*
 * Describes an exercice of an antenne: its period from EX_DATEDEBUT to EX_DATEFIN and a separate
 * bilan period. It also holds state, description, and the agent and working day that entered it.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsExercice
    {
        public string AN_CODEANTENNE { get; set; }
        public string EX_EXERCICE { get; set; }
        public string AG_CODEAGENT { get; set; }
        public DateTime JT_DATEJOURNEETRAVAIL { get; set; }
        public DateTime EX_DATEDEBUT { get; set; }
        public DateTime EX_DATEFIN { get; set; }
        public string EX_DESCEXERCICE { get; set; }
        public DateTime EX_DATEDEBUTBILAN { get; set; }
        public DateTime EX_DATEFINBILAN { get; set; }
        public string EX_ETATEXERCICE { get; set; }
        /// <summary>
        /// EX_DOUBLEEXERCICE and EX_ETATEXERCICE are strings, and all six dates are non-nullable
        /// DateTime values.
        /// </summary>
        public string EX_DOUBLEEXERCICE { get; set; }
        public DateTime EX_DATESAISIE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
