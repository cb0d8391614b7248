/*
 * Maintains tests and lists them with the labels of their level, subject area and series.
 * pvgMiseajour inserts, updates or deletes one test row by operation code and returns ts_codetest
 * from RETURNING. Two readers share the column and join constants: one filters the test catalogue,
 * and the other lists the tests a pupil has through testeleve, newest first. A third returns code
 * and label pairs for selection lists, optionally for one subject area.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsTestWSBLL
    {
        // Colonnes d'un test avec les libelles de son niveau, de sa matiere et de sa serie
        private const string vlsColonnesTest =
            "t.ts_codetest, t.id_niveau, n.libelle AS libelleniveau, t.id_matiere, m.libelle AS libellematiere, " +
            "t.id_serie, s.libelle AS libelleserie, t.ts_libelletest, t.ts_points, t.ts_prix, t.ts_nbrequestin, t.ts_duree, " +
            "t.ts_statuttest, t.ts_descriptiontest, t.id_utilisateur, t.ts_datepublication, t.ts_ordreaffichage";

        /// <summary>
        /// Every join is LEFT, so a test with no matching level, subject area or series still
        /// appears, with a null label. The trailing space lets WHERE or another clause follow. Here
        /// the alias s stands for series.
        /// </summary>
        private const string vlsJointuresTest =
            "LEFT JOIN niveaux n ON n.id_niveau = t.id_niveau " +
            "LEFT JOIN matieres m ON m.id_matiere = t.id_matiere " +
            "LEFT JOIN series s ON s.id_serie = t.id_serie ";

        /// <summary>
        ///   TYPEOPERATION "0" cree le test, "1" le modifie, "2" le supprime.
        ///   Renvoie le code du test cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsTest clsTest, clsObjetEnvoi clsObjetEnvoi)
        {
            // No value passes through pvgValeurFacultative or pvgValeurDecimale; each clsTest
            // field is bound as it stands. Any code other than "0" or "1" deletes.
            switch (clsTest.TYPEOPERATION)
            {
                // Thirteen placeholders, @p0 to @p12, follow the column list order. ts_codetest is
                // not supplied and comes back through RETURNING.
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO test (id_niveau, id_matiere, id_serie, id_utilisateur, ts_libelletest, ts_points, ts_statuttest, ts_descriptiontest, " +
                        "ts_datepublication, ts_ordreaffichage, ts_prix, ts_nbrequestin, ts_duree) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11, @p12) RETURNING ts_codetest",
                        clsTest.id_niveau, clsTest.id_matiere, clsTest.id_serie, clsTest.id_utilisateur, clsTest.ts_libelleTest, clsTest.ts_points,
                        clsTest.ts_statutTest, clsTest.ts_descriptionTest, clsTest.ts_datePublication, clsTest.ts_ordreAffichage,
                        clsTest.ts_prix, clsTest.ts_nbrequestin, clsTest.ts_duree);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE test SET id_niveau = @p1, id_matiere = @p2, id_serie = @p3, id_utilisateur = @p4, ts_libelletest = @p5, ts_points = @p6, " +
                        "ts_statuttest = @p7, ts_descriptiontest = @p8, ts_datepublication = @p9, ts_ordreaffichage = @p10, ts_prix = @p11, " +
                        "ts_nbrequestin = @p12, ts_duree = @p13 WHERE ts_codetest = @p0 RETURNING ts_codetest",
                        clsTest.ts_codeTest, clsTest.id_niveau, clsTest.id_matiere, clsTest.id_serie, clsTest.id_utilisateur, clsTest.ts_libelleTest,
                        clsTest.ts_points, clsTest.ts_statutTest, clsTest.ts_descriptionTest, clsTest.ts_datePublication, clsTest.ts_ordreAffichage,
                        clsTest.ts_prix, clsTest.ts_nbrequestin, clsTest.ts_duree);
                // Only ts_codeTest is read for the delete.
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM test WHERE ts_codetest = @p0 RETURNING ts_codetest", clsTest.ts_codeTest);
            }
        }

        /// <summary>
        ///   OE_PARAM : [0] code du test, [1] id_niveau, [2] id_matiere, [3] id_serie ; chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Four optional filters combine with AND. Sorting by ts_ordreaffichage, then
            // ts_codetest, gives a stable order when tests share a display position: positions 1,
            // 1 and 2 with codes 9, 3 and 5 come back as 3, 9, 5.
            return clsDonnee.pvgExecuterRequete(
                "SELECT " + vlsColonnesTest + " FROM test t " + vlsJointuresTest +
                "WHERE (COALESCE(@p0, '') = '' OR t.ts_codetest::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR t.id_niveau::text = @p1) " +
                "AND (COALESCE(@p2, '') = '' OR t.id_matiere::text = @p2) " +
                "AND (COALESCE(@p3, '') = '' OR t.id_serie::text = @p3) " +
                "ORDER BY t.ts_ordreaffichage, t.ts_codetest",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2), clsObjetEnvoi.pvgParametre(3));
        }

        /// <summary>
        ///   Tests d'un eleve (ses lignes de testeleve), avec l'identifiant de chaque ligne (id_test_eleve).
        ///   OE_PARAM : [0] id_utilisateur de l'eleve, facultatif (vide : tous les eleves).
        /// </summary>
        public DataSet pvgChargerDansDataSetTesteleve(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // testeleve is inner-joined to test, so a line whose ts_codetest has no test row is
            // left out, while level, subject area and series stay optional. Each testeleve line is
            // its own row, so a test taken twice appears twice, newest te_datesaisie first, with
            // id_test_eleve descending breaking ties.
            return clsDonnee.pvgExecuterRequete(
                "SELECT te.id_test_eleve, " + vlsColonnesTest + " FROM testeleve te " +
                "JOIN test t ON t.ts_codetest = te.ts_codetest " + vlsJointuresTest +
                "WHERE COALESCE(@p0, '') = '' OR te.id_utilisateur::text = @p0 " +
                "ORDER BY te.te_datesaisie DESC, te.id_test_eleve DESC",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : [0] id_matiere, facultatif (vide : tous les tests).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // id_matiere is returned with each test, so rows can still be told apart by subject
            // area when no filter is given.
            return clsDonnee.pvgExecuterRequete(
                "SELECT ts_codetest, ts_libelletest, id_matiere FROM test " +
                "WHERE COALESCE(@p0, '') = '' OR id_matiere::text = @p0 ORDER BY ts_libelletest",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
