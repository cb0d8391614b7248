/*
 * Maintains the montant table, whose rows carry a label and the flags top_recharge, top_transfert
 * and top_actif. pvgMiseajour maps TYPEOPERATION to an insert, update or delete and returns
 * id_montant. The loaders return full rows or id and label pairs.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsMontantWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le montant, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant du montant cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsMontant clsMontant, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsMontant.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO montant (libelle_montant, top_recharge, top_transfert, top_actif) VALUES (@p0, @p1, @p2, @p3) RETURNING id_montant",
                        clsMontant.libelle_montant, clsMontant.top_recharge, clsMontant.top_transfert, clsMontant.top_actif);
                case "1":
                    // All four columns are rewritten from the object, so fields left unset are
                    // written as they stand rather than kept.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE montant SET libelle_montant = @p1, top_recharge = @p2, top_transfert = @p3, top_actif = @p4 WHERE id_montant = @p0 RETURNING id_montant",
                        clsMontant.id_montant, clsMontant.libelle_montant, clsMontant.top_recharge, clsMontant.top_transfert, clsMontant.top_actif);
                default:
                    // Every code other than "0" and "1", including null or a mistyped value,
                    // deletes the row named by id_montant.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM montant WHERE id_montant = @p0 RETURNING id_montant", clsMontant.id_montant);
            }
        }

        /// <summary>OE_PARAM : [0] id_montant, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty or null parameter returns every amount, ordered by id.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_montant, libelle_montant, top_recharge, top_transfert, top_actif FROM montant " +
                "WHERE COALESCE(@p0, '') = '' OR id_montant::text = @p0 ORDER BY id_montant",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // There is no filter here: inactive amounts are listed too, sorted by label.
            return clsDonnee.pvgExecuterRequete("SELECT id_montant, libelle_montant FROM montant ORDER BY libelle_montant");
        }
    }
}
