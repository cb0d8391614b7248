using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsEtatWSBLL
    {
        /// <summary>
        ///   Liste des etats imprimables, par groupe puis par index.
        ///   OE_PARAM : [0] ET_NOMGROUPE, [1] ET_TYPEETAT ; chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM etat " +
                "WHERE (COALESCE(@p0, '') = '' OR et_nomgroupe = @p0) AND (COALESCE(@p1, '') = '' OR et_typeetat = @p1) " +
                "ORDER BY et_nomgroupe, et_index",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }
    }
}
