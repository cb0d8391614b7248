/*
 * Maintains the type_demande list of request types, each a database-generated id_type_demande and
 * a label. pvgMiseajour sends an INSERT, UPDATE or DELETE, chosen by TYPEOPERATION, to
 * clsDonnee.pvgExecuterRequeteValeur and returns the id from RETURNING. The read methods return
 * DataSets through clsDonnee.pvgExecuterRequete: one is filtered by an optional id from
 * clsObjetEnvoi, and one is unfiltered for lists.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsType_demandeWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le type de demande, "1" modifie la ligne, "2" la supprime (cle : id_type_demande).
        ///   Renvoie id_type_demande de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsType_demande clsType_demande, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsType_demande.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO type_demande (libelle_type_demande) " +
                        "VALUES (@p0) RETURNING id_type_demande",
                        clsType_demande.libelle_type_demande);
                case "1":
                    // The key is passed first to fill @p0 in the WHERE clause, and the label
                    // follows as @p1.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE type_demande SET libelle_type_demande = @p1 " +
                        "WHERE id_type_demande = @p0 RETURNING id_type_demande",
                        clsType_demande.id_type_demande, clsType_demande.libelle_type_demande);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM type_demande WHERE id_type_demande = @p0 RETURNING id_type_demande",
                        clsType_demande.id_type_demande);
                // Unknown codes, null included, skip the database and return an empty string, so
                // no row is changed.
                default:
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] id_type_demande ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // SELECT * returns whatever columns type_demande has. The id is compared in text form,
            // so "4" matches only id 4.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM type_demande WHERE COALESCE(@p0, '') = '' OR id_type_demande::text = @p0 ORDER BY id_type_demande",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by label rather than by id, for display in a list.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_type_demande, libelle_type_demande FROM type_demande ORDER BY libelle_type_demande");
        }
    }
}
