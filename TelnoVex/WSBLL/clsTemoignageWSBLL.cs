/*
 * Stores user testimonials and reads them back. pvgMiseajour inserts, updates or deletes by
 * id_temoignage according to the operation code and returns the id from RETURNING, or an empty
 * string for an unknown code. The readers return full rows, optionally one by id, or id and text
 * pairs sorted by text for a selection list.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsTemoignageWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le temoignage, "1" modifie la ligne, "2" la supprime (cle : id_temoignage).
        ///   Renvoie id_temoignage de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsTemoignage clsTemoignage, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each of "0", "1" and "2" is matched explicitly. The update binds the key as @p0 and
            // the three columns as @p1 to @p3, in the order listed.
            switch (clsTemoignage.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO temoignage (date_temoignage, id_utilisateur, libelle_temoignage) " +
                        "VALUES (@p0, @p1, @p2) RETURNING id_temoignage",
                        clsTemoignage.date_temoignage, clsTemoignage.id_utilisateur, clsTemoignage.libelle_temoignage);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE temoignage SET date_temoignage = @p1, id_utilisateur = @p2, libelle_temoignage = @p3 " +
                        "WHERE id_temoignage = @p0 RETURNING id_temoignage",
                        clsTemoignage.id_temoignage, clsTemoignage.date_temoignage, clsTemoignage.id_utilisateur, clsTemoignage.libelle_temoignage);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM temoignage WHERE id_temoignage = @p0 RETURNING id_temoignage",
                        clsTemoignage.id_temoignage);
                // An unrecognised operation code runs no statement and returns an empty string.
                default:
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] id_temoignage ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter 0 returns every testimonial. Otherwise id_temoignage is
            // compared as text, so "3" selects testimonial 3.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM temoignage WHERE COALESCE(@p0, '') = '' OR id_temoignage::text = @p0 ORDER BY id_temoignage",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_temoignage, libelle_temoignage FROM temoignage ORDER BY libelle_temoignage");
        }
    }
}
