/*
 * Stores students' answers in questions_reponses and, for re-submissions, clears earlier answers
 * together with the proposition choices linked to them in questionspropositionreponseeleve.
 * pvgMiseajour dispatches on TYPEOPERATION and returns id_qr from RETURNING, except for the purge,
 * which returns the question id it was given. The readers return answers filtered by any mix of
 * answer, composition, question and user.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsQuestions_reponsesWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" enregistre la reponse de l'eleve a la question, "1" la modifie, "2" la supprime,
        ///   "3" enregistre le nom du document joint a la reponse (qr_doc),
        ///   "4" efface les reponses deja donnees par l'eleve a la question (dans la meme composition) et leurs choix,
        ///   avant un nouvel enregistrement.
        ///   Renvoie l'identifiant de la reponse creee ou touchee ("4" : celui de la question).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsQuestions_reponses clsQuestions_reponses, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsQuestions_reponses.TYPEOPERATION)
            {
                case "0":
                    // All keys, qr_doc and the status go through pvgValeurFacultative;
                    // points_obtenus and libelle_reponse are bound unchanged.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO questions_reponses (id_composition, id_utilisateur, id_question, points_obtenus, libelle_reponse, qr_doc, re_codestatut) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6) RETURNING id_qr",
                        clsDonnee.pvgValeurFacultative(clsQuestions_reponses.id_composition), clsDonnee.pvgValeurFacultative(clsQuestions_reponses.id_utilisateur), clsDonnee.pvgValeurFacultative(clsQuestions_reponses.id_question),
                        clsQuestions_reponses.points_obtenus, clsQuestions_reponses.libelle_reponse, clsDonnee.pvgValeurFacultative(clsQuestions_reponses.qr_doc),
                        clsDonnee.pvgValeurFacultative(clsQuestions_reponses.Re_codestatut));
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE questions_reponses SET id_composition = @p1, id_utilisateur = COALESCE(@p2, id_utilisateur), id_question = @p3, " +
                        "points_obtenus = @p4, libelle_reponse = @p5, qr_doc = COALESCE(@p6, qr_doc), re_codestatut = COALESCE(@p7, re_codestatut) " +
                        "WHERE id_qr = @p0 RETURNING id_qr",
                        clsQuestions_reponses.id_qr, clsDonnee.pvgValeurFacultative(clsQuestions_reponses.id_composition), clsDonnee.pvgValeurFacultative(clsQuestions_reponses.id_utilisateur),
                        clsDonnee.pvgValeurFacultative(clsQuestions_reponses.id_question), clsQuestions_reponses.points_obtenus, clsQuestions_reponses.libelle_reponse,
                        clsDonnee.pvgValeurFacultative(clsQuestions_reponses.qr_doc), clsDonnee.pvgValeurFacultative(clsQuestions_reponses.Re_codestatut));
                case "3":
                    // Touches only qr_doc, and binds it as given rather than through
                    // pvgValeurFacultative.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE questions_reponses SET qr_doc = @p1 WHERE id_qr = @p0 RETURNING id_qr", clsQuestions_reponses.id_qr, clsQuestions_reponses.qr_doc);
                case "4":
                    // This is one statement: the CTE deletes the matching answers and returns
                    // their id_qr, and the outer DELETE removes the choices tied to those ids. The
                    // composition test treats NULL and empty as equal, so an empty @p2 matches
                    // answers without a composition and "7" matches only composition 7.
                    clsDonnee.pvgExecuterRequete(
                        "WITH reponses AS (DELETE FROM questions_reponses WHERE id_utilisateur::text = @p0 AND id_question::text = @p1 " +
                        "AND COALESCE(id_composition::text, '') = COALESCE(@p2, '') RETURNING id_qr) " +
                        "DELETE FROM questionspropositionreponseeleve WHERE id_qr IN (SELECT id_qr FROM reponses)",
                        clsQuestions_reponses.id_utilisateur, clsQuestions_reponses.id_question, clsQuestions_reponses.id_composition);
                    // The statement's result is not read; the question id passed in comes back
                    // whatever was deleted.
                    return clsQuestions_reponses.id_question;
                default:
                    // "2" and any code not handled above delete one answer by id_qr, unlike "4",
                    // which targets answers by user, question and composition.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM questions_reponses WHERE id_qr = @p0 RETURNING id_qr", clsQuestions_reponses.id_qr);
            }
        }

        /// <summary>OE_PARAM : [0] id_qr, [1] id_composition, [2] id_question, [3] id_utilisateur ; chacun facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each of the four parameters is an independent optional filter; for example, @p2 "15"
            // with @p3 "3" returns user 3's answers to question 15 across all compositions.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM questions_reponses WHERE (COALESCE(@p0, '') = '' OR id_qr::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_composition::text = @p1) AND (COALESCE(@p2, '') = '' OR id_question::text = @p2) " +
                "AND (COALESCE(@p3, '') = '' OR id_utilisateur::text = @p3) ORDER BY id_qr",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2), clsObjetEnvoi.pvgParametre(3));
        }

        /// <summary>OE_PARAM : [0] id_question, facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Lists answers of one question, or of all questions when the parameter is empty, in
            // id_qr order.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_qr, id_question FROM questions_reponses WHERE COALESCE(@p0, '') = '' OR id_question::text = @p0 ORDER BY id_qr",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
