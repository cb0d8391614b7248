/*
 * Tracks one CinetPay payment from request to reply. The outgoing side holds the user, the amount
 * and the phone number. The reply side holds transaction_id, payment_token, payment_url, status,
 * code, message, method and operator. The exam, série, matière and test codes record the context
 * stored with the payment.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsCinetpay_transactions
    {
        public string id_cinetrans { get; set; }
        public string id_cinetpay { get; set; }
        public string id_utilisateur { get; set; }
        public double montant { get; set; }
        public string transaction_id { get; set; }
        public string payment_token { get; set; }
        public string payment_url { get; set; }
        /// <summary>
        /// statuss and messagess are spelled with a double s. Any mapping by column or property
        /// name must use that exact spelling.
        /// </summary>
        public string statuss { get; set; }
        public string code { get; set; }
        public string messagess { get; set; }
        public string payment_method { get; set; }
        public string operator_id { get; set; }
        public string api_response_id { get; set; }
        public string cel_phone_num { get; set; }
        public string id_type_mouvement { get; set; }
        public string id_typeexamen { get; set; }
        public string id_serie { get; set; }
        public string id_matiere { get; set; }
        public string id_examen { get; set; }
        public string ts_codeTest { get; set; }
        public DateTime created_at { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
