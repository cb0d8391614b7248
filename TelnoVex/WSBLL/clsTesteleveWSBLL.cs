/*
 * Records which user is enrolled in which test in the testeleve table and reads those enrolments
 * back. pvgMiseajour picks an INSERT, UPDATE or DELETE from the TYPEOPERATION string on the
 * clsTesteleve object. It passes that statement and its values, listed in @p0, @p1… order, to
 * clsDonnee.pvgExecuterRequeteValeur and returns the id_test_eleve that RETURNING yields. The read
 * methods take optional text filters from clsObjetEnvoi.pvgParametre and return the DataSet
 * produced by clsDonnee.pvgExecuterRequete. Nothing is kept between calls, and each call works
 * through the clsDonnee it is given.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsTesteleveWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" inscrit l'eleve au test, "1" modifie l'inscription, "2" la supprime.
        ///   Renvoie l'identifiant (id_test_eleve) de la ligne creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsTesteleve clsTesteleve, clsObjetEnvoi clsObjetEnvoi)
        {
            // Only "0" and "1" are matched by value. Any other code, and a null one (a null string
            // in a C# switch goes to default), takes the delete branch.
            switch (clsTesteleve.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO testeleve (ts_codetest, id_utilisateur, te_datesaisie, te_datecloture) VALUES (@p0, @p1, @p2, @p3) RETURNING id_test_eleve",
                        clsTesteleve.ts_codeTest, clsTesteleve.id_utilisateur, clsTesteleve.te_dateSaisie, clsTesteleve.te_dateCloture);
                case "1":
                    // The key id_test_eleve is passed first so it binds to @p0 in the WHERE
                    // clause. The four column values follow as @p1 to @p4.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE testeleve SET ts_codetest = @p1, id_utilisateur = @p2, te_datesaisie = @p3, te_datecloture = @p4 " +
                        "WHERE id_test_eleve = @p0 RETURNING id_test_eleve",
                        clsTesteleve.id_test_eleve, clsTesteleve.ts_codeTest, clsTesteleve.id_utilisateur, clsTesteleve.te_dateSaisie, clsTesteleve.te_dateCloture);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM testeleve WHERE id_test_eleve = @p0 RETURNING id_test_eleve", clsTesteleve.id_test_eleve);
            }
        }

        /// <summary>OE_PARAM : [0] id_test_eleve, [1] code du test, [2] id_utilisateur de l'eleve ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A filter applies only when its parameter is non-empty, and then it compares the
            // column's text form: "12" matches id 12, while "012" does not. The three filters
            // combine with AND.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_test_eleve, ts_codetest, id_utilisateur, te_datesaisie, te_datecloture FROM testeleve " +
                "WHERE (COALESCE(@p0, '') = '' OR id_test_eleve::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR ts_codetest::text = @p1) " +
                "AND (COALESCE(@p2, '') = '' OR id_utilisateur::text = @p2) ORDER BY id_test_eleve",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>OE_PARAM : [0] code du test, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Only the key and the user id are returned, sorted by id_test_eleve.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_test_eleve, id_utilisateur FROM testeleve " +
                "WHERE COALESCE(@p0, '') = '' OR ts_codetest::text = @p0 ORDER BY id_test_eleve",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
