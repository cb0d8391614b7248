/*
 * Stores exam subjects and reads them back in several shapes. pvgMiseajour picks one statement
 * from the operation code: a full insert, a full update, a delete, or a single-column update of
 * the subject or correction document name. Optional keys and decimals pass through clsDonnee's
 * pvgValeurFacultative and pvgValeurDecimale before binding. The readers share the column and join
 * constants, so a subject joined to its exam, session, exam type, subject area and questions
 * yields one row per question. The correction reader further multiplies those rows by handed-in
 * copies. Every filter is optional and compared as text.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsSujetsWSBLL
    {
        // Colonnes du sujet communes aux lectures
        private const string vlsColonnesSujet =
            "s.id_sujet, s.id_typesujet, s.id_examen, s.description, s.titre, s.texte_sujet, s.id_niveau, s.id_serie, s.id_matiere, " +
            "s.id_chapitre, s.id_lecon, s.duree, s.point_total, s.date_mel, s.top_actif, s.created_at, s.su_media, s.su_mediacorrection, s.re_coefficient";

        // Sujet, examen, matiere et questions du sujet (une ligne par question, une seule ligne pour un sujet sans question)
        private const string vlsJointuresEpreuve =
            "FROM sujets s " +
            "LEFT JOIN examen e ON e.id_examen = s.id_examen " +
            "LEFT JOIN sessionexamen se ON se.se_codessission = e.se_codessission " +
            "LEFT JOIN type_examen te ON te.id_typeexamen = e.id_typeexamen " +
            "LEFT JOIN matieres m ON m.id_matiere = s.id_matiere " +
            "LEFT JOIN questions q ON q.id_sujet = s.id_sujet " +
            "LEFT JOIN exercices ex ON ex.id_exercice = q.id_exercice ";

        /// <summary>
        /// Appends exam, session, exam-type, subject-area and question columns to the subject
        /// columns. duree and point_total appear twice, once under their own names and once as
        /// ep_duree and eppoints. This list must be paired with vlsJointuresEpreuve, since the
        /// aliases e, se, te, m, q and ex exist only in those joins.
        /// </summary>
        private const string vlsColonnesEpreuve =
            vlsColonnesSujet + ", e.id_typeexamen, te.libelle_typeexamen, e.titre AS titreexamen, e.se_codessission, se.se_libellessession, " +
            "e.date_debut, e.date_fin, m.libelle AS libellematiere, m.top_primaire, m.top_secondaire, m.top_superieur, " +
            "s.duree AS ep_duree, s.point_total AS eppoints, q.id_question, q.libelle, q.type_question, ex.ex_media AS media";

        /// <summary>
        ///   TYPEOPERATION "0" cree le sujet, "1" le modifie, "2" le supprime, "3" enregistre le nom du document du sujet (su_media),
        ///   "5" enregistre le nom du document de correction du sujet (transmis dans su_media).
        ///   Renvoie l'identifiant du sujet cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsSujets clsSujets, clsObjetEnvoi clsObjetEnvoi)
        {
            // The arguments after the SQL are listed in @p order. In the update branch @p0 is the
            // key and the columns start at @p1, so adding a column means renumbering every later
            // placeholder.
            switch (clsSujets.TYPEOPERATION)
            {
                // Twenty placeholders, @p0 to @p19, match twenty arguments. The user, foreign keys
                // and su_media go through pvgValeurFacultative; duree, point_total and
                // Re_Coefficient go through pvgValeurDecimale.
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO sujets (id_utilisateur, id_typesujet, id_examen, description, titre, texte_sujet, id_niveau, id_serie, id_matiere, " +
                        "id_chapitre, id_lecon, duree, point_total, date_mel, top_actif, created_at, su_publication, su_cloture, su_media, re_coefficient) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12, @p13, @p14, @p15, @p16, @p17, @p18, @p19) RETURNING id_sujet",
                        clsDonnee.pvgValeurFacultative(clsSujets.id_utilisateur), clsDonnee.pvgValeurFacultative(clsSujets.id_typesujet), clsDonnee.pvgValeurFacultative(clsSujets.id_examen), clsSujets.description,
                        clsSujets.titre, clsSujets.texte_sujet, clsDonnee.pvgValeurFacultative(clsSujets.id_niveau), clsDonnee.pvgValeurFacultative(clsSujets.id_serie), clsDonnee.pvgValeurFacultative(clsSujets.id_matiere),
                        clsDonnee.pvgValeurFacultative(clsSujets.id_chapitre), clsDonnee.pvgValeurFacultative(clsSujets.id_lecon), clsDonnee.pvgValeurDecimale(clsSujets.duree), clsDonnee.pvgValeurDecimale(clsSujets.point_total),
                        clsSujets.date_mel, clsSujets.top_actif, clsSujets.created_at, clsSujets.SU_PUBLICATION, clsSujets.SU_CLOTURE,
                        clsDonnee.pvgValeurFacultative(clsSujets.su_media), clsDonnee.pvgValeurDecimale(clsSujets.Re_Coefficient));
                // su_media = COALESCE(@p19, su_media) keeps the stored document name whenever the
                // bound value is SQL null, so an edit without a new file keeps the old one.
                // su_mediacorrection is not listed and stays as stored.
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE sujets SET id_utilisateur = @p1, id_typesujet = @p2, id_examen = @p3, description = @p4, titre = @p5, texte_sujet = @p6, " +
                        "id_niveau = @p7, id_serie = @p8, id_matiere = @p9, id_chapitre = @p10, id_lecon = @p11, duree = @p12, point_total = @p13, " +
                        "date_mel = @p14, top_actif = @p15, created_at = @p16, su_publication = @p17, su_cloture = @p18, " +
                        "su_media = COALESCE(@p19, su_media), re_coefficient = @p20 WHERE id_sujet = @p0 RETURNING id_sujet",
                        clsSujets.id_sujet, clsDonnee.pvgValeurFacultative(clsSujets.id_utilisateur), clsDonnee.pvgValeurFacultative(clsSujets.id_typesujet), clsDonnee.pvgValeurFacultative(clsSujets.id_examen),
                        clsSujets.description, clsSujets.titre, clsSujets.texte_sujet, clsDonnee.pvgValeurFacultative(clsSujets.id_niveau), clsDonnee.pvgValeurFacultative(clsSujets.id_serie),
                        clsDonnee.pvgValeurFacultative(clsSujets.id_matiere), clsDonnee.pvgValeurFacultative(clsSujets.id_chapitre), clsDonnee.pvgValeurFacultative(clsSujets.id_lecon), clsDonnee.pvgValeurDecimale(clsSujets.duree),
                        clsDonnee.pvgValeurDecimale(clsSujets.point_total), clsSujets.date_mel, clsSujets.top_actif, clsSujets.created_at, clsSujets.SU_PUBLICATION,
                        clsSujets.SU_CLOTURE, clsDonnee.pvgValeurFacultative(clsSujets.su_media), clsDonnee.pvgValeurDecimale(clsSujets.Re_Coefficient));
                // Only su_media changes. It is bound directly rather than through
                // pvgValeurFacultative, unlike in the insert and update branches.
                case "3":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE sujets SET su_media = @p1 WHERE id_sujet = @p0 RETURNING id_sujet", clsSujets.id_sujet, clsSujets.su_media);
                // The correction file name travels in su_media on the object but is written to
                // su_mediacorrection, leaving su_media itself untouched.
                case "5":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE sujets SET su_mediacorrection = @p1 WHERE id_sujet = @p0 RETURNING id_sujet", clsSujets.id_sujet, clsSujets.su_media);
                // Any code other than "0", "1", "3" or "5" reaches this delete.
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM sujets WHERE id_sujet = @p0 RETURNING id_sujet", clsSujets.id_sujet);
            }
        }

        /// <summary>OE_PARAM : [0] id_sujet, [1] id_examen, [2] id_matiere ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // examen and matieres are LEFT JOINed, so a subject with no exam or subject area still
            // appears, with null id_typeexamen and libellematiere. The three filters combine with
            // AND, so parameters "", "4", "" return every subject of exam 4.
            return clsDonnee.pvgExecuterRequete(
                "SELECT " + vlsColonnesSujet + ", s.id_utilisateur, e.id_typeexamen, m.libelle AS libellematiere " +
                "FROM sujets s LEFT JOIN examen e ON e.id_examen = s.id_examen LEFT JOIN matieres m ON m.id_matiere = s.id_matiere " +
                "WHERE (COALESCE(@p0, '') = '' OR s.id_sujet::text = @p0) AND (COALESCE(@p1, '') = '' OR s.id_examen::text = @p1) " +
                "AND (COALESCE(@p2, '') = '' OR s.id_matiere::text = @p2) ORDER BY s.id_sujet",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>
        ///   Sujets d'une composition avec leurs questions (une ligne par question).
        ///   OE_PARAM : [0] id_examen, [1] id_sujet ; chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSetSujetsCompos(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Because questions are left-joined, a subject with three questions yields three rows,
            // and one with none yields a single row with null question columns. Rows sort by
            // subject then question, so consecutive rows can be grouped per subject.
            return clsDonnee.pvgExecuterRequete(
                "SELECT " + vlsColonnesEpreuve + ", s.id_utilisateur " + vlsJointuresEpreuve +
                "WHERE (COALESCE(@p0, '') = '' OR s.id_examen::text = @p0) AND (COALESCE(@p1, '') = '' OR s.id_sujet::text = @p1) " +
                "ORDER BY s.id_sujet, q.id_question",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>
        ///   Epreuves (sujets d'examen) avec leur examen, session, type d'examen, matiere et questions (une ligne par question).
        ///   OE_PARAM : [0] id_examen, [1] id_sujet, [2] id_utilisateur de l'eleve (seulement les examens auxquels il est inscrit) ;
        ///   chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSetEpreuve(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The pupil filter uses EXISTS on examen_eleve rather than a join, so a pupil listed
            // for an exam more than once still gets each question row only once. Rows sort by exam
            // first, then subject, then question.
            return clsDonnee.pvgExecuterRequete(
                "SELECT " + vlsColonnesEpreuve + ", s.id_utilisateur " + vlsJointuresEpreuve +
                "WHERE (COALESCE(@p0, '') = '' OR s.id_examen::text = @p0) AND (COALESCE(@p1, '') = '' OR s.id_sujet::text = @p1) " +
                "AND (COALESCE(@p2, '') = '' OR EXISTS (SELECT 1 FROM examen_eleve ee WHERE ee.id_examen = s.id_examen AND ee.id_utilisateur::text = @p2)) " +
                "ORDER BY s.id_examen, s.id_sujet, q.id_question",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>
        ///   Copies rendues (sujetsreponse) sur les epreuves, avec l'eleve (id_utilisateur, nom_prenom), sa note et ses documents ;
        ///   les copies non encore notees d'abord.
        ///   OE_PARAM : [0] id_examen, [1] id_sujet, [2] id_utilisateur de l'eleve ; chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSetEpreuveACorriger(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The inner join on sujetsreponse drops subjects with no copy and repeats each copy
            // for every question, so two copies of a three-question subject give six rows. Sorting
            // on the boolean (sr.re_note IS NOT NULL) puts false, the ungraded copies, before
            // true. Within each group, copies follow re_date, then re_idreponse, then question.
            return clsDonnee.pvgExecuterRequete(
                "SELECT " + vlsColonnesEpreuve + ", sr.re_idreponse, sr.id_utilisateur, u.nom_prenom, sr.re_note, sr.re_media, sr.re_mediacorrection " +
                vlsJointuresEpreuve +
                "JOIN sujetsreponse sr ON sr.id_sujet = s.id_sujet " +
                "LEFT JOIN utilisateurs u ON u.id_utilisateur = sr.id_utilisateur " +
                "WHERE (COALESCE(@p0, '') = '' OR s.id_examen::text = @p0) AND (COALESCE(@p1, '') = '' OR s.id_sujet::text = @p1) " +
                "AND (COALESCE(@p2, '') = '' OR sr.id_utilisateur::text = @p2) " +
                "ORDER BY (sr.re_note IS NOT NULL), sr.re_date, sr.re_idreponse, q.id_question",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>OE_PARAM : [0] id_examen, [1] id_matiere ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns only id_sujet and titre, sorted by title, with the same optional exam and
            // subject-area filters as the main reader.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_sujet, titre FROM sujets WHERE (COALESCE(@p0, '') = '' OR id_examen::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_matiere::text = @p1) ORDER BY titre",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }
    }
}
