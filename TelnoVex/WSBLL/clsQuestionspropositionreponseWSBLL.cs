/*
 * Maintains the answer propositions of questions, keyed by pr_index. pvgMiseajour inserts, updates
 * or deletes one proposition by TYPEOPERATION, or clears all of a question's propositions so the
 * caller can insert the new list with repeated "0" calls. The readers return propositions in
 * display order, by pr_numeroordre.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsQuestionspropositionreponseWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la proposition de reponse, "1" la modifie, "2" la supprime,
        ///   "3" efface toutes les propositions de la question (id_question) avant leur nouvel enregistrement.
        ///   Renvoie l'identifiant de la proposition creee ou touchee ("3" : celui de la question).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsQuestionspropositionreponse clsQuestionspropositionreponse, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsQuestionspropositionreponse.TYPEOPERATION)
            {
                case "0":
                    // pr_index is generated by the database and returned; pr_numeroordre sets the
                    // display position used by both readers.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO questionspropositionreponse (id_question, pr_proposition_reponse, pr_statut, pr_numeroordre) " +
                        "VALUES (@p0, @p1, @p2, @p3) RETURNING pr_index",
                        clsQuestionspropositionreponse.id_question, clsQuestionspropositionreponse.pr_proposition_reponse,
                        clsQuestionspropositionreponse.pr_statut, clsQuestionspropositionreponse.pr_numeroordre);
                case "1":
                    // id_question is rewritten too, so a proposition can be moved to another
                    // question.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE questionspropositionreponse SET id_question = @p1, pr_proposition_reponse = @p2, pr_statut = @p3, pr_numeroordre = @p4 " +
                        "WHERE pr_index = @p0 RETURNING pr_index",
                        clsQuestionspropositionreponse.pr_index, clsQuestionspropositionreponse.id_question, clsQuestionspropositionreponse.pr_proposition_reponse,
                        clsQuestionspropositionreponse.pr_statut, clsQuestionspropositionreponse.pr_numeroordre);
                case "3":
                    // Compares id_question as text, so the value must be the exact digits of the
                    // id; a null or empty value deletes nothing.
                    clsDonnee.pvgExecuterRequete(
                        "DELETE FROM questionspropositionreponse WHERE id_question::text = @p0", clsQuestionspropositionreponse.id_question);
                    // Returned without reading the statement's result, even when the question had
                    // no propositions.
                    return clsQuestionspropositionreponse.id_question;
                default:
                    // "2" and every other code not matched above delete one proposition by
                    // pr_index.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM questionspropositionreponse WHERE pr_index = @p0 RETURNING pr_index", clsQuestionspropositionreponse.pr_index);
            }
        }

        /// <summary>
        ///   Propositions avec leur question et l'exercice de la question.
        ///   OE_PARAM : [0] id_question, [1] pr_index ; chacun facultatif (vide : toutes).
        /// </summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The LEFT JOINs keep a proposition whose question or exercise is missing, and the
            // question's libelle and type and the exercise media come along for display. Ordering
            // by pr_index after pr_numeroordre gives a fixed order when two propositions share a
            // position.
            return clsDonnee.pvgExecuterRequete(
                "SELECT p.*, q.type_question, q.libelle, ex.titre_exercice, ex.ex_media AS media " +
                "FROM questionspropositionreponse p LEFT JOIN questions q ON q.id_question = p.id_question " +
                "LEFT JOIN exercices ex ON ex.id_exercice = q.id_exercice " +
                "WHERE (COALESCE(@p0, '') = '' OR p.id_question::text = @p0) AND (COALESCE(@p1, '') = '' OR p.pr_index::text = @p1) " +
                "ORDER BY p.id_question, p.pr_numeroordre, p.pr_index",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : [0] id_question, facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Without a question filter, propositions of all questions are mixed together, sorted
            // by pr_numeroordre then pr_index.
            return clsDonnee.pvgExecuterRequete(
                "SELECT pr_index, pr_proposition_reponse FROM questionspropositionreponse WHERE COALESCE(@p0, '') = '' OR id_question::text = @p0 " +
                "ORDER BY pr_numeroordre, pr_index",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
