/*
 * Returns every typeutilisateur row as code and label, sorted by code rather than by label, in the
 * single table of a DataSet built by clsDonnee.pvgExecuterRequete.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsTypeutilisateurWSBLL
    {
        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT tu_codetypeutilisateur, tu_libelletypeutilisateur FROM typeutilisateur ORDER BY tu_codetypeutilisateur");
        }
    }
}
