/*
 * Keeps the experiences table. pvgMiseajour inserts, updates or deletes one row according to
 * TYPEOPERATION, and the two loaders return rows as a DataSet, either in full or as id and label
 * pairs. The class holds no state: each method runs one statement through the clsDonnee it is
 * given, and reads any filter value by position from clsObjetEnvoi.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsExperiencesWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree l'experience, "1" la modifie, "2" la supprime.
        ///   Renvoie l'identifiant de l'experience creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsExperiences clsExperiences, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsExperiences.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO experiences (libelle, top_actif) VALUES (@p0, @p1) RETURNING id_experience",
                        clsExperiences.libelle, clsExperiences.top_actif);
                case "1":
                    // Arguments bind in order to @p0, @p1 and so on, so the key goes first even
                    // though SET starts at @p1. The key itself cannot be changed by this call.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE experiences SET libelle = @p1, top_actif = @p2 WHERE id_experience = @p0 RETURNING id_experience",
                        clsExperiences.id_experience, clsExperiences.libelle, clsExperiences.top_actif);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM experiences WHERE id_experience = @p0 RETURNING id_experience", clsExperiences.id_experience);
                default:
                    // Any other code, null included, throws before the database is reached.
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsExperiences.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_experience, facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter turns the filter off. Otherwise the id is compared as
            // text, so "7" finds row 7 but "07" finds nothing.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_experience, libelle, top_actif FROM experiences " +
                "WHERE COALESCE(@p0, '') = '' OR id_experience::text = @p0 ORDER BY id_experience",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete("SELECT id_experience, libelle FROM experiences ORDER BY libelle");
        }
    }
}
