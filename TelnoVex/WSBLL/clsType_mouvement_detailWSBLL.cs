/*
 * Maintains type_mouvement_detail, whose rows each belong to a movement type through
 * id_type_mouvement and carry their own label and abbreviation. pvgMiseajour runs the INSERT,
 * UPDATE or DELETE chosen by TYPEOPERATION through clsDonnee.pvgExecuterRequeteValeur and returns
 * id_type_mouvement_detail from RETURNING. The read methods take optional filters from
 * clsObjetEnvoi.pvgParametre, so a caller can fetch one detail, all details of one movement type,
 * or everything, as a DataSet from clsDonnee.pvgExecuterRequete.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsType_mouvement_detailWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le detail de type de mouvement, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant du detail cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsType_mouvement_detail clsType_mouvement_detail, clsObjetEnvoi clsObjetEnvoi)
        {
            // Codes other than "0" and "1", null included, reach the delete branch.
            switch (clsType_mouvement_detail.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO type_mouvement_detail (id_type_mouvement, libelle_type_mouvement_detail, abreviation_type_mouvement_detail) " +
                        "VALUES (@p0, @p1, @p2) RETURNING id_type_mouvement_detail",
                        clsType_mouvement_detail.id_type_mouvement, clsType_mouvement_detail.libelle_type_mouvement_detail,
                        clsType_mouvement_detail.abreviation_type_mouvement_detail);
                case "1":
                    // The detail key binds to @p0 for the WHERE clause. Because id_type_mouvement
                    // is in the SET list as @p1, an update can move the detail under another
                    // movement type.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE type_mouvement_detail SET id_type_mouvement = @p1, libelle_type_mouvement_detail = @p2, abreviation_type_mouvement_detail = @p3 " +
                        "WHERE id_type_mouvement_detail = @p0 RETURNING id_type_mouvement_detail",
                        clsType_mouvement_detail.id_type_mouvement_detail, clsType_mouvement_detail.id_type_mouvement,
                        clsType_mouvement_detail.libelle_type_mouvement_detail, clsType_mouvement_detail.abreviation_type_mouvement_detail);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM type_mouvement_detail WHERE id_type_mouvement_detail = @p0 RETURNING id_type_mouvement_detail",
                        clsType_mouvement_detail.id_type_mouvement_detail);
            }
        }

        /// <summary>OE_PARAM : [0] id_type_mouvement_detail, [1] id_type_mouvement ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // When both filters are set, both must hold. For example, [0] = "3" with [1] = "1"
            // returns detail 3 only if it belongs to movement type 1, and nothing otherwise.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_type_mouvement_detail, id_type_mouvement, libelle_type_mouvement_detail, abreviation_type_mouvement_detail FROM type_mouvement_detail " +
                "WHERE (COALESCE(@p0, '') = '' OR id_type_mouvement_detail::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_type_mouvement::text = @p1) ORDER BY id_type_mouvement_detail",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : [0] id_type_mouvement, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Filtering by id_type_mouvement and sorting by label gives the choice list of details
            // for one movement type.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_type_mouvement_detail, libelle_type_mouvement_detail FROM type_mouvement_detail " +
                "WHERE COALESCE(@p0, '') = '' OR id_type_mouvement::text = @p0 ORDER BY libelle_type_mouvement_detail",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
