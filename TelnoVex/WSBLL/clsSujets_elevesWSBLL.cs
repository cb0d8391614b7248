/*
 * Records which subject is assigned to which pupil and reads those assignments back. pvgMiseajour
 * inserts, updates or deletes one sujets_eleves row according to the operation code and returns
 * id_sujet_eleve from RETURNING. One reader returns full rows filtered by line, subject and user;
 * the other returns just line identifiers, optionally for one subject.
 */
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsSujets_elevesWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" attribue le sujet a l'eleve, "1" modifie l'attribution, "2" la supprime.
        ///   Renvoie l'identifiant de la ligne creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsSujets_eleves clsSujets_eleves, clsObjetEnvoi clsObjetEnvoi)
        {
            // Any code other than "0" or "1" deletes, and no value passes through
            // pvgValeurFacultative, so each field is bound as the object holds it.
            switch (clsSujets_eleves.TYPEOPERATION)
            {
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO sujets_eleves (id_sujet, id_utilisateur, top_compo, created_at) VALUES (@p0, @p1, @p2, @p3) RETURNING id_sujet_eleve",
                        clsSujets_eleves.id_sujet, clsSujets_eleves.id_utilisateur, clsSujets_eleves.top_compo, clsSujets_eleves.created_at);
                // The update rewrites every column, created_at included, with the object's values,
                // so the original creation date must be sent back to keep it.
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE sujets_eleves SET id_sujet = @p1, id_utilisateur = @p2, top_compo = @p3, created_at = @p4 " +
                        "WHERE id_sujet_eleve = @p0 RETURNING id_sujet_eleve",
                        clsSujets_eleves.id_sujet_eleve, clsSujets_eleves.id_sujet, clsSujets_eleves.id_utilisateur, clsSujets_eleves.top_compo,
                        clsSujets_eleves.created_at);
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM sujets_eleves WHERE id_sujet_eleve = @p0 RETURNING id_sujet_eleve", clsSujets_eleves.id_sujet_eleve);
            }
        }

        /// <summary>OE_PARAM : [0] id_sujet_eleve, [1] id_sujet, [2] id_utilisateur ; chacun facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // The three optional filters combine with AND, each disabled by a null or empty value.
            // For example, "", "12", "" lists every assignment of subject 12, ordered by line
            // identifier.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM sujets_eleves WHERE (COALESCE(@p0, '') = '' OR id_sujet_eleve::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_sujet::text = @p1) AND (COALESCE(@p2, '') = '' OR id_utilisateur::text = @p2) " +
                "ORDER BY id_sujet_eleve",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>OE_PARAM : [0] id_sujet, facultatif (vide : tous).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns only the line identifiers, ordered by identifier, optionally restricted to
            // one subject.
            return clsDonnee.pvgExecuterRequete(
                "SELECT id_sujet_eleve FROM sujets_eleves WHERE COALESCE(@p0, '') = '' OR id_sujet::text = @p0 ORDER BY id_sujet_eleve",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
