/*
 * Stores transfers between two users in celpay_transactions via the supplied clsDonnee:
 * pvgMiseajour writes one row chosen by TYPEOPERATION and returns id_transaction, and two loaders
 * return DataSets. The row records only sender, beneficiary, amount and time; this class changes
 * no balance in celpay. Values bind to @p0, @p1 and so on by argument position.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsCelpay_transactionsWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" enregistre la transaction Celpay, "1" la modifie, "2" la supprime.
        ///   Renvoie l'identifiant de la transaction creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsCelpay_transactions clsCelpay_transactions, clsObjetEnvoi clsObjetEnvoi)
        {
            // Only "0" and "1" are matched explicitly; every other value deletes.
            switch (clsCelpay_transactions.TYPEOPERATION)
            {
                case "0":
                    // montant is bound as received, without the pvgValeurDecimale step used for
                    // subject purchases.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO celpay_transactions (id_utilisateur_expediteur, id_utilisateur_beneficiaire, montant, created_at) VALUES (@p0, @p1, @p2, @p3) RETURNING id_transaction",
                        clsCelpay_transactions.id_utilisateur_expediteur, clsCelpay_transactions.id_utilisateur_beneficiaire, clsCelpay_transactions.montant, clsCelpay_transactions.created_at);
                case "1":
                    // id_transaction is @p0 for the WHERE clause, so the four updated columns take
                    // @p1..@p4 in this order.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE celpay_transactions SET id_utilisateur_expediteur = @p1, id_utilisateur_beneficiaire = @p2, montant = @p3, created_at = @p4 " +
                        "WHERE id_transaction = @p0 RETURNING id_transaction",
                        clsCelpay_transactions.id_transaction, clsCelpay_transactions.id_utilisateur_expediteur,
                        clsCelpay_transactions.id_utilisateur_beneficiaire, clsCelpay_transactions.montant, clsCelpay_transactions.created_at);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM celpay_transactions WHERE id_transaction = @p0 RETURNING id_transaction", clsCelpay_transactions.id_transaction);
            }
        }

        /// <summary>
        ///   OE_PARAM : [0] id_transaction, [1] id_utilisateur (expediteur ou beneficiaire) ; chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The user filter matches either side of the transfer, so a payment from user 4 to
            // user 9 appears when [1] is "4" or "9". Empty parameters disable their filter.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_transaction, id_utilisateur_expediteur, id_utilisateur_beneficiaire, montant, created_at FROM celpay_transactions " +
                "WHERE (COALESCE(@p0, '') = '' OR id_transaction::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_utilisateur_expediteur::text = @p1 OR id_utilisateur_beneficiaire::text = @p1) " +
                "ORDER BY id_transaction",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Lists every transaction with no filter.
            return clsDonnee.pvgExecuterRequete("SELECT id_transaction, montant FROM celpay_transactions ORDER BY id_transaction");
        }
    }
}
