using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsTestquestionreponseWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree l'option de reponse, "1" la modifie, "2" la supprime,
        ///   "4" supprime toutes les options de la question tq_codequestion (avant de les enregistrer a nouveau).
        ///   Renvoie le code de l'option creee ou touchee ("4" : le code de la question).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsTestquestionreponse clsTestquestionreponse, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsTestquestionreponse.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO testquestionreponse (ts_codetest, tq_codequestion, rt_libellereponsetest, rt_statut, rt_points) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4) RETURNING rt_codereponsetest",
                        clsTestquestionreponse.ts_codeTest, clsTestquestionreponse.tq_codequestion, clsTestquestionreponse.rt_libelleReponseTest,
                        clsTestquestionreponse.rt_statut, clsTestquestionreponse.rt_points);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE testquestionreponse SET ts_codetest = @p1, tq_codequestion = @p2, rt_libellereponsetest = @p3, rt_statut = @p4, rt_points = @p5 " +
                        "WHERE rt_codereponsetest = @p0 RETURNING rt_codereponsetest",
                        clsTestquestionreponse.rt_codeReponseTest, clsTestquestionreponse.ts_codeTest, clsTestquestionreponse.tq_codequestion,
                        clsTestquestionreponse.rt_libelleReponseTest, clsTestquestionreponse.rt_statut, clsTestquestionreponse.rt_points);
                case "4":
                    clsDonnee.pvgExecuterRequete(
                        "DELETE FROM testquestionreponse WHERE tq_codequestion = @p0", clsTestquestionreponse.tq_codequestion);
                    return clsTestquestionreponse.tq_codequestion;
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM testquestionreponse WHERE rt_codereponsetest = @p0 RETURNING rt_codereponsetest", clsTestquestionreponse.rt_codeReponseTest);
            }
        }

        /// <summary>OE_PARAM : [0] code de l'option, [1] code de la question, [2] code du test ; chacun facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT rt_codereponsetest, ts_codetest, tq_codequestion, rt_libellereponsetest, rt_statut, rt_points FROM testquestionreponse " +
                "WHERE (COALESCE(@p0, '') = '' OR rt_codereponsetest::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR tq_codequestion::text = @p1) " +
                "AND (COALESCE(@p2, '') = '' OR ts_codetest::text = @p2) ORDER BY tq_codequestion, rt_codereponsetest",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>
        ///   Options de reponse proposees pour une question, avec le libelle de la question.
        ///   OE_PARAM : [0] code de la question (vide : toutes) ; [1] type de liste que les appelants
        ///   transmettent ("01" : les propositions de la question), sans effet sur la lecture.
        /// </summary>
        public DataSet pvgChargerDansDataSetAvecPropositionReponseListe(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT r.rt_codereponsetest, r.ts_codetest, r.tq_codequestion, q.tq_libellequestion, r.rt_libellereponsetest, r.rt_statut, r.rt_points " +
                "FROM testquestionreponse r JOIN testquestion q ON q.tq_codequestion = r.tq_codequestion " +
                "WHERE COALESCE(@p0, '') = '' OR r.tq_codequestion::text = @p0 ORDER BY r.tq_codequestion, r.rt_codereponsetest",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : [0] code de la question, facultatif (vide : toutes les options).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT rt_codereponsetest, tq_codequestion, rt_libellereponsetest FROM testquestionreponse " +
                "WHERE COALESCE(@p0, '') = '' OR tq_codequestion::text = @p0 ORDER BY tq_codequestion, rt_codereponsetest",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
