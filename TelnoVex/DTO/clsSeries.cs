/*
 * Carries one serie record through DataContractSerializer. top_seconde, top_premiere,
 * top_terminale and top_actif are separate string members, so any combination of them can be set
 * and nothing here checks their values.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsSeries
    {
        [DataMember]
        public string id_serie { get; set; }
        [DataMember]
        public string libelle { get; set; }
        [DataMember]
        public string top_seconde { get; set; }
        [DataMember]
        public string top_premiere { get; set; }
        [DataMember]
        public string top_terminale { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
