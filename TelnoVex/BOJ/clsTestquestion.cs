/*
 * A question of a test with a label, decimal points, a type, a publication date and a display
 * order. It also carries a second question code, tq_codequestionPrincipale.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsTestquestion
    {
        public string tq_codequestion { get; set; }
        public string ts_codeTest { get; set; }
        public string tq_libelleQuestion { get; set; }
        public string tq_codequestionPrincipale { get; set; }
        public decimal tq_points { get; set; }
        public string id_typequestion { get; set; }
        public DateTime tq_datePublication { get; set; }
        public int tq_ordreAffichage { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
