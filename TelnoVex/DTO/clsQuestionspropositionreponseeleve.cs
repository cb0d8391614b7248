/*
 * Carries one re_statut for a proposition through DataContractSerializer. The proposition is
 * matched by pr_index and id_question and tied to an id_qr and id_utilisateur. Every member is a
 * string set by the producer.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsQuestionspropositionreponseeleve
    {
        [DataMember]
        public string pr_index { get; set; }
        [DataMember]
        public string id_qr { get; set; }
        [DataMember]
        public string re_statut { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string id_question { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
