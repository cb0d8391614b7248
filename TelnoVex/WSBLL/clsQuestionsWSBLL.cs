/*
 * Manages the questions table: pvgMiseajour writes one question chosen by TYPEOPERATION and
 * returns id_question from RETURNING, and four readers return DataSets. Three of them share
 * vlsRequeteQuestions, a SELECT that adds to each question its exercise, its sujet, the sujet's
 * examen and matiere, and its question type. Those three then append their own WHERE and ORDER BY,
 * while the combo reader queries the table alone.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsQuestionsWSBLL
    {
        // Question avec son exercice, son sujet (et l'examen et la matiere du sujet) et son type
        private const string vlsRequeteQuestions =
            "SELECT q.*, ex.titre_exercice, ex.ex_media AS media, s.titre, s.description, s.id_examen, e.titre AS titreexamen, " +
            "m.libelle AS libellematiere, t.libelle_typequestion " +
            "FROM questions q " +
            "LEFT JOIN exercices ex ON ex.id_exercice = q.id_exercice " +
            "LEFT JOIN sujets s ON s.id_sujet = q.id_sujet " +
            "LEFT JOIN examen e ON e.id_examen = s.id_examen " +
            "LEFT JOIN matieres m ON m.id_matiere = s.id_matiere " +
            "LEFT JOIN typequestion t ON t.id_typequestion = q.type_question ";

        /// <summary>
        ///   TYPEOPERATION "0" cree la question, "1" la modifie, "2" la supprime.
        ///   Renvoie l'identifiant de la question creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsQuestions clsQuestions, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsQuestions.TYPEOPERATION)
            {
                case "0":
                    // The three parent keys pass through pvgValeurFacultative and the other fields
                    // are bound as given; the values map in order to @p0 to @p11.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO questions (id_sous_exercice, id_exercice, id_sujet, libelle, type_question, proposition_reponse, redaction_texte, " +
                        "redaction_texte_html, reponse_attendue, explications, points, created_at) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11) RETURNING id_question",
                        clsDonnee.pvgValeurFacultative(clsQuestions.id_sous_exercice), clsDonnee.pvgValeurFacultative(clsQuestions.id_exercice), clsDonnee.pvgValeurFacultative(clsQuestions.id_sujet), clsQuestions.libelle,
                        clsQuestions.type_question, clsQuestions.proposition_reponse, clsQuestions.redaction_texte, clsQuestions.redaction_texte_html,
                        clsQuestions.reponse_attendue, clsQuestions.explications, clsQuestions.points, clsQuestions.created_at);
                case "1":
                    // id_question is bound first as @p0 for the WHERE, followed by the same twelve
                    // values as the insert, shifted to @p1 to @p12.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE questions SET id_sous_exercice = @p1, id_exercice = @p2, id_sujet = @p3, libelle = @p4, type_question = @p5, " +
                        "proposition_reponse = @p6, redaction_texte = @p7, redaction_texte_html = @p8, reponse_attendue = @p9, explications = @p10, " +
                        "points = @p11, created_at = @p12 WHERE id_question = @p0 RETURNING id_question",
                        clsQuestions.id_question, clsDonnee.pvgValeurFacultative(clsQuestions.id_sous_exercice), clsDonnee.pvgValeurFacultative(clsQuestions.id_exercice), clsDonnee.pvgValeurFacultative(clsQuestions.id_sujet),
                        clsQuestions.libelle, clsQuestions.type_question, clsQuestions.proposition_reponse, clsQuestions.redaction_texte,
                        clsQuestions.redaction_texte_html, clsQuestions.reponse_attendue, clsQuestions.explications, clsQuestions.points, clsQuestions.created_at);
                default:
                    // Any TYPEOPERATION other than "0" or "1" deletes the question by id_question.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM questions WHERE id_question = @p0 RETURNING id_question", clsQuestions.id_question);
            }
        }

        /// <summary>OE_PARAM : [0] id_question, [1] id_exercice, [2] id_sujet ; chacun facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The three filters are independent and joined by AND; for instance, @p1 "4" with @p0
            // and @p2 empty returns every question of exercise 4.
            return clsDonnee.pvgExecuterRequete(
                vlsRequeteQuestions +
                "WHERE (COALESCE(@p0, '') = '' OR q.id_question::text = @p0) AND (COALESCE(@p1, '') = '' OR q.id_exercice::text = @p1) " +
                "AND (COALESCE(@p2, '') = '' OR q.id_sujet::text = @p2) ORDER BY q.id_question",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>Une question. OE_PARAM : [0] id_question.</summary>
        public DataSet pvgChargerDansDataSet1(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // There is no empty-value guard here: a null or empty id matches no row, so the result
            // is then an empty table.
            return clsDonnee.pvgExecuterRequete(vlsRequeteQuestions + "WHERE q.id_question::text = @p0", clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>
        ///   Questions a composer : les questions des sujets d'un examen, sujet par sujet.
        ///   OE_PARAM : [0] id_examen, [1] id_sujet ; chacun facultatif (vide : tous), seules les questions rattachees a un sujet.
        /// </summary>
        public DataSet pvgChargerDansDataSetCompos(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // id_sujet IS NOT NULL drops questions attached only to an exercise. The examen filter
            // goes through the joined sujet, and ordering by id_sujet first groups the questions
            // sujet by sujet.
            return clsDonnee.pvgExecuterRequete(
                vlsRequeteQuestions +
                "WHERE q.id_sujet IS NOT NULL AND (COALESCE(@p0, '') = '' OR s.id_examen::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR q.id_sujet::text = @p1) ORDER BY q.id_sujet, q.id_question",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : [0] id_sujet, [1] id_exercice ; chacun facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // It does not use the joined query, so only the two listed columns come back, filtered
            // by sujet and exercise.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_question, type_question FROM questions WHERE (COALESCE(@p0, '') = '' OR id_sujet::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_exercice::text = @p1) ORDER BY id_question",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }
    }
}
