/*
 * Exercice record for an antenne: EX_EXERCICE with its start and end dates, balance-sheet start
 * and end dates, EX_ETATEXERCICE, EX_DOUBLEEXERCICE, a description and an entry date. It also
 * carries the working day and the agent code, all as strings.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsExercice
    {
        [DataMember]
        public string AN_CODEANTENNE { get; set; }
        [DataMember]
        public string EX_EXERCICE { get; set; }
        [DataMember]
        public string AG_CODEAGENT { get; set; }
        [DataMember]
        public string JT_DATEJOURNEETRAVAIL { get; set; }
        /// <summary>
        /// The two start and end pairs are strings, and nothing here checks that a start precedes
        /// its end.
        /// </summary>
        [DataMember]
        public string EX_DATEDEBUT { get; set; }
        [DataMember]
        public string EX_DATEFIN { get; set; }
        [DataMember]
        public string EX_DESCEXERCICE { get; set; }
        [DataMember]
        public string EX_DATEDEBUTBILAN { get; set; }
        [DataMember]
        public string EX_DATEFINBILAN { get; set; }
        [DataMember]
        public string EX_ETATEXERCICE { get; set; }
        [DataMember]
        public string EX_DOUBLEEXERCICE { get; set; }
        [DataMember]
        public string EX_DATESAISIE { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
