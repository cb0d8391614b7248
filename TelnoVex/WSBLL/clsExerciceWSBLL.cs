/*
 * Maintains and lists rows of the exercice table, keyed by the pair an_codeantenne and
 * ex_exercice, through clsDonnee with one parameterised statement per call. pvgMiseajour chooses
 * the statement from TYPEOPERATION and returns ex_exercice from RETURNING. The loaders return rows
 * for one antenna, one exercise or all of them.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsExerciceWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree l'exercice, "1" modifie la ligne, "2" la supprime (cle : AN_CODEANTENNE et EX_EXERCICE).
        ///   Renvoie EX_EXERCICE de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsExercice clsExercice, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsExercice.TYPEOPERATION)
            {
                case "0":
                    // Both key columns are supplied by the caller; the twelve values match @p0 to
                    // @p11 in column order.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO exercice (an_codeantenne, ex_exercice, ag_codeagent, jt_datejourneetravail, ex_datedebut, ex_datefin, ex_descexercice, ex_datedebutbilan, ex_datefinbilan, ex_etatexercice, ex_doubleexercice, ex_datesaisie) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9, @p10, @p11) RETURNING ex_exercice",
                        clsExercice.AN_CODEANTENNE, clsExercice.EX_EXERCICE, clsExercice.AG_CODEAGENT, clsExercice.JT_DATEJOURNEETRAVAIL, clsExercice.EX_DATEDEBUT, clsExercice.EX_DATEFIN, clsExercice.EX_DESCEXERCICE, clsExercice.EX_DATEDEBUTBILAN, clsExercice.EX_DATEFINBILAN, clsExercice.EX_ETATEXERCICE, clsExercice.EX_DOUBLEEXERCICE, clsExercice.EX_DATESAISIE);
                case "1":
                    // The key pair is used only in the WHERE clause, so SET begins at @p2 and an
                    // update never changes the antenna or the exercise. Moving a row means
                    // deleting it and creating it again. All twelve values are still passed so
                    // that the positions line up.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE exercice SET ag_codeagent = @p2, jt_datejourneetravail = @p3, ex_datedebut = @p4, ex_datefin = @p5, ex_descexercice = @p6, ex_datedebutbilan = @p7, ex_datefinbilan = @p8, ex_etatexercice = @p9, ex_doubleexercice = @p10, ex_datesaisie = @p11 " +
                        "WHERE an_codeantenne = @p0 AND ex_exercice = @p1 RETURNING ex_exercice",
                        clsExercice.AN_CODEANTENNE, clsExercice.EX_EXERCICE, clsExercice.AG_CODEAGENT, clsExercice.JT_DATEJOURNEETRAVAIL, clsExercice.EX_DATEDEBUT, clsExercice.EX_DATEFIN, clsExercice.EX_DESCEXERCICE, clsExercice.EX_DATEDEBUTBILAN, clsExercice.EX_DATEFINBILAN, clsExercice.EX_ETATEXERCICE, clsExercice.EX_DOUBLEEXERCICE, clsExercice.EX_DATESAISIE);
                case "2":
                    // Both keys must match, so only that antenna's exercise is removed, not the
                    // same exercise under other antennas.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM exercice WHERE an_codeantenne = @p0 AND ex_exercice = @p1 RETURNING ex_exercice",
                        clsExercice.AN_CODEANTENNE, clsExercice.EX_EXERCICE);
                default:
                    // Any other code, null included, runs no SQL and returns an empty string.
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] AN_CODEANTENNE, [1] EX_EXERCICE ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each blank filter drops out. With [0] set and [1] blank, all exercises of that
            // antenna come back ordered by exercise.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM exercice WHERE (COALESCE(@p0, '') = '' OR an_codeantenne::text = @p0) AND (COALESCE(@p1, '') = '' OR ex_exercice = @p1) ORDER BY an_codeantenne, ex_exercice",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : [0] AN_CODEANTENNE, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Rows are sorted by start date, not by exercise code.
            return clsDonnee.pvgExecuterRequete(
                "SELECT ex_exercice, ex_datedebut FROM exercice WHERE COALESCE(@p0, '') = '' OR an_codeantenne::text = @p0 ORDER BY ex_datedebut",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
