/*
 * Teacher profile linking a user id to teaching, subject, school and experience. It holds the
 * identity document's type, number, issue and expiry dates and file, a CV file, and six top_
 * flags. Nested clsUtilisateurs, clsObjetEnvoi and clsResultat are serialized with it.
 */
using System.Runtime.Serialization;
using TelnoVex.DTO.Common;

namespace TelnoVex.DTO
{
    [DataContract]
    public class clsEnseignants
    {
        [DataMember]
        public string id_enseignant { get; set; }
        [DataMember]
        public string id_utilisateur_enseignant { get; set; }
        [DataMember]
        public string id_enseignement { get; set; }
        [DataMember]
        public string id_matiere { get; set; }
        [DataMember]
        public string etablissement { get; set; }
        [DataMember]
        public string id_experience { get; set; }
        [DataMember]
        public string id_typepiece { get; set; }
        [DataMember]
        public string num_piece { get; set; }
        /// <summary>
        /// The document dates are strings, so this type checks neither that issue comes before
        /// expiry nor that the document has expired.
        /// </summary>
        [DataMember]
        public string date_delivrance_piece { get; set; }
        [DataMember]
        public string date_expiration_piece { get; set; }
        [DataMember]
        public string fichier_piece { get; set; }
        [DataMember]
        public string fichier_cv { get; set; }
        /// <summary>
        /// Each top_ flag is its own string, and no combined state is computed from them here.
        /// </summary>
        [DataMember]
        public string top_infos_perso { get; set; }
        [DataMember]
        public string top_piece { get; set; }
        [DataMember]
        public string top_cv { get; set; }
        [DataMember]
        public string top_diplome { get; set; }
        [DataMember]
        public string top_profil { get; set; }
        [DataMember]
        public string top_publication { get; set; }
        [DataMember]
        public clsUtilisateurs clsUtilisateurs { get; set; }
        [DataMember]
        public Common.Envoi.clsObjetEnvoi clsObjetEnvoi { get; set; }
        [DataMember]
        public clsResultat clsResultat { get; set; }
    }
}
