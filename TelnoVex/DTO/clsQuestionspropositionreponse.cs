/*
 * Carries one proposition through DataContractSerializer, identified by pr_index and id_question.
 * It holds pr_statut and pr_numeroordre plus question fields such as type_question, libelle,
 * media, Iframe_url and titre_exercice.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsQuestionspropositionreponse
    {
        [DataMember]
        public string pr_index { get; set; }
        [DataMember]
        public string id_question { get; set; }
        [DataMember]
        public string pr_proposition_reponse { get; set; }
        [DataMember]
        public string pr_statut { get; set; }
        /// <summary>
        /// pr_numeroordre is a string, so sorting on it compares text: "10" sorts before "2" unless
        /// callers parse it first.
        /// </summary>
        [DataMember]
        public string pr_numeroordre { get; set; }
        [DataMember]
        public string type_question { get; set; }
        [DataMember]
        public string libelle { get; set; }
        [DataMember]
        public string media { get; set; }
        [DataMember]
        public string Iframe_url { get; set; }
        [DataMember]
        public string titre_exercice { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
