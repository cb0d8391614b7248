/*
 * Carries one pays1 record through DataContractSerializer, all strings. Renaming any property
 * changes the serialized member name unless the DataMember gives an explicit Name.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsPays1
    {
        [DataMember]
        public string id_pays1 { get; set; }
        [DataMember]
        public string code_pays1 { get; set; }
        [DataMember]
        public string nom_pays1 { get; set; }
        [DataMember]
        public string top_actif { get; set; }
        [DataMember]
        public string code_iso { get; set; }
        [DataMember]
        public string devise_monetaire { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
