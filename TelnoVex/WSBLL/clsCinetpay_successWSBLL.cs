/*
 * Records successful CinetPay payments in cinetpay_success, each linking an id_cinetrans and an
 * id_transaction to a user, amount, payment means, operator and payment date. pvgMiseajour
 * performs the insert, update or delete picked by TYPEOPERATION through clsDonnee and returns
 * id_cinsuc; the loaders return DataSets. Placeholders are numbered from @p0 upward and bound by
 * argument position.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsCinetpay_successWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" enregistre le paiement CinetPay reussi, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsCinetpay_success clsCinetpay_success, clsObjetEnvoi clsObjetEnvoi)
        {
            // Anything except "0" and "1" reaches the delete branch.
            switch (clsCinetpay_success.TYPEOPERATION)
            {
                case "0":
                    // Eight values bind to @p0..@p7 exactly in the listed column order.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO cinetpay_success (id_cinetrans, id_utilisateur, id_transaction, montant, moyen_paiement, id_operateur, date_paiement, created_at) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7) RETURNING id_cinsuc",
                        clsCinetpay_success.id_cinetrans, clsCinetpay_success.id_utilisateur, clsCinetpay_success.id_transaction, clsCinetpay_success.montant,
                        clsCinetpay_success.moyen_paiement, clsCinetpay_success.id_operateur, clsCinetpay_success.date_paiement, clsCinetpay_success.created_at);
                case "1":
                    // id_cinsuc is @p0, so the eight data columns run @p1..@p8; all of them,
                    // created_at included, are overwritten.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE cinetpay_success SET id_cinetrans = @p1, id_utilisateur = @p2, id_transaction = @p3, montant = @p4, moyen_paiement = @p5, " +
                        "id_operateur = @p6, date_paiement = @p7, created_at = @p8 WHERE id_cinsuc = @p0 RETURNING id_cinsuc",
                        clsCinetpay_success.id_cinsuc, clsCinetpay_success.id_cinetrans, clsCinetpay_success.id_utilisateur,
                        clsCinetpay_success.id_transaction, clsCinetpay_success.montant, clsCinetpay_success.moyen_paiement, clsCinetpay_success.id_operateur,
                        clsCinetpay_success.date_paiement, clsCinetpay_success.created_at);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM cinetpay_success WHERE id_cinsuc = @p0 RETURNING id_cinsuc", clsCinetpay_success.id_cinsuc);
            }
        }

        /// <summary>OE_PARAM : [0] id_cinsuc, [1] id_utilisateur ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Column order in this SELECT differs from the insert (montant precedes
            // id_transaction), which matters only to readers that index columns by position. Empty
            // parameters disable their filter; non-empty ones compare ids as text.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_cinsuc, id_cinetrans, id_utilisateur, montant, id_transaction, moyen_paiement, id_operateur, date_paiement, created_at " +
                "FROM cinetpay_success WHERE (COALESCE(@p0, '') = '' OR id_cinsuc::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_utilisateur::text = @p1) ORDER BY id_cinsuc",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Pairs each id_cinsuc with its id_cinetrans, unfiltered.
            return clsDonnee.pvgExecuterRequete("SELECT id_cinsuc, id_cinetrans FROM cinetpay_success ORDER BY id_cinsuc");
        }
    }
}
