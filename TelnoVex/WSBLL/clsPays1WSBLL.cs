/*
 * Keeps the pays table in step with a clsPays1 object. pvgMiseajour maps its code_pays1, nom_pays1
 * and id_pays1 properties onto the code_pays, nom_pays and id_pays columns and returns id_pays
 * from RETURNING. The loaders feed a detail grid and a list ordered by country name.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsPays1WSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le pays, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant du pays cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsPays1 clsPays1, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsPays1.TYPEOPERATION)
            {
                case "0":
                    // The object's properties ending in 1 are written to columns without that
                    // suffix; id_pays is generated by the database.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO pays (code_pays, nom_pays, top_actif, code_iso, devise_monetaire) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4) RETURNING id_pays",
                        clsPays1.code_pays1, clsPays1.nom_pays1, clsPays1.top_actif, clsPays1.code_iso, clsPays1.devise_monetaire);
                case "1":
                    // id_pays1 binds to @p0 in the WHERE, and the five other values follow as @p1
                    // to @p5.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE pays SET code_pays = @p1, nom_pays = @p2, top_actif = @p3, code_iso = @p4, devise_monetaire = @p5 " +
                        "WHERE id_pays = @p0 RETURNING id_pays",
                        clsPays1.id_pays1, clsPays1.code_pays1, clsPays1.nom_pays1, clsPays1.top_actif, clsPays1.code_iso, clsPays1.devise_monetaire);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM pays WHERE id_pays = @p0 RETURNING id_pays", clsPays1.id_pays1);
                default:
                    // An unknown code runs no statement and raises ArgumentException carrying the
                    // received value.
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsPays1.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_pays, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Columns are listed explicitly rather than with *, so the DataSet has exactly these
            // six columns.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_pays, code_pays, nom_pays, top_actif, code_iso, devise_monetaire FROM pays " +
                "WHERE COALESCE(@p0, '') = '' OR id_pays::text = @p0 ORDER BY id_pays",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by nom_pays, not by id, so the combo lists countries alphabetically.
            return clsDonnee.pvgExecuterRequete("SELECT id_pays, nom_pays FROM pays ORDER BY nom_pays");
        }
    }
}
