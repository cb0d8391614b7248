/*
 * Stores user suggestions and reads them back. pvgMiseajour runs an insert, update or delete
 * chosen by the operation code and returns the id_suggestion named in RETURNING. An unrecognised
 * code runs nothing. The readers return full rows, optionally for one id, or id and text pairs
 * sorted by text for selection lists.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsSuggestionWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la suggestion, "1" modifie la ligne, "2" la supprime (cle : id_suggestion).
        ///   Renvoie id_suggestion de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsSuggestion clsSuggestion, clsObjetEnvoi clsObjetEnvoi)
        {
            // Here "2" is matched explicitly, unlike the delete-by-default pattern, so an
            // unexpected code cannot remove a row.
            switch (clsSuggestion.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO suggestion (date_suggestion, id_utilisateur, libelle_suggestion) " +
                        "VALUES (@p0, @p1, @p2) RETURNING id_suggestion",
                        clsSuggestion.date_suggestion, clsSuggestion.id_utilisateur, clsSuggestion.libelle_suggestion);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE suggestion SET date_suggestion = @p1, id_utilisateur = @p2, libelle_suggestion = @p3 " +
                        "WHERE id_suggestion = @p0 RETURNING id_suggestion",
                        clsSuggestion.id_suggestion, clsSuggestion.date_suggestion, clsSuggestion.id_utilisateur, clsSuggestion.libelle_suggestion);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM suggestion WHERE id_suggestion = @p0 RETURNING id_suggestion",
                        clsSuggestion.id_suggestion);
                // Any code other than "0", "1" or "2" runs no statement and returns an empty
                // string.
                default:
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] id_suggestion ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter 0 disables the filter. Otherwise id_suggestion is cast to
            // text and compared with it, so parameter "15" returns at most the one row with id 15.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM suggestion WHERE COALESCE(@p0, '') = '' OR id_suggestion::text = @p0 ORDER BY id_suggestion",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_suggestion, libelle_suggestion FROM suggestion ORDER BY libelle_suggestion");
        }
    }
}
