/*
 * Returns each service's code and label, ordered by label, as a DataSet for a selection list; no
 * filter is read from the request envelope.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsServicesWSBLL
    {
        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT se_codeservice, se_libelle FROM services ORDER BY se_libelle");
        }
    }
}
