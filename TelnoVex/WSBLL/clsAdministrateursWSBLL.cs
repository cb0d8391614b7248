using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsAdministrateursWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree l'administrateur, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant (id_admin) de l'administrateur cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsAdministrateurs clsAdministrateurs, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsAdministrateurs.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO administrateurs (privilèges, id_utilisateur) VALUES (@p0, @p1) RETURNING id_admin",
                        clsAdministrateurs.privilèges, clsAdministrateurs.id_utilisateur);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE administrateurs SET privilèges = @p1, id_utilisateur = @p2 WHERE id_admin = @p0 RETURNING id_admin",
                        clsAdministrateurs.id_admin, clsAdministrateurs.privilèges, clsAdministrateurs.id_utilisateur);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM administrateurs WHERE id_admin = @p0 RETURNING id_admin", clsAdministrateurs.id_admin);
            }
        }

        /// <summary>OE_PARAM : [0] id_admin, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM administrateurs WHERE COALESCE(@p0, '') = '' OR id_admin::text = @p0 ORDER BY id_admin",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_admin, privilèges FROM administrateurs ORDER BY id_admin");
        }

        /// <summary>
        ///   Tableau de bord de l'administrateur. OE_PARAM : aucun.
        ///   Une ligne : le nombre d'enseignants, le nombre d'eleves, le nombre d'examens en cours
        ///   (commences et pas encore finis a l'instant de la lecture) et le nombre d'examens termines
        ///   (date de fin passee).
        /// </summary>
        public DataSet pvgChargerDansDataSetTableauDeBordAdmine(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT (SELECT COUNT(*) FROM enseignants) AS TOTALENSEIGNANT, " +
                "(SELECT COUNT(*) FROM eleves) AS TOTALELEVE, " +
                "(SELECT COUNT(*) FROM examen WHERE date_debut <= now() AND (date_fin IS NULL OR date_fin >= now())) AS TOTALEXAMENENCOURS, " +
                "(SELECT COUNT(*) FROM examen WHERE date_fin < now()) AS TOTALEXAMENTERMINE");
        }

        /// <summary>
        ///   Tableau de bord d'un enseignant. OE_PARAM : [0] id_utilisateur de l'enseignant.
        ///   Une ligne : ses tests publies (date de publication passee), les achats de ses tests par
        ///   des eleves, ses sujets publies (date de mise en ligne passee), les copies de ses sujets a
        ///   corriger (sans note) et corrigees (notees), et le solde de son compte (credits - debits
        ///   de ses mouvements).
        /// </summary>
        public DataSet pvgChargerDansDataSetTableauDeBordEnseignant(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT (SELECT COUNT(*) FROM test t WHERE t.id_utilisateur::text = @p0 AND t.ts_datepublication <= now()) AS TOTALTESTPUBLIES, " +
                "(SELECT COUNT(*) FROM testeleve te JOIN test t ON t.ts_codetest::text = te.ts_codetest::text WHERE t.id_utilisateur::text = @p0) AS TOTALTESTVENDUS, " +
                "(SELECT COUNT(*) FROM sujets s WHERE s.id_utilisateur::text = @p0 AND s.date_mel <= now()) AS TOTALTESTSUJETPUBLIES, " +
                "(SELECT COUNT(*) FROM sujetsreponse r JOIN sujets s ON s.id_sujet::text = r.id_sujet::text " +
                "WHERE s.id_utilisateur::text = @p0 AND COALESCE(r.re_note::text, '') = '') AS TOTALCOPIESACORRIGER, " +
                "(SELECT COUNT(*) FROM sujetsreponse r JOIN sujets s ON s.id_sujet::text = r.id_sujet::text " +
                "WHERE s.id_utilisateur::text = @p0 AND COALESCE(r.re_note::text, '') <> '') AS TOTALCOPIESCORRIGEES, " +
                "(SELECT COALESCE(SUM(COALESCE(m.montant_credit_mouvement, 0) - COALESCE(m.montant_debit_mouvement, 0)), 0) FROM mouvement m " +
                "WHERE m.id_utilisateur::text = @p0) AS SOLDECOMPTE",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
