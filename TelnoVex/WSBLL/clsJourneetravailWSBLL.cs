/*
 * Manages working days per antenna in the journeetravail table, where a row is identified by the
 * pair of antenna code and date. pvgMiseajour picks insert, update or delete from TYPEOPERATION
 * and returns the date of the row. The loaders filter by antenna and, for the full load, also by
 * day.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsJourneetravailWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la journee de travail, "1" modifie la ligne, "2" la supprime (cle : AN_CODEANTENNE et JT_DATEJOURNEETRAVAIL).
        ///   Renvoie JT_DATEJOURNEETRAVAIL de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsJourneetravail clsJourneetravail, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsJourneetravail.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO journeetravail (an_codeantenne, jt_datejourneetravail, jt_statut, ag_codeagent) " +
                        "VALUES (@p0, @p1, @p2, @p3) RETURNING jt_datejourneetravail",
                        clsJourneetravail.AN_CODEANTENNE, clsJourneetravail.JT_DATEJOURNEETRAVAIL, clsJourneetravail.JT_STATUT, clsJourneetravail.AG_CODEAGENT);
                case "1":
                    // Only status and agent are updated. Both key columns sit in the WHERE clause,
                    // so this call cannot move a day to another date or antenna.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE journeetravail SET jt_statut = @p2, ag_codeagent = @p3 " +
                        "WHERE an_codeantenne = @p0 AND jt_datejourneetravail = @p1 RETURNING jt_datejourneetravail",
                        clsJourneetravail.AN_CODEANTENNE, clsJourneetravail.JT_DATEJOURNEETRAVAIL, clsJourneetravail.JT_STATUT, clsJourneetravail.AG_CODEAGENT);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM journeetravail WHERE an_codeantenne = @p0 AND jt_datejourneetravail = @p1 RETURNING jt_datejourneetravail",
                        clsJourneetravail.AN_CODEANTENNE, clsJourneetravail.JT_DATEJOURNEETRAVAIL);
                default:
                    // An unknown code returns an empty string without running any statement.
                    return "";
            }
        }

        /// <summary>
        ///   OE_PARAM : [0] AN_CODEANTENNE, [1] JT_DATEJOURNEETRAVAIL (date, comparee au jour pres) ;
        ///   chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            string vlsDate = clsObjetEnvoi.pvgParametre(1);
            // An empty or missing date becomes null, which switches the day filter off in the
            // query. Any other text goes through DateTime.Parse with the current culture and
            // throws FormatException if it is not a date.
            object vloDate = string.IsNullOrEmpty(vlsDate) ? null : (object)DateTime.Parse(vlsDate);
            // Both sides are cut to a date, so a parameter that carries a time of day still
            // matches every row of that day.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM journeetravail WHERE (COALESCE(@p0, '') = '' OR an_codeantenne::text = @p0) " +
                "AND (CAST(@p1 AS timestamp) IS NULL OR jt_datejourneetravail::date = CAST(@p1 AS date)) " +
                "ORDER BY an_codeantenne, jt_datejourneetravail",
                clsObjetEnvoi.pvgParametre(0), vloDate);
        }

        /// <summary>OE_PARAM : [0] AN_CODEANTENNE, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT jt_datejourneetravail, jt_statut FROM journeetravail WHERE COALESCE(@p0, '') = '' OR an_codeantenne::text = @p0 ORDER BY jt_datejourneetravail",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
