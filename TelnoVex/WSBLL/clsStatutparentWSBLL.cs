/*
 * Creates, edits and deletes parent-status rows and reads them back. pvgMiseajour chooses its
 * statement from the operation code and returns the key from RETURNING. One reader returns full
 * rows, optionally limited to one status code; the other returns code and label pairs sorted by
 * label for a selection list.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsStatutparentWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le statut, "1" le modifie, "2" le supprime.
        ///   Renvoie le code du statut cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsStatutparent clsStatutparent, clsObjetEnvoi clsObjetEnvoi)
        {
            // The arguments follow the @p order. In the update, @p0 is the key and @p1 the new
            // label. Any code other than "0" or "1" reaches the delete.
            switch (clsStatutparent.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO statutparent (libelle_statutparent) VALUES (@p0) RETURNING code_statutparent",
                        clsStatutparent.Libelle_statutparent);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE statutparent SET libelle_statutparent = @p1 WHERE code_statutparent = @p0 RETURNING code_statutparent",
                        clsStatutparent.Code_statutparent, clsStatutparent.Libelle_statutparent);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM statutparent WHERE code_statutparent = @p0 RETURNING code_statutparent", clsStatutparent.Code_statutparent);
            }
        }

        /// <summary>OE_PARAM : [0] code du statut, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // An empty or null parameter 0 returns every status. A value is matched against the
            // code's text form, so it must be written exactly as the database prints the code.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM statutparent WHERE COALESCE(@p0, '') = '' OR code_statutparent::text = @p0 ORDER BY code_statutparent",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT code_statutparent, libelle_statutparent FROM statutparent ORDER BY libelle_statutparent");
        }
    }
}
