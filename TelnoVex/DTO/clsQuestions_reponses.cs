/*
 * Carries one answer row keyed by id_qr through DataContractSerializer, linked to id_composition,
 * id_utilisateur and id_question. Every member, points_obtenus and created_at included, is a
 * string that callers must parse.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsQuestions_reponses
    {
        [DataMember]
        public string id_qr { get; set; }
        [DataMember]
        public string id_composition { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string id_question { get; set; }
        /// <summary>
        /// points_obtenus is text, and nothing here checks it against the points of the related
        /// question.
        /// </summary>
        [DataMember]
        public string points_obtenus { get; set; }
        [DataMember]
        public string libelle_reponse { get; set; }
        [DataMember]
        public string qr_doc { get; set; }
        [DataMember]
        public string observations { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
