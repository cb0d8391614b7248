/*
 * Provides service operations over question responses and subjects: listing response ids for a
 * combo box, saving responses together with the proposition rows attached to them, and recording
 * uploaded file names on a response or a subject. Each method first copies the "OE_D" and "OE_X"
 * app settings onto clsDonnee and switches the thread culture to fr-FR. Request-driven methods
 * check every input before touching the database and return the first failure found. All database
 * work then runs between clsDonnee.pvgDemarrerTransaction and a pvgTerminerTransaction call in a
 * finally block, delegating to the matching WSBLL class. Outcomes reach the caller as DTOs whose
 * clsResultat holds a code, a "TRUE"/"FALSE" string and a message.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;
using clsResultat = TelnoVex.DTO.Common.clsResultat;
namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        #region clsQuestions_reponses
        /// <summary>
        /// Returns one entry per data row, holding id_qr and id_question, for every request in
        /// Objets, all gathered into a single list. Each request is loaded through
        /// pvgChargerDansDataSetPourCombo using only its OE_PARAM. For example, two requests
        /// yielding 3 rows and then 0 rows give four entries: three "SUCCESS" rows followed by one
        /// GNE0280 entry.
        /// </summary>
        public List<DTO.clsQuestions_reponses> pvgListeReponseCombo(List<clsObjetEnvoiListe> Objets)
        {
            // This single clsObjetRetour is reused for every request. The finally block reads its
            // OR_BOOLEEN, so the transaction flag reflects the last load that was made.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            // ConfigurationManager.AppSettings returns null for a missing key, so an absent
            // setting reaches clsDonnee as null. This envelope only carries the two values; the
            // loop below replaces it.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is handed to every WSBLL call below, so these two values must be set
            // before the transaction starts.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<DTO.clsQuestions_reponses> clsQuestions_reponsess = new List<DTO.clsQuestions_reponses>();

            // The culture is set on the current thread, so it governs every ToString and parse for
            // the rest of this call. It also stays in effect on the thread after the method
            // returns.
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            // Validation pass that runs before any database work. The first invalid request
            // returns a one-entry list at once, so later requests go unchecked and no transaction
            // is opened. A null Objets throws here, outside any try, straight to the caller.
            foreach (var clsObjetEnvoiListe in Objets)
            {
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    DTO.clsQuestions_reponses clsQuestions_reponses = new DTO.clsQuestions_reponses();
                    clsQuestions_reponses.clsResultat = new clsResultat();
                    clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestions_reponses.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsQuestions_reponsess.Add(clsQuestions_reponses);
                    return clsQuestions_reponsess;
                }
                // TYPEOPERATION must be non-empty even though the load below never reads it.
                if (string.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsQuestions_reponses clsQuestions_reponses = new DTO.clsQuestions_reponses();
                    clsQuestions_reponses.clsResultat = new clsResultat();
                    clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestions_reponses.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsQuestions_reponsess.Add(clsQuestions_reponses);
                    return clsQuestions_reponsess;
                }
            }

            try
            {
                // A single transaction covers every request. The finally block ends it by passing
                // !OR_BOOLEEN, which is true whenever the last recorded outcome was not
                // successful.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var clsObjetEnvoiListe in Objets)
                {
                    // A fresh envelope is created for each request and carries only that request's
                    // OE_PARAM. The configuration values were already placed on clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsQuestions_reponsesWSBLL clsQuestions_reponsesWSBLL = new clsQuestions_reponsesWSBLL();

                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;
                    // The DataSet from the BLL is wrapped into clsObjetRetour, and the code below
                    // reads OR_BOOLEEN and OR_DATASET back from that same object.
                    clsObjetRetour.SetValue(true, clsQuestions_reponsesWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read, so it must exist.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow r in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsQuestions_reponses clsQuestions_reponses = new DTO.clsQuestions_reponses();
                                clsQuestions_reponses.clsResultat = new clsResultat();
                                // A DBNull cell becomes an empty string through ToString. Any
                                // numeric value is formatted under the fr-FR culture set above.
                                clsQuestions_reponses.id_qr = r["id_qr"].ToString();
                                clsQuestions_reponses.id_question = r["id_question"].ToString();
                                clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsQuestions_reponses.clsResultat.SL_RESULTAT = "TRUE";
                                clsQuestions_reponses.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsQuestions_reponsess.Add(clsQuestions_reponses);
                            }
                        }
                        else
                        {
                            // An empty table adds a failure entry for this request only, and the
                            // loop goes on. The returned list can therefore mix successes and
                            // GNE0280 entries.
                            DTO.clsQuestions_reponses clsQuestions_reponses = new DTO.clsQuestions_reponses();
                            clsQuestions_reponses.clsResultat = new clsResultat();
                            clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                            clsQuestions_reponses.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsQuestions_reponsess.Add(clsQuestions_reponses);
                        }
                    }
                    else
                    {
                        DTO.clsQuestions_reponses clsQuestions_reponses = new DTO.clsQuestions_reponses();
                        clsQuestions_reponses.clsResultat = new clsResultat();
                        clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                        clsQuestions_reponses.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsQuestions_reponsess.Add(clsQuestions_reponses);
                    }
                }
            }
            catch (SqlException ex)
            {
                // An exception stops all remaining requests. Entries already gathered are kept,
                // and this entry is appended with no SL_CODEMESSAGE, only the exception text.
                DTO.clsQuestions_reponses clsQuestions_reponses = new DTO.clsQuestions_reponses();
                clsQuestions_reponses.clsResultat = new clsResultat();
                clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                clsQuestions_reponses.clsResultat.SL_MESSAGE = ex.Message;
                clsQuestions_reponsess.Add(clsQuestions_reponses);
            }
            catch (Exception ex)
            {
                // Any non-SQL exception, such as a missing column in the row, is reported the same
                // way as a SQL failure.
                DTO.clsQuestions_reponses clsQuestions_reponses = new DTO.clsQuestions_reponses();
                clsQuestions_reponses.clsResultat = new clsResultat();
                clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                clsQuestions_reponses.clsResultat.SL_MESSAGE = ex.Message;
                clsQuestions_reponsess.Add(clsQuestions_reponses);
            }
            finally { clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN); }
            // An empty Objets skips both loops, so the caller receives an empty list rather than
            // an error entry.
            return clsQuestions_reponsess;
        }
        #endregion

        #region clsQuestions_reponsesDetail
        /// <summary>
        /// Saves each response in Objets with its own TYPEOPERATION, then saves that response's
        /// proposition rows under the id the save returned. Everything runs in one transaction and
        /// only a single result object comes back. Before the first item's own save, a once-only
        /// pre-step calls pvgMiseajour with operations "2" and "4".
        /// </summary>
        public clsQuestions_reponsesDetail pvgMajReponseAvecDetail(List<clsQuestions_reponsesDetail> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            // Holds the OR_STRING returned by the most recent successful response save. That value
            // is stamped on the response's proposition rows and on its success entry.
            string id_qr = "";
            // Marks a caught exception, so the finally flag becomes true even when the last
            // recorded OR_BOOLEEN was a success.
            bool vlbErreur = false;
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // Collects one entry per successful save, plus any error entry. Only one entry is
            // returned in the end.
            List<clsQuestions_reponsesDetail> clsQuestions_reponsess = new List<clsQuestions_reponsesDetail>();

            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;
            // Validation rules by TYPEOPERATION: "0" requires id_question, points_obtenus,
            // observations and created_at; "1" requires those four plus id_qr; "2" requires only
            // id_qr; any other value only needs to be non-empty. The first failure returns its own
            // single entry before any transaction is opened.
            foreach (var clsObjetEnvoiListe in Objets)
            {
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsQuestions_reponsesDetail clsQuestions_reponses = new clsQuestions_reponsesDetail();
                    clsQuestions_reponses.clsResultat = new clsResultat();
                    clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestions_reponses.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsQuestions_reponsess.Add(clsQuestions_reponses);
                    return clsQuestions_reponsess[0];
                }
                if (string.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestions_reponsesDetail clsQuestions_reponses = new clsQuestions_reponsesDetail();
                    clsQuestions_reponses.clsResultat = new clsResultat();
                    clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestions_reponses.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsQuestions_reponsess.Add(clsQuestions_reponses);
                    return clsQuestions_reponsess[0];
                }
                // For example, an item with TYPEOPERATION "2" and an empty id_qr stops here, even
                // when all of its other fields are filled.
                if (string.IsNullOrEmpty(clsObjetEnvoiListe.id_qr) && (clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION == "1" || clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsQuestions_reponsesDetail clsQuestions_reponses = new clsQuestions_reponsesDetail();
                    clsQuestions_reponses.clsResultat = new clsResultat();
                    clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestions_reponses.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_qr";
                    clsQuestions_reponsess.Add(clsQuestions_reponses);
                    return clsQuestions_reponsess[0];
                }
                // An item with TYPEOPERATION "2" may leave id_question empty, because this check
                // applies only to "0" and "1".
                if (string.IsNullOrEmpty(clsObjetEnvoiListe.id_question) && (clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION == "0" || clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions_reponsesDetail clsQuestions_reponses = new clsQuestions_reponsesDetail();
                    clsQuestions_reponses.clsResultat = new clsResultat();
                    clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestions_reponses.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_question";
                    clsQuestions_reponsess.Add(clsQuestions_reponses);
                    return clsQuestions_reponsess[0];
                }
                // Only emptiness is checked here. Whether the text parses as a decimal is
                // discovered only later, inside the try.
                if (string.IsNullOrEmpty(clsObjetEnvoiListe.points_obtenus) && (clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION == "0" || clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions_reponsesDetail clsQuestions_reponses = new clsQuestions_reponsesDetail();
                    clsQuestions_reponses.clsResultat = new clsResultat();
                    clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestions_reponses.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! points_obtenus";
                    clsQuestions_reponsess.Add(clsQuestions_reponses);
                    return clsQuestions_reponsess[0];
                }
                if (string.IsNullOrEmpty(clsObjetEnvoiListe.observations) && (clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION == "0" || clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions_reponsesDetail clsQuestions_reponses = new clsQuestions_reponsesDetail();
                    clsQuestions_reponses.clsResultat = new clsResultat();
                    clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestions_reponses.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! observations";
                    clsQuestions_reponsess.Add(clsQuestions_reponses);
                    return clsQuestions_reponsess[0];
                }
                if (string.IsNullOrEmpty(clsObjetEnvoiListe.created_at) && (clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION == "0" || clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestions_reponsesDetail clsQuestions_reponses = new clsQuestions_reponsesDetail();
                    clsQuestions_reponses.clsResultat = new clsResultat();
                    clsQuestions_reponses.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestions_reponses.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    clsQuestions_reponsess.Add(clsQuestions_reponses);
                    return clsQuestions_reponsess[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                // Once-only switch: 0 until the pre-step has run for the first item, then 1, so
                // later items skip it.
                int id_qrss = 0;
                foreach (var clsObjetEnvoiListe in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsQuestions_reponsesWSBLL clsQuestions_reponsesWSBLL = new clsQuestions_reponsesWSBLL();
                    // A new BOJ object is built for each item from the DTO fields. Its
                    // TYPEOPERATION is overwritten and restored below.
                    BOJ.clsQuestions_reponses clsQuestions_reponses = new BOJ.clsQuestions_reponses();

                    clsQuestions_reponses.id_qr = clsObjetEnvoiListe.id_qr;
                    clsQuestions_reponses.id_composition = clsObjetEnvoiListe.id_composition;
                    clsQuestions_reponses.id_utilisateur = clsObjetEnvoiListe.id_utilisateur;
                    clsQuestions_reponses.id_question = clsObjetEnvoiListe.id_question;
                    // decimal.Parse follows the fr-FR culture, so "12,5" becomes 12.5. Text that
                    // doesn't fit that format throws FormatException, which the general catch
                    // reports and which aborts the remaining items. An empty value leaves
                    // points_obtenus at its default.
                    if (!string.IsNullOrEmpty(clsObjetEnvoiListe.points_obtenus))
                        clsQuestions_reponses.points_obtenus = decimal.Parse(clsObjetEnvoiListe.points_obtenus);
                    clsQuestions_reponses.libelle_reponse = clsObjetEnvoiListe.libelle_reponse;
                    clsQuestions_reponses.qr_doc = clsObjetEnvoiListe.qr_doc;
                    clsQuestions_reponses.TYPEOPERATION = clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION;
                    clsQuestions_reponses.Re_codestatut = clsObjetEnvoiListe.Re_codestatut;

                    // The pre-step runs only for the first item in Objets. When that item has at
                    // least one proposition, a proposition built from element [0] with id_qr "0"
                    // and TYPEOPERATION "2" is sent first. The response itself is then sent with
                    // TYPEOPERATION "4".
                    if (id_qrss == 0)
                    {
                        if (clsObjetEnvoiListe.clsQuestionspropositionreponseeleves != null)
                        {
                            if (clsObjetEnvoiListe.clsQuestionspropositionreponseeleves.Count > 0)
                            {
                                clsQuestionspropositionreponseeleveWSBLL clsQuestionspropositionreponseeleveWSBLL = new clsQuestionspropositionreponseeleveWSBLL();
                                BOJ.clsQuestionspropositionreponseeleve clsQuestionspropositionreponseeleve = new BOJ.clsQuestionspropositionreponseeleve();

                                // Only the first proposition's values are used in the pre-step.
                                // Other elements are ignored here.
                                clsQuestionspropositionreponseeleve.pr_index = clsObjetEnvoiListe.clsQuestionspropositionreponseeleves[0].pr_index;
                                clsQuestionspropositionreponseeleve.id_qr = "0";
                                clsQuestionspropositionreponseeleve.re_statut = clsObjetEnvoiListe.clsQuestionspropositionreponseeleves[0].re_statut;
                                clsQuestionspropositionreponseeleve.id_utilisateur = clsObjetEnvoiListe.clsQuestionspropositionreponseeleves[0].id_utilisateur;
                                clsQuestionspropositionreponseeleve.id_question = clsObjetEnvoiListe.clsQuestionspropositionreponseeleves[0].id_question;
                                clsQuestionspropositionreponseeleve.TYPEOPERATION = "2";
                                clsObjetRetour.SetValue(true, clsQuestionspropositionreponseeleveWSBLL.pvgMiseajour(clsDonnee, clsQuestionspropositionreponseeleve, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                            }
                        }
                        clsQuestions_reponses.TYPEOPERATION = "4";
                        clsObjetRetour.SetValue(true, clsQuestions_reponsesWSBLL.pvgMiseajour(clsDonnee, clsQuestions_reponses, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                        // From here on, later items skip the pre-step.
                        id_qrss = 1;
                    }
                    // The outcome of this call alone decides whether the item gets an entry and
                    // whether its propositions are saved. The pre-step results are overwritten by
                    // this SetValue.
                    clsQuestions_reponses.TYPEOPERATION = clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION;
                    clsObjetRetour.SetValue(true, clsQuestions_reponsesWSBLL.pvgMiseajour(clsDonnee, clsQuestions_reponses, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // When OR_BOOLEEN is false, the item adds no entry and its propositions are
                    // skipped. If every item ends this way, the list stays empty.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        clsQuestions_reponsesDetail clsQuestions_reponsess1 = new clsQuestions_reponsesDetail();
                        // The id returned by the save, not the id sent in, becomes the link for
                        // this item's propositions and the id_qr reported back.
                        id_qr = clsObjetRetour.OR_STRING;
                        clsQuestions_reponsess1.clsResultat = new clsResultat();
                        clsQuestions_reponsess1.id_qr = id_qr;
                        clsQuestions_reponsess1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsQuestions_reponsess1.clsResultat.SL_RESULTAT = "TRUE";
                        clsQuestions_reponsess1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        clsQuestions_reponsess.Add(clsQuestions_reponsess1);

                        if (clsObjetEnvoiListe.clsQuestionspropositionreponseeleves != null)
                        {
                            foreach (var obj in clsObjetEnvoiListe.clsQuestionspropositionreponseeleves)
                            {
                                // These calls go through the same clsObjetRetour that the finally
                                // block reads, so the transaction flag can reflect the last
                                // proposition saved. Their outcomes add no entries.
                                clsObjetEnvoi = new clsObjetEnvoi();
                                clsQuestionspropositionreponseeleveWSBLL clsQuestionspropositionreponseeleveWSBLL = new clsQuestionspropositionreponseeleveWSBLL();
                                BOJ.clsQuestionspropositionreponseeleve clsQuestionspropositionreponseeleve = new BOJ.clsQuestionspropositionreponseeleve();

                                clsQuestionspropositionreponseeleve.pr_index = obj.pr_index;
                                clsQuestionspropositionreponseeleve.id_qr = id_qr;
                                clsQuestionspropositionreponseeleve.re_statut = obj.re_statut;
                                clsQuestionspropositionreponseeleve.id_utilisateur = obj.id_utilisateur;
                                clsQuestionspropositionreponseeleve.id_question = obj.id_question;
                                // Each proposition uses the operation from its own envelope,
                                // independent of the parent response's TYPEOPERATION.
                                clsQuestionspropositionreponseeleve.TYPEOPERATION = obj.clsObjetEnvoi.TYPEOPERATION;
                                clsObjetRetour.SetValue(true, clsQuestionspropositionreponseeleveWSBLL.pvgMiseajour(clsDonnee, clsQuestionspropositionreponseeleve, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                            }
                        }
                    }
                }

            }
            catch (SqlException ex)
            {
                // The exception ends the loop, so remaining items are not processed. Saves already
                // made went through the same transaction that the finally block now ends with a
                // true flag.
                vlbErreur = true;
                clsQuestions_reponsesDetail clsQuestions_reponses = new clsQuestions_reponsesDetail();
                clsQuestions_reponses.clsResultat = new clsResultat();
                clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                clsQuestions_reponses.clsResultat.SL_MESSAGE = ex.Message;
                clsQuestions_reponsess.Add(clsQuestions_reponses);
            }
            catch (Exception ex)
            {
                vlbErreur = true;
                clsQuestions_reponsesDetail clsQuestions_reponses = new clsQuestions_reponsesDetail();
                clsQuestions_reponses.clsResultat = new clsResultat();
                clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                clsQuestions_reponses.clsResultat.SL_MESSAGE = ex.Message;
                clsQuestions_reponsess.Add(clsQuestions_reponses);
            }
            finally { clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || vlbErreur); }
            // Reached when Objets is empty, or when every save reported failure without throwing.
            // A GNE0001 "Objets" entry is then returned instead of indexing an empty list.
            if (clsQuestions_reponsess.Count == 0)
            {
                clsQuestions_reponsesDetail clsQuestions_reponsesVide = new clsQuestions_reponsesDetail();
                clsQuestions_reponsesVide.clsResultat = new clsResultat();
                clsQuestions_reponsesVide.clsResultat.SL_CODEMESSAGE = "GNE0001";
                clsQuestions_reponsesVide.clsResultat.SL_RESULTAT = "FALSE";
                clsQuestions_reponsesVide.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                return clsQuestions_reponsesVide;
            }
            // The first failure wins, otherwise the first entry is returned. For example, [SUCCESS
            // id 15, FALSE exception] returns the exception entry. Three successes return the
            // first item's id_qr, not the last one's.
            return clsQuestions_reponsess.Find(x => x.clsResultat.SL_RESULTAT == "FALSE") ?? clsQuestions_reponsess[0];
        }
        /// <summary>
        /// Takes no parameters. It reads the target id and the uploaded file name from
        /// clsDeclaration, stores the name as qr_doc with operation "3", and returns a single
        /// result entry.
        /// </summary>
        public DTO.clsQuestions_reponses pvgUPloadFile3()
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // Every path below adds exactly one entry, either in the try or in one of the catches,
            // so index [0] at the end always exists.
            List<DTO.clsQuestions_reponses> clsQuestions_reponses1 = new List<DTO.clsQuestions_reponses>();

            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            try
            {
                // The finally block ends this transaction with !OR_BOOLEEN, which is true when
                // pvgMiseajour was not recorded as a success.
                clsDonnee.pvgDemarrerTransaction();
                clsObjetEnvoi = new clsObjetEnvoi();
                clsQuestions_reponsesWSBLL clsQuestions_reponsesWSBLL = new clsQuestions_reponsesWSBLL();
                BOJ.clsQuestions_reponses clsQuestions_reponses = new BOJ.clsQuestions_reponses();

                // Only the first element of clsDeclaration.id_qr is used. When it is null, id_qr
                // keeps the BOJ object's default.
                if (clsDeclaration.id_qr != null)
                    clsQuestions_reponses.id_qr = clsDeclaration.id_qr[0];
                // Only the space character is removed, so "copie eleve 1.pdf" is stored as
                // "copieeleve1.pdf". Tabs and other whitespace are kept.
                if (clsDeclaration.DOCUMENT_FICHIER != null)
                    clsQuestions_reponses.qr_doc = clsDeclaration.DOCUMENT_FICHIER.FileName.Replace(" ", "");
                clsQuestions_reponses.TYPEOPERATION = "3";
                clsObjetRetour.SetValue(true, clsQuestions_reponsesWSBLL.pvgMiseajour(clsDonnee, clsQuestions_reponses, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                if (clsObjetRetour.OR_BOOLEEN)
                {
                    DTO.clsQuestions_reponses clsQuestions_reponsess = new DTO.clsQuestions_reponses();
                    clsQuestions_reponsess.clsResultat = new clsResultat();
                    clsQuestions_reponsess.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                    clsQuestions_reponsess.clsResultat.SL_RESULTAT = "TRUE";
                    clsQuestions_reponsess.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                    clsQuestions_reponses1.Add(clsQuestions_reponsess);
                }
                else
                {
                    DTO.clsQuestions_reponses clsQuestions_reponsess = new DTO.clsQuestions_reponses();
                    clsQuestions_reponsess.clsResultat = new clsResultat();
                    // GNE0284 covers the case where the BLL call completed but reported failure,
                    // which is distinct from an exception.
                    clsQuestions_reponsess.clsResultat.SL_CODEMESSAGE = "GNE0284";
                    clsQuestions_reponsess.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestions_reponsess.clsResultat.SL_MESSAGE = "Operation non effectuee !!!";
                    clsQuestions_reponses1.Add(clsQuestions_reponsess);
                }
            }
            catch (SqlException ex)
            {
                // Exception entries have no SL_CODEMESSAGE. Callers can tell them apart only by
                // SL_RESULTAT "FALSE" and the exception text.
                DTO.clsQuestions_reponses clsQuestions_reponses = new DTO.clsQuestions_reponses();
                clsQuestions_reponses.clsResultat = new clsResultat();
                clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                clsQuestions_reponses.clsResultat.SL_MESSAGE = ex.Message;
                clsQuestions_reponses1.Add(clsQuestions_reponses);
            }
            catch (Exception ex)
            {
                DTO.clsQuestions_reponses clsQuestions_reponses = new DTO.clsQuestions_reponses();
                clsQuestions_reponses.clsResultat = new clsResultat();
                clsQuestions_reponses.clsResultat.SL_RESULTAT = "FALSE";
                clsQuestions_reponses.clsResultat.SL_MESSAGE = ex.Message;
                clsQuestions_reponses1.Add(clsQuestions_reponses);
            }
            finally { clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN); }
            // Safe to index because exactly one entry was added above.
            return clsQuestions_reponses1[0];
        }
        #endregion

        #region clsSujets
        /// <summary>
        /// Follows the same pattern as pvgUPloadFile3, but on a subject: the first
        /// clsDeclaration.id_qr value becomes id_sujet, the space-free file name becomes su_media,
        /// and clsSujetsWSBLL.pvgMiseajour is called with operation "3".
        /// </summary>
        public DTO.clsSujets pvgUPloadFileDoc()
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            // Exactly one entry is added on each path, which is what the return clsSujetss[0] at
            // the end relies on.
            List<DTO.clsSujets> clsSujetss = new List<DTO.clsSujets>();

            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            try
            {
                // The finally block ends this transaction with !OR_BOOLEEN from the pvgMiseajour
                // result.
                clsDonnee.pvgDemarrerTransaction();
                clsObjetEnvoi = new clsObjetEnvoi();
                clsSujetsWSBLL clsSujetsWSBLL = new clsSujetsWSBLL();
                BOJ.clsSujets clsSujets = new BOJ.clsSujets();

                // The value read from id_qr is used as the subject id here, so the caller fills
                // clsDeclaration.id_qr with a subject id for this operation.
                if (clsDeclaration.id_qr != null)
                    clsSujets.id_sujet = clsDeclaration.id_qr[0];
                // Spaces are stripped exactly as for responses, for example "sujet final.docx"
                // becomes "sujetfinal.docx".
                if (clsDeclaration.DOCUMENT_FICHIER != null)
                    clsSujets.su_media = clsDeclaration.DOCUMENT_FICHIER.FileName.Replace(" ", "");
                // This operation code is the only thing that differs from
                // pvgUPloadFileDoCorrection, which sends "5" with the same fields.
                clsSujets.TYPEOPERATION = "3";
                clsObjetRetour.SetValue(true, clsSujetsWSBLL.pvgMiseajour(clsDonnee, clsSujets, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                if (clsObjetRetour.OR_BOOLEEN)
                {
                    DTO.clsSujets clsSujetsResultat = new DTO.clsSujets();
                    clsSujetsResultat.clsResultat = new clsResultat();
                    clsSujetsResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                    clsSujetsResultat.clsResultat.SL_RESULTAT = "TRUE";
                    clsSujetsResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                    clsSujetss.Add(clsSujetsResultat);
                }
                else
                {
                    DTO.clsSujets clsSujetsResultat = new DTO.clsSujets();
                    clsSujetsResultat.clsResultat = new clsResultat();
                    // The BLL reported failure without throwing. The transaction flag is then true
                    // as well.
                    clsSujetsResultat.clsResultat.SL_CODEMESSAGE = "GNE0284";
                    clsSujetsResultat.clsResultat.SL_RESULTAT = "FALSE";
                    clsSujetsResultat.clsResultat.SL_MESSAGE = "Operation non effectuee !!!";
                    clsSujetss.Add(clsSujetsResultat);
                }
            }
            catch (SqlException ex)
            {
                // The exception text becomes the message, and SL_CODEMESSAGE stays unset.
                DTO.clsSujets clsSujetsResultat = new DTO.clsSujets();
                clsSujetsResultat.clsResultat = new clsResultat();
                clsSujetsResultat.clsResultat.SL_RESULTAT = "FALSE";
                clsSujetsResultat.clsResultat.SL_MESSAGE = ex.Message;
                clsSujetss.Add(clsSujetsResultat);
            }
            catch (Exception ex)
            {
                DTO.clsSujets clsSujetsResultat = new DTO.clsSujets();
                clsSujetsResultat.clsResultat = new clsResultat();
                clsSujetsResultat.clsResultat.SL_RESULTAT = "FALSE";
                clsSujetsResultat.clsResultat.SL_MESSAGE = ex.Message;
                clsSujetss.Add(clsSujetsResultat);
            }
            finally { clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN); }
            // Exactly one entry exists on every path, so index [0] is always present.
            return clsSujetss[0];
        }
        /// <summary>
        /// Identical to pvgUPloadFileDoc except that the subject is sent with operation "5". The
        /// same id_sujet and su_media values come from clsDeclaration.
        /// </summary>
        public DTO.clsSujets pvgUPloadFileDoCorrection()
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<DTO.clsSujets> clsSujetss = new List<DTO.clsSujets>();

            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                clsObjetEnvoi = new clsObjetEnvoi();
                clsSujetsWSBLL clsSujetsWSBLL = new clsSujetsWSBLL();
                BOJ.clsSujets clsSujets = new BOJ.clsSujets();

                // As in pvgUPloadFileDoc, the first id_qr value is used as the subject id, and a
                // null array leaves id_sujet at its default.
                if (clsDeclaration.id_qr != null)
                    clsSujets.id_sujet = clsDeclaration.id_qr[0];
                if (clsDeclaration.DOCUMENT_FICHIER != null)
                    clsSujets.su_media = clsDeclaration.DOCUMENT_FICHIER.FileName.Replace(" ", "");
                // Operation "5" is the only difference from pvgUPloadFileDoc. The BLL decides what
                // this code does with su_media.
                clsSujets.TYPEOPERATION = "5";
                clsObjetRetour.SetValue(true, clsSujetsWSBLL.pvgMiseajour(clsDonnee, clsSujets, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                if (clsObjetRetour.OR_BOOLEEN)
                {
                    DTO.clsSujets clsSujetsResultat = new DTO.clsSujets();
                    clsSujetsResultat.clsResultat = new clsResultat();
                    clsSujetsResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                    clsSujetsResultat.clsResultat.SL_RESULTAT = "TRUE";
                    clsSujetsResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                    clsSujetss.Add(clsSujetsResultat);
                }
                else
                {
                    // Failure reported by the BLL without an exception. The caller receives
                    // GNE0284.
                    DTO.clsSujets clsSujetsResultat = new DTO.clsSujets();
                    clsSujetsResultat.clsResultat = new clsResultat();
                    clsSujetsResultat.clsResultat.SL_CODEMESSAGE = "GNE0284";
                    clsSujetsResultat.clsResultat.SL_RESULTAT = "FALSE";
                    clsSujetsResultat.clsResultat.SL_MESSAGE = "Operation non effectuee !!!";
                    clsSujetss.Add(clsSujetsResultat);
                }
            }
            catch (SqlException ex)
            {
                // The exception message is passed through and no code is set, as in the other
                // upload methods.
                DTO.clsSujets clsSujetsResultat = new DTO.clsSujets();
                clsSujetsResultat.clsResultat = new clsResultat();
                clsSujetsResultat.clsResultat.SL_RESULTAT = "FALSE";
                clsSujetsResultat.clsResultat.SL_MESSAGE = ex.Message;
                clsSujetss.Add(clsSujetsResultat);
            }
            catch (Exception ex)
            {
                DTO.clsSujets clsSujetsResultat = new DTO.clsSujets();
                clsSujetsResultat.clsResultat = new clsResultat();
                clsSujetsResultat.clsResultat.SL_RESULTAT = "FALSE";
                clsSujetsResultat.clsResultat.SL_MESSAGE = ex.Message;
                clsSujetss.Add(clsSujetsResultat);
            }
            finally { clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN); }
            // A single entry was added on every path, so this index always exists.
            return clsSujetss[0];
        }
        #endregion
    }
}
