using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsExercicesWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" cree l'exercice, "1" le modifie, "2" le supprime.
        ///   Renvoie l'identifiant de l'exercice cree ou touche.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsExercices clsExercices, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsExercices.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO exercices (titre_exercice, id_sujet, created_at) VALUES (@p0, @p1, @p2) RETURNING id_exercice",
                        clsExercices.titre_exercice, clsExercices.id_sujet, clsExercices.created_at);
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE exercices SET titre_exercice = @p1, id_sujet = @p2, created_at = @p3 WHERE id_exercice = @p0 RETURNING id_exercice",
                        clsExercices.id_exercice, clsExercices.titre_exercice, clsExercices.id_sujet, clsExercices.created_at);
                case "2":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM exercices WHERE id_exercice = @p0 RETURNING id_exercice", clsExercices.id_exercice);
                default:
                    throw new ArgumentException("TYPEOPERATION inconnu : " + clsExercices.TYPEOPERATION);
            }
        }

        /// <summary>
        ///   Exercices avec le sujet qui les porte (table sujets : titre, id_examen, id_matiere), le type de
        ///   l'examen (table examen : id_typeexamen) et les libelles du type d'examen et de la matiere.
        ///   OE_PARAM : [0] id_exercice, [1] id_sujet ; chacun facultatif (vide : tous).
        /// </summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT x.id_exercice, x.titre_exercice, x.id_sujet, x.created_at, x.ex_media, " +
                "s.titre, s.id_examen, e.id_typeexamen, t.libelle_typeexamen, m.libelle AS libelleMatiere " +
                "FROM exercices x " +
                "LEFT JOIN sujets s ON s.id_sujet = x.id_sujet " +
                "LEFT JOIN examen e ON e.id_examen = s.id_examen " +
                "LEFT JOIN type_examen t ON t.id_typeexamen = e.id_typeexamen " +
                "LEFT JOIN matieres m ON m.id_matiere = s.id_matiere " +
                "WHERE (COALESCE(@p0, '') = '' OR x.id_exercice::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR x.id_sujet::text = @p1) ORDER BY x.id_exercice",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1));
        }

        /// <summary>OE_PARAM : [0] id_sujet, facultatif (vide : tous les exercices).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_exercice, titre_exercice FROM exercices " +
                "WHERE COALESCE(@p0, '') = '' OR id_sujet::text = @p0 ORDER BY titre_exercice",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
