/*
 * Carries one mouvement line through DataContractSerializer: its type, the id_utilisateur fields,
 * id_examen and id_cinetrans links, separate debit and credit amounts and a SOLDE value, all as
 * strings.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsMouvement
    {
        [DataMember]
        public string id_type_mouvement { get; set; }
        [DataMember]
        public string libelle_mouvement { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string id_utilisateurCredit { get; set; }
        [DataMember]
        public string id_utilisateurDebit { get; set; }
        [DataMember]
        public string id_examen { get; set; }
        /// <summary>
        /// Debit and credit amounts are two separate string members. Nothing here converts them or
        /// checks that only one is set, so callers must parse both.
        /// </summary>
        [DataMember]
        public string montant_debit_mouvement { get; set; }
        [DataMember]
        public string montant_credit_mouvement { get; set; }
        [DataMember]
        public string id_cinetrans { get; set; }
        [DataMember]
        public string SOLDE { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
