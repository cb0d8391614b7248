/*
 * One answer option for a test question, keyed by the test and question codes, with a label, a
 * statut string and decimal points.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsTestquestionreponse
    {
        public string rt_codeReponseTest { get; set; }
        public string ts_codeTest { get; set; }
        public string tq_codequestion { get; set; }
        public string rt_libelleReponseTest { get; set; }
        public string rt_statut { get; set; }
        public decimal rt_points { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
