/*
 * Handles pupils' handed-in copies and their marking. pvgMiseajour chooses one statement from the
 * operation code: create a copy, edit it fully, record a correction, attach a correction document,
 * or delete. It returns re_idreponse from RETURNING. Several branches use COALESCE so that a null
 * binding keeps the stored value. The readers return full rows filtered by copy, subject and
 * pupil, or copy and subject pairs for selection lists.
 */
using System;
using System.Data;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WSBLL
{
    public class clsSujetsreponseWSBLL
    {
        /// <summary>
        ///   TYPEOPERATION "0" enregistre la copie de l'eleve (Re_media : nom du document rendu ; sans date, la date du jour),
        ///   "1" la modifie, "2" la supprime, "4" enregistre la correction (correcteur, note, mention),
        ///   "5" enregistre le nom du document de correction (transmis dans Re_media) et, s'ils sont donnes, le correcteur,
        ///   la note et la mention.
        ///   Renvoie l'identifiant de la copie creee ou touchee.
        /// </summary>
        public string pvgMiseajour(clsDonnee clsDonnee, clsSujetsreponse clsSujetsreponse, clsObjetEnvoi clsObjetEnvoi)
        {
            // Arguments follow the @p order; in every branch except the insert, @p0 is the copy
            // key Re_Idreponse.
            switch (clsSujetsreponse.TYPEOPERATION)
            {
                // If Re_date was never set and still holds DateTime.MinValue, the server's local
                // DateTime.Now is stored instead. The keys, re_media and the mention go through
                // pvgValeurFacultative, and the note through pvgValeurDecimale.
                case "0":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "INSERT INTO sujetsreponse (id_sujet, id_utilisateur, re_media, id_utilisateurcorrecteur, re_date, re_note, id_mention) " +
                        "VALUES (@p0, @p1, @p2, @p3, @p4, @p5, @p6) RETURNING re_idreponse",
                        clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_sujet), clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_utilisateur), clsDonnee.pvgValeurFacultative(clsSujetsreponse.Re_media),
                        clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_utilisateurCorrecteur),
                        clsSujetsreponse.Re_date == DateTime.MinValue ? DateTime.Now : clsSujetsreponse.Re_date,
                        clsDonnee.pvgValeurDecimale(clsSujetsreponse.Re_Note), clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_mention));
                // re_media is kept when its bound value is SQL null. re_date is written as given,
                // with no MinValue substitution as in the insert.
                case "1":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE sujetsreponse SET id_sujet = @p1, id_utilisateur = @p2, re_media = COALESCE(@p3, re_media), id_utilisateurcorrecteur = @p4, " +
                        "re_date = @p5, re_note = @p6, id_mention = @p7 WHERE re_idreponse = @p0 RETURNING re_idreponse",
                        clsSujetsreponse.Re_Idreponse, clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_sujet), clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_utilisateur),
                        clsDonnee.pvgValeurFacultative(clsSujetsreponse.Re_media), clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_utilisateurCorrecteur), clsSujetsreponse.Re_date,
                        clsDonnee.pvgValeurDecimale(clsSujetsreponse.Re_Note), clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_mention));
                // Sets corrector, note and mention to whatever is bound, with no COALESCE, so a
                // null binding clears the stored value. The copy's document and date are
                // untouched.
                case "4":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE sujetsreponse SET id_utilisateurcorrecteur = @p1, re_note = @p2, id_mention = @p3 " +
                        "WHERE re_idreponse = @p0 RETURNING re_idreponse",
                        clsSujetsreponse.Re_Idreponse, clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_utilisateurCorrecteur), clsDonnee.pvgValeurDecimale(clsSujetsreponse.Re_Note),
                        clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_mention));
                // The document name arrives in Re_media but goes to re_mediacorrection, always
                // overwriting it. The other three columns use COALESCE, so a null binding keeps
                // the stored corrector, note or mention.
                case "5":
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "UPDATE sujetsreponse SET re_mediacorrection = @p1, id_utilisateurcorrecteur = COALESCE(@p2, id_utilisateurcorrecteur), " +
                        "re_note = COALESCE(@p3, re_note), id_mention = COALESCE(@p4, id_mention) WHERE re_idreponse = @p0 RETURNING re_idreponse",
                        clsSujetsreponse.Re_Idreponse, clsDonnee.pvgValeurFacultative(clsSujetsreponse.Re_media), clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_utilisateurCorrecteur),
                        clsDonnee.pvgValeurDecimale(clsSujetsreponse.Re_Note), clsDonnee.pvgValeurFacultative(clsSujetsreponse.id_mention));
                // Codes other than "0", "1", "4" and "5" all reach this delete.
                default:
                    return clsDonnee.pvgExecuterRequeteValeur(
                        "DELETE FROM sujetsreponse WHERE re_idreponse = @p0 RETURNING re_idreponse", clsSujetsreponse.Re_Idreponse);
            }
        }

        /// <summary>OE_PARAM : [0] Re_Idreponse, [1] id_sujet, [2] id_utilisateur (eleve) ; chacun facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSet(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Each filter is skipped when null or empty and otherwise compared with the column's
            // text form. Matching rows come back in re_idreponse order.
            return clsDonnee.pvgExecuterRequete(
                "SELECT * FROM sujetsreponse WHERE (COALESCE(@p0, '') = '' OR re_idreponse::text = @p0) " +
                "AND (COALESCE(@p1, '') = '' OR id_sujet::text = @p1) AND (COALESCE(@p2, '') = '' OR id_utilisateur::text = @p2) " +
                "ORDER BY re_idreponse",
                clsObjetEnvoi.pvgParametre(0), clsObjetEnvoi.pvgParametre(1), clsObjetEnvoi.pvgParametre(2));
        }

        /// <summary>OE_PARAM : [0] id_sujet, facultatif (vide : toutes).</summary>
        public DataSet pvgChargerDansDataSetPourCombo(clsDonnee clsDonnee, clsObjetEnvoi clsObjetEnvoi)
        {
            // Returns copy id and subject pairs, optionally for one subject, ordered by copy id.
            return clsDonnee.pvgExecuterRequete(
                "SELECT re_idreponse, id_sujet FROM sujetsreponse WHERE COALESCE(@p0, '') = '' OR id_sujet::text = @p0 ORDER BY re_idreponse",
                clsObjetEnvoi.pvgParametre(0));
        }
    }
}
