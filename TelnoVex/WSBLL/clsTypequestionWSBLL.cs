/*
 * Returns every typequestion row as id and label, sorted by label, in the single table of a
 * DataSet built by clsDonnee.pvgExecuterRequete; the query takes no parameter.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsTypequestionWSBLL
    {
        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_typequestion, libelle_typequestion FROM typequestion ORDER BY libelle_typequestion");
        }
    }
}
