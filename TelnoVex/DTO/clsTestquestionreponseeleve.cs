/*
 * Carries one record keyed by re_codeReponseEleve through DataContractSerializer. It ties an
 * id_test_eleve, ts_codeTest, tq_codequestion and rt_codeReponseTest to an id_utilisateur.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsTestquestionreponseeleve
    {
        [DataMember]
        public string re_codeReponseEleve { get; set; }
        [DataMember]
        public string id_test_eleve { get; set; }
        [DataMember]
        public string ts_codeTest { get; set; }
        [DataMember]
        public string tq_codequestion { get; set; }
        [DataMember]
        public string rt_codeReponseTest { get; set; }
        /// <summary>
        /// re_points and re_statut are strings. Nothing here copies them from the matching
        /// clsTestquestionreponse's rt_points or rt_statut.
        /// </summary>
        [DataMember]
        public string re_points { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string re_statut { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
