/*
 * Serializable record for an antenne, identified by AN_CODEANTENNE and linked by code to an agent
 * and an établissement. Every data field is a string, and the nested clsObjetEnvoi and clsResultat
 * are serialized in the same contract.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsAntenne
    {
        [DataMember]
        public string AN_CODEANTENNE { get; set; }
        [DataMember]
        public string AG_CODEAGENT { get; set; }
        [DataMember]
        public string ET_CODEETABLISSEMENT { get; set; }
        [DataMember]
        public string AN_LIBELLEANTENNE { get; set; }
        [DataMember]
        public string AN_CONTACT { get; set; }
        [DataMember]
        public string AN_EMAIL { get; set; }
        [DataMember]
        public string AN_MOTDEPASSEEMAIL { get; set; }
        [DataMember]
        public string AN_ADRESSEGEOGRAPHIQUE { get; set; }
        /// <summary>
        /// AN_DATECREATION and AN_DATESAISIE are plain strings, so any parsing or format check
        /// falls to the code that fills or reads them.
        /// </summary>
        [DataMember]
        public string AN_DATECREATION { get; set; }
        [DataMember]
        public string AN_DATESAISIE { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
