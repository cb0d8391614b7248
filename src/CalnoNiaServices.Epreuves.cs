/*
 * Loads exam subjects for a service call and flattens each result row into a clsSujets whose
 * clsResultat carries a status code, flag and message. Each of the three public methods follows
 * the same path. It sets shared clsDonnee fields from app settings, forces the fr-FR culture and
 * validates every input entry. Then, inside one clsDonnee transaction, it calls a clsSujetsWSBLL
 * loader once per entry and maps the first table of its dataset row by row. Validation failures,
 * empty results and caught exceptions come back as items in the returned list rather than as
 * thrown errors. The methods differ only in the loader they call and the columns they copy.
 */
using TelnoVex.DTO;
using TelnoVex.BOJ;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.Web;
using System.Configuration;
using clsSujets = TelnoVex.DTO.clsSujets;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        /// <summary>
        /// Returns one clsSujets per row found for each input entry, in input order. An entry whose
        /// query yields no row contributes a single GNE0280 item instead, so the list can mix
        /// success and failure items and callers must check clsResultat on each one.
        /// </summary>
        public List<clsSujets> pvgChargerDansDataSetEpreuve(List<clsObjetEnvoiListe> Objets)
        {

            // Shared across loop iterations and read again in the finally block. The flag passed
            // to pvgTerminerTransaction is the negation of OR_BOOLEEN as last set, so the way the
            // transaction ends follows the last SetValue call made in the loop.
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            // The two app settings are read before any data access; a key absent from the
            // configuration yields null here.
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is shared by all three methods, so each call overwrites these two fields
            // with the configured values before its transaction starts.
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;
            List<clsSujets> ListeObjetResultat = new List<clsSujets>();
            // fr-FR uses a comma as the decimal separator, which the numeric normalisation below
            // relies on; the culture stays set on this thread after the method returns.
            CultureInfo loCulture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = loCulture;
            // Validation pass over every entry before anything is opened. The first invalid entry
            // makes the method return a one-item GNE0001 list at once, with no transaction started
            // and no loader called.
            foreach (clsObjetEnvoiListe OELISTE in Objets)
            {
                if (OELISTE.clsObjetEnvoi == null)
                {
                    clsSujets loObjetsRes = new clsSujets();
                    loObjetsRes.clsResultat = new clsResultat();
                    loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                    loObjetsRes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListeObjetResultat.Add(loObjetsRes);
                    return ListeObjetResultat;
                }

                // Only the presence of TYPEOPERATION is checked; its value is not forwarded to the
                // loader below.
                if (String.IsNullOrEmpty(OELISTE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujets loObjetsRes = new clsSujets();
                    loObjetsRes.clsResultat = new clsResultat();
                    loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                    loObjetsRes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListeObjetResultat.Add(loObjetsRes);
                    return ListeObjetResultat;
                }
            }
            // Once the transaction is started, every outcome, including a caught exception, passes
            // through the finally block that ends it.
            try
            {
                // Demarrage d'une transaction ...
                clsDonnee.pvgDemarrerTransaction();
                // With an empty Objets list this loop does nothing, and the method returns an
                // empty list after starting and ending the transaction.
                foreach (clsObjetEnvoiListe item in Objets)
                {

                    // A fresh request object is built per entry, carrying only OE_PARAM from the
                    // input; the OE_D and OE_X values set earlier stay on the first instance and
                    // reach the loader through clsDonnee instead.
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsSujetsWSBLL clsSujetsWSBLL = new clsSujetsWSBLL();
                    loObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The loader's dataset is stored in loObjetRetour together with a true flag
                    // and a success message; OR_BOOLEEN and OR_DATASET are read from it just
                    // after.
                    loObjetRetour.SetValue(true, clsSujetsWSBLL.pvgChargerDansDataSetEpreuve(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned dataset is used; any other table is
                        // ignored.
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // The DataRow indexer throws if a named column is absent from the
                            // table. That ends the whole loop in the generic catch below, and the
                            // items already added are kept.
                            foreach (DataRow rowsujet in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {

                                clsSujets loObjetsRes = new clsSujets();
                                loObjetsRes.clsResultat = new clsResultat();
                                // ToString on a DBNull column value gives an empty string, so null
                                // columns become empty text rather than null.
                                loObjetsRes.id_sujet = rowsujet["id_sujet"].ToString();
                                loObjetsRes.id_utilisateur = rowsujet["id_utilisateur"].ToString();
                                loObjetsRes.id_typesujet = rowsujet["id_typesujet"].ToString();
                                loObjetsRes.id_examen = rowsujet["id_examen"].ToString();
                                loObjetsRes.description = rowsujet["description"].ToString();
                                loObjetsRes.titre = rowsujet["titre"].ToString();
                                loObjetsRes.texte_sujet = rowsujet["texte_sujet"].ToString();
                                loObjetsRes.id_niveau = rowsujet["id_niveau"].ToString();
                                loObjetsRes.id_serie = rowsujet["id_serie"].ToString();
                                loObjetsRes.id_matiere = rowsujet["id_matiere"].ToString();
                                loObjetsRes.id_chapitre = rowsujet["id_chapitre"].ToString();
                                loObjetsRes.id_lecon = rowsujet["id_lecon"].ToString();
                                loObjetsRes.duree = rowsujet["duree"].ToString();
                                // Numeric columns may arrive with a dot as decimal mark, and
                                // swapping it for a comma lets Double.Parse read it under fr-FR.
                                // For example, 1.50 becomes 1,50, parses to 1.5 and is written
                                // back as 1,5; 2.00 ends as 2.
                                loObjetsRes.duree = loObjetsRes.duree.Replace(".", ",");
                                // The empty check skips parsing, since Double.Parse throws on an
                                // empty string; a non-numeric value still throws and is caught
                                // below.
                                if (loObjetsRes.duree != "")
                                    loObjetsRes.duree = Double.Parse(loObjetsRes.duree).ToString();
                                loObjetsRes.point_total = rowsujet["point_total"].ToString();
                                loObjetsRes.point_total = loObjetsRes.point_total.Replace(".", ",");
                                if (loObjetsRes.point_total != "")
                                    loObjetsRes.point_total = Double.Parse(loObjetsRes.point_total).ToString();
                                // Dates pass through the shared formatter as text; their output
                                // format is decided by pvgFormaterDate, not here.
                                loObjetsRes.date_mel = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(rowsujet["date_mel"].ToString());
                                loObjetsRes.top_actif = rowsujet["top_actif"].ToString();
                                loObjetsRes.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(rowsujet["created_at"].ToString());
                                loObjetsRes.id_typeexamen = rowsujet["id_typeexamen"].ToString();
                                loObjetsRes.libelleMatiere = rowsujet["libelleMatiere"].ToString();
                                loObjetsRes.id_question = rowsujet["id_question"].ToString();
                                loObjetsRes.libelle = rowsujet["libelle"].ToString();
                                loObjetsRes.type_question = rowsujet["type_question"].ToString();
                                loObjetsRes.media = rowsujet["media"].ToString();
                                loObjetsRes.titreEXAMEN = rowsujet["titreEXAMEN"].ToString();
                                loObjetsRes.su_media = rowsujet["su_media"].ToString();
                                // media is read again from the row here, so the URL prefix below
                                // is applied once to the raw column value.
                                loObjetsRes.media = rowsujet["media"].ToString();
                                // Stored relative paths become full addresses by prefixing the
                                // configured root, and empty values stay empty so no bare root URL
                                // is returned. For example, with root R and media q1.png, media
                                // becomes Rq1.png; no separator is inserted.
                                if (loObjetsRes.media != "")
                                    loObjetsRes.media = System.Configuration.ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_MEDIA"] + loObjetsRes.media;
                                if (loObjetsRes.su_media != "")
                                    loObjetsRes.su_media = System.Configuration.ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_SUJET"] + loObjetsRes.su_media;

                                // These lines repeat assignments made above from the same columns,
                                // so those values do not change; the session, exam-type label and
                                // level flag fields are new.
                                loObjetsRes.id_sujet = rowsujet["id_sujet"].ToString();
                                loObjetsRes.id_typesujet = rowsujet["id_typesujet"].ToString();
                                loObjetsRes.se_codessission = rowsujet["se_codessission"].ToString();
                                loObjetsRes.se_libellessession = rowsujet["se_libellessession"].ToString();
                                loObjetsRes.id_typeexamen = rowsujet["id_typeexamen"].ToString();
                                loObjetsRes.libelle_typeexamen = rowsujet["libelle_typeexamen"].ToString();
                                loObjetsRes.id_examen = rowsujet["id_examen"].ToString();
                                loObjetsRes.titreEXAMEN = rowsujet["titreEXAMEN"].ToString();
                                loObjetsRes.id_matiere = rowsujet["id_matiere"].ToString();
                                loObjetsRes.id_utilisateur = rowsujet["id_utilisateur"].ToString();
                                loObjetsRes.libelle = rowsujet["libelle"].ToString();

                                loObjetsRes.top_primaire = rowsujet["top_primaire"].ToString();
                                loObjetsRes.top_secondaire = rowsujet["top_secondaire"].ToString();
                                loObjetsRes.top_superieur = rowsujet["top_superieur"].ToString();

                                loObjetsRes.top_actif = rowsujet["top_actif"].ToString();

                                // Ep_Duree and EPpoints get the same dot-to-comma parse as duree
                                // and point_total, with the same empty-string guard.
                                loObjetsRes.Ep_Duree = rowsujet["Ep_Duree"].ToString();
                                loObjetsRes.Ep_Duree = loObjetsRes.Ep_Duree.Replace(".", ",");
                                if (loObjetsRes.Ep_Duree != "")
                                    loObjetsRes.Ep_Duree = Double.Parse(loObjetsRes.Ep_Duree).ToString();
                                loObjetsRes.EPpoints = rowsujet["EPpoints"].ToString();
                                loObjetsRes.EPpoints = loObjetsRes.EPpoints.Replace(".", ",");
                                if (loObjetsRes.EPpoints != "")
                                    loObjetsRes.EPpoints = Double.Parse(loObjetsRes.EPpoints).ToString();
                                // date_debut and date_fin use the same formatter as date_mel and
                                // created_at.
                                loObjetsRes.date_debut = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(rowsujet["date_debut"].ToString());
                                loObjetsRes.date_fin = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(rowsujet["date_fin"].ToString());

                                // Each mapped row is marked as its own success item; there is no
                                // single summary entry for the call.
                                loObjetsRes.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loObjetsRes.clsResultat.SL_RESULTAT = "TRUE";
                                loObjetsRes.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListeObjetResultat.Add(loObjetsRes);
                            }
                        }
                        else
                        {
                            // No row for this entry, so a single GNE0280 item is added and the
                            // loop moves on; other entries can still succeed.
                            clsSujets loObjetsRes = new clsSujets();
                            loObjetsRes.clsResultat = new clsResultat();
                            loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                            loObjetsRes.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListeObjetResultat.Add(loObjetsRes);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false after SetValue. It adds the same
                        // GNE0280 item as the empty case, so callers cannot tell the two apart by
                        // code.
                        clsSujets loObjetsRes = new clsSujets();
                        loObjetsRes.clsResultat = new clsResultat();
                        loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                        loObjetsRes.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListeObjetResultat.Add(loObjetsRes);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlExc)
            {
                // A SQL error adds one FALSE item carrying the database message but no
                // SL_CODEMESSAGE. Items added before the failure stay in the list, and later
                // entries are not processed.
                clsSujets loObjetsRes = new clsSujets();
                loObjetsRes.clsResultat = new clsResultat();
                loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                loObjetsRes.clsResultat.SL_MESSAGE = sqlExc.Message;
                ListeObjetResultat.Add(loObjetsRes);
            }
            catch (Exception exc)
            {
                // Any other exception, such as a missing column or an unparsable number, is
                // reported the same way as a SQL error.
                clsSujets loObjetsRes = new clsSujets();
                loObjetsRes.clsResultat = new clsResultat();
                loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                loObjetsRes.clsResultat.SL_MESSAGE = exc.Message;
                ListeObjetResultat.Add(loObjetsRes);
            }
            finally
            {
                // Terminer la  transaction ...
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }
            // Reached on success, after per-entry GNE0280 results and after a caught exception
            // alike; only the early validation returns leave sooner.
            return ListeObjetResultat;
        }

        /// <summary>
        /// Same flow as pvgChargerDansDataSetEpreuve, but calls
        /// pvgChargerDansDataSetEpreuveACorriger. For each row it also maps the answer fields
        /// Re_Idreponse, Re_Note, Re_media and Re_mediaCorrection, plus nom_prenom.
        /// </summary>
        public List<clsSujets> pvgChargerDansDataSetEpreuveACorriger(List<clsObjetEnvoiListe> Objets)
        {

            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;
            List<clsSujets> ListeObjetResultat = new List<clsSujets>();
            CultureInfo loCulture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = loCulture;
            // As in the first method, all entries are validated before the transaction, and only
            // the first failing entry is reported.
            foreach (clsObjetEnvoiListe OELISTE in Objets)
            {
                if (OELISTE.clsObjetEnvoi == null)
                {
                    clsSujets loObjetsRes = new clsSujets();
                    loObjetsRes.clsResultat = new clsResultat();
                    loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                    loObjetsRes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListeObjetResultat.Add(loObjetsRes);
                    return ListeObjetResultat;
                }

                if (String.IsNullOrEmpty(OELISTE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujets loObjetsRes = new clsSujets();
                    loObjetsRes.clsResultat = new clsResultat();
                    loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                    loObjetsRes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListeObjetResultat.Add(loObjetsRes);
                    return ListeObjetResultat;
                }
            }
            try
            {
                // Demarrage d'une transaction ...
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {

                    loObjetEnvoi = new clsObjetEnvoi();
                    clsSujetsWSBLL clsSujetsWSBLL = new clsSujetsWSBLL();
                    loObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The loader result drives the same three outcomes as in the first method:
                    // mapped rows, a GNE0280 item when no row comes back, or a GNE0280 item when
                    // OR_BOOLEEN is false.
                    loObjetRetour.SetValue(true, clsSujetsWSBLL.pvgChargerDansDataSetEpreuveACorriger(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow rowsujet in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {

                                clsSujets loObjetsRes = new clsSujets();
                                loObjetsRes.clsResultat = new clsResultat();

                                // Every row of this result must carry the answer columns read
                                // below; a missing one sends control to the generic catch.
                                loObjetsRes.Re_Idreponse = rowsujet["Re_Idreponse"].ToString();
                                loObjetsRes.id_sujet = rowsujet["id_sujet"].ToString();
                                loObjetsRes.id_utilisateur = rowsujet["id_utilisateur"].ToString();
                                loObjetsRes.id_typesujet = rowsujet["id_typesujet"].ToString();
                                loObjetsRes.id_examen = rowsujet["id_examen"].ToString();
                                loObjetsRes.description = rowsujet["description"].ToString();
                                loObjetsRes.titre = rowsujet["titre"].ToString();
                                loObjetsRes.texte_sujet = rowsujet["texte_sujet"].ToString();
                                loObjetsRes.id_niveau = rowsujet["id_niveau"].ToString();
                                loObjetsRes.id_serie = rowsujet["id_serie"].ToString();
                                loObjetsRes.id_matiere = rowsujet["id_matiere"].ToString();
                                loObjetsRes.id_chapitre = rowsujet["id_chapitre"].ToString();
                                loObjetsRes.id_lecon = rowsujet["id_lecon"].ToString();
                                loObjetsRes.duree = rowsujet["duree"].ToString();
                                loObjetsRes.duree = loObjetsRes.duree.Replace(".", ",");
                                if (loObjetsRes.duree != "")
                                    loObjetsRes.duree = Double.Parse(loObjetsRes.duree).ToString();

                                // Re_Note gets the same dot-to-comma parse, so a stored 12.5 comes
                                // back as 12,5 and 14.0 as 14.
                                loObjetsRes.Re_Note = rowsujet["Re_Note"].ToString();
                                loObjetsRes.Re_Note = loObjetsRes.Re_Note.Replace(".", ",");
                                if (loObjetsRes.Re_Note != "")
                                    loObjetsRes.Re_Note = Double.Parse(loObjetsRes.Re_Note).ToString();

                                loObjetsRes.point_total = rowsujet["point_total"].ToString();
                                loObjetsRes.point_total = loObjetsRes.point_total.Replace(".", ",");
                                if (loObjetsRes.point_total != "")
                                    loObjetsRes.point_total = Double.Parse(loObjetsRes.point_total).ToString();
                                loObjetsRes.date_mel = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(rowsujet["date_mel"].ToString());
                                loObjetsRes.top_actif = rowsujet["top_actif"].ToString();
                                loObjetsRes.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(rowsujet["created_at"].ToString());
                                loObjetsRes.id_typeexamen = rowsujet["id_typeexamen"].ToString();
                                loObjetsRes.libelleMatiere = rowsujet["libelleMatiere"].ToString();
                                loObjetsRes.id_question = rowsujet["id_question"].ToString();
                                loObjetsRes.libelle = rowsujet["libelle"].ToString();
                                loObjetsRes.type_question = rowsujet["type_question"].ToString();
                                loObjetsRes.media = rowsujet["media"].ToString();
                                loObjetsRes.titreEXAMEN = rowsujet["titreEXAMEN"].ToString();
                                loObjetsRes.su_media = rowsujet["su_media"].ToString();
                                loObjetsRes.media = rowsujet["media"].ToString();
                                // Both answer media fields are read before any prefix is applied,
                                // so each URL is built from its raw column value.
                                loObjetsRes.Re_media = rowsujet["Re_media"].ToString();
                                loObjetsRes.Re_mediaCorrection = rowsujet["Re_mediaCorrection"].ToString();
                                if (loObjetsRes.media != "")
                                    loObjetsRes.media = System.Configuration.ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_MEDIA"] + loObjetsRes.media;
                                if (loObjetsRes.su_media != "")
                                    loObjetsRes.su_media = System.Configuration.ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_SUJET"] + loObjetsRes.su_media;
                                // Re_media and Re_mediaCorrection share the
                                // URL_ROOT_DOSSIER_SUJETELEVE root, while media and su_media each
                                // use their own setting.
                                if (loObjetsRes.Re_media != "")
                                    loObjetsRes.Re_media = System.Configuration.ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_SUJETELEVE"] + loObjetsRes.Re_media;

                                if (loObjetsRes.Re_mediaCorrection != "")
                                    loObjetsRes.Re_mediaCorrection = System.Configuration.ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_SUJETELEVE"] + loObjetsRes.Re_mediaCorrection;


                                loObjetsRes.id_sujet = rowsujet["id_sujet"].ToString();
                                loObjetsRes.id_typesujet = rowsujet["id_typesujet"].ToString();
                                loObjetsRes.se_codessission = rowsujet["se_codessission"].ToString();
                                loObjetsRes.se_libellessession = rowsujet["se_libellessession"].ToString();
                                loObjetsRes.id_typeexamen = rowsujet["id_typeexamen"].ToString();
                                loObjetsRes.libelle_typeexamen = rowsujet["libelle_typeexamen"].ToString();
                                loObjetsRes.id_examen = rowsujet["id_examen"].ToString();
                                loObjetsRes.titreEXAMEN = rowsujet["titreEXAMEN"].ToString();
                                loObjetsRes.id_matiere = rowsujet["id_matiere"].ToString();
                                loObjetsRes.id_utilisateur = rowsujet["id_utilisateur"].ToString();
                                loObjetsRes.libelle = rowsujet["libelle"].ToString();

                                loObjetsRes.top_primaire = rowsujet["top_primaire"].ToString();
                                loObjetsRes.top_secondaire = rowsujet["top_secondaire"].ToString();
                                loObjetsRes.top_superieur = rowsujet["top_superieur"].ToString();

                                loObjetsRes.top_actif = rowsujet["top_actif"].ToString();
                                // nom_prenom is read only in this method, so the row set from this
                                // loader must include it.
                                loObjetsRes.nom_prenom = rowsujet["nom_prenom"].ToString();

                                loObjetsRes.Ep_Duree = rowsujet["Ep_Duree"].ToString();
                                loObjetsRes.Ep_Duree = loObjetsRes.Ep_Duree.Replace(".", ",");
                                if (loObjetsRes.Ep_Duree != "")
                                    loObjetsRes.Ep_Duree = Double.Parse(loObjetsRes.Ep_Duree).ToString();
                                loObjetsRes.EPpoints = rowsujet["EPpoints"].ToString();
                                loObjetsRes.EPpoints = loObjetsRes.EPpoints.Replace(".", ",");
                                if (loObjetsRes.EPpoints != "")
                                    loObjetsRes.EPpoints = Double.Parse(loObjetsRes.EPpoints).ToString();
                                loObjetsRes.date_debut = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(rowsujet["date_debut"].ToString());
                                loObjetsRes.date_fin = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(rowsujet["date_fin"].ToString());

                                loObjetsRes.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loObjetsRes.clsResultat.SL_RESULTAT = "TRUE";
                                loObjetsRes.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListeObjetResultat.Add(loObjetsRes);
                            }
                        }
                        else
                        {
                            // An empty first table for this entry gives one GNE0280 item, and
                            // processing continues with the next entry.
                            clsSujets loObjetsRes = new clsSujets();
                            loObjetsRes.clsResultat = new clsResultat();
                            loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                            loObjetsRes.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListeObjetResultat.Add(loObjetsRes);
                        }
                    }
                    else
                    {
                        clsSujets loObjetsRes = new clsSujets();
                        loObjetsRes.clsResultat = new clsResultat();
                        loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                        loObjetsRes.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListeObjetResultat.Add(loObjetsRes);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlExc)
            {
                // As in the first method, a caught error leaves earlier items in place and stops
                // processing of later entries.
                clsSujets loObjetsRes = new clsSujets();
                loObjetsRes.clsResultat = new clsResultat();
                loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                loObjetsRes.clsResultat.SL_MESSAGE = sqlExc.Message;
                ListeObjetResultat.Add(loObjetsRes);
            }
            catch (Exception exc)
            {
                clsSujets loObjetsRes = new clsSujets();
                loObjetsRes.clsResultat = new clsResultat();
                loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                loObjetsRes.clsResultat.SL_MESSAGE = exc.Message;
                ListeObjetResultat.Add(loObjetsRes);
            }
            finally
            {
                // Terminer la  transaction ...
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }
            // Returns the accumulated items; the finally block has already ended the transaction.
            return ListeObjetResultat;
        }

        /// <summary>
        /// Lighter variant for selection lists. It calls pvgChargerDansDataSetPourCombo and copies
        /// only id_sujet and titre per row, with no numeric, date or media handling, so only those
        /// two columns must exist.
        /// </summary>
        public List<clsSujets> pvgListeSujetsCombo(List<clsObjetEnvoiListe> Objets)
        {

            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;
            List<clsSujets> ListeObjetResultat = new List<clsSujets>();
            CultureInfo loCulture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = loCulture;
            // Same up-front validation as the other two methods, with the same one-item GNE0001
            // early return.
            foreach (clsObjetEnvoiListe OELISTE in Objets)
            {
                if (OELISTE.clsObjetEnvoi == null)
                {
                    clsSujets loObjetsRes = new clsSujets();
                    loObjetsRes.clsResultat = new clsResultat();
                    loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                    loObjetsRes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListeObjetResultat.Add(loObjetsRes);
                    return ListeObjetResultat;
                }

                if (String.IsNullOrEmpty(OELISTE.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujets loObjetsRes = new clsSujets();
                    loObjetsRes.clsResultat = new clsResultat();
                    loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                    loObjetsRes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListeObjetResultat.Add(loObjetsRes);
                    return ListeObjetResultat;
                }
            }
            try
            {
                // Demarrage d'une transaction ...
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {

                    loObjetEnvoi = new clsObjetEnvoi();
                    clsSujetsWSBLL clsSujetsWSBLL = new clsSujetsWSBLL();
                    loObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The combo loader receives the same request shape as the other loaders, with
                    // only OE_PARAM set from the entry.
                    loObjetRetour.SetValue(true, clsSujetsWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (loObjetRetour.OR_BOOLEEN)
                    {
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow rowsujet in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {

                                clsSujets loObjetsRes = new clsSujets();
                                loObjetsRes.clsResultat = new clsResultat();
                                // All other clsSujets fields are left at their defaults on these
                                // items.
                                loObjetsRes.id_sujet = rowsujet["id_sujet"].ToString();
                                loObjetsRes.titre = rowsujet["titre"].ToString();

                                loObjetsRes.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loObjetsRes.clsResultat.SL_RESULTAT = "TRUE";
                                loObjetsRes.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListeObjetResultat.Add(loObjetsRes);
                            }
                        }
                        else
                        {
                            // As in the other methods, GNE0280 here means this entry matched no
                            // row.
                            clsSujets loObjetsRes = new clsSujets();
                            loObjetsRes.clsResultat = new clsResultat();
                            loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                            loObjetsRes.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListeObjetResultat.Add(loObjetsRes);
                        }
                    }
                    else
                    {
                        clsSujets loObjetsRes = new clsSujets();
                        loObjetsRes.clsResultat = new clsResultat();
                        loObjetsRes.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                        loObjetsRes.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListeObjetResultat.Add(loObjetsRes);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlExc)
            {
                // Errors are captured as a FALSE item holding the exception message, as in the
                // other methods.
                clsSujets loObjetsRes = new clsSujets();
                loObjetsRes.clsResultat = new clsResultat();
                loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                loObjetsRes.clsResultat.SL_MESSAGE = sqlExc.Message;
                ListeObjetResultat.Add(loObjetsRes);
            }
            catch (Exception exc)
            {
                clsSujets loObjetsRes = new clsSujets();
                loObjetsRes.clsResultat = new clsResultat();
                loObjetsRes.clsResultat.SL_RESULTAT = "FALSE";
                loObjetsRes.clsResultat.SL_MESSAGE = exc.Message;
                ListeObjetResultat.Add(loObjetsRes);
            }
            finally
            {
                // Terminer la  transaction ...
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }
            // Every entry that was processed yields at least one item, either mapped rows or a
            // GNE0280 item, unless an exception stops the loop.
            return ListeObjetResultat;
        }

    }
}
