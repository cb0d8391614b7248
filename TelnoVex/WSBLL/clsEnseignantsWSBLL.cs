/*
 * Writes and reads rows of the enseignants table through clsDonnee, one parameterised SQL
 * statement per call. pvgMiseajour picks an insert, update or delete from TYPEOPERATION and
 * returns the key given back by RETURNING. The two loaders return datasets for a detail view and
 * for a combo list. Nothing is held between calls, so the methods can be called in any order.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    /// <summary>
    /// Holds no fields; every method runs its SQL through the clsDonnee it is given.
    /// </summary>
    public class clsEnseignantsWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree l'enseignant, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant (id_enseignant) de l'enseignant cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsEnseignants clsEnseignants, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsEnseignants.TYPEOPERATION)
            {
                case "0":
                    // id_enseignant is not in the column list, so RETURNING is what reports the
                    // key the new row received. The 17 values are passed in column order, matching
                    // @p0 to @p16.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO enseignants (id_utilisateur_enseignant, id_enseignement, id_matiere, etablissement, id_experience, id_typepiece, num_piece, " +
                        "date_delivrance_piece, date_expiration_piece, fichier_piece, fichier_cv, top_infos_perso, top_piece, top_cv, top_diplome, top_profil, top_publication) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16) RETURNING id_enseignant",
                        clsEnseignants.id_utilisateur_enseignant, clsEnseignants.id_enseignement, clsEnseignants.id_matiere, clsEnseignants.etablissement,
                        clsEnseignants.id_experience, clsEnseignants.id_typepiece, clsEnseignants.num_piece, clsEnseignants.date_delivrance_piece,
                        clsEnseignants.date_expiration_piece, clsEnseignants.fichier_piece, clsEnseignants.fichier_cv, clsEnseignants.top_infos_perso,
                        clsEnseignants.top_piece, clsEnseignants.top_cv, clsEnseignants.top_diplome, clsEnseignants.top_profil, clsEnseignants.top_publication);
                case "1":
                    // The key goes first as @p0 for the WHERE clause and the 17 columns follow as
                    // @p1 to @p17. Every column is overwritten, file fields and top_ flags
                    // included, so the caller must send the full current row. A property left
                    // unset is written as it stands. If no row has that id, RETURNING yields no
                    // row.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE enseignants SET id_utilisateur_enseignant = @p1, id_enseignement = @p2, id_matiere = @p3, etablissement = @p4, id_experience = @p5, " +
                        "id_typepiece = @p6, num_piece = @p7, date_delivrance_piece = @p8, date_expiration_piece = @p9, fichier_piece = @p10, fichier_cv = @p11, " +
                        "top_infos_perso = @p12, top_piece = @p13, top_cv = @p14, top_diplome = @p15, top_profil = @p16, top_publication = @p17 " +
                        "WHERE id_enseignant = @p0 RETURNING id_enseignant",
                        clsEnseignants.id_enseignant, clsEnseignants.id_utilisateur_enseignant, clsEnseignants.id_enseignement, clsEnseignants.id_matiere,
                        clsEnseignants.etablissement, clsEnseignants.id_experience, clsEnseignants.id_typepiece, clsEnseignants.num_piece,
                        clsEnseignants.date_delivrance_piece, clsEnseignants.date_expiration_piece, clsEnseignants.fichier_piece, clsEnseignants.fichier_cv,
                        clsEnseignants.top_infos_perso, clsEnseignants.top_piece, clsEnseignants.top_cv, clsEnseignants.top_diplome, clsEnseignants.top_profil,
                        clsEnseignants.top_publication);
                // Every value other than "0" and "1", null included, lands here and deletes the
                // row keyed by id_enseignant.
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM enseignants WHERE id_enseignant = @p0 RETURNING id_enseignant", clsEnseignants.id_enseignant);
            }
        }

        /// <summary>OE_PARAM : [0] id_enseignant, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter makes COALESCE(@p0, '') = '' true and returns all
            // teachers. The ::text cast lets the key be matched against a string parameter, so
            // "12" returns only id 12.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM enseignants WHERE COALESCE(@p0, '') = '' OR id_enseignant::text = @p0 ORDER BY id_enseignant",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns only the key and etablissement, ordered by key, with no filter.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_enseignant, etablissement FROM enseignants ORDER BY id_enseignant");
        }
    }
}
