/*
 * Carries a montant record through DataContractSerializer. top_recharge, top_transfert and
 * top_actif are strings rather than bools, so their allowed values are set by whatever fills them,
 * not by this type.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsMontant
    {
        [DataMember]
        public string id_montant { get; set; }
        [DataMember]
        public string libelle_montant { get; set; }
        [DataMember]
        public string top_recharge { get; set; }
        [DataMember]
        public string top_transfert { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
