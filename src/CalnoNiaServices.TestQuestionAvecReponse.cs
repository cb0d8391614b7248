/*
 * Builds lists of test questions for a calling client from database queries run through the
 * TelnoVex business layer. Each public method takes a list of request items, checks every item
 * before touching the database, then opens one transaction on the shared clsDonnee object. Within
 * it, each item's OE_PARAM is sent to a clsTestquestionWSBLL loader, and each returned row becomes
 * a clsTestquestion whose clsResultat carries a code, a TRUE/FALSE flag and a message. Two methods
 * also query each question's answer proposals and split out the ones marked correct, while the
 * combo method keeps only code and label. Errors are reported as entries in the returned list
 * rather than thrown.
 */
using TelnoVex.BOJ;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using System.ServiceModel.Web;
using TelnoVex.DTO;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System.Web;
using System.Configuration;
using Newtonsoft.Json;
using TelnoVex.DTO.Common;
using System.Collections.Generic;
using System.Net.Http;
using System.Globalization;
using System.Threading;
using clsTestquestion = TelnoVex.DTO.clsTestquestion;
using clsTestquestionreponse = TelnoVex.DTO.clsTestquestionreponse;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region Déclaration
        #endregion


        #region Méthodes
        /// <summary>
        /// Returns one clsTestquestion per question row found for each request item, each with its
        /// full list of answer proposals and a separate list of the correct ones. Every question is
        /// also marked as not yet answered. Results from all items are appended to a single list in
        /// request order, so callers must check each entry's clsResultat rather than assume all
        /// entries are questions.
        /// </summary>
        public List<clsTestquestion> pvgListeTestQuestionAvecReponse(List<clsObjetEnvoiListe> Objets)
        {
            // Kept outside the loop because the finally block reads its OR_BOOLEEN after the
            // transaction to decide how to end it. Each item overwrites it, so only the last
            // item's load result counts there.
            clsObjetRetour objetrt = new clsObjetRetour();
            clsObjetEnvoi oObjetEnvoi = new clsObjetEnvoi();
            // OE_D and OE_X come from the application's appSettings. If a key is absent, the value
            // read is null.
            oObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            oObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // Set before any query because every business-layer call below receives this same
            // clsDonnee instance.
            clsDonnee.vogCleCryptage = oObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = oObjetEnvoi.OE_X;

            List<clsTestquestion> objAppLs = new List<clsTestquestion>();

            // Forces French formatting on the current thread, so culture-sensitive ToString calls
            // on row values (dates, decimals) produce French text. For example, a decimal 2.5
            // becomes "2,5". The culture is not put back when the method returns.
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // The validation pass runs over every item before any database work, so one bad item
            // rejects the whole request. An empty Objets list skips this pass and yields an empty
            // result after an empty transaction.
            foreach (clsObjetEnvoiListe objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    clsTestquestion objApp = new clsTestquestion();
                    objApp.clsResultat = new clsResultat();
                    objApp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objApp.clsResultat.SL_RESULTAT = "FALSE";
                    objApp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objAppLs.Add(objApp);
                    // Returning here happens before pvgDemarrerTransaction, so no transaction is
                    // opened or ended on this path. The list holds only this single GNE0001 entry.
                    return objAppLs;
                }

                // IsNullOrEmpty rejects null and "", but a string of spaces passes. TYPEOPERATION
                // is only checked; apart from this check, nothing below reads it.
                if (String.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTestquestion objApp = new clsTestquestion();
                    objApp.clsResultat = new clsResultat();
                    objApp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objApp.clsResultat.SL_RESULTAT = "FALSE";
                    objApp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objAppLs.Add(objApp);
                    return objAppLs;
                }
            }

            try
            {
                // Starting the transaction inside the try guarantees the finally block ends it,
                // whether the loop completes or throws. All loads for all items share this one
                // transaction.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objet in Objets)
                {
                    // A fresh clsObjetEnvoi is built per item, and only OE_PARAM is copied from
                    // the request. The OE_D and OE_X read earlier reach the business layer through
                    // clsDonnee, not through this object.
                    oObjetEnvoi = new clsObjetEnvoi();
                    clsTestquestionWSBLL objtp = new clsTestquestionWSBLL();

                    oObjetEnvoi.OE_PARAM = objet.OE_PARAM;
                    // The question rows for this item are loaded, and the resulting DataSet is
                    // stored in objetrt together with a success flag and message.
                    objetrt.SetValue(true, objtp.pvgChargerDansDataSetSelonsTest(clsDonnee, oObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (objetrt.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read. A zero-row result falls to
                        // the GNE0280 entry below, not to an empty contribution.
                        if (objetrt.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow drw in objetrt.OR_DATASET.Tables[0].Rows)
                            {
                                // Both flags start false for every question and are only switched
                                // on while reading its proposals. A question with no proposals
                                // therefore keeps both false.
                                bool isAfficherQuestion = false;
                                bool isAfficherReponsecorrect = false;
                                clsTestquestion objTp = new clsTestquestion();
                                objTp.clsResultat = new clsResultat();

                                objTp.tq_codequestion = drw["tq_codequestion"].ToString();
                                objTp.ts_codeTest = drw["ts_codeTest"].ToString();
                                objTp.ts_libelleTest = drw["ts_libelleTest"].ToString();
                                objTp.id_matiere = drw["id_matiere"].ToString();
                                objTp.libelleMatiere = drw["libelleMatiere"].ToString();
                                objTp.tq_libelleQuestion = drw["tq_libelleQuestion"].ToString();
                                objTp.tq_codequestionPrincipale = drw["tq_codequestionPrincipale"].ToString();
                                objTp.tq_points = drw["tq_points"].ToString();
                                objTp.id_typequestion = drw["id_typequestion"].ToString();
                                // Every question is returned as unanswered. The other list method
                                // leaves this field unset.
                                objTp.tq_statutreponse = "Non répondue";

                                clsObjetEnvoi oObjetEnvoix = new clsObjetEnvoi();
                                clsTestquestionreponseWSBLL objUt = new clsTestquestionreponseWSBLL();

                                List<clsTestquestionreponse> objList = new List<clsTestquestionreponse>();
                                List<clsTestquestionreponseCorrect> objListrt = new List<clsTestquestionreponseCorrect>();

                                // The proposals query is keyed on this row's question code, plus
                                // the fixed second parameter "01". One query runs per question
                                // row, so N questions cost N extra round trips inside the same
                                // transaction.
                                oObjetEnvoix.OE_PARAM = new string[] { drw["tq_codequestion"].ToString(), "01" };

                                clsObjetRetour objetr = new clsObjetRetour();

                                // A separate clsObjetRetour is used here so the proposals result
                                // does not overwrite objetrt, which the finally block depends on.
                                objetr.SetValue(true, objUt.pvgChargerDansDataSetAvecPropositionReponseListe(clsDonnee, oObjetEnvoix), "Opération effectuée avec succès !!!");
                                if (objetr.OR_BOOLEEN)
                                {
                                    if (objetr.OR_DATASET.Tables[0].Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in objetr.OR_DATASET.Tables[0].Rows)
                                        {
                                            clsTestquestionreponse objTpUR = new clsTestquestionreponse();
                                            clsTestquestionreponseCorrect objTpURe = new clsTestquestionreponseCorrect();

                                            objTpUR.clsResultat = new clsResultat();

                                            // Set inside the row loop, so it becomes true as soon
                                            // as the question has at least one proposal row.
                                            isAfficherQuestion = true;

                                            objTpUR.rt_codeReponseTest = dr["rt_codeReponseTest"].ToString();
                                            objTpUR.ts_codeTest = dr["ts_codeTest"].ToString();
                                            objTpUR.tq_codequestion = dr["tq_codequestion"].ToString();
                                            objTpUR.tq_libelleQuestion = dr["tq_libelleQuestion"].ToString();
                                            objTpUR.rt_libelleReponseTest = dr["rt_libelleReponseTest"].ToString();
                                            objTpUR.rt_statut = dr["rt_statut"].ToString();
                                            objTpUR.rt_points = dr["rt_points"].ToString();
                                            objTpUR.isChecked = false;

                                            objTpUR.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                            objTpUR.clsResultat.SL_RESULTAT = "TRUE";
                                            objTpUR.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                            objList.Add(objTpUR);

                                            // An exact, case-sensitive match on "O" marks a
                                            // proposal as correct, and it is copied into the
                                            // separate correct list. Example: three proposals with
                                            // statuts N, O, N give objList 3 entries, objListrt 1
                                            // entry, and both display flags true. If none is "O",
                                            // objListrt stays empty and AffichageReponse stays
                                            // false.
                                            if (objTpUR.rt_statut == "O")
                                            {
                                                objTpURe.rt_codeReponseTest = dr["rt_codeReponseTest"].ToString();
                                                objTpURe.ts_codeTest = dr["ts_codeTest"].ToString();
                                                objTpURe.tq_codequestion = dr["tq_codequestion"].ToString();
                                                objTpURe.rt_libelleReponseTest = dr["rt_libelleReponseTest"].ToString();
                                                objTpURe.rt_statut = dr["rt_statut"].ToString();
                                                objTpURe.rt_points = dr["rt_points"].ToString();
                                                isAfficherReponsecorrect = true;
                                                objListrt.Add(objTpURe);
                                            }

                                        }
                                    }  
                                    else
                                    {
                                        // When a question has no proposals, both lists get one
                                        // placeholder instead of staying empty. objList holds a
                                        // GNE0280 error entry, and objListrt holds an unpopulated
                                        // clsTestquestionreponseCorrect. Callers that count
                                        // entries will see 1, not 0.
                                        clsTestquestionreponse objTpUR = new clsTestquestionreponse();
                                        clsTestquestionreponseCorrect objTpURe = new clsTestquestionreponseCorrect();

                                        objTpUR.clsResultat = new clsResultat();
                                        objTpUR.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                        objTpUR.clsResultat.SL_RESULTAT = "FALSE";
                                        objTpUR.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                                        objList.Add(objTpUR);
                                        objListrt.Add(objTpURe);
                                    }
                                }
                                else
                                {
                                    // This path produces the same placeholder pair as the zero-row
                                    // case, so callers cannot tell the two apart from the result.
                                    clsTestquestionreponse objTpUR = new clsTestquestionreponse();
                                    clsTestquestionreponseCorrect objTpURe = new clsTestquestionreponseCorrect();

                                    objTpUR.clsResultat = new clsResultat();
                                    objTpUR.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                    objTpUR.clsResultat.SL_RESULTAT = "FALSE";
                                    objTpUR.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                                    objList.Add(objTpUR);
                                    objListrt.Add(objTpURe);
                                }

                                // The final value of the field is objList, which always has at
                                // least one entry (real proposals or the GNE0280 placeholder).
                                objTp.clsTestquestionreponses = new List<clsTestquestionreponse>();
                                objTp.clsTestquestionreponses = objList;
                                objTp.clsTestquestionreponseCorrects = objListrt;
                                // AffichageQuestion means "has at least one proposal", and
                                // AffichageReponse means "has at least one proposal with statut
                                // O".
                                objTp.AffichageQuestion = isAfficherQuestion;
                                objTp.AffichageReponse = isAfficherReponsecorrect;
                                // The raw column text is passed to pvgFormaterDate. If the column
                                // holds a DateTime, that text was produced under the fr-FR culture
                                // set above.
                                objTp.tq_datePublication = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(drw["tq_datePublication"].ToString());
                                objTp.tq_ordreAffichage = drw["tq_ordreAffichage"].ToString();

                                objTp.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objTp.clsResultat.SL_RESULTAT = "TRUE";
                                objTp.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                // The question is marked SUCCESS even when its proposal lists
                                // contain only the GNE0280 placeholder. Success here refers to the
                                // question row itself.
                                objAppLs.Add(objTp);
                            }
                        }  
                        else
                        {
                            // An item whose query returns no rows adds one GNE0280 entry with no
                            // question fields. Other items in the same request still add their own
                            // entries.
                            clsTestquestion objTp = new clsTestquestion();

                            objTp.clsResultat = new clsResultat();
                            objTp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objTp.clsResultat.SL_RESULTAT = "FALSE";
                            objTp.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            objAppLs.Add(objTp);
                        }            
                    }  
                    else
                    {
                        // This branch reports the same GNE0280 entry as the empty case, so a
                        // failed flag and an empty table look alike to the caller.
                        clsTestquestion objTp = new clsTestquestion();

                        objTp.clsResultat = new clsResultat();
                        objTp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objTp.clsResultat.SL_RESULTAT = "FALSE";
                        objTp.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        objAppLs.Add(objTp);
                    }
                }
            }
            catch (SqlException exSql)
            {
                // The error entry is appended after whatever entries earlier items already added,
                // and processing of the remaining items stops. SL_CODEMESSAGE is not set on this
                // path; only SL_RESULTAT and the exception message are.
                clsTestquestion objApp = new clsTestquestion();

                objApp.clsResultat = new clsResultat();
                objApp.clsResultat.SL_RESULTAT = "FALSE";
                objApp.clsResultat.SL_MESSAGE = exSql.Message;
                objAppLs.Add(objApp);
            }
            catch (Exception ex)
            {
                clsTestquestion objApp = new clsTestquestion();

                objApp.clsResultat = new clsResultat();
                objApp.clsResultat.SL_RESULTAT = "FALSE";
                objApp.clsResultat.SL_MESSAGE = ex.Message;
                objAppLs.Add(objApp);
            }
            finally
            {
                // The transaction end receives the negation of objetrt.OR_BOOLEEN. That value is
                // the flag from the last question load stored in objetrt, not the outcome of the
                // proposal queries or of any caught exception.
                clsDonnee.pvgTerminerTransaction(!objetrt.OR_BOOLEEN);
            }


            // The list holds, in order, the question entries, GNE0280 entries and at most one
            // exception entry. The early validation returns above are the only paths that skip
            // this line.
            return objAppLs;
        }

        /// <summary>
        /// Produces the same question-with-proposals structure as pvgListeTestQuestionAvecReponse,
        /// using the same loaders, parameters, placeholders and transaction handling. It differs
        /// only in the fields it sets: questions get no tq_statutreponse value, and proposals get
        /// no tq_libelleQuestion copy.
        /// </summary>
        public List<clsTestquestion> pvgListeTestQuestionAvecReponsePourCompos(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetrt = new clsObjetRetour();
            clsObjetEnvoi oObjetEnvoi = new clsObjetEnvoi();
            oObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            oObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = oObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = oObjetEnvoi.OE_X;

            List<clsTestquestion> objAppLs = new List<clsTestquestion>();

            // The thread culture is switched to fr-FR here as well, affecting how row values are
            // turned into strings below.
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // Every item is checked before the transaction, as in the first method; the first item
            // with a null clsObjetEnvoi or empty TYPEOPERATION ends the call with a one-entry
            // list.
            foreach (clsObjetEnvoiListe objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    clsTestquestion objApp = new clsTestquestion();
                    objApp.clsResultat = new clsResultat();
                    objApp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objApp.clsResultat.SL_RESULTAT = "FALSE";
                    objApp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objAppLs.Add(objApp);
                    return objAppLs;
                }

                if (String.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTestquestion objApp = new clsTestquestion();
                    objApp.clsResultat = new clsResultat();
                    objApp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objApp.clsResultat.SL_RESULTAT = "FALSE";
                    objApp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objAppLs.Add(objApp);
                    return objAppLs;
                }
            }

            try
            {
                // One transaction covers every item's question load and every per-question
                // proposal load.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objet in Objets)
                {
                    oObjetEnvoi = new clsObjetEnvoi();
                    clsTestquestionWSBLL objtp = new clsTestquestionWSBLL();

                    oObjetEnvoi.OE_PARAM = objet.OE_PARAM;
                    // The same clsTestquestionWSBLL loader as the first method is used, so the
                    // question rows and their columns are the same.
                    objetrt.SetValue(true, objtp.pvgChargerDansDataSetSelonsTest(clsDonnee, oObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (objetrt.OR_BOOLEEN)
                    {
                        if (objetrt.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow drw in objetrt.OR_DATASET.Tables[0].Rows)
                            {
                                bool isAfficherQuestion = false;
                                bool isAfficherReponsecorrect = false;
                                clsTestquestion objTp = new clsTestquestion();
                                objTp.clsResultat = new clsResultat();

                                objTp.tq_codequestion = drw["tq_codequestion"].ToString();
                                objTp.ts_codeTest = drw["ts_codeTest"].ToString();
                                objTp.ts_libelleTest = drw["ts_libelleTest"].ToString();
                                objTp.id_matiere = drw["id_matiere"].ToString();
                                objTp.libelleMatiere = drw["libelleMatiere"].ToString();
                                objTp.tq_libelleQuestion = drw["tq_libelleQuestion"].ToString();
                                objTp.tq_codequestionPrincipale = drw["tq_codequestionPrincipale"].ToString();
                                objTp.tq_points = drw["tq_points"].ToString();
                                // Unlike the first method, tq_statutreponse is not set here, so it
                                // keeps whatever default clsTestquestion gives it.
                                objTp.id_typequestion = drw["id_typequestion"].ToString();

                                clsObjetEnvoi oObjetEnvoix = new clsObjetEnvoi();
                                clsTestquestionreponseWSBLL objUt = new clsTestquestionreponseWSBLL();

                                List<clsTestquestionreponse> objList = new List<clsTestquestionreponse>();
                                List<clsTestquestionreponseCorrect> objListrt = new List<clsTestquestionreponseCorrect>();

                                // The proposals are looked up by question code with the same fixed
                                // "01" second parameter used in the first method.
                                oObjetEnvoix.OE_PARAM = new string[] { drw["tq_codequestion"].ToString(), "01" };

                                clsObjetRetour objetr = new clsObjetRetour();

                                objetr.SetValue(true, objUt.pvgChargerDansDataSetAvecPropositionReponseListe(clsDonnee, oObjetEnvoix), "Opération effectuée avec succès !!!");
                                if (objetr.OR_BOOLEEN)
                                {
                                    if (objetr.OR_DATASET.Tables[0].Rows.Count > 0)
                                    {
                                        foreach (DataRow dr in objetr.OR_DATASET.Tables[0].Rows)
                                        {
                                            clsTestquestionreponse objTpUR = new clsTestquestionreponse();
                                            clsTestquestionreponseCorrect objTpURe = new clsTestquestionreponseCorrect();

                                            objTpUR.clsResultat = new clsResultat();

                                            // As soon as one proposal row exists, the question is
                                            // flagged for display.
                                            isAfficherQuestion = true;

                                            objTpUR.rt_codeReponseTest = dr["rt_codeReponseTest"].ToString();
                                            objTpUR.ts_codeTest = dr["ts_codeTest"].ToString();
                                            objTpUR.tq_codequestion = dr["tq_codequestion"].ToString();
                                            // tq_libelleQuestion is not copied onto each proposal
                                            // here, so each proposal's question text keeps its
                                            // default.
                                            objTpUR.rt_libelleReponseTest = dr["rt_libelleReponseTest"].ToString();
                                            objTpUR.rt_statut = dr["rt_statut"].ToString();
                                            objTpUR.rt_points = dr["rt_points"].ToString();
                                            objTpUR.isChecked = false;

                                            objTpUR.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                            objTpUR.clsResultat.SL_RESULTAT = "TRUE";
                                            objTpUR.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                            objList.Add(objTpUR);

                                            // Only rows whose rt_statut is exactly "O" go into the
                                            // correct list and turn AffichageReponse on.
                                            if (objTpUR.rt_statut == "O")
                                            {
                                                objTpURe.rt_codeReponseTest = dr["rt_codeReponseTest"].ToString();
                                                objTpURe.ts_codeTest = dr["ts_codeTest"].ToString();
                                                objTpURe.tq_codequestion = dr["tq_codequestion"].ToString();
                                                objTpURe.rt_libelleReponseTest = dr["rt_libelleReponseTest"].ToString();
                                                objTpURe.rt_statut = dr["rt_statut"].ToString();
                                                objTpURe.rt_points = dr["rt_points"].ToString();
                                                isAfficherReponsecorrect = true;
                                                objListrt.Add(objTpURe);
                                            }

                                        }
                                    }
                                    else
                                    {
                                        // A question with zero proposal rows gets the GNE0280
                                        // placeholder in objList plus an empty correct entry in
                                        // objListrt, as in the first method.
                                        clsTestquestionreponse objTpUR = new clsTestquestionreponse();
                                        clsTestquestionreponseCorrect objTpURe = new clsTestquestionreponseCorrect();

                                        objTpUR.clsResultat = new clsResultat();
                                        objTpUR.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                        objTpUR.clsResultat.SL_RESULTAT = "FALSE";
                                        objTpUR.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                                        objList.Add(objTpUR);
                                        objListrt.Add(objTpURe);
                                    }
                                }
                                else
                                {
                                    // The same placeholder pair is added when the proposals load
                                    // reports failure.
                                    clsTestquestionreponse objTpUR = new clsTestquestionreponse();
                                    clsTestquestionreponseCorrect objTpURe = new clsTestquestionreponseCorrect();

                                    objTpUR.clsResultat = new clsResultat();
                                    objTpUR.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                    objTpUR.clsResultat.SL_RESULTAT = "FALSE";
                                    objTpUR.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                                    objList.Add(objTpUR);
                                    objListrt.Add(objTpURe);
                                }

                                // objList replaces the freshly created list, so the field ends up
                                // referencing the proposals gathered above.
                                objTp.clsTestquestionreponses = new List<clsTestquestionreponse>();
                                objTp.clsTestquestionreponses = objList;
                                objTp.clsTestquestionreponseCorrects = objListrt;
                                objTp.AffichageQuestion = isAfficherQuestion;
                                objTp.AffichageReponse = isAfficherReponsecorrect;
                                // The publication date text is formatted through pvgFormaterDate
                                // after being read under the fr-FR thread culture.
                                objTp.tq_datePublication = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(drw["tq_datePublication"].ToString());
                                objTp.tq_ordreAffichage = drw["tq_ordreAffichage"].ToString();

                                objTp.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objTp.clsResultat.SL_RESULTAT = "TRUE";
                                objTp.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                objAppLs.Add(objTp);
                            }
                        }
                        else
                        {
                            // An item with no question rows contributes a single GNE0280 entry.
                            clsTestquestion objTp = new clsTestquestion();

                            objTp.clsResultat = new clsResultat();
                            objTp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objTp.clsResultat.SL_RESULTAT = "FALSE";
                            objTp.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            objAppLs.Add(objTp);
                        }
                    }
                    else
                    {
                        // A failed question load contributes the same GNE0280 entry as an empty
                        // result.
                        clsTestquestion objTp = new clsTestquestion();

                        objTp.clsResultat = new clsResultat();
                        objTp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objTp.clsResultat.SL_RESULTAT = "FALSE";
                        objTp.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        objAppLs.Add(objTp);
                    }
                }
            }
            catch (SqlException exSql)
            {
                // A caught exception adds one entry carrying only SL_RESULTAT and the message,
                // after any entries built before the failure.
                clsTestquestion objApp = new clsTestquestion();

                objApp.clsResultat = new clsResultat();
                objApp.clsResultat.SL_RESULTAT = "FALSE";
                objApp.clsResultat.SL_MESSAGE = exSql.Message;
                objAppLs.Add(objApp);
            }
            catch (Exception ex)
            {
                clsTestquestion objApp = new clsTestquestion();

                objApp.clsResultat = new clsResultat();
                objApp.clsResultat.SL_RESULTAT = "FALSE";
                objApp.clsResultat.SL_MESSAGE = ex.Message;
                objAppLs.Add(objApp);
            }
            finally
            {
                // The transaction ends according to the negated OR_BOOLEEN of the last question
                // load recorded in objetrt.
                clsDonnee.pvgTerminerTransaction(!objetrt.OR_BOOLEEN);
            }


            // Entries appear in request-item order, then question-row order within each item.
            return objAppLs;
        }

        /// <summary>
        /// Returns a light list for selection lists: one clsTestquestion per row with only
        /// tq_codequestion and tq_libelleQuestion filled. Proposals are not queried. Validation,
        /// transaction handling and error entries match the other two methods.
        /// </summary>
        public List<clsTestquestion> pvgListeTestQuestionCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetrt = new clsObjetRetour();
            clsObjetEnvoi oObjetEnvoi = new clsObjetEnvoi();
            oObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            oObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = oObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = oObjetEnvoi.OE_X;

            List<clsTestquestion> objAppLs = new List<clsTestquestion>();

            // fr-FR is applied to the thread so any culture-sensitive conversions below use French
            // formatting.
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = cultureInfo;

            // Items are validated up front; a missing clsObjetEnvoi or empty TYPEOPERATION returns
            // a single GNE0001 entry before the transaction opens.
            foreach (clsObjetEnvoiListe objet in Objets)
            {
                if (objet.clsObjetEnvoi == null)
                {
                    clsTestquestion objApp = new clsTestquestion();
                    objApp.clsResultat = new clsResultat();
                    objApp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objApp.clsResultat.SL_RESULTAT = "FALSE";
                    objApp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    objAppLs.Add(objApp);
                    return objAppLs;
                }

                if (String.IsNullOrEmpty(objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTestquestion objApp = new clsTestquestion();
                    objApp.clsResultat = new clsResultat();
                    objApp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objApp.clsResultat.SL_RESULTAT = "FALSE";
                    objApp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    objAppLs.Add(objApp);
                    return objAppLs;
                }
            }

            try
            {
                // All items are loaded inside one transaction that the finally block closes.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objet in Objets)
                {
                    oObjetEnvoi = new clsObjetEnvoi();
                    clsTestquestionWSBLL objtp = new clsTestquestionWSBLL();

                    oObjetEnvoi.OE_PARAM = objet.OE_PARAM;
                    // pvgChargerDansDataSetPourCombo is used instead of the test-based loader,
                    // with each item's OE_PARAM as its only input.
                    objetrt.SetValue(true, objtp.pvgChargerDansDataSetPourCombo(clsDonnee, oObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (objetrt.OR_BOOLEEN)
                    {
                        if (objetrt.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow drw in objetrt.OR_DATASET.Tables[0].Rows)
                            {
                                clsTestquestion objTp = new clsTestquestion();
                                objTp.clsResultat = new clsResultat();

                                // Only these two columns are read, so the other question fields
                                // and both display flags keep their defaults.
                                objTp.tq_codequestion = drw["tq_codequestion"].ToString();
                                objTp.tq_libelleQuestion = drw["tq_libelleQuestion"].ToString();

                                objTp.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objTp.clsResultat.SL_RESULTAT = "TRUE";
                                objTp.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                objAppLs.Add(objTp);
                            }
                        }
                        else
                        {
                            // An empty first table yields one GNE0280 entry for this item.
                            clsTestquestion objTp = new clsTestquestion();

                            objTp.clsResultat = new clsResultat();
                            objTp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objTp.clsResultat.SL_RESULTAT = "FALSE";
                            objTp.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            objAppLs.Add(objTp);
                        }
                    }
                    else
                    {
                        // A failed load yields the same GNE0280 entry as an empty table.
                        clsTestquestion objTp = new clsTestquestion();

                        objTp.clsResultat = new clsResultat();
                        objTp.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objTp.clsResultat.SL_RESULTAT = "FALSE";
                        objTp.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        objAppLs.Add(objTp);
                    }
                }
            }
            catch (SqlException exSql)
            {
                // A caught exception appends one entry with SL_RESULTAT FALSE and the exception
                // text, and ends processing of the remaining items.
                clsTestquestion objApp = new clsTestquestion();

                objApp.clsResultat = new clsResultat();
                objApp.clsResultat.SL_RESULTAT = "FALSE";
                objApp.clsResultat.SL_MESSAGE = exSql.Message;
                objAppLs.Add(objApp);
            }
            catch (Exception ex)
            {
                clsTestquestion objApp = new clsTestquestion();

                objApp.clsResultat = new clsResultat();
                objApp.clsResultat.SL_RESULTAT = "FALSE";
                objApp.clsResultat.SL_MESSAGE = ex.Message;
                objAppLs.Add(objApp);
            }
            finally
            {
                // The value passed is the negation of objetrt.OR_BOOLEEN, as in the other two
                // methods.
                clsDonnee.pvgTerminerTransaction(!objetrt.OR_BOOLEEN);
            }


            // Every path that reaches this line returns the accumulated list, possibly empty when
            // Objets was empty.
            return objAppLs;
        }
        #endregion
    }
}
