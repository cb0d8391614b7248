/*
 * Reads and writes rows of the villes table through clsDonnee. pvgMiseajour creates, changes or
 * removes a row according to TYPEOPERATION and returns the id_ville from RETURNING. The two
 * loaders fill DataSets, with optional filters on id_ville and id_pays.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsVillesWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la ville, "1" la modifie, "2" la supprime.
        ///   Renvoie l'identifiant de la ville creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsVilles clsVilles, clsObjetEnvoi clsObjetEnvoi)
        {
            // Null, or any code other than "0", "1" and "2", throws ArgumentException before any
            // query runs.
            switch (clsVilles.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO villes (id_pays, nom_ville, top_actif) VALUES (@p0, @p1, @p2) RETURNING id_ville",
                        clsVilles.id_pays, clsVilles.nom_ville, clsVilles.top_actif);
                case "1":
                    // id_ville is passed first so it binds to @p0. When it matches no row, nothing
                    // changes and an empty string is returned.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE villes SET id_pays = @p1, nom_ville = @p2, top_actif = @p3 WHERE id_ville = @p0 RETURNING id_ville",
                        clsVilles.id_ville, clsVilles.id_pays, clsVilles.nom_ville, clsVilles.top_actif);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM villes WHERE id_ville = @p0 RETURNING id_ville", clsVilles.id_ville);
                default:
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsVilles.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_ville, [1] id_pays ; chacun facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each filter is skipped when its parameter is null or empty. Sending only [1] = "3"
            // therefore lists every row whose id_pays reads "3" as text, whatever its id_ville.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_ville, id_pays, nom_ville, top_actif FROM villes " +
                "WHERE (COALESCE(@p0, '') = '' OR id_ville::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_pays::text = @p1) ORDER BY id_ville",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : [0] id_pays, facultatif (vide : toutes les villes).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Without parameter 0 the list holds all rows, sorted by nom_ville rather than by id.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_ville, nom_ville FROM villes WHERE COALESCE(@p0, '') = '' OR id_pays::text = @p0 ORDER BY nom_ville",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
