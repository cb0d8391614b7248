/*
 * Reads and writes the diplomes table through clsDonnee, one statement per call. pvgMiseajour maps
 * TYPEOPERATION to INSERT, UPDATE or DELETE keyed on id_diplome and returns that key through
 * RETURNING. The loaders return DataSets of every row, of one chosen row, or of id and title pairs
 * for a picker.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsDiplomesWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le diplome, "1" modifie la ligne, "2" la supprime (cle : id_diplome).
        ///   Renvoie id_diplome de la ligne creee ou touchee (vide si aucune).
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsDiplomes clsDiplomes, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsDiplomes.TYPEOPERATION)
            {
                // In this statement created_at is taken from the entity like any other column, not
                // set by the database.
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO diplomes (id_utilisateur, annee_obtention, intitule_diplome, fichier_diplome, created_at) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4) RETURNING id_diplome",
                        clsDiplomes.id_utilisateur, clsDiplomes.annee_obtention, clsDiplomes.intitule_diplome, clsDiplomes.fichier_diplome, clsDiplomes.created_at);
                // The update also rewrites created_at with the entity's value, and uses @p0 for
                // the key ahead of the five data values.
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE diplomes SET id_utilisateur = @p1, annee_obtention = @p2, intitule_diplome = @p3, fichier_diplome = @p4, created_at = @p5 " +
                        "WHERE id_diplome = @p0 RETURNING id_diplome",
                        clsDiplomes.id_diplome, clsDiplomes.id_utilisateur, clsDiplomes.annee_obtention, clsDiplomes.intitule_diplome, clsDiplomes.fichier_diplome, clsDiplomes.created_at);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM diplomes WHERE id_diplome = @p0 RETURNING id_diplome",
                        clsDiplomes.id_diplome);
                // Other codes, null included, return an empty string and run no SQL.
                default:
                    return "";
            }
        }

        /// <summary>OE_PARAM : [0] id_diplome ; facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter returns all diplomas. Through the text comparison, "5"
            // matches only id_diplome 5.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM diplomes WHERE COALESCE(@p0, '') = '' OR id_diplome::text = @p0 ORDER BY id_diplome",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_diplome, intitule_diplome FROM diplomes ORDER BY intitule_diplome");
        }
    }
}
