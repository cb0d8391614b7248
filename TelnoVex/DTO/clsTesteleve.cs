/*
 * Carries one testeleve record linking a ts_codeTest to an id_utilisateur through
 * DataContractSerializer. te_dateSaisie and te_dateCloture are strings, so readers must parse
 * them, and nothing here checks their order.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsTesteleve
    {
        [DataMember]
        public string id_test_eleve { get; set; }
        [DataMember]
        public string ts_codeTest { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string te_dateSaisie { get; set; }
        [DataMember]
        public string te_dateCloture { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
