/*
 * Provides service operations that list exercises in full or combo form, list series, and create,
 * modify or delete series, each taking a list of request items. Every operation follows the same
 * path. It copies the OE_D and OE_X application settings onto the shared clsDonnee object and
 * switches the current thread to the fr-FR culture. It then validates every item before touching
 * the database, opens one transaction on clsDonnee, calls a WSBLL object per item, and closes the
 * transaction in a finally block. The listing operations turn each row of the first returned
 * DataTable into a DTO carrying a clsResultat status, and failures become status-only entries in
 * the same list. The update operation returns a single entry taken from its result list rather
 * than the list itself.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Linq.Expressions;
using System.Data.SqlClient;
using System.Threading;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.Shared;
using System.Drawing.Imaging;
using System.ServiceModel;
using System.ServiceModel.Web;
using TelnoVex.DTO;
using TelnoVex.WSBLL;
using TelnoVex.DTO.Common;
using System.Globalization;
using clsSeries = TelnoVex.DTO.clsSeries;
using clsExercices = TelnoVex.DTO.clsExercices;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region Exercices

        /// <summary>
        /// Returns one flat list for all items combined. Each item contributes either one DTO per
        /// row of the first table its OE_PARAM produces, or a single GNE0280 entry when nothing
        /// came back, so the list alone does not show where one item's rows end. An empty Objets
        /// list passes validation, runs no query and returns an empty list.
        /// </summary>
        public List<clsExercices> pvgListeExercices(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            // OE_D and OE_X come from configuration, not from the caller, and are stored on the
            // shared clsDonnee before any query. Every method here repeats this, so the values in
            // effect are those set by the most recent call.
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsExercices> vListeResultatObjet = new List<clsExercices>();
            //formatter la date
            CultureInfo ci = new CultureInfo("fr-FR");
            // The fr-FR culture set here stays on the current thread after the method returns, and
            // it governs how ToString renders dates and numbers from the rows below.
            Thread.CurrentThread.CurrentCulture = ci;
            // All items are checked before the transaction opens. The first item with no
            // clsObjetEnvoi or an empty TYPEOPERATION ends the call with a single GNE0001 entry
            // naming the missing field, so no item is queried. TYPEOPERATION is only checked for
            // presence; its value plays no part in the listing.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsExercices Resultat = new clsExercices();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    // GNE0001 is the code this file uses for every missing-input message.
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExercices Resultat = new clsExercices();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet;
                }

            }

            try
            {
                // One transaction spans all items. An exception in any item skips the remaining
                // items, keeps the entries already added and appends one error entry.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    // A fresh clsObjetEnvoi per item carries only that item's OE_PARAM to the
                    // business layer; OE_D and OE_X are not copied onto it.
                    objEnvoi = new clsObjetEnvoi();
                    clsExercicesWSBLL objWSBLL = new clsExercicesWSBLL();
                    objEnvoi.OE_PARAM = item.OE_PARAM;
                    // objRetour is reused across items, so the OR_BOOLEEN read in the finally
                    // block reflects only the last SetValue call made before the loop ended or
                    // threw.
                    objRetour.SetValue(true, objWSBLL.pvgChargerDansDataSet(clsDonnee, objEnvoi) , "Opération effectuée avec succès !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read. An empty table yields one
                        // GNE0280 entry for this item instead of rows.
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow row in objRetour.OR_DATASET.Tables[0].Rows)
                            {

                                // Each row gets its own clsResultat marked SUCCESS, so the status
                                // is repeated on every entry of the list.
                                clsExercices Resultat = new clsExercices();
                                Resultat.clsResultat = new DTO.Common.clsResultat();
                                Resultat.id_exercice = row["id_exercice"].ToString();
                                Resultat.titre_exercice = row["titre_exercice"].ToString();
                                Resultat.id_sujet = row["id_sujet"].ToString();
                                Resultat.titre_exercice = row["titre_exercice"].ToString();
                                // created_at is turned into text under the fr-FR culture set above
                                // before pvgFormaterDate reformats it.
                                Resultat.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(row["created_at"].ToString());
                                Resultat.id_typeexamen = row["id_typeexamen"].ToString();
                                Resultat.libelle_typeexamen = row["libelle_typeexamen"].ToString();
                                Resultat.titre = row["titre"].ToString();
                                Resultat.libelleMatiere = row["libelleMatiere"].ToString();
                                Resultat.ex_media = row["ex_media"].ToString();
                                 // A non-empty media name is prefixed with the
                                 // URL_ROOT_DOSSIER_MEDIA setting with no separator added, so a
                                 // stored clip.mp4 with a root of media/ becomes media/clip.mp4. A
                                 // DBNull column converts to an empty string and stays empty, with
                                 // no prefix.
                                 if (Resultat.ex_media != "")
                                     Resultat.ex_media =    ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_MEDIA"] +    Resultat.ex_media;
                                 Resultat.id_examen = row["id_examen"].ToString();
                                Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Resultat.clsResultat.SL_RESULTAT = "TRUE";
                                Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vListeResultatObjet.Add(Resultat);
                            }
                        }
                        else
                        {
                            clsExercices Resultat = new clsExercices();
                            Resultat.clsResultat = new DTO.Common.clsResultat();
                            Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Resultat.clsResultat.SL_RESULTAT = "FALSE";
                            Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vListeResultatObjet.Add(Resultat);
                        }
                    }
                    else
                    {
                        // This branch produces the same GNE0280 entry as an empty table, so the
                        // caller sees the two cases alike.
                        clsExercices Resultat = new clsExercices();
                        Resultat.clsResultat = new DTO.Common.clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Resultat.clsResultat.SL_RESULTAT = "FALSE";
                        Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vListeResultatObjet.Add(Resultat);
                    }
                }

            }
            catch (SqlException e)
            {
                // Error entries set SL_RESULTAT and SL_MESSAGE but leave SL_CODEMESSAGE unset.
                // They are appended after any entries from items already processed.
                clsExercices Resultat = new clsExercices();
                Resultat.clsResultat = new DTO.Common.clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = e.Message;
                vListeResultatObjet.Add(Resultat);
            }
            catch (Exception e)
            {
                // Any other exception is reported the same way as a SqlException.
                clsExercices Resultat = new clsExercices();
                Resultat.clsResultat = new DTO.Common.clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = e.Message;
                vListeResultatObjet.Add(Resultat);
            }
            finally
            {
                // The flag passed is the negation of the last recorded OR_BOOLEEN, the same
                // convention pvgMajSousExercices uses. Unlike there, an exception on its own does
                // not change the flag passed.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return vListeResultatObjet;
        }
        /// <summary>
        /// Combo variant of pvgListeExercices with the same validation, transaction and status
        /// handling. It calls pvgChargerDansDataSetPourCombo and fills only id_exercice and
        /// titre_exercice, so those two columns are the only ones the query must return.
        /// </summary>
        public List<clsExercices> pvgListeExercicesCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsExercices> vListeResultatObjet = new List<clsExercices>();
            //formatter la date
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // Same validation pass as pvgListeExercices: the first bad item returns a single
            // GNE0001 entry before any transaction opens.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsExercices Resultat = new clsExercices();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExercices Resultat = new clsExercices();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet;
                }

            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    // The combo query receives only the item's OE_PARAM, through a fresh
                    // clsObjetEnvoi per item.
                    objEnvoi = new clsObjetEnvoi();
                    clsExercicesWSBLL objWSBLL = new clsExercicesWSBLL();
                    objEnvoi.OE_PARAM = item.OE_PARAM;
                    objRetour.SetValue(true, objWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objEnvoi), "Opération effectuée avec succès !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        // Each row of the first table becomes one entry; an empty table adds one
                        // GNE0280 entry for the item.
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow row in objRetour.OR_DATASET.Tables[0].Rows)
                            {

                                clsExercices Resultat = new clsExercices();
                                Resultat.clsResultat = new DTO.Common.clsResultat();
                                Resultat.id_exercice = row["id_exercice"].ToString();
                                Resultat.titre_exercice = row["titre_exercice"].ToString();
                                Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Resultat.clsResultat.SL_RESULTAT = "TRUE";
                                Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vListeResultatObjet.Add(Resultat);
                            }
                        }
                        else
                        {
                            clsExercices Resultat = new clsExercices();
                            Resultat.clsResultat = new DTO.Common.clsResultat();
                            Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Resultat.clsResultat.SL_RESULTAT = "FALSE";
                            Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vListeResultatObjet.Add(Resultat);
                        }
                    }
                    else
                    {
                        clsExercices Resultat = new clsExercices();
                        Resultat.clsResultat = new DTO.Common.clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Resultat.clsResultat.SL_RESULTAT = "FALSE";
                        Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vListeResultatObjet.Add(Resultat);
                    }
                }

            }
            catch (SqlException e)
            {
                // Error entries leave SL_CODEMESSAGE unset and are appended after the rows of
                // items already processed.
                clsExercices Resultat = new clsExercices();
                Resultat.clsResultat = new DTO.Common.clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = e.Message;
                vListeResultatObjet.Add(Resultat);
            }
            catch (Exception e)
            {
                clsExercices Resultat = new clsExercices();
                Resultat.clsResultat = new DTO.Common.clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = e.Message;
                vListeResultatObjet.Add(Resultat);
            }
            finally
            {
                // The flag passed is the negation of the last item's OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return vListeResultatObjet;
        }

        #endregion
        #region Séries
        /// <summary>
        /// CRUD Séries
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns>Message Erreur ou Succès</returns>
        public clsSeries pvgMajSousExercices(List<clsSeries> Objets)
        {
            // Returns one clsSeries rather than a list. It is the first validation failure, or the
            // first exception, or the first successful item, or else a GNE0001 Objets entry when
            // none of these exist.
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsSeries> vListeResultatObjet = new List<clsSeries>();
            //formatter la date
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // Validates all items before any write and stops at the first failure. Required fields
            // depend on TYPEOPERATION: 0 needs libelle and the four top_ fields, 1 needs those
            // plus id_serie, and 2 needs only id_serie. Any other value needs just clsObjetEnvoi
            // and TYPEOPERATION.
            foreach (clsSeries item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsSeries Resultat = new clsSeries();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vListeResultatObjet.Add(Resultat);
                    // A validation failure is the sole element of a one-item list, so index 0 is
                    // that failure.
                    return vListeResultatObjet[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSeries Resultat = new clsSeries();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet[0];
                }

                // Checks run in a fixed order, so for an item with TYPEOPERATION 1 that lacks both
                // id_serie and libelle, the message names id_serie.
                if (string.IsNullOrEmpty(item.id_serie)
                    &&
                (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2")
                    )
                {
                    clsSeries Resultat = new clsSeries();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_serie";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet[0];
                }


                // libelle is required only for TYPEOPERATION 0 and 1; with 2, an empty libelle
                // passes.
                if (string.IsNullOrEmpty(item.libelle)
                    &&
                (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    clsSeries Resultat = new clsSeries();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet[0];
                }


                // The four top_ checks follow the same 0-or-1 rule as libelle. Values are only
                // tested for emptiness, never for their content.
                if (string.IsNullOrEmpty(item.top_seconde)
                    &&
                (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    clsSeries Resultat = new clsSeries();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_seconde";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet[0];
                }


                if (string.IsNullOrEmpty(item.top_premiere)
                     &&
                (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    clsSeries Resultat = new clsSeries();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_premiere";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet[0];
                }


                if (string.IsNullOrEmpty(item.top_actif)
                    &&
                (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    clsSeries Resultat = new clsSeries();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet[0];
                }

                if (string.IsNullOrEmpty(item.top_terminale)
                    &&
                (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    clsSeries Resultat = new clsSeries();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_terminale";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet[0];
                }

            }

            // vlbErreur records that an exception occurred, because objRetour alone may still hold
            // a successful outcome from an earlier item.
            bool vlbErreur = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsSeries item in Objets)
                {
                    // objEnvoi is recreated empty for each item. The series data travels in objBOJ
                    // instead, including the TYPEOPERATION copied from the item's clsObjetEnvoi.
                    objEnvoi = new clsObjetEnvoi();
                    clsSeriesWSBLL objWSBLL = new clsSeriesWSBLL();
                    BOJ.clsSeries objBOJ = new BOJ.clsSeries();
                    objBOJ.id_serie = item.id_serie;
                    objBOJ.top_seconde = item.top_seconde;
                    objBOJ.libelle = item.libelle;
                    objBOJ.top_seconde = item.top_seconde;
                    objBOJ.top_premiere = item.top_premiere;
                    objBOJ.top_actif = item.top_actif;
                    objBOJ.top_terminale = item.top_terminale;
                    objBOJ.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    // pvgMiseajour receives the shared clsDonnee, so every item's write runs
                    // inside the transaction opened above.
                    objRetour.SetValue(true, objWSBLL.pvgMiseajour(clsDonnee, objBOJ, objEnvoi), "Opération effectuée avec succès !!!");
                    // A success entry is added for each item whose OR_BOOLEEN is true. An item
                    // with a false flag adds no entry and the loop moves on to the next item.
                    if (objRetour.OR_BOOLEEN)
                    {
                        clsSeries Resultat = new clsSeries();
                        Resultat.clsResultat = new DTO.Common.clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        Resultat.clsResultat.SL_RESULTAT = "TRUE";
                        Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        vListeResultatObjet.Add(Resultat);
                    }
                }


            }
            catch (SqlException e)
            {
                // The error entry is placed at index 0, so the caller receives it even if an
                // earlier series already succeeded.
                vlbErreur = true;
                clsSeries Resultat = new clsSeries();
                Resultat.clsResultat = new DTO.Common.clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = e.Message;
                vListeResultatObjet.Insert(0, Resultat);
            }
            catch (Exception e)
            {
                // Other exceptions are handled like a SqlException: flagged in vlbErreur and
                // placed at index 0.
                vlbErreur = true;
                clsSeries Resultat = new clsSeries();
                Resultat.clsResultat = new DTO.Common.clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = e.Message;
                vListeResultatObjet.Insert(0, Resultat);
            }
            finally
            {
                // Closed according to the outcome recorded for the last series processed, and
                // rolled back if any series raised an exception.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN || vlbErreur);
            }
            // Index 0 is the error if one occurred, otherwise the first success.
            return vListeResultatObjet.Count > 0 ? vListeResultatObjet[0] : new clsSeries { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        /// <summary>
        /// Liste des séries 
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns>liste des séries</returns>
        public List<clsSeries> pvgListeSousExercices(List<clsObjetEnvoiListe> Objets)
        {
            // Same flow as pvgListeExercices, applied to series through clsSeriesWSBLL. Each item
            // yields one DTO per row of the first table, or a GNE0280 entry when it returns no
            // rows, and error entries are appended after earlier results.
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;
            List<clsSeries> vListeResultatObjet = new List<clsSeries>();
            //formatter la date
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // All items are validated before the transaction opens. The first missing
            // clsObjetEnvoi or TYPEOPERATION returns one GNE0001 entry, and nothing is queried.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsSeries Resultat = new clsSeries();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSeries Resultat = new clsSeries();
                    Resultat.clsResultat = new DTO.Common.clsResultat();
                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vListeResultatObjet.Add(Resultat);
                    return vListeResultatObjet;
                }

            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    objEnvoi = new clsObjetEnvoi();
                    clsSeriesWSBLL objWSBLL = new clsSeriesWSBLL();
                    // Only the item's OE_PARAM reaches the business layer.
                    objEnvoi.OE_PARAM = item.OE_PARAM;
                    objRetour.SetValue(true, objWSBLL.pvgChargerDansDataSet(clsDonnee, objEnvoi), "Opération effectuée avec succès !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (System.Data.DataRow row in objRetour.OR_DATASET.Tables[0].Rows)
                            {

                                clsSeries Resultat = new clsSeries();
                                Resultat.clsResultat = new DTO.Common.clsResultat();
                                // Flags such as top_actif are copied as text through ToString, so
                                // a DBNull column becomes an empty string rather than null.
                                Resultat.id_serie = row["id_serie"].ToString();
                                Resultat.top_seconde = row["top_seconde"].ToString();
                                Resultat.libelle = row["libelle"].ToString();
                                Resultat.top_seconde = row["top_seconde"].ToString();
                                Resultat.top_premiere = row["top_premiere"].ToString();
                                Resultat.top_actif = row["top_actif"].ToString();
                                Resultat.top_terminale = row["top_terminale"].ToString();
                                Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Resultat.clsResultat.SL_RESULTAT = "TRUE";
                                Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vListeResultatObjet.Add(Resultat);
                            }
                        }
                        else
                        {
                            clsSeries Resultat = new clsSeries();
                            Resultat.clsResultat = new DTO.Common.clsResultat();
                            Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Resultat.clsResultat.SL_RESULTAT = "FALSE";
                            Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vListeResultatObjet.Add(Resultat);
                        }
                    }
                    else
                    {
                        clsSeries Resultat = new clsSeries();
                        Resultat.clsResultat = new DTO.Common.clsResultat();
                        Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Resultat.clsResultat.SL_RESULTAT = "FALSE";
                        Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vListeResultatObjet.Add(Resultat);
                    }
                }

            }
            catch (SqlException e)
            {
                // SL_CODEMESSAGE is left unset on exception entries, which are appended after the
                // rows of items already processed.
                clsSeries Resultat = new clsSeries();
                Resultat.clsResultat = new DTO.Common.clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = e.Message;
                vListeResultatObjet.Add(Resultat);
            }
            catch (Exception e)
            {
                clsSeries Resultat = new clsSeries();
                Resultat.clsResultat = new DTO.Common.clsResultat();
                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = e.Message;
                vListeResultatObjet.Add(Resultat);
            }
            finally
            {
                // The flag passed is the negation of the last item's OR_BOOLEEN, as in the
                // exercise listings.
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            return vListeResultatObjet;
        }
        #endregion
    }
}
