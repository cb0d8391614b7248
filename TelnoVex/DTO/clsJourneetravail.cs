/*
 * Working day of an antenne, identified by AN_CODEANTENNE and JT_DATEJOURNEETRAVAIL, with a
 * JT_STATUT string, the agent code and the shared clsObjetEnvoi and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsJourneetravail
    {
        [DataMember]
        public string AN_CODEANTENNE { get; set; }
        [DataMember]
        public string JT_DATEJOURNEETRAVAIL { get; set; }
        [DataMember]
        public string JT_STATUT { get; set; }
        [DataMember]
        public string AG_CODEAGENT { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
