/*
 * Maintains the type_piece table, where each row is a label and an active flag keyed by a
 * database-generated id_typepiece. pvgMiseajour runs the INSERT, UPDATE or DELETE for
 * TYPEOPERATION through clsDonnee.pvgExecuterRequeteValeur and returns id_typepiece from
 * RETURNING. The read methods return DataSets from clsDonnee.pvgExecuterRequete: one is filtered
 * by an optional id, and one lists every type by label.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsType_pieceWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le type de piece, "1" modifie la ligne, "2" la supprime (cle : id_typepiece).
        ///   Renvoie id_typepiece de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsType_piece clsType_piece, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsType_piece.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO type_piece (libelle, top_actif) " +
                        "VALUES (@p0, @p1) RETURNING id_typepiece",
                        clsType_piece.libelle, clsType_piece.top_actif);
                case "1":
                    // The key is passed first so it binds to @p0 in the WHERE clause, then the
                    // label and flag as @p1 and @p2.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE type_piece SET libelle = @p1, top_actif = @p2 " +
                        "WHERE id_typepiece = @p0 RETURNING id_typepiece",
                        clsType_piece.id_typepiece, clsType_piece.libelle, clsType_piece.top_actif);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM type_piece WHERE id_typepiece = @p0 RETURNING id_typepiece",
                        clsType_piece.id_typepiece);
                // Any other code, null included, returns an empty string without sending a query.
                default:
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] id_typepiece ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // SELECT * returns the table's columns as they are. The id is compared as text, so "5"
            // matches id 5.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM type_piece WHERE COALESCE(@p0, '') = '' OR id_typepiece::text = @p0 ORDER BY id_typepiece",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // top_actif is not checked, so inactive types are listed too.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_typepiece, libelle FROM type_piece ORDER BY libelle");
        }
    }
}
