/*
 * Holds a teacher's profile. It covers the user id, enseignement, matiere, établissement and
 * experience level. It also holds an identity document (type, number, issue and expiry dates,
 * file) and a CV file.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsEnseignants
    {
        public string id_enseignant { get; set; }
        public string id_utilisateur_enseignant { get; set; }
        public string id_enseignement { get; set; }
        public string id_matiere { get; set; }
        public string etablissement { get; set; }
        public string id_experience { get; set; }
        public string id_typepiece { get; set; }
        public string num_piece { get; set; }
        public DateTime date_delivrance_piece { get; set; }
        public DateTime date_expiration_piece { get; set; }
        public string fichier_piece { get; set; }
        public string fichier_cv { get; set; }
        /// <summary>
        /// The six top_ fields are per-section flags for personal info, piece, CV, diplome, profile
        /// and publication. They are strings, so this class checks none of their values.
        /// </summary>
        public string top_infos_perso { get; set; }
        public string top_piece { get; set; }
        public string top_cv { get; set; }
        public string top_diplome { get; set; }
        public string top_profil { get; set; }
        public string top_publication { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
