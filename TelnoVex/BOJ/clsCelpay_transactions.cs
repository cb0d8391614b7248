/*
 * Records a transfer of montant between a sending user and a receiving user, each named by its
 * id_utilisateur string, with a creation time.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsCelpay_transactions
    {
        public string id_transaction { get; set; }
        public string id_utilisateur_expediteur { get; set; }
        public string id_utilisateur_beneficiaire { get; set; }
        public double montant { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
