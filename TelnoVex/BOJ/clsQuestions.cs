/*
 * A question tied to a sujet, an exercice and a sous-exercice. It holds the question text, type,
 * proposed answers, expected answer, explanations and points (as a string).
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsQuestions
    {
        public string id_question { get; set; }
        public string id_sous_exercice { get; set; }
        public string id_exercice { get; set; }
        public string id_sujet { get; set; }
        public string libelle { get; set; }
        public string type_question { get; set; }
        public string proposition_reponse { get; set; }
        /// <summary>
        /// redaction_texte and redaction_texte_html are two independent strings, and nothing in
        /// this class keeps them in step.
        /// </summary>
        public string redaction_texte { get; set; }
        public string redaction_texte_html { get; set; }
        public string reponse_attendue { get; set; }
        public string explications { get; set; }
        public string points { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
