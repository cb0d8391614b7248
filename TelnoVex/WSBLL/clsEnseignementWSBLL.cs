/*
 * Creates, updates, deletes and lists rows of the enseignement table, each call running one
 * parameterised statement through clsDonnee. pvgMiseajour chooses the statement from TYPEOPERATION
 * and returns the key reported by RETURNING. The loaders feed a detail view and a combo.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsEnseignementWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le type d'enseignement, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant du type d'enseignement cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsEnseignement clsEnseignement, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsEnseignement.TYPEOPERATION)
            {
                case "0":
                    // id_enseignement is not supplied, so RETURNING reports the key the new row
                    // received.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO enseignement (libelle, top_actif, statut) VALUES (@p0, @p1, @p2) RETURNING id_enseignement",
                        clsEnseignement.libelle, clsEnseignement.top_actif, clsEnseignement.statut);
                case "1":
                    // id_enseignement is @p0 for the WHERE clause; libelle, top_actif and statut
                    // follow as @p1 to @p3 and are all overwritten.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE enseignement SET libelle = @p1, top_actif = @p2, statut = @p3 WHERE id_enseignement = @p0 RETURNING id_enseignement",
                        clsEnseignement.id_enseignement, clsEnseignement.libelle, clsEnseignement.top_actif, clsEnseignement.statut);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM enseignement WHERE id_enseignement = @p0 RETURNING id_enseignement", clsEnseignement.id_enseignement);
                // Any other code, null included, throws ArgumentException before any SQL runs; a
                // null code leaves the message ending at the colon.
                default:
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsEnseignement.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_enseignement, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A blank or null parameter returns every row; otherwise the key is compared as text.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_enseignement, libelle, top_actif, statut FROM enseignement " +
                "WHERE COALESCE(@p0, '') = '' OR id_enseignement::text = @p0 ORDER BY id_enseignement",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Combo rows are ordered by libelle, not by key, and include every row because
            // top_actif is not filtered.
            return clsDonnee.pvgExecuterRequete("SELECT id_enseignement, libelle FROM enseignement ORDER BY libelle");
        }
    }
}
