/*
 * Describes a test for a niveau, matière and série. It holds label, points and status strings, a
 * description, an author, a publication date and an int display order.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsTest
    {
        public string ts_codeTest { get; set; }
        public string id_niveau { get; set; }
        public string id_matiere { get; set; }
        public string id_serie { get; set; }
        public string ts_libelleTest { get; set; }
        public string ts_points { get; set; }
        public string ts_statutTest { get; set; }
        public string ts_descriptionTest { get; set; }
        public string id_utilisateur { get; set; }
        public DateTime ts_datePublication { get; set; }
        public int ts_ordreAffichage { get; set; }
        /// <summary>
        /// Price, question count (ts_nbrequestin) and duration are doubles, so a count of 10 is
        /// held as 10.0.
        /// </summary>
        public double ts_prix { get; set; }
        public double ts_nbrequestin { get; set; }
        public double ts_duree { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
