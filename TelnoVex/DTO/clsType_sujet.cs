/*
 * Serializable data contract for one subject type: id, label, montant, pourcentage and active
 * flag, all held as strings so numeric values travel as text, plus clsObjetEnvoi and clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsType_sujet
    {
        [DataMember]
        public string id_typesujet { get; set; }
        [DataMember]
        public string libelle { get; set; }
        [DataMember]
        public string montant { get; set; }
        [DataMember]
        public string pourcentage { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
