using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsTestquestionWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la question, "1" la modifie, "2" la supprime.
        ///   Renvoie le code de la question creee ou touchee (les options de reponse l'utilisent).
        ///   Une question principale vide est enregistree a NULL.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsTestquestion clsTestquestion, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsTestquestion.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO testquestion (ts_codetest, tq_libellequestion, tq_codequestionprincipale, tq_points, id_typequestion, tq_datepublication, tq_ordreaffichage) " +
                        "VALUES (@p0, @p1, NULLIF(@p2, '')::integer, @p3, @p4, @p5, @p6) RETURNING tq_codequestion",
                        clsTestquestion.ts_codeTest, clsTestquestion.tq_libelleQuestion, clsTestquestion.tq_codequestionPrincipale, clsTestquestion.tq_points,
                        clsTestquestion.id_typequestion, clsTestquestion.tq_datePublication, clsTestquestion.tq_ordreAffichage);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE testquestion SET ts_codetest = @p1, tq_libellequestion = @p2, tq_codequestionprincipale = NULLIF(@p3, '')::integer, tq_points = @p4, " +
                        "id_typequestion = @p5, tq_datepublication = @p6, tq_ordreaffichage = @p7 WHERE tq_codequestion = @p0 RETURNING tq_codequestion",
                        clsTestquestion.tq_codequestion, clsTestquestion.ts_codeTest, clsTestquestion.tq_libelleQuestion, clsTestquestion.tq_codequestionPrincipale,
                        clsTestquestion.tq_points, clsTestquestion.id_typequestion, clsTestquestion.tq_datePublication, clsTestquestion.tq_ordreAffichage);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM testquestion WHERE tq_codequestion = @p0 RETURNING tq_codequestion", clsTestquestion.tq_codequestion);
            }
        }

        /// <summary>OE_PARAM : [0] code de la question, [1] code du test ; chacun facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT tq_codequestion, ts_codetest, tq_libellequestion, tq_codequestionprincipale, tq_points, id_typequestion, tq_datepublication, tq_ordreaffichage " +
                "FROM testquestion WHERE (COALESCE(@p0, '') = '' OR tq_codequestion::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR ts_codetest::text = @p1) ORDER BY ts_codetest, tq_ordreaffichage, tq_codequestion",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>
        ///   Questions d'un test dans l'ordre d'affichage, avec le libelle du test et sa matiere.
        ///   OE_PARAM : [0] code du test (vide : tous les tests).
        /// </summary>
        public DataSet pvgChargerDansDataSetSelonsTest(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT q.tq_codequestion, q.ts_codetest, t.ts_libelletest, t.id_matiere, m.libelle AS libellematiere, q.tq_libellequestion, " +
                "q.tq_codequestionprincipale, q.tq_points, q.id_typequestion, q.tq_datepublication, q.tq_ordreaffichage " +
                "FROM testquestion q JOIN test t ON t.ts_codetest = q.ts_codetest LEFT JOIN matieres m ON m.id_matiere = t.id_matiere " +
                "WHERE COALESCE(@p0, '') = '' OR q.ts_codetest::text = @p0 ORDER BY q.ts_codetest, q.tq_ordreaffichage, q.tq_codequestion",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : [0] code du test, facultatif (vide : toutes les questions).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT tq_codequestion, tq_libellequestion FROM testquestion " +
                "WHERE COALESCE(@p0, '') = '' OR ts_codetest::text = @p0 ORDER BY tq_ordreaffichage, tq_codequestion",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>
        ///   Questions principales (qui ne dependent d'aucune autre question), pour le choix de la question principale.
        ///   OE_PARAM : [0] code du test, facultatif (vide : tous les tests).
        /// </summary>
        public DataSet pvgChargerDansDataSetPourComboQuestionPrincipale(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT tq_codequestion, tq_libellequestion FROM testquestion WHERE tq_codequestionprincipale IS NULL " +
                "AND (COALESCE(@p0, '') = '' OR ts_codetest::text = @p0) ORDER BY tq_ordreaffichage, tq_codequestion",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
