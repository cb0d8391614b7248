/*
 * Holds one user's balance record. solde is a double, and the record keeps separate creation and
 * update timestamps.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsCelpay
    {
        public string id_celpay { get; set; }
        public double solde { get; set; }
        public string id_utilisateur { get; set; }
        public DateTime created_at { get; set; }
        public DateTime updated_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
