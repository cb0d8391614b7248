/*
 * Holds one CinetPay payment transaction. It links the account settings row (id_cinetpay) and the
 * user with the amount, transaction id, payment token and payment URL, then the status, code,
 * message, method and operator fields. It also records what the payment is for: movement type,
 * exam type, series, subject, exam and test code.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsCinetpay_transactions
    {
        [DataMember]
        public string id_cinetrans { get; set; }
        [DataMember]
        public string id_cinetpay { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string montant { get; set; }
        [DataMember]
        public string transaction_id { get; set; }
        [DataMember]
        public string payment_token { get; set; }
        [DataMember]
        public string payment_url { get; set; }
        /// <summary>
        /// statuss and messagess are spelled with a doubled s. Because property names are the
        /// serialized names, renaming either one changes the data contract.
        /// </summary>
        [DataMember]
        public string statuss { get; set; }
        [DataMember]
        public string code { get; set; }
        [DataMember]
        public string messagess { get; set; }
        [DataMember]
        public string payment_method { get; set; }
        [DataMember]
        public string operator_id { get; set; }
        [DataMember]
        public string api_response_id { get; set; }
        [DataMember]
        public string cel_phone_num { get; set; }
        [DataMember]
        public string id_type_mouvement { get; set; }
        [DataMember]
        public string id_typeexamen { get; set; }
        [DataMember]
        public string id_serie { get; set; }
        [DataMember]
        public string id_matiere { get; set; }
        [DataMember]
        public string id_examen { get; set; }
        [DataMember]
        public string ts_codeTest { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
