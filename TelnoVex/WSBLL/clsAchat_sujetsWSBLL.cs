/*
 * Reads and writes subject purchases in achat_sujets through the clsDonnee passed in: pvgMiseajour
 * applies one insert, update or delete and returns id_achat, and the two loaders return filtered
 * DataSets. Values bind to @p0, @p1 and onward by argument position, so argument order must follow
 * the placeholder numbers.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsAchat_sujetsWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" enregistre l'achat du sujet, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant de l'achat cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsAchat_sujets clsAchat_sujets, clsObjetEnvoi clsObjetEnvoi)
        {
            // Any value other than "0" or "1", including null, falls to the delete branch.
            switch (clsAchat_sujets.TYPEOPERATION)
            {
                case "0":
                    // montant and pourcentage go through clsDonnee.pvgValeurDecimale before
                    // binding; the other values are bound as received. RETURNING id_achat makes
                    // the insert yield the new key.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO achat_sujets (id_sujet, id_utilisateur, montant, pourcentage, quantite, created_at) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5) RETURNING id_achat",
                        clsAchat_sujets.id_sujet, clsAchat_sujets.id_utilisateur, clsDonnee.pvgValeurDecimale(clsAchat_sujets.montant), clsDonnee.pvgValeurDecimale(clsAchat_sujets.pourcentage),
                        clsAchat_sujets.quantite, clsAchat_sujets.created_at);
                case "1":
                    // The key id_achat is argument @p0, so the SET columns start at @p1; moving
                    // one argument shifts every column after it.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE achat_sujets SET id_sujet = @p1, id_utilisateur = @p2, montant = @p3, pourcentage = @p4, quantite = @p5, created_at = @p6 " +
                        "WHERE id_achat = @p0 RETURNING id_achat",
                        clsAchat_sujets.id_achat, clsAchat_sujets.id_sujet, clsAchat_sujets.id_utilisateur, clsDonnee.pvgValeurDecimale(clsAchat_sujets.montant),
                        clsDonnee.pvgValeurDecimale(clsAchat_sujets.pourcentage), clsAchat_sujets.quantite, clsAchat_sujets.created_at);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM achat_sujets WHERE id_achat = @p0 RETURNING id_achat", clsAchat_sujets.id_achat);
            }
        }

        /// <summary>OE_PARAM : [0] id_achat, [1] id_sujet, [2] id_utilisateur ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each filter is skipped when its parameter is null or empty; otherwise the id is cast
            // to text and compared as a string, so "7" matches id 7 but "07" does not.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM achat_sujets WHERE (COALESCE(@p0, '') = '' OR id_achat::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_sujet::text = @p1) AND (COALESCE(@p2, '') = '' OR id_utilisateur::text = @p2) " +
                "ORDER BY id_achat",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>OE_PARAM : [0] id_utilisateur, facultatif (vide : tous les achats).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_achat, montant FROM achat_sujets WHERE COALESCE(@p0, '') = '' OR id_utilisateur::text = @p0 ORDER BY id_achat",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
