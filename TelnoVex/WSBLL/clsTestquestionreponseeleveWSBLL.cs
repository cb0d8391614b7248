/*
 * Stores students' answers to test questions in testquestionreponseeleve and reads them back. Each
 * row links an enrolment (id_test_eleve), the test, the question and an answer option
 * (rt_codereponsetest) with points, a user and a status. pvgMiseajour maps TYPEOPERATION to an
 * INSERT, UPDATE or DELETE run through clsDonnee.pvgExecuterRequeteValeur and returns
 * re_codereponseeleve from RETURNING. The read methods pass up to three optional filters from
 * clsObjetEnvoi.pvgParametre to clsDonnee.pvgExecuterRequete. Only the enrolment link turns an
 * empty string into NULL.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsTestquestionreponseeleveWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" enregistre la reponse de l'eleve, "1" la modifie, "2" la supprime.
        ///   Renvoie le code de la reponse creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsTestquestionreponseeleve clsTestquestionreponseeleve, clsObjetEnvoi clsObjetEnvoi)
        {
            // Only "0" and "1" are matched by value. Any other code, null included, falls to the
            // delete branch.
            switch (clsTestquestionreponseeleve.TYPEOPERATION)
            {
                case "0":
                    // NULLIF turns an empty id_test_eleve into NULL before the integer cast. "15"
                    // is stored as 15, while text that is not a number, such as "abc", makes the
                    // cast fail and the insert is rejected.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO testquestionreponseeleve (id_test_eleve, ts_codetest, tq_codequestion, rt_codereponsetest, re_points, id_utilisateur, re_statut) " +
                        "VALUES (NULLIF(@p0, '')::integer, @p1, @p2, @p3, @p4, @p5, @p6) RETURNING re_codereponseeleve",
                        clsTestquestionreponseeleve.id_test_eleve, clsTestquestionreponseeleve.ts_codeTest, clsTestquestionreponseeleve.tq_codequestion,
                        clsTestquestionreponseeleve.rt_codeReponseTest, clsTestquestionreponseeleve.re_points, clsTestquestionreponseeleve.id_utilisateur,
                        clsTestquestionreponseeleve.re_statut);
                case "1":
                    // The answer key goes first as @p0 for the WHERE clause. The same NULLIF rule
                    // applies to @p1, so an update that sends an empty id_test_eleve clears an
                    // existing enrolment link.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE testquestionreponseeleve SET id_test_eleve = NULLIF(@p1, '')::integer, ts_codetest = @p2, tq_codequestion = @p3, rt_codereponsetest = @p4, " +
                        "re_points = @p5, id_utilisateur = @p6, re_statut = @p7 WHERE re_codereponseeleve = @p0 RETURNING re_codereponseeleve",
                        clsTestquestionreponseeleve.re_codeReponseEleve, clsTestquestionreponseeleve.id_test_eleve, clsTestquestionreponseeleve.ts_codeTest,
                        clsTestquestionreponseeleve.tq_codequestion, clsTestquestionreponseeleve.rt_codeReponseTest, clsTestquestionreponseeleve.re_points,
                        clsTestquestionreponseeleve.id_utilisateur, clsTestquestionreponseeleve.re_statut);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM testquestionreponseeleve WHERE re_codereponseeleve = @p0 RETURNING re_codereponseeleve",
                        clsTestquestionreponseeleve.re_codeReponseEleve);
            }
        }

        /// <summary>
        ///   OE_PARAM : [0] code de la reponse de l'eleve, [1] id_test_eleve, [2] code de la question ; chacun facultatif (vide : toutes).
        /// </summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each filter is off when its parameter is null or empty; otherwise the column is
            // compared as text. For example, [1] = "7" keeps the answers of enrolment 7, and if
            // [2] is also set, the question must match as well.
            return clsDonnee.pvgExecuterRequete(
                "SELECT re_codereponseeleve, id_test_eleve, ts_codetest, tq_codequestion, rt_codereponsetest, re_points, id_utilisateur, re_statut " +
                "FROM testquestionreponseeleve WHERE (COALESCE(@p0, '') = '' OR re_codereponseeleve::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_test_eleve::text = @p1) " +
                "AND (COALESCE(@p2, '') = '' OR tq_codequestion::text = @p2) ORDER BY re_codereponseeleve",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>OE_PARAM : [0] id_test_eleve, facultatif (vide : toutes les reponses).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns the question code next to each answer key, so a list filtered by enrolment
            // shows which questions it has answers for.
            return clsDonnee.pvgExecuterRequete(
                "SELECT re_codereponseeleve, tq_codequestion FROM testquestionreponseeleve " +
                "WHERE COALESCE(@p0, '') = '' OR id_test_eleve::text = @p0 ORDER BY re_codereponseeleve",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
