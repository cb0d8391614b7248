/*
 * Carries one type_mouvement_detail record holding an id_type_mouvement through
 * DataContractSerializer. Its libelle and abreviation are strings, and nothing here checks that
 * the id_type_mouvement exists.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsType_mouvement_detail
    {
        [DataMember]
        public string id_type_mouvement_detail { get; set; }
        [DataMember]
        public string id_type_mouvement { get; set; }
        [DataMember]
        public string libelle_type_mouvement_detail { get; set; }
        [DataMember]
        public string abreviation_type_mouvement_detail { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
