/*
 * Records a user's choice of a proposed answer (pr_index) for a question, linked to the answer row
 * id_qr, with its status.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsQuestionspropositionreponseeleve
    {
        public string pr_index { get; set; }
        public string id_qr { get; set; }
        public string re_statut { get; set; }
        public string id_utilisateur { get; set; }
        public string id_question { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
