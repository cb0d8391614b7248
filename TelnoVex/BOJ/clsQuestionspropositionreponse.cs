/*
 * One proposed answer to a question, with its index, a statut string and an int display order
 * (pr_numeroordre).
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsQuestionspropositionreponse
    {
        public string pr_index { get; set; }
        public string id_question { get; set; }
        public string pr_proposition_reponse { get; set; }
        public string pr_statut { get; set; }
        public int pr_numeroordre { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
