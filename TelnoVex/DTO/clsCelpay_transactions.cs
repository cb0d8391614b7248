/*
 * Movement of money between two users, given by sender and beneficiary user ids, with the amount
 * and creation time as strings and the shared clsObjetEnvoi and clsResultat members.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsCelpay_transactions
    {
        [DataMember]
        public string id_transaction { get; set; }
        [DataMember]
        public string id_utilisateur_expediteur { get; set; }
        [DataMember]
        public string id_utilisateur_beneficiaire { get; set; }
        /// <summary>
        /// montant is text, and nothing here checks its sign or that it is numeric.
        /// </summary>
        [DataMember]
        public string montant { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
