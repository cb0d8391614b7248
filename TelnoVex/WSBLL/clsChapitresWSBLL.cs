/*
 * Chapter maintenance and lookup against the chapitres table, where each chapter ties an id_niveau
 * and an id_matiere to a label and an active flag. pvgMiseajour applies one insert, update or
 * delete through clsDonnee and returns id_chapitre; the loaders build DataSets filtered by
 * optional clsObjetEnvoi parameters. Arguments bind to @p0, @p1 and onward by position.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsChapitresWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le chapitre, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant du chapitre cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsChapitres clsChapitres, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsChapitres.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO chapitres (id_niveau, id_matiere, libelle, top_actif) VALUES (@p0, @p1, @p2, @p3) RETURNING id_chapitre",
                        clsChapitres.id_niveau, clsChapitres.id_matiere, clsChapitres.libelle, clsChapitres.top_actif);
                case "1":
                    // The key is @p0 and the four data values follow as @p1..@p4.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE chapitres SET id_niveau = @p1, id_matiere = @p2, libelle = @p3, top_actif = @p4 " +
                        "WHERE id_chapitre = @p0 RETURNING id_chapitre",
                        clsChapitres.id_chapitre, clsChapitres.id_niveau, clsChapitres.id_matiere, clsChapitres.libelle, clsChapitres.top_actif);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM chapitres WHERE id_chapitre = @p0 RETURNING id_chapitre", clsChapitres.id_chapitre);
                default:
                    // An unknown or null TYPEOPERATION raises ArgumentException here instead of
                    // deleting, so nothing is written.
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsChapitres.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_chapitre, [1] id_niveau, [2] id_matiere ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Three independent filters joined by AND; with [1] = "2" and the others empty, every
            // chapter of niveau 2 is returned.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_chapitre, id_niveau, id_matiere, libelle, top_actif FROM chapitres " +
                "WHERE (COALESCE(@p0, '') = '' OR id_chapitre::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_niveau::text = @p1) " +
                "AND (COALESCE(@p2, '') = '' OR id_matiere::text = @p2) ORDER BY id_chapitre",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>OE_PARAM : [0] id_niveau, [1] id_matiere ; chacun facultatif (vide : tous les chapitres).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Parameters here start at niveau, not at id_chapitre, so index [0] means something
            // different than in pvgChargerDansDataSet. Sorted by label for display.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_chapitre, libelle FROM chapitres " +
                "WHERE (COALESCE(@p0, '') = '' OR id_niveau::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_matiere::text = @p1) ORDER BY libelle",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }
    }
}
