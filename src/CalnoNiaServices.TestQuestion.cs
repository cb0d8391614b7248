/*
 * Provides two service operations on test questions. One checks and saves questions together with
 * their answer options, and the other loads question lists from query parameters. Both copy OE_D
 * and OE_X from the application settings into clsDonnee and switch the thread culture to fr-FR.
 * Both check every input item before touching the database, then run their data calls inside one
 * transaction opened with clsDonnee.pvgDemarrerTransaction and closed in finally with
 * pvgTerminerTransaction. The save path sends each question to clsTestquestionWSBLL.pvgMiseajour
 * and reuses the string recorded in the shared clsObjetRetour as the question code for its
 * answers, which then go to clsTestquestionreponseWSBLL.pvgMiseajour. Outcomes reach the caller as
 * clsResultat entries carrying SL_CODEMESSAGE, SL_RESULTAT and SL_MESSAGE, not as exceptions.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using WEB.WSTOOLS.clsDate;
using clsTestquestion = TelnoVex.DTO.clsTestquestion;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Ajouter ou modifier les questions d'un test
        /// </summary>
        /// <param name="Objets">Liste des objets à ajouter ou à modifier(OBLIGATOIRE)</param>
        /// <returns>Retourne un objet</returns>
        public clsTestquestion pvgMajTestQuestionAvecOptionReponse(List<clsTestquestion> Objets)
        {
            // objR is shared by every save in this call, and each SetValue overwrites it.
            // OR_STRING and OR_BOOLEEN, read later, therefore reflect only the most recent data
            // call.
            clsObjetRetour objR = new clsObjetRetour();
            clsObjetEnvoi objS = new clsObjetEnvoi();
            objS.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objS.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // These values are written into clsDonnee before the transaction opens, so every data
            // call below runs with them.
            clsDonnee.vogCleCryptage = objS.OE_D;
            clsDonnee.vogUtilisateur = objS.OE_X;
            List<clsTestquestion> lstResultat = new List<clsTestquestion>();
            // se receives the string recorded after each question save and becomes the question
            // code of that question's answers.
            var se = "";
            // vlbEchec is set only by the catch blocks, and it forces the failure flag passed in
            // finally.
            var vlbEchec = false;
            var culture = new CultureInfo("fr-FR");
            // Parse calls below use this culture, so a tq_points or rt_points of "2,5" reads as
            // 2.5, and tq_datePublication is read day before month.
            Thread.CurrentThread.CurrentCulture = culture;
            // The first pass only validates: every question and answer is checked before any
            // database work. The first missing field ends the call with a single GNE0001 result
            // naming it, and nothing is written. Since lstResultat is still empty here,
            // lstResultat[0] is always the error just added.
            foreach (var clsTestquestion in Objets)
            {
                // These two null checks come first because the TYPEOPERATION test reads
                // clsObjetEnvoi, and the inner foreach enumerates clsTestquestionreponses.
                if (clsTestquestion.clsObjetEnvoi == null)
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstResultat.Add(clsRetour);
                    return lstResultat[0];
                }
                if (clsTestquestion.clsTestquestionreponses == null)
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsTestquestionreponses";
                    lstResultat.Add(clsRetour);
                    return lstResultat[0];
                }
                if (string.IsNullOrEmpty(clsTestquestion.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstResultat.Add(clsRetour);
                    return lstResultat[0];
                }
                // Required fields depend on the operation code. "2" needs only tq_codequestion,
                // "0" needs the detail fields but no code, and "1" needs both. Any other non-empty
                // code passes with no field check at all.
                if (string.IsNullOrEmpty(clsTestquestion.tq_codequestion) && (clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "1" || clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_codequestion";
                    lstResultat.Add(clsRetour);
                    return lstResultat[0];
                }
                if (string.IsNullOrEmpty(clsTestquestion.ts_codeTest) && (clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_codeTest ou top_secondaire ou top_superieur";
                    lstResultat.Add(clsRetour);
                    return lstResultat[0];
                }
                if (string.IsNullOrEmpty(clsTestquestion.tq_libelleQuestion) && (clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_libelleQuestion";
                    lstResultat.Add(clsRetour);
                    return lstResultat[0];
                }
                if (string.IsNullOrEmpty(clsTestquestion.id_typequestion) && (clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_typequestion";
                    lstResultat.Add(clsRetour);
                    return lstResultat[0];
                }
                if (string.IsNullOrEmpty(clsTestquestion.tq_points) && (clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_points";
                    lstResultat.Add(clsRetour);
                    return lstResultat[0];
                }
                if (string.IsNullOrEmpty(clsTestquestion.tq_datePublication) && (clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_datePublication";
                    lstResultat.Add(clsRetour);
                    return lstResultat[0];
                }
                if (string.IsNullOrEmpty(clsTestquestion.tq_ordreAffichage) && (clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestion.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_ordreAffichage";
                    lstResultat.Add(clsRetour);
                    return lstResultat[0];
                }
                // Each answer is checked against its own TYPEOPERATION, independently of the
                // operation set on its question.
                foreach (var clsTestquestionreponse in clsTestquestion.clsTestquestionreponses)
                {
                    // The null guard must run before the answer's TYPEOPERATION is read in the
                    // checks that follow.
                    if (clsTestquestionreponse.clsObjetEnvoi == null)
                    {
                        clsTestquestion clsRetour = new clsTestquestion();
                        clsRetour.clsResultat = new clsResultat();
                        clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                        clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                        clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                        lstResultat.Add(clsRetour);
                        return lstResultat[0];
                    }
                    // Answers with operation "0" or "1" need code, test, label, points and status.
                    // Any other operation needs none of them.
                    if (string.IsNullOrEmpty(clsTestquestionreponse.rt_codeReponseTest) && (clsTestquestionreponse.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestionreponse.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsTestquestion clsRetour = new clsTestquestion();
                        clsRetour.clsResultat = new clsResultat();
                        clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                        clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                        clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! rt_codeReponseTest";
                        lstResultat.Add(clsRetour);
                        return lstResultat[0];
                    }
                    if (string.IsNullOrEmpty(clsTestquestionreponse.ts_codeTest) && (clsTestquestionreponse.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestionreponse.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsTestquestion clsRetour = new clsTestquestion();
                        clsRetour.clsResultat = new clsResultat();
                        clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                        clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                        clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_codeTest";
                        lstResultat.Add(clsRetour);
                        return lstResultat[0];
                    }
                    if (string.IsNullOrEmpty(clsTestquestionreponse.rt_libelleReponseTest) && (clsTestquestionreponse.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestionreponse.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsTestquestion clsRetour = new clsTestquestion();
                        clsRetour.clsResultat = new clsResultat();
                        clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                        clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                        clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! rt_libelleReponseTest";
                        lstResultat.Add(clsRetour);
                        return lstResultat[0];
                    }
                    if (string.IsNullOrEmpty(clsTestquestionreponse.rt_points) && (clsTestquestionreponse.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestionreponse.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsTestquestion clsRetour = new clsTestquestion();
                        clsRetour.clsResultat = new clsResultat();
                        clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                        clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                        clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! rt_points";
                        lstResultat.Add(clsRetour);
                        return lstResultat[0];
                    }
                    if (string.IsNullOrEmpty(clsTestquestionreponse.rt_statut) && (clsTestquestionreponse.clsObjetEnvoi.TYPEOPERATION == "0" || clsTestquestionreponse.clsObjetEnvoi.TYPEOPERATION == "1"))
                    {
                        clsTestquestion clsRetour = new clsTestquestion();
                        clsRetour.clsResultat = new clsResultat();
                        clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                        clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                        clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! rt_statut";
                        lstResultat.Add(clsRetour);
                        return lstResultat[0];
                    }
                }
            }
            try
            {
                // The transaction opens only after the whole input passed validation, and all
                // questions and answers of the call are saved inside it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var tp in Objets)
                {
                    // A fresh, empty objS is passed to each data call. The configured OE_D and
                    // OE_X are already held by clsDonnee.
                    objS = new clsObjetEnvoi();
                    clsTestquestionWSBLL objWS = new clsTestquestionWSBLL();
                    BOJ.clsTestquestion obj = new BOJ.clsTestquestion();
                    obj.tq_codequestion = tp.tq_codequestion;
                    obj.ts_codeTest = tp.ts_codeTest; 
                    obj.tq_libelleQuestion = tp.tq_libelleQuestion;
                    obj.tq_codequestionPrincipale = tp.tq_codequestionPrincipale;
                    // Optional values are parsed only when present, so for operation "2" with
                    // empty points, date and order, obj keeps its defaults. A malformed value
                    // throws a FormatException, which the general catch turns into an error entry
                    // and a failed transaction.
                    if (!string.IsNullOrEmpty(tp.tq_points)) obj.tq_points = decimal.Parse(tp.tq_points);
                    obj.id_typequestion = tp.id_typequestion;
                    if (!string.IsNullOrEmpty(tp.tq_datePublication)) obj.tq_datePublication = DateTime.Parse(tp.tq_datePublication);
                    if (!string.IsNullOrEmpty(tp.tq_ordreAffichage)) obj.tq_ordreAffichage = int.Parse(tp.tq_ordreAffichage);
                    obj.TYPEOPERATION = tp.clsObjetEnvoi.TYPEOPERATION;
                    // The result of pvgMiseajour is stored through SetValue, and the OR_STRING
                    // read next, not tp.tq_codequestion, becomes the code attached to every answer
                    // of this question.
                    objR.SetValue(true, objWS.pvgMiseajour(clsDonnee, obj, objS), "Opération effectuée avec succès !!!");
                    se = objR.OR_STRING;
                    // If the question save reports failure, none of its answers are sent and no
                    // entry is added for it; the loop moves on to the next question.
                    if (objR.OR_BOOLEEN)
                    {
                        // In the first pass, every answer of the question is sent with operation
                        // "4" under code se. This pass completes before any answer is sent with
                        // its own operation.
                        foreach (var tps in tp.clsTestquestionreponses)
                        {
                            objS = new clsObjetEnvoi();
                            clsTestquestionreponseWSBLL objW = new clsTestquestionreponseWSBLL();
                            BOJ.clsTestquestionreponse obje = new BOJ.clsTestquestionreponse();
                            // The answer code is always sent as "0", whatever value the caller
                            // supplied; only se links the answer to its question.
                            obje.rt_codeReponseTest = "0";
                            obje.ts_codeTest = tps.ts_codeTest;
                            obje.tq_codequestion = se;
                            obje.rt_libelleReponseTest = tps.rt_libelleReponseTest;
                            if (!string.IsNullOrEmpty(tps.rt_points)) obje.rt_points = decimal.Parse(tps.rt_points);
                            obje.rt_statut = tps.rt_statut;
                            obje.TYPEOPERATION = "4";
                            objR.SetValue(true, objW.pvgMiseajour(clsDonnee, obje, objS), "Opération effectuée avec succès !!!");
                        }
                        // In the second pass, each answer is sent again with its caller-given
                        // TYPEOPERATION, still under the question code se.
                        foreach (var tps in tp.clsTestquestionreponses)
                        {
                            objS = new clsObjetEnvoi();
                            clsTestquestionreponseWSBLL objW = new clsTestquestionreponseWSBLL();
                            BOJ.clsTestquestionreponse obje = new BOJ.clsTestquestionreponse();
                            obje.rt_codeReponseTest = "0";
                            obje.ts_codeTest = tps.ts_codeTest;
                            obje.tq_codequestion = se;
                            obje.rt_libelleReponseTest = tps.rt_libelleReponseTest;
                            if (!string.IsNullOrEmpty(tps.rt_points)) obje.rt_points = decimal.Parse(tps.rt_points);
                            obje.rt_statut = tps.rt_statut;
                            obje.TYPEOPERATION = tps.clsObjetEnvoi.TYPEOPERATION;
                            // Each SetValue here overwrites objR, and the answer results are not
                            // tested in this loop. Only the state left by the last call reaches
                            // the flag in finally; with two answers, the second answer's call
                            // decides.
                            objR.SetValue(true, objW.pvgMiseajour(clsDonnee, obje, objS), "Opération effectuée avec succès !!!");
                        }
                        // One success entry is added per question whose save succeeded, after both
                        // answer passes. With three such questions there are three entries, but
                        // the caller receives only the first.
                        clsTestquestion clsRetour = new clsTestquestion();
                        clsRetour.clsResultat = new clsResultat();
                        clsRetour.clsResultat.SL_CODEMESSAGE = ("SUCCESS");
                        clsRetour.clsResultat.SL_RESULTAT = "TRUE";
                        clsRetour.clsResultat.SL_MESSAGE = ("Opération effectuée avec succès !!!");
                        lstResultat.Add(clsRetour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A SQL error stops all remaining saves. Its message becomes the result, with no
                // SL_CODEMESSAGE set.
                clsTestquestion clsRetour = new clsTestquestion();
                clsRetour.clsResultat = new clsResultat();
                clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsRetour.clsResultat.SL_MESSAGE = (ex.Message);
                vlbEchec = true;
                // Inserting at index 0 puts the error ahead of any success entries already
                // collected, so it is the entry returned.
                lstResultat.Insert(0, clsRetour);
            }
            catch (Exception ex)
            {
                // Any other exception, including a Parse failure, is reported the same way as a
                // SQL error.
                clsTestquestion clsRetour = new clsTestquestion();
                clsRetour.clsResultat = new clsResultat();
                clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsRetour.clsResultat.SL_MESSAGE = (ex.Message);
                vlbEchec = true;
                // The error is placed first, and vlbEchec marks the transaction as failed
                // regardless of objR's state.
                lstResultat.Insert(0, clsRetour);
            }
            finally
            {
                // After an exception the transaction is rolled back; otherwise the flag passed is
                // the negation of the last objR.OR_BOOLEEN, so the
                // transaction's outcome follows whatever SetValue last recorded; when no question
                // was processed (empty list), objR keeps its initial state and that state alone
                // decides the outcome.
                clsDonnee.pvgTerminerTransaction(vlbEchec || !objR.OR_BOOLEEN);
            }
            // If Objets is empty, or no question save succeeded and no exception was raised,
            // lstResultat stays empty and is answered as missing input.
            return lstResultat.Count > 0 ? lstResultat[0] : new clsTestquestion { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Loads the questions matching each request's OE_PARAM through
        /// clsTestquestionWSBLL.pvgChargerDansDataSet and flattens all rows into one list of
        /// string-valued clsTestquestion entries. A validation error is returned alone as a
        /// one-entry list.
        /// </summary>
        public List<clsTestquestion> pvgListeTestQuestion(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objR = new clsObjetRetour();
            clsObjetEnvoi objS = new clsObjetEnvoi();
            objS.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objS.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objS.OE_D;
            clsDonnee.vogUtilisateur = objS.OE_X;
            List<clsTestquestion> lstResultat = new List<clsTestquestion>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // The loop variable is a clsObjetEnvoiListe despite its name. Each request needs a
            // clsObjetEnvoi with a non-empty TYPEOPERATION, and the first one missing either ends
            // the call.
            foreach (var clsTestquestion in Objets)
            {
                if (clsTestquestion.clsObjetEnvoi == null)
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstResultat.Add(clsRetour);
                    return lstResultat;
                }
                if (string.IsNullOrEmpty(clsTestquestion.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTestquestion clsRetour = new clsTestquestion();
                    clsRetour.clsResultat = new clsResultat();
                    clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0001");
                    clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                    clsRetour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstResultat.Add(clsRetour);
                    return lstResultat;
                }
            }
            try
            {
                // Even though it only loads data, this path opens a transaction, and finally
                // closes it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var tp in Objets)
                {
                    objS = new clsObjetEnvoi();
                    clsTestquestionWSBLL objWS = new clsTestquestionWSBLL();
                    // OE_PARAM is the only part of the request forwarded to the load.
                    objS.OE_PARAM = tp.OE_PARAM;
                    objR.SetValue(true, objWS.pvgChargerDansDataSet(clsDonnee, objS), "Opération effectuée avec succès !!!");
                    if (objR.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read. An empty table
                        // yields one GNE0280 entry for this request.
                        if (objR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Rows from all requests are appended in request order. If the first
                            // request returns three rows and the second returns none, the list
                            // holds four entries, the last being GNE0280.
                            foreach (System.Data.DataRow item in objR.OR_DATASET.Tables[0].Rows)
                            {
                                clsTestquestion clsRetour = new clsTestquestion();
                                clsRetour.clsResultat = new clsResultat();
                                clsRetour.tq_codequestion = item["tq_codequestion"].ToString();
                                clsRetour.ts_codeTest = item["ts_codeTest"].ToString();
                                clsRetour.tq_libelleQuestion = item["tq_libelleQuestion"].ToString();
                                clsRetour.tq_codequestionPrincipale = item["tq_codequestionPrincipale"].ToString();
                                // The value is converted with ToString under fr-FR, so 2.5 comes
                                // back as "2,5", which the save path's decimal.Parse reads again
                                // under the same culture.
                                clsRetour.tq_points = item["tq_points"].ToString();
                                clsRetour.id_typequestion = item["id_typequestion"].ToString();
                                // The date reaches ClasseDate.pvgFormaterDate as the text produced
                                // by ToString under fr-FR.
                                clsRetour.tq_datePublication = ClasseDate.pvgFormaterDate(item["tq_datePublication"].ToString());
                                clsRetour.tq_ordreAffichage = item["tq_ordreAffichage"].ToString();
                                clsRetour.clsResultat.SL_CODEMESSAGE = ("SUCCESS");
                                clsRetour.clsResultat.SL_RESULTAT = "TRUE";
                                clsRetour.clsResultat.SL_MESSAGE = ("Opération effectuée avec succès !!!");
                                lstResultat.Add(clsRetour);
                            }
                        }
                        else
                        {
                            clsTestquestion clsRetour = new clsTestquestion();
                            clsRetour.clsResultat = new clsResultat();
                            clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0280");
                            clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                            clsRetour.clsResultat.SL_MESSAGE = ("Aucun élément trouvé !!!");
                            lstResultat.Add(clsRetour);
                        }
                    }
                    else
                    {
                        // A load that reports failure gets the same GNE0280 entry as an empty
                        // result, so callers cannot tell the two apart from the code.
                        clsTestquestion clsRetour = new clsTestquestion();
                        clsRetour.clsResultat = new clsResultat();
                        clsRetour.clsResultat.SL_CODEMESSAGE = ("GNE0280");
                        clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                        clsRetour.clsResultat.SL_MESSAGE = ("Aucun élément trouvé !!!");
                        lstResultat.Add(clsRetour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Errors are appended after any rows already collected, unlike the save path,
                // which puts its error first.
                clsTestquestion clsRetour = new clsTestquestion();
                clsRetour.clsResultat = new clsResultat();
                clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsRetour.clsResultat.SL_MESSAGE = (ex.Message);
                // An exception stops the remaining requests, so the list ends with this error
                // entry.
                lstResultat.Add(clsRetour);
            }
            catch (Exception ex)
            {
                clsTestquestion clsRetour = new clsTestquestion();
                clsRetour.clsResultat = new clsResultat();
                clsRetour.clsResultat.SL_RESULTAT = "FALSE";
                clsRetour.clsResultat.SL_MESSAGE = (ex.Message);
                // This entry is built the same way as the SQL case, carrying only SL_RESULTAT and
                // the exception message.
                lstResultat.Add(clsRetour);
            }
            finally
            {
                // The flag comes from objR alone. An exception raised after a successful SetValue
                // leaves OR_BOOLEEN as that call set it.
                clsDonnee.pvgTerminerTransaction(!objR.OR_BOOLEEN);
            }
            // With an empty Objets, no check or load runs and an empty list is returned.
            return lstResultat;
        }
    }
}
