using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsCinetpay_transactionsWSBLL
    {
        // Colonnes ecrites et leurs valeurs @p1..@p20 (pvgValeurs ; @p0 est id_cinetrans, pour la modification).
        // Les references facultatives, vides a l'inscription, sont mises a NULL. {0} : celles de l'examen paye (@p15..@p18).
        private const string vlsColonnes =
            "id_cinetpay, id_utilisateur, montant, transaction_id, payment_token, payment_url, statuss, code, messagess, payment_method, " +
            "operator_id, api_response_id, cel_phone_num, id_type_mouvement, id_typeexamen, id_serie, id_matiere, id_examen, ts_codetest, created_at";
        private const string vlsValeurs =
            "@p1, NULLIF(@p2, '')::integer, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, NULLIF(@p14, '')::integer, {0}, @p19, @p20";
        private const string vlsReferences =
            "NULLIF(@p15, '')::integer, NULLIF(@p16, '')::integer, NULLIF(@p17, '')::integer, NULLIF(@p18, '')::integer";
        // A la modification, une reference que le service ne transmet pas garde la valeur ecrite a l'inscription.
        private const string vlsReferencesGardees =
            "COALESCE(NULLIF(@p15, '')::integer, id_typeexamen), COALESCE(NULLIF(@p16, '')::integer, id_serie), " +
            "COALESCE(NULLIF(@p17, '')::integer, id_matiere), COALESCE(NULLIF(@p18, '')::integer, id_examen)";

        private static object[] pvgValeurs(clsCinetpay_transactions vppTransaction)
        {
            return new object[] {
                vppTransaction.id_cinetrans, vppTransaction.id_cinetpay, vppTransaction.id_utilisateur, vppTransaction.montant, vppTransaction.transaction_id,
                vppTransaction.payment_token, vppTransaction.payment_url, vppTransaction.statuss, vppTransaction.code, vppTransaction.messagess,
                vppTransaction.payment_method, vppTransaction.operator_id, vppTransaction.api_response_id, vppTransaction.cel_phone_num,
                vppTransaction.id_type_mouvement, vppTransaction.id_typeexamen, vppTransaction.id_serie, vppTransaction.id_matiere, vppTransaction.id_examen,
                vppTransaction.ts_codeTest, vppTransaction.created_at };
        }

        /// <summary>
        ///   TYPEOPERATION "0" enregistre la transaction CinetPay, "1" la modifie, "2" la supprime.
        ///   Renvoie l'identifiant (id_cinetrans) de la transaction creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsCinetpay_transactions clsCinetpay_transactions, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsCinetpay_transactions.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO cinetpay_transactions (" + vlsColonnes + ") VALUES (" + string.Format(vlsValeurs, vlsReferences) + ") RETURNING id_cinetrans",
                        pvgValeurs(clsCinetpay_transactions));
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE cinetpay_transactions SET (" + vlsColonnes + ") = (" + string.Format(vlsValeurs, vlsReferencesGardees) + ") WHERE id_cinetrans = @p0 RETURNING id_cinetrans",
                        pvgValeurs(clsCinetpay_transactions));
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM cinetpay_transactions WHERE id_cinetrans = @p0 RETURNING id_cinetrans", clsCinetpay_transactions.id_cinetrans);
            }
        }

        /// <summary>OE_PARAM : [0] id_cinetrans, [1] id_utilisateur ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_cinetrans, id_cinetpay, id_utilisateur, montant, transaction_id, payment_token, payment_url, statuss, code, messagess, " +
                "payment_method, operator_id, cel_phone_num, api_response_id, created_at FROM cinetpay_transactions " +
                "WHERE (COALESCE(@p0, '') = '' OR id_cinetrans::text = @p0) AND (COALESCE(@p1, '') = '' OR id_utilisateur::text = @p1) " +
                "ORDER BY id_cinetrans",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete("SELECT id_cinetrans, transaction_id FROM cinetpay_transactions ORDER BY id_cinetrans");
        }

        /// <summary>
        ///   Candidats inscrits aux examens : une ligne par transaction CinetPay portant sur un examen, avec la session
        ///   et le titre de l'examen, le nom et le telephone du candidat, le statut du paiement, la serie, la matiere
        ///   et le niveau.
        ///   OE_PARAM : [0] id_examen, [1] se_codessission ; chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSetListCandidats(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT e.se_codessission, s.se_libellessession, t.id_examen, e.titre AS titreexamen, u.nom_prenom, t.id_utilisateur, u.telephone, " +
                "t.statuss AS statutpaiement, COALESCE(t.id_serie, e.id_serie) AS id_serie, sr.libelle AS libelle_serie, t.id_matiere, m.libelle AS libelle_matiere, " +
                "e.id_niveau, t.created_at " +
                "FROM cinetpay_transactions t " +
                "JOIN examen e ON e.id_examen = t.id_examen " +
                "LEFT JOIN sessionexamen s ON s.se_codessission = e.se_codessission " +
                "LEFT JOIN utilisateurs u ON u.id_utilisateur = t.id_utilisateur " +
                "LEFT JOIN series sr ON sr.id_serie = COALESCE(t.id_serie, e.id_serie) " +
                "LEFT JOIN matieres m ON m.id_matiere = t.id_matiere " +
                "WHERE (COALESCE(@p0, '') = '' OR t.id_examen::text = @p0) AND (COALESCE(@p1, '') = '' OR e.se_codessission::text = @p1) " +
                "ORDER BY e.se_codessission, t.id_examen, u.nom_prenom, t.id_cinetrans",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }
    }
}
