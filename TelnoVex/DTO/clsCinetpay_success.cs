/*
 * Payment-success record that links id_cinetrans to a user and a transaction id. It holds the
 * amount, payment means, operator id and payment date, all as strings, plus clsObjetEnvoi and
 * clsResultat.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsCinetpay_success
    {
        [DataMember]
        public string id_cinsuc { get; set; }
        [DataMember]
        public string id_cinetrans { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string id_transaction { get; set; }
        [DataMember]
        public string montant { get; set; }
        [DataMember]
        public string moyen_paiement { get; set; }
        [DataMember]
        public string id_operateur { get; set; }
        /// <summary>
        /// date_paiement and created_at are separate strings, and nothing here ties one to the
        /// other.
        /// </summary>
        [DataMember]
        public string date_paiement { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
