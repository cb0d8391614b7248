/*
 * Account record attached to a collective account through CL_CODECOMPTECOLLECTIF, with its own
 * code, label and number as strings plus the shared clsObjetEnvoi and clsResultat members.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsCompte
    {
        [DataMember]
        public string CO_CODECOMPTE { get; set; }
        [DataMember]
        public string CL_CODECOMPTECOLLECTIF { get; set; }
        [DataMember]
        public string CO_LIBELLECOMPTE { get; set; }
        [DataMember]
        public string CO_NUMEROCOMPTE { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
