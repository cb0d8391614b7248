/*
 * Reads and writes the genre table, keyed by codegenre. One method maps TYPEOPERATION to an
 * insert, update or delete and returns the key the statement hands back; the other two return rows
 * for display or for a pick list.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsGenreWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le genre, "1" le modifie, "2" le supprime.
        ///   Renvoie le code du genre cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsGenre clsGenre, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsGenre.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO genre (libellegenre) VALUES (@p0) RETURNING codegenre", clsGenre.LibelleGenre);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE genre SET libellegenre = @p1 WHERE codegenre = @p0 RETURNING codegenre", clsGenre.CodeGenre, clsGenre.LibelleGenre);
                // Any code other than "0" and "1" lands here, so "2", an unknown value and null
                // all delete the row named by CodeGenre.
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM genre WHERE codegenre = @p0 RETURNING codegenre", clsGenre.CodeGenre);
            }
        }

        /// <summary>OE_PARAM : [0] code du genre, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // SELECT * returns every column of the table, so the shape of the DataSet follows the
            // table. An empty or null parameter lists every genre.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM genre WHERE COALESCE(@p0, '') = '' OR codegenre::text = @p0 ORDER BY codegenre",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT codegenre, libellegenre FROM genre ORDER BY libellegenre");
        }
    }
}
