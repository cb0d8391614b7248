/*
 * Provides three service operations on exam records: one writes a batch of exams and two read
 * exams into lists. Each operation loads two application settings into the shared clsDonnee object
 * and switches the current thread to the fr-FR culture. It then checks every request item before
 * touching the database. After that, all its clsExamenWSBLL calls run in one transaction, opened
 * with pvgDemarrerTransaction and closed in a finally block with pvgTerminerTransaction. One
 * clsObjetRetour is reused across each loop, so the flag passed to pvgTerminerTransaction depends
 * on the last call made. Errors are never thrown to the caller; they come back as DTOs whose
 * clsResultat holds SL_RESULTAT "FALSE" and a message.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        //---------------------------------------Examen--------------------------------------
        public TelnoVex.DTO.clsExamen pvgMajExamen(List<TelnoVex.DTO.clsExamen> Objets)
        {
            // Writes each exam of the batch through clsExamenWSBLL.pvgMiseajour and returns one
            // DTO for the whole batch. On a validation failure this is the error for the first bad
            // field of the first bad item; otherwise it is the last entry added to mListeObjets.
            // mobjetRetour is declared outside the try so that the finally block can read
            // OR_BOOLEEN.
            clsObjetRetour mobjetRetour = new clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi mobjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
            // The two settings are copied onto clsDonnee, which is handed to every business-layer
            // call below. The mobjetEnvoi built here is replaced inside the write loop, so only
            // clsDonnee carries these values to pvgMiseajour.
            mobjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            mobjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = mobjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = mobjetEnvoi.OE_X;

            List<TelnoVex.DTO.clsExamen> mListeObjets = new List<TelnoVex.DTO.clsExamen>();
            // This culture governs the DateTime.Parse calls in the write loop, so date strings are
            // read in the French day-first order. The setting stays on the thread after the method
            // returns.
            System.Globalization.CultureInfo myCultureInfo = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCultureInfo;
            // This validation pass covers the whole batch before any transaction is opened. The
            // first item that fails a check ends the method, so one bad item rejects the batch and
            // nothing is written.
            foreach (TelnoVex.DTO.clsExamen item in Objets)
            {
                // Checks run in a fixed order and only the first failure is reported, so a caller
                // fixing errors one at a time sees them in this sequence.
                if (item.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    mListeObjets.Add(mobjet);
                    // The list is still empty at this point, so index 0 is the error object just
                    // added.
                    return mListeObjets[0];
                }
                else if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (String.IsNullOrEmpty(item.id_examen) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_examen";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.id_utilisateur) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur ou top_secondaire ou top_superieur";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.se_codessission) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! se_codessission ";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.id_pays) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_pays";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.id_typeexamen) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_typeexamen";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.titre) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! titre";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.description) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! description";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.date_debut) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_debut";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.id_niveau) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_niveau";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.id_serie) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_serie";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.date_fin) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_fin";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.montant) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.duree) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! duree";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.point_total) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! point_total";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.top_actif) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
                else if (string.IsNullOrEmpty(item.created_at) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    mListeObjets.Add(mobjet);
                    return mListeObjets[0];
                }
            }
            // vlbTermine becomes true only when the write loop finishes without an exception,
            // letting the finally block tell a completed pass from an interrupted one.
            bool vlbTermine = false;
            try
            {
                // Every item of the batch is written inside this single transaction, which the
                // finally block closes.
                clsDonnee.pvgDemarrerTransaction();
                foreach (TelnoVex.DTO.clsExamen item in Objets)
                {
                    // Each item gets a fresh clsObjetEnvoi, so the configured values set earlier
                    // are not in the object passed to pvgMiseajour; those reach it through
                    // clsDonnee.
                    mobjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsExamenWSBLL mclsExamenWSBLL = new clsExamenWSBLL();
                    TelnoVex.BOJ.clsExamen mclsExamen = new TelnoVex.BOJ.clsExamen();
                    mclsExamen.id_examen = item.id_examen;
                    mclsExamen.id_utilisateur = item.id_utilisateur;
                    mclsExamen.se_codessission = item.se_codessission;
                    mclsExamen.id_pays = item.id_pays;
                    mclsExamen.id_typeexamen = item.id_typeexamen;
                    mclsExamen.description = item.description;
                    mclsExamen.titre = item.titre;
                    // For TYPEOPERATION values other than "0" and "1", dates were not required, so
                    // an empty string skips parsing and leaves the BOJ date field unassigned.
                    if (!string.IsNullOrEmpty(item.date_debut))
                        mclsExamen.date_debut = DateTime.Parse(item.date_debut);
                    mclsExamen.id_niveau = item.id_niveau;
                    mclsExamen.id_serie = item.id_serie;
                    if (!string.IsNullOrEmpty(item.date_fin))
                        mclsExamen.date_fin = DateTime.Parse(item.date_fin);
                    mclsExamen.montant = item.montant;
                    mclsExamen.duree = item.duree;
                    mclsExamen.point_total = item.point_total;
                    mclsExamen.top_actif = item.top_actif;
                    if (!string.IsNullOrEmpty(item.created_at))
                        mclsExamen.created_at = DateTime.Parse(item.created_at);
                    // TYPEOPERATION is copied onto the BOJ object handed to pvgMiseajour; the
                    // DTO's clsObjetEnvoi itself is not forwarded.
                    mclsExamen.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    // The result of pvgMiseajour is stored in mobjetRetour with a success message.
                    // mobjetRetour is overwritten for each item, so after the loop it holds only
                    // the last item's outcome.
                    mobjetRetour.SetValue(true, mclsExamenWSBLL.pvgMiseajour(clsDonnee, mclsExamen, mobjetEnvoi), "Opération effectuée avec succès !!!");
                    // An item whose OR_BOOLEEN is false adds nothing to the list and the loop goes
                    // on to the next item; no error DTO is produced for it.
                    if (mobjetRetour.OR_BOOLEEN)
                    {
                        TelnoVex.DTO.clsExamen mclsExamenDTO = new TelnoVex.DTO.clsExamen();
                        mclsExamenDTO.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                        mclsExamenDTO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        mclsExamenDTO.clsResultat.SL_RESULTAT = "TRUE";
                        mclsExamenDTO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        mListeObjets.Add(mclsExamenDTO);
                    }
                }
                vlbTermine = true;
            }
            catch (SqlException mex)
            {
                // A database error stops the loop at the failing item. This error DTO has no
                // SL_CODEMESSAGE and, being added last, is the object returned.
                TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                mobjet.clsResultat.SL_RESULTAT = "FALSE";
                mobjet.clsResultat.SL_MESSAGE = mex.Message;
                mListeObjets.Add(mobjet);
            }
            catch (Exception ex)
            {
                // Any other exception, including a FormatException from DateTime.Parse, is
                // reported the same way with its own message.
                TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                mobjet.clsResultat.SL_RESULTAT = "FALSE";
                mobjet.clsResultat.SL_MESSAGE = ex.Message;
                mListeObjets.Add(mobjet);
            }
            finally
            {
                // The flag is true when an exception interrupted the loop or the last pvgMiseajour
                // result had OR_BOOLEEN false. A failed earlier item followed by a successful last
                // item gives false.
                clsDonnee.pvgTerminerTransaction(!vlbTermine || !mobjetRetour.OR_BOOLEEN);
            }
            // Returns the last entry: the success DTO of the last item written successfully, or
            // the exception's error DTO. The fallback applies when the list is empty: an empty
            // batch, or every item returning OR_BOOLEEN false without an exception. For example,
            // three items where only the third returns false give the second item's success DTO.
            return mListeObjets.Count > 0 ? mListeObjets[mListeObjets.Count - 1] : new TelnoVex.DTO.clsExamen { clsResultat = new TelnoVex.DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Runs one query per request item through clsExamenWSBLL.pvgChargerDansDataSet and joins
        /// the results into a single list. Each item adds either one DTO per returned row or a
        /// single "Aucun élément trouvé" marker. For example, two items returning 3 rows and 0 rows
        /// give 4 entries, the last being the GNE0280 marker.
        /// </summary>
        public List<TelnoVex.DTO.clsExamen> pvgListeExamen(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour mobjetRetour = new clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi mobjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
            // The setup matches pvgMajExamen: the settings go onto clsDonnee and the fr-FR culture
            // applies to this thread.
            mobjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            mobjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = mobjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = mobjetEnvoi.OE_X;

            List<TelnoVex.DTO.clsExamen> mListeObjets = new List<TelnoVex.DTO.clsExamen>();
            System.Globalization.CultureInfo myCultureInfo = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCultureInfo;
            // Only clsObjetEnvoi and TYPEOPERATION are checked here, so any non-empty
            // TYPEOPERATION passes.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    mListeObjets.Add(mobjet);
                    // On a validation failure the returned list holds only this one error DTO, and
                    // no query has run.
                    return mListeObjets;
                }
                else if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    mListeObjets.Add(mobjet);
                    return mListeObjets;
                }
            }
            try
            {
                // All queries for the request items run inside this one transaction, which the
                // finally block closes.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    mobjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsExamenWSBLL mclsExamenWSBLL = new clsExamenWSBLL();
                    // OE_PARAM is the only per-item value copied from the request into the object
                    // passed to pvgChargerDansDataSet.
                    mobjetEnvoi.OE_PARAM = item.OE_PARAM;

                    // mobjetRetour is reused for every item, so its OR_BOOLEEN after the loop
                    // reflects only the last query.
                    mobjetRetour.SetValue(true, mclsExamenWSBLL.pvgChargerDansDataSet(clsDonnee, mobjetEnvoi), "Opération effectuée avec succès !!!");
                    if (mobjetRetour.OR_BOOLEEN)
                    {
                        // Indexing Tables[0] on a DataSet with no tables throws, and the generic
                        // catch reports it as a FALSE entry.
                        if (mobjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one DTO marked SUCCESS. Values are read with
                            // ToString, so a NULL column (DBNull) yields an empty string. A column
                            // missing from the result throws ArgumentException, which is caught
                            // below.
                            foreach (DataRow ldrw in mobjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                                mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                                mobjet.id_examen = ldrw["id_examen"].ToString();
                                mobjet.id_utilisateur = ldrw["id_utilisateur"].ToString();
                                mobjet.se_codessission = ldrw["se_codessission"].ToString();
                                mobjet.se_libellessession = ldrw["se_libellessession"].ToString();
                                mobjet.id_pays = ldrw["id_pays"].ToString();
                                mobjet.id_typeexamen = ldrw["id_typeexamen"].ToString();
                                mobjet.description = ldrw["description"].ToString();
                                mobjet.titre = ldrw["titre"].ToString();
                                // Date columns are reformatted through
                                // clsDate.ClasseDate.pvgFormaterDate. montant, duree and
                                // point_total keep the text that ToString gives under the fr-FR
                                // culture.
                                mobjet.date_debut = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(ldrw["date_debut"].ToString());
                                mobjet.id_niveau = ldrw["id_niveau"].ToString();
                                mobjet.id_serie = ldrw["id_serie"].ToString();
                                mobjet.date_fin = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(ldrw["date_fin"].ToString());
                                mobjet.montant = ldrw["montant"].ToString();
                                mobjet.duree = ldrw["duree"].ToString();
                                mobjet.point_total = ldrw["point_total"].ToString();
                                mobjet.top_actif = ldrw["top_actif"].ToString();
                                mobjet.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(ldrw["created_at"].ToString());
                                mobjet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                mobjet.clsResultat.SL_RESULTAT = "TRUE";
                                mobjet.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                mListeObjets.Add(mobjet);
                            }
                        }
                        else
                        {
                            // An empty result adds one GNE0280 marker for this item, and the loop
                            // continues with the next item.
                            TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                            mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                            mobjet.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            mobjet.clsResultat.SL_RESULTAT = "FALSE";
                            mobjet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            mListeObjets.Add(mobjet);
                        }
                    }
                    else
                    {
                        // The same GNE0280 marker is used when OR_BOOLEEN is false, so a caller
                        // cannot tell an unsuccessful call from an empty result by the code alone.
                        TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                        mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                        mobjet.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        mobjet.clsResultat.SL_RESULTAT = "FALSE";
                        mobjet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        mListeObjets.Add(mobjet);
                    }
                }
            }
            catch (SqlException mex)
            {
                // An exception ends the loop. Entries already added for earlier items stay in the
                // list, and this error DTO, without SL_CODEMESSAGE, is appended after them.
                TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                mobjet.clsResultat.SL_RESULTAT = "FALSE";
                mobjet.clsResultat.SL_MESSAGE = mex.Message;
                mListeObjets.Add(mobjet);
            }
            catch (Exception ex)
            {
                TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                mobjet.clsResultat.SL_RESULTAT = "FALSE";
                mobjet.clsResultat.SL_MESSAGE = ex.Message;
                mListeObjets.Add(mobjet);
            }
            finally
            {
                // There is no completion flag here, so the argument depends only on the last
                // OR_BOOLEEN set before the loop ended. An exception raised after a successful
                // call still passes false.
                clsDonnee.pvgTerminerTransaction(!mobjetRetour.OR_BOOLEEN);
            }
            // An empty Objets list gives an empty result list, after a transaction has been opened
            // and closed.
            return mListeObjets;
        }

        /// <summary>
        /// Follows the same flow as pvgListeExamen, but each item is loaded through
        /// pvgChargerDansDataSetExamenEncours, and montant is turned into a number and back before
        /// it is returned.
        /// </summary>
        public List<TelnoVex.DTO.clsExamen> pvgListeExamenEncours(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour mobjetRetour = new clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi mobjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
            mobjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            mobjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = mobjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = mobjetEnvoi.OE_X;

            List<TelnoVex.DTO.clsExamen> mListeObjets = new List<TelnoVex.DTO.clsExamen>();
            System.Globalization.CultureInfo myCultureInfo = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCultureInfo;
            // Validation matches pvgListeExamen: a missing clsObjetEnvoi or an empty TYPEOPERATION
            // returns a list holding only that error, before any query.
            foreach (clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    mListeObjets.Add(mobjet);
                    return mListeObjets;
                }
                else if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                    mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    mobjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    mobjet.clsResultat.SL_RESULTAT = "FALSE";
                    mobjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    mListeObjets.Add(mobjet);
                    return mListeObjets;
                }
            }
            try
            {
                // One transaction spans the queries for all request items and is closed in the
                // finally block.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe item in Objets)
                {
                    mobjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsExamenWSBLL mclsExamenWSBLL = new clsExamenWSBLL();
                    mobjetEnvoi.OE_PARAM = item.OE_PARAM;

                    // As in pvgListeExamen, only the last item's OR_BOOLEEN remains in
                    // mobjetRetour when the finally block runs.
                    mobjetRetour.SetValue(true, mclsExamenWSBLL.pvgChargerDansDataSetExamenEncours(clsDonnee, mobjetEnvoi), "Opération effectuée avec succès !!!");
                    if (mobjetRetour.OR_BOOLEEN)
                    {
                        if (mobjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ldrw in mobjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                                mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                                mobjet.id_examen = ldrw["id_examen"].ToString();
                                mobjet.id_utilisateur = ldrw["id_utilisateur"].ToString();
                                mobjet.se_codessission = ldrw["se_codessission"].ToString();
                                mobjet.se_libellessession = ldrw["se_libellessession"].ToString();
                                mobjet.id_pays = ldrw["id_pays"].ToString();
                                mobjet.id_typeexamen = ldrw["id_typeexamen"].ToString();
                                mobjet.description = ldrw["description"].ToString();
                                mobjet.titre = ldrw["titre"].ToString();
                                mobjet.date_debut = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(ldrw["date_debut"].ToString());
                                mobjet.id_niveau = ldrw["id_niveau"].ToString();
                                mobjet.id_serie = ldrw["id_serie"].ToString();
                                mobjet.date_fin = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(ldrw["date_fin"].ToString());
                                // montant goes through Double.Parse and back to a string, both
                                // under the fr-FR culture. A cell whose text is "12,50" becomes
                                // 12.5 and then "12,5", so trailing zeros are dropped. An empty
                                // cell, which DBNull gives, makes Double.Parse throw a
                                // FormatException. The generic catch then appends a FALSE entry,
                                // and the remaining rows and items are skipped.
                                mobjet.montant = Double.Parse(ldrw["montant"].ToString()).ToString();
                                mobjet.duree = ldrw["duree"].ToString();
                                mobjet.point_total = ldrw["point_total"].ToString();
                                mobjet.top_actif = ldrw["top_actif"].ToString();
                                mobjet.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(ldrw["created_at"].ToString());
                                mobjet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                mobjet.clsResultat.SL_RESULTAT = "TRUE";
                                mobjet.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                mListeObjets.Add(mobjet);
                            }
                        }
                        else
                        {
                            // When an item returns no rows, one GNE0280 marker is added and the
                            // loop moves to the next item.
                            TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                            mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                            mobjet.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            mobjet.clsResultat.SL_RESULTAT = "FALSE";
                            mobjet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            mListeObjets.Add(mobjet);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN produces the same marker as an empty result.
                        TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                        mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                        mobjet.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        mobjet.clsResultat.SL_RESULTAT = "FALSE";
                        mobjet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        mListeObjets.Add(mobjet);
                    }
                }
            }
            catch (SqlException mex)
            {
                // A database error keeps the entries added so far and appends a FALSE entry
                // without SL_CODEMESSAGE.
                TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                mobjet.clsResultat.SL_RESULTAT = "FALSE";
                mobjet.clsResultat.SL_MESSAGE = mex.Message;
                mListeObjets.Add(mobjet);
            }
            catch (Exception ex)
            {
                // Any other exception, including the FormatException from the montant conversion,
                // is reported here with its message.
                TelnoVex.DTO.clsExamen mobjet = new TelnoVex.DTO.clsExamen();
                mobjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                mobjet.clsResultat.SL_RESULTAT = "FALSE";
                mobjet.clsResultat.SL_MESSAGE = ex.Message;
                mListeObjets.Add(mobjet);
            }
            finally
            {
                // The argument reflects only the last OR_BOOLEEN; an exception by itself does not
                // change it.
                clsDonnee.pvgTerminerTransaction(!mobjetRetour.OR_BOOLEEN);
            }
            // The list can mix row DTOs, GNE0280 markers and one trailing exception entry, so
            // callers need to check clsResultat on each element.
            return mListeObjets;
        }


    }
}
