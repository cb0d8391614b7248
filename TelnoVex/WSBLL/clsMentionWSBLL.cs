/*
 * Maintains the mention table, where each row pairs a note with a label and an active flag.
 * pvgMiseajour inserts, updates or deletes by TYPEOPERATION and returns id_mention. The loaders
 * return one row or all rows, or id and label pairs sorted by label.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsMentionWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la mention, "1" modifie la ligne, "2" la supprime (cle : id_mention).
        ///   Renvoie id_mention de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsMention clsMention, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsMention.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO mention (note, libelle, top_actif) " +
                        "VALUES (@p0, @p1, @p2) RETURNING id_mention",
                        clsMention.note, clsMention.libelle, clsMention.top_actif);
                case "1":
                    // Every column is overwritten with the object's values, so the caller has to
                    // send note, libelle and top_actif even when only one of them changes.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE mention SET note = @p1, libelle = @p2, top_actif = @p3 " +
                        "WHERE id_mention = @p0 RETURNING id_mention",
                        clsMention.id_mention, clsMention.note, clsMention.libelle, clsMention.top_actif);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM mention WHERE id_mention = @p0 RETURNING id_mention",
                        clsMention.id_mention);
                default:
                    // Unknown codes, null included, run nothing and return an empty string.
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] id_mention ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter lists all mentions. Otherwise the id is matched as text,
            // so "3" matches but " 3" does not.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM mention WHERE COALESCE(@p0, '') = '' OR id_mention::text = @p0 ORDER BY id_mention",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_mention, libelle FROM mention ORDER BY libelle");
        }
    }
}
