/*
 * Carries one type_examen record through DataContractSerializer. montant and pourcentage are
 * separate strings, so nothing here computes one from the other or checks that pourcentage lies in
 * any range.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsType_examen
    {
        [DataMember]
        public string id_typeexamen { get; set; }
        [DataMember]
        public string libelle_typeexamen { get; set; }
        [DataMember]
        public string montant { get; set; }
        [DataMember]
        public string pourcentage { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public string id_examen { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
