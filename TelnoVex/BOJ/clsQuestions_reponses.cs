/*
 * A user's answer to one question within a composition. It holds the answer text, a qr_doc string,
 * a status code and the decimal points obtained.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsQuestions_reponses
    {
        public string id_qr { get; set; }
        public string id_composition { get; set; }
        public string id_utilisateur { get; set; }
        public string id_question { get; set; }
        public decimal points_obtenus { get; set; }
        public string libelle_reponse { get; set; }
        public string qr_doc { get; set; }
        public string Re_codestatut { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
