/*
 * Row describing one candidate for an exam session: session code and label, exam id and title, the
 * user's name, phone and payment status, and series, subject and level ids with their labels.
 * Unlike most records here, it carries a clsResultat but no clsObjetEnvoi.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsCandidats
    {
        [DataMember]
        public string se_codessission { get; set; }
        [DataMember]
        public string se_libellessession { get; set; }
        [DataMember]
        public string id_examen { get; set; }
        [DataMember]
        public string titreExamen { get; set; }
        [DataMember]
        public string nom_prenom { get; set; }
        [DataMember]
        public string id_utilisateur { get; set; }
        [DataMember]
        public string telephone { get; set; }
        /// <summary>
        /// statutPaiement is free text, and this type enforces no set of allowed values.
        /// </summary>
        [DataMember]
        public string statutPaiement { get; set; }
        [DataMember]
        public string id_serie { get; set; }
        [DataMember]
        public string libelle_serie { get; set; }
        [DataMember]
        public string id_matiere { get; set; }
        [DataMember]
        public string libelle_matiere { get; set; }
        [DataMember]
        public string id_niveau { get; set; }
        [DataMember]
        public string created_at { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
