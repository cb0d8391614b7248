/*
 * Implements four operations of a partial service class: saving answer details, listing them in
 * two shapes, and recording movements. Each operation starts the same way: it sets the thread
 * culture to fr-FR, copies two app-setting values into the shared clsDonnee, and checks every
 * input item before anything is written. If any item fails a check, the operation returns a FALSE
 * result without opening a transaction. A valid batch runs inside one clsDonnee transaction,
 * opened with pvgDemarrerTransaction and closed in a finally with pvgTerminerTransaction, which
 * receives a flag computed from the outcome. Each step reports through a clsResultat holding
 * SL_CODEMESSAGE, SL_RESULTAT "TRUE" or "FALSE", and SL_MESSAGE, and exceptions thrown inside the
 * transaction become FALSE entries instead of propagating.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System.Data;
using System.Globalization;
using System.Threading;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Applies a batch of answer-detail changes in one transaction and returns a single result
        /// object. All input is checked first, then each item goes to the answer BLL's
        /// pvgMiseajour, with one extra type "3" call made before the first item's own operation.
        /// For two valid items A and B, the calls run as "3" with A's fields, then A's operation,
        /// then B's operation. When each call leaves OR_BOOLEEN true, that gives three SUCCESS
        /// entries, and the third is returned.
        /// </summary>
        public clsQuestionspropositionreponseeleve pvgMajReponseDetail(List<clsQuestionspropositionreponseeleve> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            string crypt;
            string util;

            // A missing key yields null from AppSettings. Both values are then copied onto
            // clsDonnee, which the class shares, so every call sets them again before any data
            // access.
            crypt = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            util = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = crypt; clsObjetEnvoi.OE_X = util;
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsQuestionspropositionreponseeleve> clsReponsesListe = new List<clsQuestionspropositionreponseeleve>();
            // Sets fr-FR on the current thread so culture-sensitive conversions made on this
            // thread during the call, such as number parsing, use French formats.
            CultureInfo uiCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = uiCulture;

            // This checking pass covers every item before anything is written, so one bad item
            // anywhere rejects the whole batch and no transaction is opened. Checking stops at the
            // first failure, and the message names the missing field.
            foreach (clsQuestionspropositionreponseeleve clsReponses_loop in Objets)
            {
                if (clsReponses_loop.clsObjetEnvoi == null)
                {
                    clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsReponsesListe.Add(clsReponse);
                    // The list is empty at this point, so index 0 is the error entry just added.
                    return clsReponsesListe[0];
                }
                if (String.IsNullOrEmpty(clsReponses_loop.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsReponsesListe.Add(clsReponse);
                    return clsReponsesListe[0];
                }
                // Which fields are required depends on TYPEOPERATION: pr_index for "1" and "2",
                // id_qr and re_statut for "0" and "1". An item with TYPEOPERATION "2" and an empty
                // id_qr passes, while the same item with "0" is rejected on id_qr. Any other
                // non-empty code, such as "3", passes with no field checks.
                if (String.IsNullOrEmpty(clsReponses_loop.pr_index) && (clsReponses_loop.clsObjetEnvoi.TYPEOPERATION == "1" || clsReponses_loop.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! pr_index";
                    clsReponsesListe.Add(clsReponse);
                    return clsReponsesListe[0];
                }
                if (String.IsNullOrEmpty(clsReponses_loop.id_qr) && (clsReponses_loop.clsObjetEnvoi.TYPEOPERATION == "0" || clsReponses_loop.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_qr";
                    clsReponsesListe.Add(clsReponse);
                    return clsReponsesListe[0];
                }
                if (String.IsNullOrEmpty(clsReponses_loop.re_statut) && (clsReponses_loop.clsObjetEnvoi.TYPEOPERATION == "0" || clsReponses_loop.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! re_statut";
                    clsReponsesListe.Add(clsReponse);
                    return clsReponsesListe[0];
                }
            }
            // Everything from here to the finally runs inside one transaction on clsDonnee. An
            // exception ends the loop, so the items after it are not sent.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                // indic records whether the one-off type "3" call has been made; it becomes 1
                // after the first item and stays 1 for the rest of this call.
                int indic = 0;

                foreach (clsQuestionspropositionreponseeleve clsReponses_loop in Objets)
                {
                    // A fresh clsObjetEnvoi and BLL instance are made per item. The configured
                    // values set earlier live on clsDonnee, not on this object.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsQuestionspropositionreponseeleveWSBLL clsReponseWSBLL = new clsQuestionspropositionreponseeleveWSBLL();
                    // Only pr_index, id_qr and re_statut are copied from the service DTO into the
                    // BOJ object sent to the BLL.
                    BOJ.clsQuestionspropositionreponseeleve clsReponse = new BOJ.clsQuestionspropositionreponseeleve();

                    clsReponse.pr_index = clsReponses_loop.pr_index;
                    clsReponse.id_qr = clsReponses_loop.id_qr;
                    clsReponse.re_statut = clsReponses_loop.re_statut;

                    // Runs for the first item only: the same BOJ object, carrying that item's
                    // three fields, is sent with TYPEOPERATION "3". This must come before the
                    // item's own call, because that later line overwrites TYPEOPERATION on the
                    // same object.
                    if (indic == 0)
                    {
                        clsReponse.TYPEOPERATION = "3";
                        clsObjetRetour.SetValue(true, clsReponseWSBLL.pvgMiseajour(clsDonnee, clsReponse, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                        // A SUCCESS entry is added only when OR_BOOLEEN is true after SetValue;
                        // otherwise nothing is recorded for this call.
                        if (clsObjetRetour.OR_BOOLEEN == true)
                        {
                            clsQuestionspropositionreponseeleve clsReponse_retour = new clsQuestionspropositionreponseeleve();
                            clsReponse_retour.clsResultat = new clsResultat();
                            clsReponse_retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                            clsReponse_retour.clsResultat.SL_RESULTAT = "TRUE";
                            clsReponse_retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                            clsReponsesListe.Add(clsReponse_retour);
                        }
                        indic = 1;
                    }

                    // On the first item this reuses the object from the type "3" call, now
                    // carrying the item's own TYPEOPERATION.
                    clsReponse.TYPEOPERATION = clsReponses_loop.clsObjetEnvoi.TYPEOPERATION;
                    clsObjetRetour.SetValue(true, clsReponseWSBLL.pvgMiseajour(clsDonnee, clsReponse, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        clsQuestionspropositionreponseeleve clsReponse_retour = new clsQuestionspropositionreponseeleve();
                        clsReponse_retour.clsResultat = new clsResultat();
                        clsReponse_retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsReponse_retour.clsResultat.SL_RESULTAT = "TRUE";
                        clsReponse_retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        clsReponsesListe.Add(clsReponse_retour);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // Catch entries carry no SL_CODEMESSAGE, only "FALSE" and the exception text.
                // Being the last entry added, this is the one returned below.
                clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = sqlEx.Message;
                clsReponsesListe.Add(clsReponse);
            }
            catch (Exception Ex)
            {
                clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = Ex.Message;
                clsReponsesListe.Add(clsReponse);
            }
            finally
            {
                // Runs on every path once the transaction is open. The flag is true when
                // OR_BOOLEEN ended false or any entry, including one from a catch, has SL_RESULTAT
                // "FALSE"; it is false only when every recorded step succeeded. Every entry added
                // here has clsResultat set, so the lambda never reads a null result.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || clsReponsesListe.Exists(r => r.clsResultat.SL_RESULTAT == "FALSE"));
            }
            // The list is still empty when Objets was empty or no call reported success. A FALSE
            // "Objets" entry is added then, after the transaction has closed, so it does not
            // affect the flag passed above.
            if (clsReponsesListe.Count == 0)
            {
                clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                clsReponsesListe.Add(clsReponse);
            }
            // Only the last entry is returned, so the caller sees the final step: a catch entry if
            // one was added, otherwise the last SUCCESS entry.
            return clsReponsesListe[clsReponsesListe.Count - 1];
        }

        /// <summary>
        /// Runs one BLL query per request entry and gathers all resulting rows into one list of
        /// answer details. Each query adds either one SUCCESS entry per row or a single GNE0280
        /// "nothing found" entry, so the list holds the results of all queries in request order.
        /// </summary>
        public List<clsQuestionspropositionreponseeleve> pvgListeReponseDetail(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            string crypt;
            string util;

            crypt = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            util = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = crypt; clsObjetEnvoi.OE_X = util;
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsQuestionspropositionreponseeleve> clsReponsesListe = new List<clsQuestionspropositionreponseeleve>();
            CultureInfo uiCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = uiCulture;

            // Only the presence of clsObjetEnvoi and its TYPEOPERATION are checked. The query
            // itself uses the entry's OE_PARAM, which is not checked. Here a failed check returns
            // the list holding the single error entry.
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe_loop in Objets)
            {
                if (clsObjetEnvoiListe_loop.clsObjetEnvoi == null)
                {
                    clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsReponsesListe.Add(clsReponse);
                    return clsReponsesListe;
                }
                if (String.IsNullOrEmpty(clsObjetEnvoiListe_loop.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsReponsesListe.Add(clsReponse);
                    return clsReponsesListe;
                }
            }
            try
            {
                // The reads also run inside a transaction on clsDonnee, opened only after every
                // entry passed the checks.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe clsObjetEnvoiListe_loop in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsQuestionspropositionreponseeleveWSBLL clsReponseWSBLL = new clsQuestionspropositionreponseeleveWSBLL();
                    // The only value passed to the query is OE_PARAM, taken from the list entry
                    // itself rather than from its clsObjetEnvoi.
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe_loop.OE_PARAM;

                    // The query result is handed to SetValue, and the rows are then read from
                    // clsObjetRetour.OR_DATASET.
                    clsObjetRetour.SetValue(true, clsReponseWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        // Only the first table is read. An empty result and a false OR_BOOLEEN
                        // both add the same GNE0280 entry, and in either case the loop moves on to
                        // the next entry.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                                clsReponse.clsResultat = new clsResultat();
                                // Columns are read by name, so a result set missing pr_index,
                                // id_qr or re_statut throws and is caught below. A DBNull value
                                // becomes an empty string through ToString.
                                clsReponse.pr_index = row["pr_index"].ToString();
                                clsReponse.id_qr = row["id_qr"].ToString();
                                clsReponse.re_statut = row["re_statut"].ToString();
                                clsReponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsReponse.clsResultat.SL_RESULTAT = "TRUE";
                                clsReponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsReponsesListe.Add(clsReponse);
                            }
                        }
                        else
                        {
                            clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                            clsReponse.clsResultat = new clsResultat();
                            clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                            clsReponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsReponsesListe.Add(clsReponse);
                        }
                    }
                    else
                    {
                        clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                        clsReponse.clsResultat = new clsResultat();
                        clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                        clsReponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsReponsesListe.Add(clsReponse);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // An exception ends the loop, but entries already collected from earlier queries
                // stay in the returned list, followed by this FALSE entry.
                clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = sqlEx.Message;
                clsReponsesListe.Add(clsReponse);
            }
            catch (Exception Ex)
            {
                clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = Ex.Message;
                clsReponsesListe.Add(clsReponse);
            }
            finally
            {
                // Unlike the write methods, this flag depends only on the last OR_BOOLEEN. A
                // GNE0280 or catch entry in the list does not by itself change it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // An empty Objets gives an empty list, with no fallback entry as in the write methods.
            return clsReponsesListe;
        }

        /// <summary>
        /// Follows the same flow as pvgListeReponseDetail, but each query goes to
        /// pvgChargerDansDataSetPourCombo. Each returned entry carries only pr_index and re_statut,
        /// leaving id_qr unset.
        /// </summary>
        public List<clsQuestionspropositionreponseeleve> pvgListeReponseDetailCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            string crypt;
            string util;

            crypt = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            util = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = crypt; clsObjetEnvoi.OE_X = util;
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsQuestionspropositionreponseeleve> clsReponsesListe = new List<clsQuestionspropositionreponseeleve>();
            CultureInfo uiCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = uiCulture;

            foreach (clsObjetEnvoiListe clsObjetEnvoiListe_loop in Objets)
            {
                if (clsObjetEnvoiListe_loop.clsObjetEnvoi == null)
                {
                    clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsReponsesListe.Add(clsReponse);
                    return clsReponsesListe;
                }
                if (String.IsNullOrEmpty(clsObjetEnvoiListe_loop.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                    clsReponse.clsResultat = new clsResultat();
                    clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                    clsReponse.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsReponsesListe.Add(clsReponse);
                    return clsReponsesListe;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe clsObjetEnvoiListe_loop in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsQuestionspropositionreponseeleveWSBLL clsReponseWSBLL = new clsQuestionspropositionreponseeleveWSBLL();
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe_loop.OE_PARAM;

                    // The combo query receives the same clsObjetEnvoi carrying only OE_PARAM as
                    // the detail listing.
                    clsObjetRetour.SetValue(true, clsReponseWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                                clsReponse.clsResultat = new clsResultat();
                                // Only two columns are read, so a combo result set needs pr_index
                                // and re_statut but no id_qr column.
                                clsReponse.pr_index = row["pr_index"].ToString();
                                clsReponse.re_statut = row["re_statut"].ToString();
                                clsReponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsReponse.clsResultat.SL_RESULTAT = "TRUE";
                                clsReponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsReponsesListe.Add(clsReponse);
                            }
                        }
                        else
                        {
                            clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                            clsReponse.clsResultat = new clsResultat();
                            clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                            clsReponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsReponsesListe.Add(clsReponse);
                        }
                    }
                    else
                    {
                        clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                        clsReponse.clsResultat = new clsResultat();
                        clsReponse.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                        clsReponse.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsReponsesListe.Add(clsReponse);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = sqlEx.Message;
                clsReponsesListe.Add(clsReponse);
            }
            catch (Exception Ex)
            {
                clsQuestionspropositionreponseeleve clsReponse = new clsQuestionspropositionreponseeleve();
                clsReponse.clsResultat = new clsResultat();
                clsReponse.clsResultat.SL_RESULTAT = "FALSE";
                clsReponse.clsResultat.SL_MESSAGE = Ex.Message;
                clsReponsesListe.Add(clsReponse);
            }
            finally
            {
                // Same flag rule as the detail listing: only the last OR_BOOLEEN counts.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return clsReponsesListe;
        }

        /// <summary>
        /// Records a batch of movements in one transaction and returns one result. Every item must
        /// carry clsObjetEnvoi, TYPEOPERATION, id_type_mouvement, id_utilisateur and both amount
        /// strings. Other fields such as libelle_mouvement, id_examen or id_cinetrans are passed
        /// through unchecked. Each valid item becomes one BOJ movement sent to
        /// clsMouvementWSBLL.pvgMouvement, and each call that succeeds adds one SUCCESS entry.
        /// </summary>
        public clsMouvement pvgMouvement(List<clsMouvement> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            string crypt;
            string util;

            crypt = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            util = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = crypt; clsObjetEnvoi.OE_X = util;
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsMouvement> clsMouvementsListe = new List<clsMouvement>();
            CultureInfo uiCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = uiCulture;

            // As with answers, every item is checked before the transaction starts, so a missing
            // field on any item rejects the whole batch and nothing is written.
            foreach (clsMouvement clsMouvements_loop in Objets)
            {
                if (clsMouvements_loop.clsObjetEnvoi == null)
                {
                    clsMouvement clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsMouvementsListe.Add(clsMouvement);
                    return clsMouvementsListe[0];
                }
                if (String.IsNullOrEmpty(clsMouvements_loop.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMouvement clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsMouvementsListe.Add(clsMouvement);
                    return clsMouvementsListe[0];
                }
                // The list is empty here too, so each early return hands back exactly the error
                // entry it just added.
                if (String.IsNullOrEmpty(clsMouvements_loop.id_type_mouvement))
                {
                    clsMouvement clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_type_mouvement";
                    clsMouvementsListe.Add(clsMouvement);
                    return clsMouvementsListe[0];
                }
                if (String.IsNullOrEmpty(clsMouvements_loop.id_utilisateur))
                {
                    clsMouvement clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    clsMouvementsListe.Add(clsMouvement);
                    return clsMouvementsListe[0];
                }
                // Only emptiness is checked. Whether the amount strings are numbers is found out
                // only by double.Parse inside the transaction.
                if (String.IsNullOrEmpty(clsMouvements_loop.montant_debit_mouvement))
                {
                    clsMouvement clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant_debit_mouvement";
                    clsMouvementsListe.Add(clsMouvement);
                    return clsMouvementsListe[0];
                }
                if (String.IsNullOrEmpty(clsMouvements_loop.montant_credit_mouvement))
                {
                    clsMouvement clsMouvement = new clsMouvement();
                    clsMouvement.clsResultat = new clsResultat();
                    clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                    clsMouvement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant_credit_mouvement";
                    clsMouvementsListe.Add(clsMouvement);
                    return clsMouvementsListe[0];
                }
            }
            try
            {
                // Items are processed in input order inside one transaction. If an item fails, the
                // loop stops, and the items before it have already been sent.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsMouvement clsMouvements_loop in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsMouvementWSBLL clsMouvementWSBLL = new clsMouvementWSBLL();
                    BOJ.clsMouvement clsMouvement = new BOJ.clsMouvement();

                    // The credit and debit user ids are copied as they are, even when null or
                    // empty, because the checks cover only id_utilisateur.
                    clsMouvement.id_type_mouvement = clsMouvements_loop.id_type_mouvement;
                    clsMouvement.libelle_mouvement = clsMouvements_loop.libelle_mouvement;
                    clsMouvement.id_utilisateur = clsMouvements_loop.id_utilisateur;
                    clsMouvement.id_utilisateurCredit = clsMouvements_loop.id_utilisateurCredit;
                    clsMouvement.id_utilisateurDebit = clsMouvements_loop.id_utilisateurDebit;
                    clsMouvement.id_examen = clsMouvements_loop.id_examen;
                    // Parsed under the fr-FR culture set above, so a comma is the decimal
                    // separator: "12,5" gives 12.5. A string that does not parse throws
                    // FormatException, which the general catch turns into a FALSE entry, and the
                    // flag in the finally then reflects that entry.
                    clsMouvement.montant_debit_mouvement = double.Parse(clsMouvements_loop.montant_debit_mouvement);
                    clsMouvement.montant_credit_mouvement = double.Parse(clsMouvements_loop.montant_credit_mouvement);
                    clsMouvement.id_cinetrans = clsMouvements_loop.id_cinetrans;
                    // TYPEOPERATION is the only value taken from the item's clsObjetEnvoi. The
                    // object passed alongside it is the fresh instance made above.
                    clsMouvement.TYPEOPERATION = clsMouvements_loop.clsObjetEnvoi.TYPEOPERATION;

                    // A SUCCESS entry is added only when OR_BOOLEEN is true after this call.
                    clsObjetRetour.SetValue(true, clsMouvementWSBLL.pvgMouvement(clsDonnee, clsMouvement, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN == true)
                    {
                        clsMouvement clsMouvement_retour = new clsMouvement();
                        clsMouvement_retour.clsResultat = new clsResultat();
                        clsMouvement_retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsMouvement_retour.clsResultat.SL_RESULTAT = "TRUE";
                        clsMouvement_retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        clsMouvementsListe.Add(clsMouvement_retour);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException sqlEx)
            {
                // SqlException is caught on its own but produces the same kind of entry as any
                // other exception: "FALSE" with the message and no code.
                clsMouvement clsMouvement = new clsMouvement();
                clsMouvement.clsResultat = new clsResultat();
                clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                clsMouvement.clsResultat.SL_MESSAGE = sqlEx.Message;
                clsMouvementsListe.Add(clsMouvement);
            }
            catch (Exception Ex)
            {
                clsMouvement clsMouvement = new clsMouvement();
                clsMouvement.clsResultat = new clsResultat();
                clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                clsMouvement.clsResultat.SL_MESSAGE = Ex.Message;
                clsMouvementsListe.Add(clsMouvement);
            }
            finally
            {
                // Same rule as for answers. With three items where the third throws, the list
                // holds two SUCCESS entries and one FALSE entry, so the flag passed is true.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || clsMouvementsListe.Exists(m => m.clsResultat.SL_RESULTAT == "FALSE"));
            }
            // This fallback entry is added after the transaction has closed, so it does not affect
            // the flag above.
            if (clsMouvementsListe.Count == 0)
            {
                clsMouvement clsMouvement = new clsMouvement();
                clsMouvement.clsResultat = new clsResultat();
                clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001";
                clsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                clsMouvement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                clsMouvementsListe.Add(clsMouvement);
            }
            // Returns the last entry. In the three-item example, that is the FALSE entry from the
            // third item.
            return clsMouvementsListe[clsMouvementsListe.Count - 1];
        }
    }
}
