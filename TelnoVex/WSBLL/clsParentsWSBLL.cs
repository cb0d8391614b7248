/*
 * Reads and writes the parents table with parameterised statements executed by clsDonnee.
 * pvgMiseajour chooses the statement from TYPEOPERATION and returns the id_parent from RETURNING,
 * and the loaders return a DataSet.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsParentsWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le parent, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant (id_parent) du parent cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsParents clsParents, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsParents.TYPEOPERATION)
            {
                case "0":
                    // id_parent is left to the database and comes back through RETURNING
                    // id_parent.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO parents (id_utilisateur_parent, profession, nbre_enfants) VALUES (@p0, @p1, @p2) RETURNING id_parent",
                        clsParents.id_utilisateur_parent, clsParents.profession, clsParents.nbre_enfants);
                case "1":
                    // The key is bound to @p0 for the WHERE, and the new values to @p1 to @p3.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE parents SET id_utilisateur_parent = @p1, profession = @p2, nbre_enfants = @p3 WHERE id_parent = @p0 RETURNING id_parent",
                        clsParents.id_parent, clsParents.id_utilisateur_parent, clsParents.profession, clsParents.nbre_enfants);
                // Every TYPEOPERATION other than "0" and "1" reaches this delete, not only "2",
                // including an empty or null value.
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM parents WHERE id_parent = @p0 RETURNING id_parent", clsParents.id_parent);
            }
        }

        /// <summary>OE_PARAM : [0] id_parent, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty @p0 returns every parent ordered by id_parent; otherwise only the
            // row whose id, as text, equals it.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM parents WHERE COALESCE(@p0, '') = '' OR id_parent::text = @p0 ORDER BY id_parent",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_parent, profession FROM parents ORDER BY id_parent");
        }
    }
}
