/*
 * Reads and writes rows of the type_sujet table through clsDonnee. pvgMiseajour inserts, updates
 * or deletes a row according to TYPEOPERATION and returns the id the database sends back through
 * RETURNING. The two loaders fill a DataSet: one with full rows filtered by an optional id, one
 * with id and label only, for lists. Every value travels as a positional parameter (@p0, @p1, ...)
 * matched to the order of the arguments.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsType_sujetWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le type de sujet, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant du type de sujet cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsType_sujet clsType_sujet, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null TYPEOPERATION matches no case, so it also falls to the default branch and
            // throws.
            switch (clsType_sujet.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO type_sujet (libelle, montant, pourcentage, top_actif) VALUES (@p0, @p1, @p2, @p3) RETURNING id_typesujet",
                        clsType_sujet.libelle, clsType_sujet.montant, clsType_sujet.pourcentage, clsType_sujet.top_actif);
                case "1":
                    // The id is passed first so it binds to @p0. When no row matches, RETURNING
                    // yields no row and clsDonnee.pvgExecuterRequeteValeur returns an empty string
                    // instead of failing; the delete below behaves the same way.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE type_sujet SET libelle = @p1, montant = @p2, pourcentage = @p3, top_actif = @p4 " +
                        "WHERE id_typesujet = @p0 RETURNING id_typesujet",
                        clsType_sujet.id_typesujet, clsType_sujet.libelle, clsType_sujet.montant, clsType_sujet.pourcentage, clsType_sujet.top_actif);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM type_sujet WHERE id_typesujet = @p0 RETURNING id_typesujet", clsType_sujet.id_typesujet);
                default:
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsType_sujet.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_typesujet, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // A null or empty parameter 0 makes COALESCE yield '' and returns every row. Otherwise
            // the id is compared as text, so "7" matches id 7 but "07" matches nothing.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_typesujet, libelle, montant, pourcentage, top_actif FROM type_sujet " +
                "WHERE COALESCE(@p0, '') = '' OR id_typesujet::text = @p0 ORDER BY id_typesujet",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>OE_PARAM : aucun.</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete("SELECT id_typesujet, libelle FROM type_sujet ORDER BY libelle");
        }
    }
}
