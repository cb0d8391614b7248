/*
 * Reads and writes the composition table through clsDonnee, one SQL statement per call, with no
 * state kept in the class. pvgMiseajour chooses INSERT, UPDATE or DELETE from TYPEOPERATION and
 * returns the id_composition given back by RETURNING. The two loaders build DataSets filtered by
 * the positional parameters of clsObjetEnvoi, where an empty value lifts the filter.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsCompositionWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree la composition, "1" la modifie, "2" la supprime.
        ///   Renvoie l'identifiant de la composition creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsComposition clsComposition, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsComposition.TYPEOPERATION)
            {
                // On creation the database assigns id_composition, so the entity's own
                // id_composition is not sent, and @p0 here is id_sujet_eleve.
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO composition (id_sujet_eleve, date_debut, date_fin, date_fin_compo, note_obtenue, note_sur_20, mention, temps_mis, top_compo, top_resultat) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6, @p7, @p8, @p9) RETURNING id_composition",
                        clsComposition.id_sujet_eleve, clsComposition.date_debut, clsComposition.date_fin, clsComposition.date_fin_compo,
                        clsComposition.note_obtenue, clsComposition.note_sur_20, clsComposition.mention, clsComposition.temps_mis,
                        clsComposition.top_compo, clsComposition.top_resultat);
                // For updates the key goes first as @p0 and the ten data columns follow as @p1 to
                // @p10, so a new column needs its argument added in the matching position.
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE composition SET id_sujet_eleve = @p1, date_debut = @p2, date_fin = @p3, date_fin_compo = @p4, note_obtenue = @p5, " +
                        "note_sur_20 = @p6, mention = @p7, temps_mis = @p8, top_compo = @p9, top_resultat = @p10 " +
                        "WHERE id_composition = @p0 RETURNING id_composition",
                        clsComposition.id_composition, clsComposition.id_sujet_eleve, clsComposition.date_debut, clsComposition.date_fin,
                        clsComposition.date_fin_compo, clsComposition.note_obtenue, clsComposition.note_sur_20, clsComposition.mention,
                        clsComposition.temps_mis, clsComposition.top_compo, clsComposition.top_resultat);
                // Deletion reads only id_composition and ignores the entity's other fields.
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM composition WHERE id_composition = @p0 RETURNING id_composition", clsComposition.id_composition);
                // Any other code, null included, raises ArgumentException instead of returning an
                // empty string as the sibling classes do.
                default:
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsComposition.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_composition, [1] id_sujet_eleve ; chacun facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each filter is skipped when its parameter is null or empty. Otherwise the column is
            // compared as text, so "12" matches id 12 while "012" matches nothing. The two filters
            // combine with AND.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_composition, id_sujet_eleve, date_debut, date_fin, date_fin_compo, note_obtenue, note_sur_20, mention, " +
                "temps_mis, top_compo, top_resultat FROM composition " +
                "WHERE (COALESCE(@p0, '') = '' OR id_composition::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_sujet_eleve::text = @p1) ORDER BY id_composition",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : [0] id_sujet_eleve, facultatif (vide : toutes les compositions).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns only the key and start date, sorted by date_debut, and applies the same
            // empty-means-all rule to id_sujet_eleve.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_composition, date_debut FROM composition " +
                "WHERE COALESCE(@p0, '') = '' OR id_sujet_eleve::text = @p0 ORDER BY date_debut",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
