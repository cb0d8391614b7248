/*
 * Records a user taking a test (ts_codeTest), with an entry date and a closing date, both
 * non-nullable.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsTesteleve
    {
        public string id_test_eleve { get; set; }
        public string ts_codeTest { get; set; }
        public string id_utilisateur { get; set; }
        public DateTime te_dateSaisie { get; set; }
        public DateTime te_dateCloture { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
