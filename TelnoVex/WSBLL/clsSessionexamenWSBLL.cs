/*
 * Maintains exam sessions and reads them back. pvgMiseajour picks one insert, update or delete
 * from the object's operation code and returns the key named in the RETURNING clause. The two
 * readers return a DataSet: either whole rows, optionally narrowed to one session code, or code
 * and label pairs for a selection list. Each call runs one statement through the clsDonnee passed
 * in, and nothing is kept between calls.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsSessionexamenWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la session d'examen, "1" la modifie, "2" la supprime.
        ///   Renvoie le code de la session creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsSessionexamen clsSessionexamen, clsObjetEnvoi clsObjetEnvoi)
        {
            // Only "0" and "1" are tested explicitly, so every other operation code, not just "2",
            // falls through to the delete branch.
            switch (clsSessionexamen.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO sessionexamen (se_actif, se_libellessession) VALUES (@p0, @p1) RETURNING se_codessission",
                        clsSessionexamen.se_actif, clsSessionexamen.se_libellessession);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE sessionexamen SET se_actif = @p1, se_libellessession = @p2 WHERE se_codessission = @p0 RETURNING se_codessission",
                        clsSessionexamen.se_codessission, clsSessionexamen.se_actif, clsSessionexamen.se_libellessession);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM sessionexamen WHERE se_codessission = @p0 RETURNING se_codessission", clsSessionexamen.se_codessission);
            }
        }

        /// <summary>OE_PARAM : [0] code de la session, facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter 0 makes the first test true and returns all sessions.
            // Otherwise the key is compared as text, so "7" matches session 7 but "07" matches
            // nothing.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM sessionexamen WHERE COALESCE(@p0, '') = '' OR se_codessission::text = @p0 ORDER BY se_codessission",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT se_codessission, se_libellessession FROM sessionexamen ORDER BY se_libellessession");
        }
    }
}
