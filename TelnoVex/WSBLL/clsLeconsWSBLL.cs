/*
 * Maintains lessons and their optional link to a chapter in the lecons table. pvgMiseajour chooses
 * insert, update or delete from TYPEOPERATION and returns id_lecon. The loaders filter by lesson
 * and by chapter, and each filter is off when its parameter is empty.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsLeconsWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la lecon, "1" la modifie, "2" la supprime.
        ///   Le chapitre n'est pas exige par le service : vide, la lecon n'est rattachee a aucun chapitre.
        ///   Renvoie l'identifiant de la lecon creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsLecons clsLecons, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsLecons.TYPEOPERATION)
            {
                case "0":
                    // A null id_chapitre becomes "", which NULLIF turns into SQL NULL before the
                    // integer cast. "12" becomes 12, while non-numeric text fails in the database.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO lecons (id_chapitre, libelle, top_actif) VALUES (NULLIF(@p0, '')::integer, @p1, @p2) RETURNING id_lecon",
                        clsLecons.id_chapitre ?? "", clsLecons.libelle, clsLecons.top_actif);
                case "1":
                    // The update also sends "" for a missing chapter, so it clears an existing
                    // link instead of keeping it.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE lecons SET id_chapitre = NULLIF(@p1, '')::integer, libelle = @p2, top_actif = @p3 WHERE id_lecon = @p0 RETURNING id_lecon",
                        clsLecons.id_lecon, clsLecons.id_chapitre ?? "", clsLecons.libelle, clsLecons.top_actif);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM lecons WHERE id_lecon = @p0 RETURNING id_lecon", clsLecons.id_lecon);
                default:
                    // An unknown or null code throws ArgumentException, and no statement runs.
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsLecons.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_lecon, [1] id_chapitre ; chacun facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The two filters are joined by AND, so giving both returns the lesson only if it
            // belongs to that chapter.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_lecon, id_chapitre, libelle, top_actif FROM lecons " +
                "WHERE (COALESCE(@p0, '') = '' OR id_lecon::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_chapitre::text = @p1) ORDER BY id_lecon",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : [0] id_chapitre, facultatif (vide : toutes les lecons).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Sorted by label rather than by id, for use as a pick list.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_lecon, libelle FROM lecons WHERE COALESCE(@p0, '') = '' OR id_chapitre::text = @p0 ORDER BY libelle",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
