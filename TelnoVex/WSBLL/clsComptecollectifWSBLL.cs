/*
 * Reads and writes the comptecollectif table through clsDonnee, one statement per call.
 * pvgMiseajour maps TYPEOPERATION to INSERT, UPDATE or DELETE keyed on cl_codecomptecollectif and
 * returns that key from RETURNING. Of the two loaders, one filters by an optional code and the
 * other lists every row for a picker.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsComptecollectifWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le compte collectif, "1" modifie la ligne, "2" la supprime (cle : CL_CODECOMPTECOLLECTIF).
        ///   Renvoie CL_CODECOMPTECOLLECTIF de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsComptecollectif clsComptecollectif, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsComptecollectif.TYPEOPERATION)
            {
                // The key is left to the database on insert, and the three values map to @p0 to
                // @p2 in argument order.
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO comptecollectif (et_codeetablissement, cl_libellecomptecollectif, cl_numerocomptecollectif) " +
                        "VALUES (@p0, @p1, @p2) RETURNING cl_codecomptecollectif",
                        clsComptecollectif.ET_CODEETABLISSEMENT, clsComptecollectif.CL_LIBELLECOMPTECOLLECTIF, clsComptecollectif.CL_NUMEROCOMPTECOLLECTIF);
                // The key is passed first as @p0, so the data columns shift to @p1 to @p3.
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE comptecollectif SET et_codeetablissement = @p1, cl_libellecomptecollectif = @p2, cl_numerocomptecollectif = @p3 " +
                        "WHERE cl_codecomptecollectif = @p0 RETURNING cl_codecomptecollectif",
                        clsComptecollectif.CL_CODECOMPTECOLLECTIF, clsComptecollectif.ET_CODEETABLISSEMENT, clsComptecollectif.CL_LIBELLECOMPTECOLLECTIF, clsComptecollectif.CL_NUMEROCOMPTECOLLECTIF);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM comptecollectif WHERE cl_codecomptecollectif = @p0 RETURNING cl_codecomptecollectif",
                        clsComptecollectif.CL_CODECOMPTECOLLECTIF);
                // Any other code, null included, runs no SQL and returns an empty string.
                default:
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] CL_CODECOMPTECOLLECTIF ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter returns every row. Otherwise the key is compared as text,
            // so "7" matches code 7 but " 7" does not.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM comptecollectif WHERE COALESCE(@p0, '') = '' OR cl_codecomptecollectif::text = @p0 ORDER BY cl_codecomptecollectif",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Rows are sorted by cl_numerocomptecollectif, not by code, so this order can differ
            // from the detail loader's order.
            return clsDonnee.pvgExecuterRequete(
                "SELECT cl_codecomptecollectif, cl_numerocomptecollectif, cl_libellecomptecollectif FROM comptecollectif ORDER BY cl_numerocomptecollectif");
        }
    }
}
