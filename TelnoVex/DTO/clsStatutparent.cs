/*
 * Carries a Code_statutparent and its Libelle_statutparent through DataContractSerializer. It has
 * the same clsObjetEnvoi and clsResultat members as most DTOs in this namespace.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsStatutparent
    {
        [DataMember]
        public string Code_statutparent { get; set; }
        [DataMember]
        public string Libelle_statutparent { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
