/*
 * Maintains the type_examen table of exam types, each with a label, an amount, a percentage and an
 * active flag. pvgMiseajour runs the INSERT, UPDATE or DELETE named by TYPEOPERATION through
 * clsDonnee.pvgExecuterRequeteValeur and returns id_typeexamen from RETURNING. It refuses any
 * other code with an exception. The read methods filter on an optional id taken from
 * clsObjetEnvoi.pvgParametre, and the list variant also joins the examen table to show the exams
 * of each type.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsType_examenWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree le type d'examen, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant du type d'examen cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsType_examen clsType_examen, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsType_examen.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO type_examen (libelle_typeexamen, montant, pourcentage, top_actif) VALUES (@p0, @p1, @p2, @p3) RETURNING id_typeexamen",
                        clsType_examen.libelle_typeexamen, clsType_examen.montant, clsType_examen.pourcentage, clsType_examen.top_actif);
                case "1":
                    // id_typeexamen is passed first so it binds to @p0 in the WHERE clause,
                    // followed by the four columns as @p1 to @p4.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE type_examen SET libelle_typeexamen = @p1, montant = @p2, pourcentage = @p3, top_actif = @p4 " +
                        "WHERE id_typeexamen = @p0 RETURNING id_typeexamen",
                        clsType_examen.id_typeexamen, clsType_examen.libelle_typeexamen, clsType_examen.montant, clsType_examen.pourcentage,
                        clsType_examen.top_actif);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM type_examen WHERE id_typeexamen = @p0 RETURNING id_typeexamen", clsType_examen.id_typeexamen);
                default:
                    // An unknown code stops the call here, before any query is sent. A null code
                    // gives the message with nothing after the colon.
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsType_examen.TYPEOPERATION);
            }
        }

        /// <summary>OE_PARAM : [0] id_typeexamen, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The id is compared in text form, so "3" matches id 3 but " 3" does not.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_typeexamen, libelle_typeexamen, montant, pourcentage, top_actif FROM type_examen " +
                "WHERE COALESCE(@p0, '') = '' OR id_typeexamen::text = @p0 ORDER BY id_typeexamen",
                clsObjetEnvoi.pvgParametre(0));
        }

        /// <summary>
        ///   Types d'examen avec les examens de chaque type (table examen : id_examen, id_typeexamen) ;
        ///   un type sans examen vient une fois, id_examen vide.
        ///   OE_PARAM : [0] id_typeexamen, facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The LEFT JOIN gives one row per exam of a type and repeats the type's label and
            // amount in each. For example, type "A" with exams 5 and 9 yields two rows, 5 then 9,
            // because rows are sorted by label and then by id_examen.
            return clsDonnee.pvgExecuterRequete(
                "SELECT t.id_typeexamen, t.libelle_typeexamen, t.montant, e.id_examen FROM type_examen t " +
                "LEFT JOIN examen e ON e.id_typeexamen = t.id_typeexamen " +
                "WHERE COALESCE(@p0, '') = '' OR t.id_typeexamen::text = @p0 ORDER BY t.libelle_typeexamen, e.id_examen",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
