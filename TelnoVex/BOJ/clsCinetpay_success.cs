/*
 * Records a payment. It links the CinetPay transaction (id_cinetrans) and an internal
 * id_transaction to a user, with the amount, the means of payment, the operator and the payment
 * date.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsCinetpay_success
    {
        public string id_cinsuc { get; set; }
        public string id_cinetrans { get; set; }
        public string id_utilisateur { get; set; }
        public string id_transaction { get; set; }
        public double montant { get; set; }
        public string moyen_paiement { get; set; }
        public string id_operateur { get; set; }
        /// <summary>
        /// date_paiement and created_at are separate values, and this class fills neither of them
        /// automatically.
        /// </summary>
        public DateTime date_paiement { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
