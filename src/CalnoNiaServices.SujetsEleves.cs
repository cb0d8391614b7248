/*
 * Exposes service operations that list exam-student and subject-student records and apply changes
 * to subject-student records through pvgMiseajour. Every operation follows the same path.
 * Configuration values are pushed into the shared clsDonnee context and the thread culture is set
 * to fr-FR. Every incoming item is then validated before any database work, and only after that is
 * a transaction opened around calls into the WSBLL layer. Results come back as DTO objects whose
 * clsResultat carries SL_CODEMESSAGE, SL_RESULTAT and SL_MESSAGE, so exceptions raised during
 * database work are reported in the payload rather than thrown. Once opened, the transaction is
 * closed in a finally block with a flag derived from the outcome.
 */
#region Using Directives

using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.ServiceModel;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.BOJ;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System.Configuration;
using System.Threading;
using Newtonsoft.Json;
using CrystalDecisions.Shared;
using clsExamen_eleve = TelnoVex.DTO.clsExamen_eleve;
using clsSujets_eleves = TelnoVex.DTO.clsSujets_eleves;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

#endregion

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region Examen_eleve

        #region Combo

        /// <summary>
        /// Loads combo data for exam-student records. For each entry, its OE_PARAM is passed to the
        /// BLL combo loader, and every row of the first table becomes one result carrying only
        /// id_examen_eleve. An entry whose query returns no rows yields one GNE0280 item instead.
        /// For example, with two entries where the first returns three rows and the second none,
        /// the caller gets four items: three SUCCESS and one GNE0280. Objets must not be null,
        /// because the validation loop enumerates it before the try block.
        /// </summary>
        public List<clsExamen_eleve> pvgListeExamenEleveCombo(List<clsObjetEnvoiListe> Objets)
        {
            // objObjetRetour is reused across all loop iterations, and the finally block reads its
            // last OR_BOOLEEN to choose the flag passed when ending the transaction.
            clsObjetRetour objObjetRetour = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();

            // OE_D and OE_X come from the application settings and reach the data layer only
            // through clsDonnee below; the per-entry send objects created later carry OE_PARAM
            // alone.
            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is held outside this method and used by every operation here, so these
            // assignments are repeated at the start of each method before it touches the database.
            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsExamen_eleve> ObjetResult = new List<clsExamen_eleve>();

            // The fr-FR culture is applied to the current thread, so culture-sensitive formatting
            // and parsing in this call, and in the layers it calls, follow French conventions.
            System.Globalization.CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            #region verification

            // Validation covers all entries before the transaction starts, so a single bad entry
            // anywhere in the list rejects the whole request with one GNE0001 item and no database
            // work is done.
            foreach (clsObjetEnvoiListe ObjetEnvoiListe in Objets)
            {
                // A missing clsObjetEnvoi is checked first because the TYPEOPERATION test below
                // dereferences it.
                if(ObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsExamen_eleve objexamen_eleveResult = new clsExamen_eleve();
                    objexamen_eleveResult.clsResultat = new clsResultat();

                    objexamen_eleveResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objexamen_eleveResult.clsResultat.SL_RESULTAT = "FALSE";
                    objexamen_eleveResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    ObjetResult.Add(objexamen_eleveResult);
                    return ObjetResult;
                }

                // TYPEOPERATION only has to be non-empty here; its value is not used further in
                // this method.
                if (string.IsNullOrEmpty(ObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsExamen_eleve objexamen_eleveResult = new clsExamen_eleve();
                    objexamen_eleveResult.clsResultat = new clsResultat();

                    objexamen_eleveResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objexamen_eleveResult.clsResultat.SL_RESULTAT = "FALSE";
                    objexamen_eleveResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    ObjetResult.Add(objexamen_eleveResult);
                    return ObjetResult;
                }
            }
            #endregion

            try
            {
                // The transaction opens only after validation passes. An empty Objets list still
                // opens and ends it, and the method returns an empty result list.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe ObjetEnvoiListe in Objets)
                {
                    // A fresh send object per entry keeps one entry's OE_PARAM from carrying over
                    // into the next call.
                    objObjetEnvoi = new clsObjetEnvoi();

                    clsExamen_eleveWSBLL objExamen_eleveWSBLL = new clsExamen_eleveWSBLL();

                    objObjetEnvoi.OE_PARAM = ObjetEnvoiListe.OE_PARAM;

                    // If the BLL call throws, SetValue is skipped for this entry and the loop
                    // stops. Results already added for earlier entries stay in the list ahead of
                    // the error item.
                    objObjetRetour.SetValue(true, objExamen_eleveWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (objObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read, so the loader must
                        // return at least one table; otherwise the indexer throws and the general
                        // catch reports it.
                        if (objObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dtrValue in objObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsExamen_eleve objexamen_eleveResult = new clsExamen_eleve();
                                objexamen_eleveResult.clsResultat = new clsResultat();

                                // Combo rows expose only the identifier, and a DBNull value
                                // becomes an empty string through ToString.
                                objexamen_eleveResult.id_examen_eleve = dtrValue["id_examen_eleve"].ToString();

                                objexamen_eleveResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objexamen_eleveResult.clsResultat.SL_RESULTAT = "TRUE";
                                objexamen_eleveResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                ObjetResult.Add(objexamen_eleveResult);
                            }
                        }
                        else
                        {
                            clsExamen_eleve objexamen_eleveResult = new clsExamen_eleve();
                            objexamen_eleveResult.clsResultat = new clsResultat();

                            // GNE0280 marks an entry whose query returned no rows. It is reported
                            // per entry, so results for the other entries are still returned
                            // alongside it.
                            objexamen_eleveResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objexamen_eleveResult.clsResultat.SL_RESULTAT = "FALSE";
                            objexamen_eleveResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            ObjetResult.Add(objexamen_eleveResult);
                        }
                    }
                    else
                    {
                        clsExamen_eleve objexamen_eleveResult = new clsExamen_eleve();
                        objexamen_eleveResult.clsResultat = new clsResultat();

                        // The same GNE0280 item is produced when OR_BOOLEEN is false, so an empty
                        // result and an unsuccessful load yield identical items.
                        objexamen_eleveResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objexamen_eleveResult.clsResultat.SL_RESULTAT = "FALSE";
                        objexamen_eleveResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        ObjetResult.Add(objexamen_eleveResult);
                    }
                }
            }
            catch (SqlException ex)
            {
                // SqlException is caught ahead of the general handler, but both produce the same
                // item: SL_RESULTAT FALSE with the exception message, and SL_CODEMESSAGE left at
                // its default.
                clsExamen_eleve objexamen_eleveResult = new clsExamen_eleve();
                objexamen_eleveResult.clsResultat = new clsResultat();

                objexamen_eleveResult.clsResultat.SL_RESULTAT = "FALSE";
                objexamen_eleveResult.clsResultat.SL_MESSAGE = ex.Message;

                ObjetResult.Add(objexamen_eleveResult);
            }
            catch (Exception ex)
            {
                clsExamen_eleve objexamen_eleveResult = new clsExamen_eleve();
                objexamen_eleveResult.clsResultat = new clsResultat();

                objexamen_eleveResult.clsResultat.SL_RESULTAT = "FALSE";
                objexamen_eleveResult.clsResultat.SL_MESSAGE = ex.Message;

                ObjetResult.Add(objexamen_eleveResult);
            }
            finally
            {
                // The argument is the negation of the last OR_BOOLEEN seen. If no entry was
                // processed, it reflects the initial state of the new clsObjetRetour.
                clsDonnee.pvgTerminerTransaction(!objObjetRetour.OR_BOOLEEN);
            }
            return ObjetResult;
        }

        #endregion Combo

        #endregion Examen_eleve

        #region Sujets_eleves

        #region maj

        /// <summary>
        /// Applies a batch of subject-student changes through pvgMiseajour inside one transaction
        /// and returns a single result, the last entry of the internal list. For example, three
        /// valid entries that all succeed produce three SUCCESS items, and the third is returned.
        /// If the third throws, the list holds two SUCCESS items plus the error item, and the error
        /// is returned.
        /// </summary>
        public clsSujets_eleves pvgMajSujetsEleves(List<clsSujets_eleves> Objets)
        {
            clsObjetRetour objObjetRetour = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();

            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;
            
            List<clsSujets_eleves> ObjetResult = new List<clsSujets_eleves>();

            System.Globalization.CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            #region verification

            // Required fields depend on TYPEOPERATION. "0" needs id_sujet, id_utilisateur,
            // top_compo and created_at; "1" needs those plus id_sujet_eleve; "2" needs only
            // id_sujet_eleve. Any other non-empty value passes with just clsObjetEnvoi and
            // TYPEOPERATION present. The first failing entry stops validation, and its single
            // error item is returned.
            foreach (clsSujets_eleves ObjetEnvoi in Objets)
            {
                if(ObjetEnvoi.clsObjetEnvoi == null)
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    ObjetResult.Add(objsujets_elevesResult);
                    // Validation failures return index 0, which is the only item in the list at
                    // this point.
                    return ObjetResult[0];
                }

                if (string.IsNullOrEmpty(ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    ObjetResult.Add(objsujets_elevesResult);
                    return ObjetResult[0];
                }

                if (string.IsNullOrEmpty(ObjetEnvoi.id_sujet_eleve) && (ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1" || ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_sujet_eleve";

                    ObjetResult.Add(objsujets_elevesResult);
                    return ObjetResult[0];
                }

                if (string.IsNullOrEmpty(ObjetEnvoi.id_sujet) && (ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_sujet ou top_secondaire ou top_superieur";

                    ObjetResult.Add(objsujets_elevesResult);
                    return ObjetResult[0];
                }

                if (string.IsNullOrEmpty(ObjetEnvoi.id_utilisateur) && (ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";

                    ObjetResult.Add(objsujets_elevesResult);
                    return ObjetResult[0];
                }

                if (string.IsNullOrEmpty(ObjetEnvoi.top_compo) && (ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_compo";

                    ObjetResult.Add(objsujets_elevesResult);
                    return ObjetResult[0];
                }

                // created_at is only checked for presence here. Its format is parsed later inside
                // the try, so a malformed value is reported by the general catch rather than as
                // GNE0001.
                if (string.IsNullOrEmpty(ObjetEnvoi.created_at) && (ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "0" || ObjetEnvoi.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";

                    ObjetResult.Add(objsujets_elevesResult);
                    return ObjetResult[0];
                }
            }
            #endregion

            // vlbErreur starts true and is cleared only after every entry has been processed. Any
            // exception thrown mid-batch therefore makes the finally block pass true, even if
            // earlier updates succeeded.
            bool vlbErreur = true;

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsSujets_eleves objSujets_eleves in Objets)
                {
                    // The send object passed to pvgMiseajour is new and empty for each entry; the
                    // record data travels in the BOJ object built next.
                    objObjetEnvoi = new clsObjetEnvoi();

                    clsSujets_elevesWSBLL objSujets_elevesWSBLL = new clsSujets_elevesWSBLL();
                    // The DTO carries all values as strings. They are copied field by field into
                    // the BOJ type, whose created_at takes the parsed DateTime.
                    TelnoVex.BOJ.clsSujets_eleves objectSujets_eleves = new TelnoVex.BOJ.clsSujets_eleves();

                    objectSujets_eleves.id_sujet_eleve = objSujets_eleves.id_sujet_eleve;
                    objectSujets_eleves.id_sujet = objSujets_eleves.id_sujet;
                    objectSujets_eleves.id_utilisateur = objSujets_eleves.id_utilisateur;
                    objectSujets_eleves.top_compo = objSujets_eleves.top_compo;
                    // DateTime.Parse uses the fr-FR culture set above, so day-first strings such
                    // as dd/MM/yyyy are expected. An empty value, allowed when TYPEOPERATION is
                    // neither "0" nor "1", leaves the BOJ field at its default.
                    if (!string.IsNullOrEmpty(objSujets_eleves.created_at))
                        objectSujets_eleves.created_at = DateTime.Parse(objSujets_eleves.created_at);

                    // TYPEOPERATION is copied onto the BOJ object, which carries it into
                    // pvgMiseajour.
                    objectSujets_eleves.TYPEOPERATION = objSujets_eleves.clsObjetEnvoi.TYPEOPERATION;

                    objObjetRetour.SetValue(true, objSujets_elevesWSBLL.pvgMiseajour(clsDonnee, objectSujets_eleves, objObjetEnvoi), "Opération effectuée avec succès !!!");

                    // When OR_BOOLEEN is false, nothing is added for that entry and the loop
                    // continues. A batch whose entries all report false ends with an empty list
                    // and falls through to the check after the finally block.
                    if (objObjetRetour.OR_BOOLEEN)
                    {
                        clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                        objsujets_elevesResult.clsResultat = new clsResultat();

                        objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objsujets_elevesResult.clsResultat.SL_RESULTAT = "TRUE";
                        objsujets_elevesResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        ObjetResult.Add(objsujets_elevesResult);
                    }
                }
                vlbErreur = false;
            }
            catch (SqlException ex)
            {
                clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                objsujets_elevesResult.clsResultat = new clsResultat();

                objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                objsujets_elevesResult.clsResultat.SL_MESSAGE = ex.Message;

                ObjetResult.Add(objsujets_elevesResult);
            }
            catch (Exception ex)
            {
                clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                objsujets_elevesResult.clsResultat = new clsResultat();

                objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                objsujets_elevesResult.clsResultat.SL_MESSAGE = ex.Message;

                ObjetResult.Add(objsujets_elevesResult);
            }
            finally
            {
                // The transaction ends with true when an exception interrupted the batch or when
                // the last entry's OR_BOOLEEN was false. Earlier entries' outcomes do not affect
                // this flag.
                clsDonnee.pvgTerminerTransaction(vlbErreur || !objObjetRetour.OR_BOOLEEN);
            }
            // An empty result list means either Objets was empty or no entry reported success.
            // Both cases are answered with a GNE0001 item, so the index used in the return is
            // always valid.
            if (ObjetResult.Count == 0)
            {
                clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                objsujets_elevesResult.clsResultat = new clsResultat();

                objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";

                ObjetResult.Add(objsujets_elevesResult);
            }
            // Only the last item is returned, so a batch where every entry succeeds collapses to
            // one SUCCESS item and per-entry details are dropped.
            return ObjetResult[ObjetResult.Count - 1];
        }

        #endregion maj

        #region Liste

        /// <summary>
        /// Returns full subject-student rows. Each entry's OE_PARAM drives one
        /// pvgChargerDansDataSet call, and every row of its first table becomes an item with five
        /// fields mapped from same-named columns. Those columns must exist in the result set;
        /// otherwise the DataRow indexer throws and the general catch adds an error item after any
        /// rows already mapped.
        /// </summary>
        public List<clsSujets_eleves> pvgListeSujetsEleves(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objObjetRetour = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();

            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsSujets_eleves> ObjetResult = new List<clsSujets_eleves>();

            System.Globalization.CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            #region verification

            // This is the same all-or-nothing pre-check as the other list operations: the first
            // invalid entry returns a one-item list before any transaction starts.
            foreach (clsObjetEnvoiListe ObjetEnvoiListe in Objets)
            {
                if (ObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    ObjetResult.Add(objsujets_elevesResult);
                    return ObjetResult;
                }

                if (string.IsNullOrEmpty(ObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    ObjetResult.Add(objsujets_elevesResult);
                    return ObjetResult;
                }
            }
            #endregion

            try
            {
                // One transaction spans the loads for all entries in Objets.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe ObjetEnvoiListe in Objets)
                {
                    objObjetEnvoi = new clsObjetEnvoi();

                    clsSujets_elevesWSBLL objSujets_elevesWSBLL = new clsSujets_elevesWSBLL();

                    objObjetEnvoi.OE_PARAM = ObjetEnvoiListe.OE_PARAM;

                    // pvgChargerDansDataSet is the full-record loader, unlike the combo loader
                    // used by pvgListeSujetsElevesCombo.
                    objObjetRetour.SetValue(true, objSujets_elevesWSBLL.pvgChargerDansDataSet(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (objObjetRetour.OR_BOOLEEN)
                    {
                        if (objObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dtrValue in objObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                                objsujets_elevesResult.clsResultat = new clsResultat();

                                // Null database values become empty strings through ToString, so
                                // every string field in the returned items is non-null.
                                objsujets_elevesResult.id_sujet_eleve = dtrValue["id_sujet_eleve"].ToString();
                                objsujets_elevesResult.id_sujet = dtrValue["id_sujet"].ToString();
                                objsujets_elevesResult.id_utilisateur = dtrValue["id_utilisateur"].ToString();
                                objsujets_elevesResult.top_compo = dtrValue["top_compo"].ToString();
                                // created_at is converted to text before formatting; if the column
                                // holds a DateTime, that ToString uses the fr-FR culture set
                                // above, so pvgFormaterDate receives French date ordering.
                                objsujets_elevesResult.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dtrValue["created_at"].ToString());

                                objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objsujets_elevesResult.clsResultat.SL_RESULTAT = "TRUE";
                                objsujets_elevesResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                ObjetResult.Add(objsujets_elevesResult);
                            }
                        }
                        else
                        {
                            clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                            objsujets_elevesResult.clsResultat = new clsResultat();

                            // The empty-result marker is added per entry, so one entry without
                            // rows does not hide rows returned for the others.
                            objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                            objsujets_elevesResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            ObjetResult.Add(objsujets_elevesResult);
                        }
                    }
                    else
                    {
                        clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                        objsujets_elevesResult.clsResultat = new clsResultat();

                        objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                        objsujets_elevesResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        ObjetResult.Add(objsujets_elevesResult);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Handler output matches the combo operations: SL_RESULTAT FALSE with the
                // exception message, appended after whatever rows were already mapped.
                clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                objsujets_elevesResult.clsResultat = new clsResultat();

                objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                objsujets_elevesResult.clsResultat.SL_MESSAGE = ex.Message;

                ObjetResult.Add(objsujets_elevesResult);
            }
            catch (Exception ex)
            {
                clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                objsujets_elevesResult.clsResultat = new clsResultat();

                objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                objsujets_elevesResult.clsResultat.SL_MESSAGE = ex.Message;

                ObjetResult.Add(objsujets_elevesResult);
            }
            finally
            {
                // As in the combo operations, only the last entry's OR_BOOLEEN decides the flag
                // passed here.
                clsDonnee.pvgTerminerTransaction(!objObjetRetour.OR_BOOLEEN);
            }
            return ObjetResult;
        }

        #endregion Liste

        #region Combo

        /// <summary>
        /// Combo variant for subject-student records. It follows the same flow as
        /// pvgListeSujetsEleves but calls pvgChargerDansDataSetPourCombo and maps only
        /// id_sujet_eleve from each row, so the result is a list of identifiers, each paired with a
        /// SUCCESS status, or GNE0280 items for entries with no rows.
        /// </summary>
        public List<clsSujets_eleves> pvgListeSujetsElevesCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objObjetRetour = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();

            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsSujets_eleves> ObjetResult = new List<clsSujets_eleves>();

            System.Globalization.CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            #region verification

            // Validation is again completed over all entries before the transaction opens, and it
            // returns a one-item list on the first failure.
            foreach (clsObjetEnvoiListe ObjetEnvoiListe in Objets)
            {
                if(ObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    ObjetResult.Add(objsujets_elevesResult);
                    return ObjetResult;
                }

                if (string.IsNullOrEmpty(ObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                    objsujets_elevesResult.clsResultat = new clsResultat();

                    objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                    objsujets_elevesResult.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    ObjetResult.Add(objsujets_elevesResult);
                    return ObjetResult;
                }
            }
            #endregion

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe ObjetEnvoiListe in Objets)
                {
                    objObjetEnvoi = new clsObjetEnvoi();

                    clsSujets_elevesWSBLL objSujets_elevesWSBLL = new clsSujets_elevesWSBLL();

                    objObjetEnvoi.OE_PARAM = ObjetEnvoiListe.OE_PARAM;

                    // The combo loader's result set only needs an id_sujet_eleve column for the
                    // mapping below; a missing column throws inside the row loop.
                    objObjetRetour.SetValue(true, objSujets_elevesWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (objObjetRetour.OR_BOOLEEN)
                    {
                        if (objObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dtrValue in objObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                                objsujets_elevesResult.clsResultat = new clsResultat();

                                objsujets_elevesResult.id_sujet_eleve = dtrValue["id_sujet_eleve"].ToString();

                                objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objsujets_elevesResult.clsResultat.SL_RESULTAT = "TRUE";
                                objsujets_elevesResult.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                ObjetResult.Add(objsujets_elevesResult);
                            }
                        }
                        else
                        {
                            clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                            objsujets_elevesResult.clsResultat = new clsResultat();

                            objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                            objsujets_elevesResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            ObjetResult.Add(objsujets_elevesResult);
                        }
                    }
                    else
                    {
                        clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                        objsujets_elevesResult.clsResultat = new clsResultat();

                        objsujets_elevesResult.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                        objsujets_elevesResult.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        ObjetResult.Add(objsujets_elevesResult);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Exceptions stop the loop but keep items already added, with the error item
                // appended last.
                clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                objsujets_elevesResult.clsResultat = new clsResultat();

                objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                objsujets_elevesResult.clsResultat.SL_MESSAGE = ex.Message;

                ObjetResult.Add(objsujets_elevesResult);
            }
            catch (Exception ex)
            {
                clsSujets_eleves objsujets_elevesResult = new clsSujets_eleves();
                objsujets_elevesResult.clsResultat = new clsResultat();

                objsujets_elevesResult.clsResultat.SL_RESULTAT = "FALSE";
                objsujets_elevesResult.clsResultat.SL_MESSAGE = ex.Message;

                ObjetResult.Add(objsujets_elevesResult);
            }
            finally
            {
                // The flag is the negation of the last OR_BOOLEEN, the same rule as the other list
                // operations.
                clsDonnee.pvgTerminerTransaction(!objObjetRetour.OR_BOOLEEN);
            }
            return ObjetResult;
        }

        #endregion Combo

        #endregion Sujets_eleves
        
    }    
}
