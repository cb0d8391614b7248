/*
 * Exposes a service class's operations for series and lessons: three read operations that turn
 * query results into lists of DTOs, and one write operation that saves a batch of lessons. Every
 * operation follows the same order. It loads the OE_D and OE_X settings into the shared clsDonnee,
 * sets the thread culture, and validates the whole batch before touching the database. It then
 * opens one transaction, calls a business-layer object once per batch item and ends the
 * transaction in a finally block. Each outcome, whether success, empty result or exception,
 * becomes a DTO carrying a clsResultat with a code, a TRUE/FALSE flag and a message, so callers
 * read status from the data rather than from faults.
 */
namespace TelnoVex.WCF
{
    using TelnoVex.BOJ;
    using System;
    using TelnoVex.DTO.Common;
    using System.Collections.Generic;
    using System.Data;
    using TelnoVex.WSTOOLS;
    using TelnoVex.WSBLL;
    using System.Data.SqlClient;
    using System.Configuration;
    using System.Threading;
    using System.Globalization;
    using Newtonsoft.Json;
    using TelnoVex.DTO;
    using clsLecons = TelnoVex.DTO.clsLecons;
    using clsSeries = TelnoVex.DTO.clsSeries;
    using clsResultat = TelnoVex.DTO.Common.clsResultat;
    using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region Séries

        /// <summary>
        /// Returns series for a dropdown, filtered by exam type, for each entry in Objets. The
        /// result list concatenates the rows of every item's query in input order. An item whose
        /// query returns nothing adds one GNE0280 entry in place of rows. For example, with two
        /// items returning 3 rows and 0 rows, the list holds 3 SUCCESS entries followed by 1
        /// GNE0280 entry. A validation failure returns a list holding only that one error.
        /// </summary>
        public List<clsSeries> pvgChargerDansDataSetPourComboSelonTypeExamen(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            // These settings are copied onto clsDonnee, which is shared by every operation in the
            // class, so each call resets the encryption key and user it holds before any database
            // work.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsSeries> listData = new List<clsSeries>();

            // Setting fr-FR on the current thread makes the ToString calls on row values below
            // format culture-sensitive types the French way, for example a decimal as 3,5 rather
            // than 3.5.
            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;
            // This pass checks every item before any transaction starts, so one bad item rejects
            // the whole batch and no query runs. If Objets is null, this foreach throws outside
            // the try block below, so the exception reaches the caller instead of becoming a
            // result entry.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsSeries objResult = new clsSeries();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listData.Add(objResult);
                    // The early return yields a one-element list containing only this error, even
                    // when earlier items were valid.
                    return listData;
                }
                // TYPEOPERATION is required here, but only OE_PARAM is passed on to the business
                // layer below.
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSeries objResult = new clsSeries();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listData.Add(objResult);
                    return listData;
                }
            }
            try
            {
                // One transaction covers the queries of all items, and the finally block below
                // ends it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    // A fresh request object per item carries only that item's OE_PARAM to the
                    // business layer, so parameters from one item cannot carry over to the next.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsSeriesWSBLL objclsSeriesWSBLL = new clsSeriesWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // OR_BOOLEEN is tested right after this call, and its value for the last item
                    // is what the finally block passes when it ends the transaction.
                    clsObjetRetour.SetValue(true, objclsSeriesWSBLL.pvgChargerDansDataSetPourComboSelonTypeExamen(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read, and any further
                        // tables are ignored.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes its own entry with a SUCCESS status, so a caller
                            // must check SL_RESULTAT per entry. The values are read through
                            // ToString, so a DBNull column becomes an empty string.
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSeries objResult = new clsSeries();
                                objResult.clsResultat = new clsResultat();
                                objResult.id_serie = dr["id_serie"].ToString();
                                objResult.libelle = dr["libelle"].ToString();

                                objResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objResult.clsResultat.SL_RESULTAT = "TRUE";
                                objResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listData.Add(objResult);
                            }
                        }
                        else
                        {
                            // An empty result does not stop the loop. It adds one marker entry for
                            // this item, and the following items are still queried.
                            clsSeries objResult = new clsSeries();
                            objResult.clsResultat = new clsResultat();
                            objResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objResult.clsResultat.SL_RESULTAT = "FALSE";
                            objResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listData.Add(objResult);
                        }
                    }
                    else
                    {
                        // This branch produces the same GNE0280 entry as an empty table, so a
                        // caller cannot tell a failed load from an empty one by code or message.
                        clsSeries objResult = new clsSeries();
                        objResult.clsResultat = new clsResultat();
                        objResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objResult.clsResultat.SL_RESULTAT = "FALSE";
                        objResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listData.Add(objResult);
                    }
                }
            }
            catch (SqlException ex)
            {
                // An exception stops the loop at the failing item. Entries already built for
                // earlier items stay in the list, and the error entry is appended after them.
                // SL_CODEMESSAGE is not set on this entry.
                clsSeries objResult = new clsSeries();
                objResult.clsResultat = new clsResultat();
                objResult.clsResultat.SL_RESULTAT = "FALSE";
                objResult.clsResultat.SL_MESSAGE = ex.Message;
                listData.Add(objResult);
            }
            catch (Exception ex)
            {
                clsSeries objResult = new clsSeries();
                objResult.clsResultat = new clsResultat();
                objResult.clsResultat.SL_RESULTAT = "FALSE";
                objResult.clsResultat.SL_MESSAGE = ex.Message;
                listData.Add(objResult);
            }
            finally
            {
                // The argument is the negation of the OR_BOOLEEN left by the last item that
                // reached SetValue. The catch blocks do not change it, so this line alone decides
                // the flag passed here.
                clsDonnee.pvgTerminerTransaction(!(clsObjetRetour.OR_BOOLEEN));
            }
            // An empty Objets passes validation, runs no query and returns an empty list.
            return listData;
        }

        

        /// <summary>
        /// Same flow as the exam-type query above, but the filter goes through the by-level
        /// business method. The results map to the same id_serie and libelle fields with the same
        /// status codes.
        /// </summary>
        public List<clsSeries> pvgChargerDansDataSetPourComboSelonNiveau(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsSeries> listData = new List<clsSeries>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsSeries objResult = new clsSeries();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listData.Add(objResult);
                    return listData;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSeries objResult = new clsSeries();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listData.Add(objResult);
                    return listData;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsSeriesWSBLL objclsSeriesWSBLL = new clsSeriesWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // Only the business method called here differs from the exam-type operation.
                    // The handling of OR_BOOLEEN, empty tables and exceptions is the same.
                    clsObjetRetour.SetValue(true, objclsSeriesWSBLL.pvgChargerDansDataSetPourComboSelonNiveau(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSeries objResult = new clsSeries();
                                objResult.clsResultat = new clsResultat();
                                objResult.id_serie = dr["id_serie"].ToString();
                                objResult.libelle = dr["libelle"].ToString();

                                objResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objResult.clsResultat.SL_RESULTAT = "TRUE";
                                objResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listData.Add(objResult);
                            }
                        }
                        else
                        {
                            clsSeries objResult = new clsSeries();
                            objResult.clsResultat = new clsResultat();
                            objResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objResult.clsResultat.SL_RESULTAT = "FALSE";
                            objResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listData.Add(objResult);
                        }
                    }
                    else
                    {
                        clsSeries objResult = new clsSeries();
                        objResult.clsResultat = new clsResultat();
                        objResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objResult.clsResultat.SL_RESULTAT = "FALSE";
                        objResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listData.Add(objResult);
                    }
                }
            }
            catch (SqlException ex)
            {
                clsSeries objResult = new clsSeries();
                objResult.clsResultat = new clsResultat();
                objResult.clsResultat.SL_RESULTAT = "FALSE";
                objResult.clsResultat.SL_MESSAGE = ex.Message;
                listData.Add(objResult);
            }
            catch (Exception ex)
            {
                clsSeries objResult = new clsSeries();
                objResult.clsResultat = new clsResultat();
                objResult.clsResultat.SL_RESULTAT = "FALSE";
                objResult.clsResultat.SL_MESSAGE = ex.Message;
                listData.Add(objResult);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!(clsObjetRetour.OR_BOOLEEN));
            }
            return listData;
        }
        #endregion

        #region Chapitres

        /// <summary>
        /// Saves a batch of lessons in one transaction and returns a single status object, not a
        /// list. Each item's clsObjetEnvoi.TYPEOPERATION is passed to pvgMiseajour, which decides
        /// the kind of write. Any exception is placed first in the internal list, so the returned
        /// object is the error whenever one occurred, and otherwise the first success entry.
        /// </summary>
        public clsLecons pvgMajLecons(List<clsLecons> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsLecons> listData = new List<clsLecons>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;
            // All items are validated before the transaction opens. The first invalid item ends
            // the call with a single GNE0001 status naming the missing field.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsLecons objResult = new clsLecons();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listData.Add(objResult);
                    // listData holds only the entry just added, so index 0 is that error.
                    return listData[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsLecons objResult = new clsLecons();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listData.Add(objResult);
                    return listData[0];
                }
                // libelle is required only when TYPEOPERATION is "0" or "1". Any other value, for
                // example "2", skips this check, and the same applies to top_actif below.
                if (string.IsNullOrEmpty(item.libelle) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLecons objResult = new clsLecons();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                    listData.Add(objResult);
                    return listData[0];
                }
                if (string.IsNullOrEmpty(item.top_actif) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsLecons objResult = new clsLecons();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    listData.Add(objResult);
                    return listData[0];
                }
            }
            // This flag records that an exception escaped the loop. The finally block combines it
            // with OR_BOOLEEN, because the catch blocks leave OR_BOOLEEN as it was.
            bool vlbErreur = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    // This request object is passed to pvgMiseajour empty, and every field being
                    // written comes from clsEntity.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsLeconsWSBLL objclsLeconsWSBLL = new clsLeconsWSBLL();
                   // The incoming DTO is copied into the business-layer lesson type. Only these
                   // fields and the operation type reach pvgMiseajour, so the DTO's clsObjetEnvoi
                   // itself is not passed on.
                   TelnoVex.BOJ.clsLecons clsEntity = new TelnoVex.BOJ.clsLecons();

                   clsEntity.id_lecon = item.id_lecon;
                   clsEntity.id_chapitre = item.id_chapitre;
                   clsEntity.libelle = item.libelle;
                   clsEntity.id_chapitre = item.id_chapitre;
                   clsEntity.top_actif = item.top_actif;
                   clsEntity.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

                    // The value returned by pvgMiseajour goes through SetValue, and only the
                    // resulting OR_BOOLEEN is used afterwards.
                    clsObjetRetour.SetValue(true, objclsLeconsWSBLL.pvgMiseajour(clsDonnee, clsEntity, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // A success entry is added only when OR_BOOLEEN is true. An item without it
                    // adds nothing and does not stop the loop.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        clsLecons objResult = new clsLecons();
                        objResult.clsResultat = new clsResultat();
                        objResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objResult.clsResultat.SL_RESULTAT = "TRUE";
                        objResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        listData.Add(objResult);
                    }
                }
            }
            catch (SqlException ex)
            {
                vlbErreur = true;
                clsLecons objResult = new clsLecons();
                objResult.clsResultat = new clsResultat();
                objResult.clsResultat.SL_RESULTAT = "FALSE";
                objResult.clsResultat.SL_MESSAGE = ex.Message;
                // Inserting at index 0 rather than appending puts the error in front of any
                // earlier success entries. For example, if the third of three items throws, the
                // list becomes [error, success, success] and the caller receives the error.
                listData.Insert(0, objResult);
            }
            catch (Exception ex)
            {
                vlbErreur = true;
                clsLecons objResult = new clsLecons();
                objResult.clsResultat = new clsResultat();
                objResult.clsResultat.SL_RESULTAT = "FALSE";
                objResult.clsResultat.SL_MESSAGE = ex.Message;
                listData.Insert(0, objResult);
            }
            finally
            {
                // Every write in the batch shares this transaction, and how it ends depends on the
                // OR_BOOLEEN of the last item processed and on whether an exception was thrown.
                clsDonnee.pvgTerminerTransaction(!(clsObjetRetour.OR_BOOLEEN) || vlbErreur);
            }
            // The first element is returned. If no success entry and no error was produced, for
            // instance with an empty Objets, a GNE0001 status naming Objets is returned instead.
            return listData.Count > 0 ? listData[0] : new clsLecons { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Loads full lesson records per item through pvgChargerDansDataSet and returns them as one
        /// concatenated list. Validation, GNE0280 markers, exception entries and transaction
        /// handling match the series operations at the top of this class.
        /// </summary>
        public List<clsLecons> pvgListeLecons(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsLecons> listData = new List<clsLecons>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsLecons objResult = new clsLecons();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listData.Add(objResult);
                    return listData;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsLecons objResult = new clsLecons();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listData.Add(objResult);
                    return listData;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsLeconsWSBLL objclsLeconsWSBLL = new clsLeconsWSBLL();

                    // Each item's OE_PARAM is passed to the business layer and is the only part of
                    // the item it receives.
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    clsObjetRetour.SetValue(true, objclsLeconsWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsLecons objResult = new clsLecons();
                                objResult.clsResultat = new clsResultat();

                                // Four columns are mapped here: id_lecon, id_chapitre, libelle and
                                // top_actif. Each one must exist in the result table, because
                                // DataRow indexing by a missing name throws, and that exception is
                                // turned into an error entry by the catch below.
                                objResult.id_lecon = dr["id_lecon"].ToString();
                                objResult.id_chapitre = dr["id_chapitre"].ToString();
                                objResult.libelle = dr["libelle"].ToString();
                                objResult.id_chapitre = dr["id_chapitre"].ToString();
                                objResult.top_actif = dr["top_actif"].ToString();

                                objResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objResult.clsResultat.SL_RESULTAT = "TRUE";
                                objResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listData.Add(objResult);
                            }
                        }
                        else
                        {
                            clsLecons objResult = new clsLecons();
                            objResult.clsResultat = new clsResultat();
                            objResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objResult.clsResultat.SL_RESULTAT = "FALSE";
                            objResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listData.Add(objResult);
                        }
                    }
                    else
                    {
                        clsLecons objResult = new clsLecons();
                        objResult.clsResultat = new clsResultat();
                        objResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objResult.clsResultat.SL_RESULTAT = "FALSE";
                        objResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listData.Add(objResult);
                    }
                }
            }
            catch (SqlException ex)
            {
                // As in the other read operations, the error is appended after the entries already
                // produced, so it may not be the first element. A caller has to scan every entry
                // for SL_RESULTAT FALSE.
                clsLecons objResult = new clsLecons();
                objResult.clsResultat = new clsResultat();
                objResult.clsResultat.SL_RESULTAT = "FALSE";
                objResult.clsResultat.SL_MESSAGE = ex.Message;
                listData.Add(objResult);
            }
            catch (Exception ex)
            {
                clsLecons objResult = new clsLecons();
                objResult.clsResultat = new clsResultat();
                objResult.clsResultat.SL_RESULTAT = "FALSE";
                objResult.clsResultat.SL_MESSAGE = ex.Message;
                listData.Add(objResult);
            }
            finally
            {
                // The flag passed here comes only from the last item's OR_BOOLEEN, as in the other
                // read operations.
                clsDonnee.pvgTerminerTransaction(!(clsObjetRetour.OR_BOOLEEN));
            }
            return listData;
        }

        /// <summary>
        /// Lighter variant of the lesson list for dropdowns. It calls
        /// pvgChargerDansDataSetPourCombo and maps only id_lecon and libelle, so the other DTO
        /// fields stay unset in its entries.
        /// </summary>
        public List<clsLecons> pvgListeLeconsCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsLecons> listData = new List<clsLecons>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsLecons objResult = new clsLecons();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listData.Add(objResult);
                    return listData;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsLecons objResult = new clsLecons();
                    objResult.clsResultat = new clsResultat();
                    objResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objResult.clsResultat.SL_RESULTAT = "FALSE";
                    objResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listData.Add(objResult);
                    return listData;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsLeconsWSBLL objclsLeconsWSBLL = new clsLeconsWSBLL();

                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // Only the business call differs from pvgListeLecons. Status codes, per-item
                    // GNE0280 markers and exception entries are produced the same way.
                    clsObjetRetour.SetValue(true, objclsLeconsWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsLecons objResult = new clsLecons();
                                objResult.clsResultat = new clsResultat();

                                // Only these two columns need to be in the combo query's result.
                                // Other DTO fields such as id_chapitre and top_actif remain unset.
                                objResult.id_lecon = dr["id_lecon"].ToString();
                                objResult.libelle = dr["libelle"].ToString();

                                objResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objResult.clsResultat.SL_RESULTAT = "TRUE";
                                objResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listData.Add(objResult);
                            }
                        }
                        else
                        {
                            clsLecons objResult = new clsLecons();
                            objResult.clsResultat = new clsResultat();
                            objResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objResult.clsResultat.SL_RESULTAT = "FALSE";
                            objResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listData.Add(objResult);
                        }
                    }
                    else
                    {
                        clsLecons objResult = new clsLecons();
                        objResult.clsResultat = new clsResultat();
                        objResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objResult.clsResultat.SL_RESULTAT = "FALSE";
                        objResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listData.Add(objResult);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The exception ends the loop, and the entries built before it are still returned,
                // followed by this error entry without a code.
                clsLecons objResult = new clsLecons();
                objResult.clsResultat = new clsResultat();
                objResult.clsResultat.SL_RESULTAT = "FALSE";
                objResult.clsResultat.SL_MESSAGE = ex.Message;
                listData.Add(objResult);
            }
            catch (Exception ex)
            {
                clsLecons objResult = new clsLecons();
                objResult.clsResultat = new clsResultat();
                objResult.clsResultat.SL_RESULTAT = "FALSE";
                objResult.clsResultat.SL_MESSAGE = ex.Message;
                listData.Add(objResult);
            }
            finally
            {
                // The transaction is ended in the same way as in the other read operations, from
                // the negated OR_BOOLEEN of the last item that reached SetValue.
                clsDonnee.pvgTerminerTransaction(!(clsObjetRetour.OR_BOOLEEN));
            }
            return listData;
        }
        #endregion


    }
}
