/*
 * Keeps CinetPay settings per country in the cinetpay table: id_pays with apikey, currency,
 * site_id and customer location fields. pvgMiseajour runs one insert, update or delete through the
 * given clsDonnee and returns id_cinetpay; the two loaders return DataSets. Parameters are
 * positional, so each argument list follows its @pN numbering.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsCinetpayWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree les parametres CinetPay d'un pays, "1" les modifie, "2" les supprime.
        ///   Renvoie l'identifiant cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsCinetpay clsCinetpay, clsObjetEnvoi clsObjetEnvoi)
        {
            // Values other than "0" and "1", null among them, delete the row named by id_cinetpay.
            switch (clsCinetpay.TYPEOPERATION)
            {
                case "0":
                    // Seven values map to @p0..@p6 in column order; id_cinetpay is produced by the
                    // database and returned.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO cinetpay (id_pays, apikey, currency, site_id, customer_country, customer_state, customer_zip_code) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6) RETURNING id_cinetpay",
                        clsCinetpay.id_pays, clsCinetpay.apikey, clsCinetpay.currency, clsCinetpay.site_id,
                        clsCinetpay.customer_country, clsCinetpay.customer_state, clsCinetpay.customer_zip_code);
                case "1":
                    // id_cinetpay leads as @p0, so the seven settings shift to @p1..@p7.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE cinetpay SET id_pays = @p1, apikey = @p2, currency = @p3, site_id = @p4, customer_country = @p5, " +
                        "customer_state = @p6, customer_zip_code = @p7 WHERE id_cinetpay = @p0 RETURNING id_cinetpay",
                        clsCinetpay.id_cinetpay, clsCinetpay.id_pays, clsCinetpay.apikey, clsCinetpay.currency, clsCinetpay.site_id,
                        clsCinetpay.customer_country, clsCinetpay.customer_state, clsCinetpay.customer_zip_code);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM cinetpay WHERE id_cinetpay = @p0 RETURNING id_cinetpay", clsCinetpay.id_cinetpay);
            }
        }

        /// <summary>OE_PARAM : [0] id_cinetpay, [1] id_pays ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Includes apikey in the result. Filtering by [1] id_pays alone returns that country's
            // settings; both parameters empty returns all rows.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_cinetpay, id_pays, apikey, currency, site_id, customer_country, customer_state, customer_zip_code FROM cinetpay " +
                "WHERE (COALESCE(@p0, '') = '' OR id_cinetpay::text = @p0) AND (COALESCE(@p1, '') = '' OR id_pays::text = @p1) " +
                "ORDER BY id_cinetpay",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Lists id and country only, leaving apikey and site_id out.
            return clsDonnee.pvgExecuterRequete("SELECT id_cinetpay, id_pays FROM cinetpay ORDER BY id_cinetpay");
        }
    }
}
