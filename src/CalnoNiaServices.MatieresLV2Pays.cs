/*
 * Exposes WCF operations on the partial CalnoNiaServices class: one lists clsMatieres rows for a
 * combo, one updates countries, and two list countries in full or combo form. Each method copies
 * the OE_D and OE_X app settings onto the class member clsDonnee and switches the current thread
 * to fr-FR. It then checks every request and returns a single GNE0001 entry on the first bad one.
 * Only after that does it open a transaction on clsDonnee, call a WSBLL class once per request and
 * turn what comes back into DTOs that each carry a clsResultat. Exceptions are caught and reported
 * as a FALSE entry rather than rethrown, and the finally block ends the transaction with a flag
 * built from the last OR_BOOLEEN.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Security.Cryptography;
using System.Threading;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using clsPays1 = TelnoVex.DTO.clsPays1;
using clsMatieres = TelnoVex.DTO.clsMatieres;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region "Matieres";
        /// <summary>
        /// Runs the LV2 combo query once per element of Objets and flattens every returned row into
        /// one list, each row becoming a clsMatieres with only id_matiere and libelle filled and a
        /// SUCCESS result. A request that yields no rows adds a single GNE0280 entry instead, so
        /// callers must check clsResultat on each entry rather than assume the list holds data.
        /// </summary>
        public List<clsMatieres> pvgListeMatiereLV2Combo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour ObjetRetour = new clsObjetRetour();
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();
            // The key and user are read from configuration on every call and stored on clsDonnee,
            // which the BLL receives below. They are in place before pvgDemarrerTransaction runs.
            ObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;
            List<clsMatieres> lstMatieres = new List<clsMatieres>();
            // The culture is set on the calling thread itself, so any non-string column turned
            // into text with ToString below, such as a number or date, is formatted with French
            // conventions. The setting stays on the thread after the method returns.
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Validation runs over the whole batch before any transaction is opened. A bad element
            // anywhere in the list therefore stops the call with no database work, and the
            // returned list holds just that one GNE0001 entry.
            foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe renvoi in Objets)
            {
                if (renvoi.clsObjetEnvoi == null) { clsMatieres vl = new clsMatieres(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"; lstMatieres.Add(vl); return lstMatieres; }
                if (string.IsNullOrEmpty(renvoi.clsObjetEnvoi.TYPEOPERATION)) { clsMatieres vl = new clsMatieres(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"; lstMatieres.Add(vl); return lstMatieres; }
            }
            try
            {
                // One transaction covers all requests in the batch, and the finally block below
                // closes it whatever happens inside the loop.
                clsDonnee.pvgDemarrerTransaction();
                foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe renvoi in Objets)
                {
                    // The per-request ObjetEnvoi is a fresh object carrying only OE_PARAM. The key
                    // and user reach the BLL through clsDonnee, not through this object.
                    ObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsMatieresWSBLL clsCmd = new WSBLL.clsMatieresWSBLL();
                    ObjetEnvoi.OE_PARAM = renvoi.OE_PARAM;
                    // The BLL dataset is stored in ObjetRetour, and the OR_BOOLEEN and OR_DATASET
                    // checked next are read back from it. ObjetRetour is reused across iterations,
                    // so after the loop it reflects only the last request.
                    ObjetRetour.SetValue(true, clsCmd.pvgChargerDansDataSetPourComboLV2(clsDonnee, ObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (ObjetRetour.OR_BOOLEEN == true)
                    {
                        // Only the first table of the dataset is read. For example, a request
                        // whose table has 3 rows adds 3 SUCCESS entries, while one with 0 rows
                        // falls to the else branch and adds a single GNE0280 entry.
                        if (ObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsMatieres vl = new clsMatieres();
                                vl.clsResultat = new clsResultat();

                                // Columns are looked up by name. A dataset without id_matiere or
                                // libelle makes the DataRow indexer throw, which lands in the
                                // general catch below.
                                vl.id_matiere  = dr["id_matiere"].ToString();
                                vl.libelle     = dr["libelle"].ToString();
                               
                                vl.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vl.clsResultat.SL_RESULTAT = "TRUE";
                                vl.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstMatieres.Add(vl);
                            }
                        }
                        else
                        {
                            // This entry has no id_matiere or libelle; it only reports through
                            // clsResultat that this request found nothing.
                            clsMatieres vl = new clsMatieres();
                            vl.clsResultat = new clsResultat();
                            vl.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vl.clsResultat.SL_RESULTAT = "FALSE";
                            vl.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstMatieres.Add(vl);
                        }
                    }
                    else
                    {
                        clsMatieres vl = new clsMatieres();
                        vl.clsResultat = new clsResultat();
                        vl.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vl.clsResultat.SL_RESULTAT = "FALSE";
                        vl.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstMatieres.Add(vl);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Entries already added for earlier requests stay in the list and this FALSE entry
                // is appended after them. SL_CODEMESSAGE is left unset here, unlike the validation
                // and empty-result entries.
                clsMatieres vl = new clsMatieres();
                vl.clsResultat = new clsResultat();
                vl.clsResultat.SL_RESULTAT = "FALSE";
                vl.clsResultat.SL_MESSAGE = ex.Message;
                lstMatieres.Add(vl);
            }

            catch (Exception ex)
            {
                clsMatieres vl = new clsMatieres();
                vl.clsResultat = new clsResultat();
                vl.clsResultat.SL_RESULTAT = "FALSE";
                vl.clsResultat.SL_MESSAGE = ex.Message;
                lstMatieres.Add(vl);
            }
            finally
            {
                // The value passed is the negation of the OR_BOOLEEN left by the most recent
                // SetValue. Catching an exception does not change it.
                clsDonnee.pvgTerminerTransaction(!ObjetRetour.OR_BOOLEEN);
            }
            return lstMatieres;
        }
        #endregion

        #region "Pays1"
        /// <summary>
        /// Checks every country in Objets, then sends each one through clsPays1WSBLL.pvgMiseajour
        /// inside one transaction. It returns a single clsPays1 whose clsResultat describes the
        /// outcome. On a validation failure, that is the GNE0001 entry for the first missing field
        /// of the first bad country.
        /// </summary>
        public clsPays1 pvgMajPays(List<clsPays1> Objets)
        {
            clsObjetRetour ObjetRetour = new clsObjetRetour();
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();
            ObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;
            List<clsPays1> lstPays = new List<clsPays1>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // What is required depends on TYPEOPERATION. "0" needs code_pays1, nom_pays1,
            // top_actif, devise_monetaire and code_iso but not id_pays1. "1" needs all of those
            // plus id_pays1. "2" needs only id_pays1. Any other non-empty value passes with no
            // field checks.
            foreach (clsPays1 renvoi in Objets)
            {
                // When this returns, lstPays holds just the entry added on this line, so index 0
                // is that entry.
                if (renvoi.clsObjetEnvoi == null) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"; lstPays.Add(vl); return lstPays[0]; }
                if (string.IsNullOrEmpty(renvoi.clsObjetEnvoi.TYPEOPERATION)) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"; lstPays.Add(vl); return lstPays[0]; }
                if (string.IsNullOrEmpty(renvoi.id_pays1) && (renvoi.clsObjetEnvoi.TYPEOPERATION == "1" || renvoi.clsObjetEnvoi.TYPEOPERATION == "2")) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_pays1"; lstPays.Add(vl); return lstPays[0]; }
                if (string.IsNullOrEmpty(renvoi.code_pays1) && (renvoi.clsObjetEnvoi.TYPEOPERATION == "0" || renvoi.clsObjetEnvoi.TYPEOPERATION == "1")) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! code_pays1 ou top_secondaire ou top_superieur"; lstPays.Add(vl); return lstPays[0]; }
                if (string.IsNullOrEmpty(renvoi.nom_pays1) && (renvoi.clsObjetEnvoi.TYPEOPERATION == "0" || renvoi.clsObjetEnvoi.TYPEOPERATION == "1")) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! nom_pays1"; lstPays.Add(vl); return lstPays[0]; }
                if (string.IsNullOrEmpty(renvoi.top_actif) && (renvoi.clsObjetEnvoi.TYPEOPERATION == "0" || renvoi.clsObjetEnvoi.TYPEOPERATION == "1")) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif"; lstPays.Add(vl); return lstPays[0]; }
                if (string.IsNullOrEmpty(renvoi.devise_monetaire) && (renvoi.clsObjetEnvoi.TYPEOPERATION == "0" || renvoi.clsObjetEnvoi.TYPEOPERATION == "1")) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! devise_monetaire"; lstPays.Add(vl); return lstPays[0]; }
                if (string.IsNullOrEmpty(renvoi.code_iso) && (renvoi.clsObjetEnvoi.TYPEOPERATION == "0" || renvoi.clsObjetEnvoi.TYPEOPERATION == "1")) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! code_iso"; lstPays.Add(vl); return lstPays[0]; }
            }

            // Declared outside the try so the finally block can read it. Only the two catch blocks
            // set it.
            bool vlbErreur = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                // An empty Objets skips both loops and leaves lstPays empty, so the method returns
                // the fallback GNE0001 entry built on its return line. A country whose OR_BOOLEEN
                // comes back false adds nothing and the loop moves on.
                foreach (clsPays1 renvoi in Objets)
                {
                    // This ObjetEnvoi is passed to pvgMiseajour with no fields set. All country
                    // data travels in ept.
                    ObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsPays1WSBLL clpays1 = new WSBLL.clsPays1WSBLL();
                    // The DTO is copied field by field into the BOJ type the BLL expects, and the
                    // operation type is taken from the request's clsObjetEnvoi. A field added to
                    // the DTO is not sent unless it is also copied here.
                    BOJ.clsPays1 ept = new BOJ.clsPays1();
                    ept.id_pays1     = renvoi.id_pays1;
                    ept.code_pays1   = renvoi.code_pays1;
                    ept.nom_pays1    = renvoi.nom_pays1;
                    ept.top_actif    = renvoi.top_actif;
                    ept.code_iso     = renvoi.code_iso;
                    ept.devise_monetaire = renvoi.devise_monetaire;   
                    ept.TYPEOPERATION    = renvoi.clsObjetEnvoi.TYPEOPERATION;

                    // The value pvgMiseajour returns is stored through SetValue, and the
                    // OR_BOOLEEN read back from it decides whether a SUCCESS entry is added.
                    ObjetRetour.SetValue(true, clpays1.pvgMiseajour(clsDonnee, ept, ObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (ObjetRetour.OR_BOOLEEN == true)
                    {
                        {
                            clsPays1 vl = new clsPays1();
                            vl.clsResultat = new clsResultat();
                            vl.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                            vl.clsResultat.SL_RESULTAT = "TRUE";
                            vl.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                            lstPays.Add(vl);
                        }
                    }
                }
            }
            catch (SqlException ex)
            {
                // Setting vlbErreur here makes the finally block pass true even when an earlier
                // country left OR_BOOLEEN true.
                clsPays1 vl = new clsPays1();
                vl.clsResultat = new clsResultat();
                vl.clsResultat.SL_RESULTAT = "FALSE";
                vl.clsResultat.SL_MESSAGE = ex.Message;
                lstPays.Add(vl);
                vlbErreur = true;
            }
            catch (Exception ex)
            {
                clsPays1 vl = new clsPays1();
                vl.clsResultat = new clsResultat();
                vl.clsResultat.SL_RESULTAT = "FALSE";
                vl.clsResultat.SL_MESSAGE = ex.Message;
                lstPays.Add(vl);
                vlbErreur = true;
            }
            finally
            {
                // The rollback flag comes from the last SetValue. A caught exception sets
                // vlbErreur, so a failure after an earlier successful row passes true to
                // pvgTerminerTransaction.
                clsDonnee.pvgTerminerTransaction(!ObjetRetour.OR_BOOLEEN || vlbErreur);
            }
            // Only the last result is returned. When several countries are sent and all succeed,
            // the caller gets one SUCCESS entry for the whole batch. When an exception is caught
            // after some entries succeeded, the FALSE entry is appended after them and is the
            // one returned.
            return lstPays.Count > 0 ? lstPays[lstPays.Count - 1] : new clsPays1 { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        /// <summary>
        /// Runs the full country query once per element of Objets and returns every row from every
        /// request in one list. Each row becomes a clsPays1 with six fields and a SUCCESS result.
        /// It uses the same validation, transaction and error handling as the other list methods
        /// here.
        /// </summary>
        public List<clsPays1> pvgListePays(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour ObjetRetour = new clsObjetRetour();
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();
            ObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;
            List<clsPays1> lstPays = new List<clsPays1>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe renvoi in Objets)
            {
                if (renvoi.clsObjetEnvoi == null) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"; lstPays.Add(vl); return lstPays; }
                if (string.IsNullOrEmpty(renvoi.clsObjetEnvoi.TYPEOPERATION)) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"; lstPays.Add(vl); return lstPays; }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                // Results from all requests are appended in order. For example, two requests
                // returning 3 rows and then none give a list of 4: three SUCCESS entries followed
                // by one GNE0280 entry.
                foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe renvoi in Objets)
                {
                    ObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsPays1WSBLL clPays1 = new WSBLL.clsPays1WSBLL();
                    ObjetEnvoi.OE_PARAM = renvoi.OE_PARAM;
                    ObjetRetour.SetValue(true, clPays1.pvgChargerDansDataSet(clsDonnee, ObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (ObjetRetour.OR_BOOLEEN == true)
                    {
                        if (ObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPays1 vl = new clsPays1();
                                vl.clsResultat = new clsResultat();
                                // The dataset columns carry no "1" suffix (id_pays, code_pays,
                                // nom_pays), while the DTO fields do. Renaming either side means
                                // updating this mapping.
                                vl.id_pays1 = dr["id_pays"].ToString();
                                vl.code_pays1 = dr["code_pays"].ToString();
                                vl.nom_pays1 = dr["nom_pays"].ToString();
                                vl.top_actif = dr["top_actif"].ToString();
                                vl.code_iso = dr["code_iso"].ToString();
                                vl.devise_monetaire = dr["devise_monetaire"].ToString();

                                vl.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vl.clsResultat.SL_RESULTAT = "TRUE";
                                vl.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstPays.Add(vl);
                            }
                        }
                        else
                        {
                            clsPays1 vl = new clsPays1();
                            vl.clsResultat = new clsResultat();
                            vl.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vl.clsResultat.SL_RESULTAT = "FALSE";
                            vl.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstPays.Add(vl);
                        }
                    }
                    else
                    {
                        clsPays1 vl = new clsPays1();
                        vl.clsResultat = new clsResultat();
                        vl.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vl.clsResultat.SL_RESULTAT = "FALSE";
                        vl.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstPays.Add(vl);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Rows already mapped for earlier requests are kept, and this FALSE entry without
                // an SL_CODEMESSAGE goes at the end.
                clsPays1 vl = new clsPays1();
                vl.clsResultat = new clsResultat();
                vl.clsResultat.SL_RESULTAT = "FALSE";
                vl.clsResultat.SL_MESSAGE = ex.Message;
                lstPays.Add(vl);
            }

            catch (Exception ex)
            {
                clsPays1 vl = new clsPays1();
                vl.clsResultat = new clsResultat();
                vl.clsResultat.SL_RESULTAT = "FALSE";
                vl.clsResultat.SL_MESSAGE = ex.Message;
                lstPays.Add(vl);
            }
            finally
            {
                // Only the last request's OR_BOOLEEN decides the argument passed here. An
                // exception caught above does not change it.
                clsDonnee.pvgTerminerTransaction(!ObjetRetour.OR_BOOLEEN);
            }
            return lstPays;
        }
        /// <summary>
        /// Does the same work as pvgListePays but calls pvgChargerDansDataSetPourCombo and fills
        /// only the identifier and name of each country. This fits a selection list where the other
        /// fields are not needed.
        /// </summary>
        public List<clsPays1> pvgListePaysCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour ObjetRetour = new clsObjetRetour();
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();
            ObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;
            List<clsPays1> lstPays = new List<clsPays1>();
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe renvoi in Objets)
            {
                if (renvoi.clsObjetEnvoi == null) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"; lstPays.Add(vl); return lstPays; }
                if (string.IsNullOrEmpty(renvoi.clsObjetEnvoi.TYPEOPERATION)) { clsPays1 vl = new clsPays1(); vl.clsResultat = new clsResultat(); vl.clsResultat.SL_CODEMESSAGE = "GNE0001"; vl.clsResultat.SL_RESULTAT = "FALSE"; vl.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"; lstPays.Add(vl); return lstPays; }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (TelnoVex.DTO.Common.clsObjetEnvoiListe renvoi in Objets)
                {
                    ObjetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsPays1WSBLL clPays1 = new WSBLL.clsPays1WSBLL();
                    ObjetEnvoi.OE_PARAM = renvoi.OE_PARAM;
                    ObjetRetour.SetValue(true, clPays1.pvgChargerDansDataSetPourCombo(clsDonnee, ObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (ObjetRetour.OR_BOOLEEN == true)
                    {
                        if (ObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPays1 vl = new clsPays1();
                                vl.clsResultat = new clsResultat();
                                // Only id_pays and nom_pays are read, so code_pays1, top_actif,
                                // code_iso and devise_monetaire stay unset on these entries.
                                vl.id_pays1 = dr["id_pays"].ToString();
                                vl.nom_pays1 = dr["nom_pays"].ToString();
                               
                                vl.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vl.clsResultat.SL_RESULTAT = "TRUE";
                                vl.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstPays.Add(vl);
                            }
                        }
                        else
                        {
                            clsPays1 vl = new clsPays1();
                            vl.clsResultat = new clsResultat();
                            vl.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vl.clsResultat.SL_RESULTAT = "FALSE";
                            vl.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstPays.Add(vl);
                        }
                    }
                    else
                    {
                        clsPays1 vl = new clsPays1();
                        vl.clsResultat = new clsResultat();
                        vl.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vl.clsResultat.SL_RESULTAT = "FALSE";
                        vl.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstPays.Add(vl);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Entries from earlier requests stay in the list, with this FALSE entry appended
                // last.
                clsPays1 vl = new clsPays1();
                vl.clsResultat = new clsResultat();
                vl.clsResultat.SL_RESULTAT = "FALSE";
                vl.clsResultat.SL_MESSAGE = ex.Message;
                lstPays.Add(vl);
            }

            catch (Exception ex)
            {
                clsPays1 vl = new clsPays1();
                vl.clsResultat = new clsResultat();
                vl.clsResultat.SL_RESULTAT = "FALSE";
                vl.clsResultat.SL_MESSAGE = ex.Message;
                lstPays.Add(vl);
            }
            finally
            {
                // The flag again comes only from the last SetValue, as in the other list methods.
                clsDonnee.pvgTerminerTransaction(!ObjetRetour.OR_BOOLEEN);
            }
            return lstPays;
        }
        #endregion
    }
}
