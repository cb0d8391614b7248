/*
 * Maintains celpay account rows, a solde per id_utilisateur, through the clsDonnee handed in:
 * pvgMiseajour creates, updates or deletes a row and returns its id_celpay, and the loaders return
 * filtered DataSets. Parameters are positional @pN placeholders, so argument order matters.
 * Nothing in this class derives solde from transactions; it is written as supplied.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsCelpayWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le compte Celpay, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant du compte cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsCelpay clsCelpay, clsObjetEnvoi clsObjetEnvoi)
        {
            // Any TYPEOPERATION besides "0" and "1", null included, runs the delete.
            switch (clsCelpay.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO celpay (solde, id_utilisateur, created_at, updated_at) VALUES (@p0, @p1, @p2, @p3) RETURNING id_celpay",
                        clsCelpay.solde, clsCelpay.id_utilisateur, clsCelpay.created_at, clsCelpay.updated_at);
                case "1":
                    // Every column is overwritten, created_at included, so callers must resend the
                    // stored value to keep it.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE celpay SET solde = @p1, id_utilisateur = @p2, created_at = @p3, updated_at = @p4 WHERE id_celpay = @p0 RETURNING id_celpay",
                        clsCelpay.id_celpay, clsCelpay.solde, clsCelpay.id_utilisateur, clsCelpay.created_at, clsCelpay.updated_at);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM celpay WHERE id_celpay = @p0 RETURNING id_celpay", clsCelpay.id_celpay);
            }
        }

        /// <summary>OE_PARAM : [0] id_celpay, [1] id_utilisateur ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Both filters combine with AND; either one left null or empty matches every row. Ids
            // compare as text.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_celpay, solde, id_utilisateur, created_at, updated_at FROM celpay " +
                "WHERE (COALESCE(@p0, '') = '' OR id_celpay::text = @p0) AND (COALESCE(@p1, '') = '' OR id_utilisateur::text = @p1) " +
                "ORDER BY id_celpay",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : [0] id_utilisateur, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Same text comparison on id_utilisateur, returning only the id and solde.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_celpay, solde FROM celpay WHERE COALESCE(@p0, '') = '' OR id_utilisateur::text = @p0 ORDER BY id_celpay",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
