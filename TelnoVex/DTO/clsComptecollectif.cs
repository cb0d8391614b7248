/*
 * Collective account belonging to an établissement through ET_CODEETABLISSEMENT. Its
 * CL_CODECOMPTECOLLECTIF is the code that clsCompte rows point to, and it also has a label, a
 * number and the shared clsObjetEnvoi and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsComptecollectif
    {
        [DataMember]
        public string CL_CODECOMPTECOLLECTIF { get; set; }
        [DataMember]
        public string ET_CODEETABLISSEMENT { get; set; }
        [DataMember]
        public string CL_LIBELLECOMPTECOLLECTIF { get; set; }
        [DataMember]
        public string CL_NUMEROCOMPTECOLLECTIF { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
