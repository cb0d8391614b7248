using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    /// <summary>Donnees des etats de caisse et des etats des eleves : facture, bulletin, resultat de test, releve de compte.</summary>
    public class clsEditionEtatCaisseWSBLL
    {
        /// <summary>
        ///   Facture (recu) d'un paiement : le mouvement FA_CODEFACTURATION, son type, l'examen paye et le client.
        ///   OE_PARAM : aucun ; FA_CODEFACTURATION de la demande (code du mouvement).
        /// </summary>
        public DataSet pvgInsertIntoDatasetEtatFacture(clsDonnee clsDonnee, clsEditionEtatCaisse clsEditionEtatCaisse, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT m.id_mouvement, m.created_at, m.libelle_mouvement, m.id_type_mouvement, tm.libelle_type_mouvement, " +
                "m.montant_debit_mouvement, m.montant_credit_mouvement, m.id_cinetrans, m.id_examen, ex.titre, " +
                "m.id_utilisateur, u.nom_prenom, u.telephone, u.email " +
                "FROM mouvement m " +
                "LEFT JOIN type_mouvement tm ON tm.id_type_mouvement::text = m.id_type_mouvement::text " +
                "LEFT JOIN examen ex ON ex.id_examen::text = m.id_examen::text " +
                "LEFT JOIN utilisateurs u ON u.id_utilisateur::text = m.id_utilisateur::text " +
                "WHERE m.id_mouvement::text = @p0",
                clsEditionEtatCaisse.FA_CODEFACTURATION);
        }

        /// <summary>
        ///   Bulletin d'un eleve pour un examen d'une session : une ligne par sujet compose, avec la note,
        ///   la note sur 20, la mention et la moyenne des notes sur 20. FB_NOM est l'etat a imprimer :
        ///   celui enregistre pour l'examen dans fichierbulletin, sinon ET_NOMETAT de la demande.
        ///   OE_PARAM : aucun ; id_utilisateur, id_examen, se_codessission, ET_NOMETAT de la demande.
        /// </summary>
        public DataSet pvgInsertIntoDatasetEtatBulletin(clsDonnee clsDonnee, clsEditionEtatBulletin clsEditionEtatBulletin, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT se.id_utilisateur, u.nom_prenom, ex.id_examen, ex.titre, ex.se_codessission, ss.se_libellessession, " +
                "s.id_sujet, s.titre AS titre_sujet, s.id_matiere, ma.libelle AS libelle_matiere, " +
                "c.note_obtenue, c.note_sur_20, c.mention, " +
                "AVG(NULLIF(REPLACE(c.note_sur_20::text, ',', '.'), '')::numeric) OVER () AS moyenne, " +
                "COALESCE((SELECT fb.fb_nom FROM fichierbulletin fb WHERE fb.id_examen::text = ex.id_examen::text ORDER BY fb.fb_code DESC LIMIT 1), @p3) AS fb_nom " +
                "FROM composition c " +
                "JOIN sujets_eleves se ON se.id_sujet_eleve::text = c.id_sujet_eleve::text " +
                "JOIN sujets s ON s.id_sujet::text = se.id_sujet::text " +
                "JOIN examen ex ON ex.id_examen::text = s.id_examen::text " +
                "LEFT JOIN sessionexamen ss ON ss.se_codessission::text = ex.se_codessission::text " +
                "LEFT JOIN matieres ma ON ma.id_matiere::text = s.id_matiere::text " +
                "LEFT JOIN utilisateurs u ON u.id_utilisateur::text = se.id_utilisateur::text " +
                "WHERE se.id_utilisateur::text = @p0 AND ex.id_examen::text = @p1 AND ex.se_codessission::text = @p2 " +
                "ORDER BY ma.libelle, s.id_sujet",
                clsEditionEtatBulletin.id_utilisateur, clsEditionEtatBulletin.id_examen, clsEditionEtatBulletin.se_codessission,
                clsEditionEtatBulletin.ET_NOMETAT);
        }

        /// <summary>
        ///   Resultat d'un eleve a un test : une ligne par reponse de chaque passage, avec les points de la reponse,
        ///   le total des points du passage et les points du test. FB_NOM est l'etat a imprimer : celui enregistre
        ///   pour le test dans fichierbulletin, sinon ET_NOMETAT de la demande.
        ///   OE_PARAM : aucun ; ts_codeTest, id_utilisateur, ET_NOMETAT de la demande.
        /// </summary>
        public DataSet pvgInsertIntoDatasetEtatResultatTest(clsDonnee clsDonnee, clsEditionEtatBulletin clsEditionEtatBulletin, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT t.ts_codetest, t.ts_libelletest, t.ts_points, te.id_test_eleve, te.te_datesaisie, te.te_datecloture, " +
                "te.id_utilisateur, u.nom_prenom, r.tq_codequestion, r.re_points, r.re_statut, " +
                "SUM(COALESCE(r.re_points, 0)) OVER (PARTITION BY te.id_test_eleve) AS total_points, " +
                "COALESCE((SELECT fb.fb_nom FROM fichierbulletin fb WHERE fb.ts_codetest::text = t.ts_codetest::text ORDER BY fb.fb_code DESC LIMIT 1), @p2) AS fb_nom " +
                "FROM testeleve te " +
                "JOIN test t ON t.ts_codetest::text = te.ts_codetest::text " +
                "LEFT JOIN testquestionreponseeleve r ON r.id_test_eleve::text = te.id_test_eleve::text " +
                "LEFT JOIN utilisateurs u ON u.id_utilisateur::text = te.id_utilisateur::text " +
                "WHERE te.ts_codetest::text = @p0 AND te.id_utilisateur::text = @p1 " +
                "ORDER BY te.id_test_eleve, r.tq_codequestion",
                clsEditionEtatBulletin.ts_codeTest, clsEditionEtatBulletin.id_utilisateur, clsEditionEtatBulletin.ET_NOMETAT);
        }

        /// <summary>
        ///   Releve de compte sur une periode : les mouvements de chaque utilisateur dans l'ordre des dates, avec
        ///   le solde au debut de la periode (credits - debits anterieurs) et le solde apres chaque mouvement.
        ///   OE_PARAM : aucun ; periode clsObjetEnvoi.DATEDEBUT / DATEFIN ; id_utilisateur facultatif (vide : tous).
        /// </summary>
        public DataSet pvgInsertIntoDatasetEtatReleve(clsDonnee clsDonnee, clsEditionEtatBulletin clsEditionEtatBulletin, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT r.*, r.solde_initial + SUM(r.montant_credit_mouvement - r.montant_debit_mouvement) " +
                "OVER (PARTITION BY r.id_utilisateur ORDER BY r.created_at, r.id_mouvement) AS solde " +
                "FROM (SELECT m.id_utilisateur, u.nom_prenom, m.id_mouvement, m.created_at, m.libelle_mouvement, tm.libelle_type_mouvement, " +
                "COALESCE(m.montant_debit_mouvement, 0) AS montant_debit_mouvement, COALESCE(m.montant_credit_mouvement, 0) AS montant_credit_mouvement, " +
                "(SELECT COALESCE(SUM(COALESCE(p.montant_credit_mouvement, 0) - COALESCE(p.montant_debit_mouvement, 0)), 0) FROM mouvement p " +
                "WHERE p.id_utilisateur::text = m.id_utilisateur::text AND (CAST(@p1 AS timestamp) IS NOT NULL AND p.created_at < @p1)) AS solde_initial " +
                "FROM mouvement m " +
                "LEFT JOIN type_mouvement tm ON tm.id_type_mouvement::text = m.id_type_mouvement::text " +
                "LEFT JOIN utilisateurs u ON u.id_utilisateur::text = m.id_utilisateur::text " +
                "WHERE (COALESCE(@p0, '') = '' OR m.id_utilisateur::text = @p0) " +
                "AND (CAST(@p1 AS timestamp) IS NULL OR m.created_at >= @p1) " +
                "AND (CAST(@p2 AS timestamp) IS NULL OR m.created_at < CAST(@p2 AS timestamp) + interval '1 day')) r " +
                "ORDER BY r.id_utilisateur, r.created_at, r.id_mouvement",
                clsEditionEtatBulletin.id_utilisateur,
                WEB.WSTOOLS.clsDate.ClasseDate.pvgLireDate(clsEditionEtatBulletin.clsObjetEnvoi?.DATEDEBUT),
                WEB.WSTOOLS.clsDate.ClasseDate.pvgLireDate(clsEditionEtatBulletin.clsObjetEnvoi?.DATEFIN));
        }
    }
}
