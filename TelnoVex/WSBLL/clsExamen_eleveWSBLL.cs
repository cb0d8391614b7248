/*
 * Records and lists inscriptions of users to exams in examen_eleve, each call running one
 * parameterised statement through clsDonnee. pvgMiseajour chooses insert, update or delete from
 * TYPEOPERATION and returns the inscription key from RETURNING. The loaders filter by inscription,
 * exam or user, or return everything.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsExamen_eleveWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" inscrit l'eleve a l'examen, "1" modifie l'inscription, "2" la supprime.
        ///   Renvoie l'identifiant de l'inscription creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsExamen_eleve clsExamen_eleve, clsObjetEnvoi clsObjetEnvoi)
        {
            switch (clsExamen_eleve.TYPEOPERATION)
            {
                case "0":
                    // The key is not supplied, so RETURNING reports the one the new row received;
                    // created_at comes from the caller.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO examen_eleve (id_examen, id_utilisateur, top_compo, created_at) VALUES (@p0, @p1, @p2, @p3) RETURNING id_examen_eleve",
                        clsExamen_eleve.id_examen, clsExamen_eleve.id_utilisateur, clsExamen_eleve.top_compo, clsExamen_eleve.created_at);
                case "1":
                    // The key is @p0 for the WHERE clause. An update can move the inscription to
                    // another exam or user, and it rewrites created_at with whatever the caller
                    // sends.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE examen_eleve SET id_examen = @p1, id_utilisateur = @p2, top_compo = @p3, created_at = @p4 " +
                        "WHERE id_examen_eleve = @p0 RETURNING id_examen_eleve",
                        clsExamen_eleve.id_examen_eleve, clsExamen_eleve.id_examen, clsExamen_eleve.id_utilisateur, clsExamen_eleve.top_compo,
                        clsExamen_eleve.created_at);
                default:
                    // Every code other than "0" and "1", null included, deletes the inscription.
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM examen_eleve WHERE id_examen_eleve = @p0 RETURNING id_examen_eleve", clsExamen_eleve.id_examen_eleve);
            }
        }

        /// <summary>OE_PARAM : [0] id_examen_eleve, [1] id_examen, [2] id_utilisateur ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The three filters are combined with AND and each blank one drops out. With only [1]
            // set to "5", all inscriptions of exam 5 come back.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM examen_eleve WHERE (COALESCE(@p0, '') = '' OR id_examen_eleve::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_examen::text = @p1) AND (COALESCE(@p2, '') = '' OR id_utilisateur::text = @p2) " +
                "ORDER BY id_examen_eleve",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>OE_PARAM : [0] id_examen, facultatif (vide : toutes les inscriptions).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns only keys, either for one exam or for all inscriptions when the parameter is
            // blank.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_examen_eleve FROM examen_eleve WHERE COALESCE(@p0, '') = '' OR id_examen::text = @p0 ORDER BY id_examen_eleve",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
