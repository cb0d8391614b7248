/*
 * Carries a question through DataContractSerializer. It holds its ids (id_sous_exercice,
 * id_exercice, id_sujet, id_examen), its text in several forms, and label fields such as
 * titre_exercice, libelleMatiere, titreEXAMEN and libelle_typequestion. Every member is a string,
 * including points and created_at, so callers must parse them.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsQuestions
    {
        [DataMember]
        public string id_question { get; set; }
        [DataMember]
        public string id_sous_exercice { get; set; }
        [DataMember]
        public string id_exercice { get; set; }
        [DataMember]
        public string id_sujet { get; set; }
        [DataMember]
        public string libelle { get; set; }
        [DataMember]
        public string type_question { get; set; }
        [DataMember]
        public string proposition_reponse { get; set; }
        /// <summary>
        /// redaction_texte and redaction_texte_html are independent strings. Nothing here keeps one
        /// in step with the other, so whoever sets one must also set the other if both are read.
        /// </summary>
        [DataMember]
        public string redaction_texte { get; set; }
        [DataMember]
        public string redaction_texte_html { get; set; }
        [DataMember]
        public string reponse_attendue { get; set; }
        [DataMember]
        public string explications { get; set; }
        [DataMember]
        public string points { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public string titre_exercice { get; set; }
        [DataMember]
        public string libelleMatiere { get; set; }
        [DataMember]
        public string id_examen { get; set; }
        [DataMember]
        public string titreEXAMEN { get; set; }
        [DataMember]
        public string titre { get; set; }
        [DataMember]
        public string libelle_typequestion { get; set; }
        [DataMember]
        public string description { get; set; }
        [DataMember]
        public string media { get; set; }
        /// <summary>
        /// media and Iframe_url are plain strings, and this type applies no format check to them.
        /// </summary>
        [DataMember]
        public string Iframe_url { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
