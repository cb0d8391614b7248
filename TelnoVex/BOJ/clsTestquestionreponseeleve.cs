/*
 * A user's answer to a test question. It ties together the test-taking record (id_test_eleve), the
 * test, the question and the chosen option codes, with decimal points earned and a status.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsTestquestionreponseeleve
    {
        public string re_codeReponseEleve { get; set; }
        public string id_test_eleve { get; set; }
        public string ts_codeTest { get; set; }
        public string tq_codequestion { get; set; }
        public string rt_codeReponseTest { get; set; }
        public decimal re_points { get; set; }
        public string id_utilisateur { get; set; }
        public string re_statut { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
