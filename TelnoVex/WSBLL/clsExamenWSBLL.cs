using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsExamenWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree l'examen, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant de l'examen cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsExamen clsExamen, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsExamen.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO examen (id_utilisateur, se_codessission, id_pays, id_typeexamen, description, titre, date_debut, id_niveau, id_serie, " +
                        "date_fin, montant, duree, point_total, top_actif, created_at) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14) RETURNING id_examen",
                        clsExamen.id_utilisateur, clsExamen.se_codessission, clsExamen.id_pays, clsExamen.id_typeexamen, clsExamen.description,
                        clsExamen.titre, clsExamen.date_debut, clsExamen.id_niveau, clsExamen.id_serie, clsExamen.date_fin, clsDonnee.pvgValeurDecimale(clsExamen.montant),
                        clsDonnee.pvgValeurDecimale(clsExamen.duree), clsDonnee.pvgValeurDecimale(clsExamen.point_total), clsExamen.top_actif, clsExamen.created_at);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE examen SET id_utilisateur = @p1, se_codessission = @p2, id_pays = @p3, id_typeexamen = @p4, description = @p5, titre = @p6, " +
                        "date_debut = @p7, id_niveau = @p8, id_serie = @p9, date_fin = @p10, montant = @p11, duree = @p12, point_total = @p13, " +
                        "top_actif = @p14, created_at = @p15 WHERE id_examen = @p0 RETURNING id_examen",
                        clsExamen.id_examen, clsExamen.id_utilisateur, clsExamen.se_codessission, clsExamen.id_pays, clsExamen.id_typeexamen,
                        clsExamen.description, clsExamen.titre, clsExamen.date_debut, clsExamen.id_niveau, clsExamen.id_serie, clsExamen.date_fin,
                        clsDonnee.pvgValeurDecimale(clsExamen.montant), clsDonnee.pvgValeurDecimale(clsExamen.duree), clsDonnee.pvgValeurDecimale(clsExamen.point_total), clsExamen.top_actif, clsExamen.created_at);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM examen WHERE id_examen = @p0 RETURNING id_examen", clsExamen.id_examen);
            }
        }

        /// <summary>
        ///   Genere le bulletin de l'examen : pour chaque eleve inscrit (examen_eleve), calcule la note de chaque sujet
        ///   de l'examen (du niveau et de la serie donnes, ou sans niveau ni serie), puis le total des points et la moyenne
        ///   sur 20 ponderes par le coefficient du sujet (1 par defaut), et le rang de l'eleve.
        ///   Note d'un sujet : la note de la copie corrigee (sujetsreponse.re_note, la plus recente), sinon la somme des
        ///   points obtenus aux questions du sujet (questions_reponses), sinon 0 (absent). Le bareme du sujet est son
        ///   point_total (20 s'il n'est pas renseigne).
        ///   Renvoie l'identifiant de l'examen.
        /// </summary>
        public string pvgMajGenererBulletin(clsDonnee clsDonnee, clsExamen clsExamen, clsObjetEnvoi clsObjetEnvoi)
        {
            clsDonnee.pvgExecuterRequete(
                "WITH notes AS (" +
                "  SELECT ee.id_examen_eleve, COALESCE(s.re_coefficient, 1) AS coef, COALESCE(NULLIF(s.point_total, 0), 20) AS bareme, " +
                "    COALESCE(" +
                "      (SELECT sr.re_note FROM sujetsreponse sr WHERE sr.id_sujet = s.id_sujet AND sr.id_utilisateur = ee.id_utilisateur " +
                "         AND sr.re_note IS NOT NULL ORDER BY sr.re_date DESC NULLS LAST, sr.re_idreponse DESC LIMIT 1), " +
                "      (SELECT SUM(qr.points_obtenus) FROM questions_reponses qr JOIN questions q ON q.id_question = qr.id_question " +
                "         WHERE q.id_sujet = s.id_sujet AND qr.id_utilisateur = ee.id_utilisateur), " +
                "      0) AS note " +
                "  FROM examen_eleve ee " +
                "  JOIN examen e ON e.id_examen = ee.id_examen " +
                "  JOIN sujets s ON s.id_examen = ee.id_examen " +
                "   AND (COALESCE(@p2, '') = '' OR s.id_niveau IS NULL OR s.id_niveau::text = @p2) " +
                "   AND (COALESCE(@p3, '') = '' OR s.id_serie IS NULL OR s.id_serie::text = @p3) " +
                "  WHERE ee.id_examen::text = @p0 AND (COALESCE(@p1, '') = '' OR e.se_codessission::text = @p1)" +
                "), resultats AS (" +
                "  SELECT id_examen_eleve, SUM(note * coef) AS total_points, " +
                "    ROUND(SUM(note * 20 / bareme * coef) / NULLIF(SUM(coef), 0), 2) AS moyenne " +
                "  FROM notes GROUP BY id_examen_eleve" +
                "), classement AS (" +
                "  SELECT id_examen_eleve, total_points, moyenne, RANK() OVER (ORDER BY moyenne DESC NULLS LAST) AS rang FROM resultats" +
                ") " +
                "UPDATE examen_eleve ee SET total_points = c.total_points, moyenne = c.moyenne, rang = c.rang " +
                "FROM classement c WHERE ee.id_examen_eleve = c.id_examen_eleve RETURNING ee.id_examen_eleve",
                clsExamen.id_examen, clsExamen.se_codessission, clsExamen.id_niveau, clsExamen.id_serie);
            return clsExamen.id_examen;
        }

        /// <summary>OE_PARAM : [0] id_examen, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT e.*, s.se_libellessession FROM examen e LEFT JOIN sessionexamen s ON s.se_codessission = e.se_codessission " +
                "WHERE COALESCE(@p0, '') = '' OR e.id_examen::text = @p0 ORDER BY e.date_debut DESC, e.id_examen",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>
        ///   Examens en cours : date de debut passee et date de fin non atteinte.
        ///   OE_PARAM : [0] id_niveau, [1] id_serie, [2] id_typeexamen ; chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSetExamenEncours(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT e.*, s.se_libellessession FROM examen e LEFT JOIN sessionexamen s ON s.se_codessission = e.se_codessission " +
                "WHERE e.date_debut <= now() AND e.date_fin >= now() " +
                "AND (COALESCE(@p0, '') = '' OR e.id_niveau::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR e.id_serie::text = @p1) " +
                "AND (COALESCE(@p2, '') = '' OR e.id_typeexamen::text = @p2) " +
                "ORDER BY e.date_debut, e.id_examen",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>OE_PARAM : [0] se_codessission, facultatif (vide : toutes les sessions).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_examen, titre FROM examen WHERE COALESCE(@p0, '') = '' OR se_codessission::text = @p0 ORDER BY titre",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
