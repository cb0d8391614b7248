/*
 * Exposes five service operations on accounts and collective accounts. Four read operations turn
 * rows from a business-layer DataSet into DTO lists, and one write operation forwards account
 * records for update. Each operation follows the same path: it copies the OE_D and OE_X app
 * settings onto the shared clsDonnee member, sets the thread culture to fr-FR, and checks every
 * incoming item before touching the database. It then calls pvgDemarrerTransaction, calls the
 * WSBLL layer once per item, and calls pvgTerminerTransaction in finally. Exceptions raised inside
 * the try block are caught and returned as DTO entries whose clsResultat carries SL_RESULTAT
 * "FALSE" and the exception message.
 */
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.Threading;
using System.Web;
using WSBLL = TelnoVex.WSBLL;
using WSTOOLS = TelnoVex.WSTOOLS;
using System.Globalization;
using BOJ = TelnoVex.BOJ;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Méthode liste comptes collectifs
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<DTO.clsComptecollectif> pvgListeCompteCollectif(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // Lists collective accounts. For each request item it loads a DataSet through
            // clsComptecollectifWSBLL.pvgChargerDansDataSet and maps every row of the first table
            // to a clsComptecollectif with code, establishment, label and number. Results from all
            // items go into one list: two items returning 3 and 0 rows give 4 entries, three
            // SUCCESS and one GNE0280. A single clsObjetRetour is reused across the loop, and its
            // OR_BOOLEEN decides the flag passed in finally.
            BOJ.clsObjetRetour clsObjetRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsObjetEnvoi = new BOJ.clsObjetEnvoi();
            // Both settings are copied onto clsDonnee, a member shared by every operation in this
            // class. This happens before validation, so they are set even when the call ends
            // early. AppSettings returns null for a missing key, and that null is copied as is.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsComptecollectif> njson = new List<DTO.clsComptecollectif>();

            // Changes the culture of the current thread, not only of this call, so it is still
            // fr-FR after the method returns. It governs how ToString formats row values below;
            // for example, the decimal 1.5 becomes "1,5".
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Checks all items before any database work. The first item with a null clsObjetEnvoi
            // or an empty TYPEOPERATION ends the call with a one-entry GNE0001 list, and no
            // transaction is started. A null Objets throws here, outside the try block, and is not
            // caught. An empty list passes this loop and yields an empty result.
            foreach (DTO.Common.clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                    clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                    clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    clsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    njson.Add(clsComptecollectif);
                    return njson;
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                    clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                    clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    clsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    njson.Add(clsComptecollectif);
                    return njson;
                }
            }
            try
            {
                // One transaction spans every item, so the flag given to pvgTerminerTransaction in
                // finally covers the whole batch rather than each item separately.
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe item in Objets)
                {
                    // The fresh clsObjetEnvoi built for each item carries only that item's
                    // OE_PARAM. The object built at the top, holding OE_D and OE_X, is not passed
                    // to the business layer; only the values copied onto clsDonnee travel with the
                    // call.
                    clsObjetEnvoi = new BOJ.clsObjetEnvoi();
                    WSBLL.clsComptecollectifWSBLL clsComptecollectifWSBLL = new WSBLL.clsComptecollectifWSBLL();
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // SetValue is called with true, the DataSet from the business layer and a
                    // success message. OR_BOOLEEN is then read back, and because the same
                    // clsObjetRetour serves every item, after the loop it holds what the last
                    // SetValue stored.
                    clsObjetRetour.SetValue(true, clsComptecollectifWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read. Calling ToString on a
                        // DBNull column gives an empty string. A column name missing from the
                        // table throws an ArgumentException, which the generic catch turns into an
                        // error entry.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ldrow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                                clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                                clsComptecollectif.CL_CODECOMPTECOLLECTIF = ldrow["CL_CODECOMPTECOLLECTIF"].ToString();
                                clsComptecollectif.ET_CODEETABLISSEMENT = ldrow["ET_CODEETABLISSEMENT"].ToString();
                                clsComptecollectif.CL_LIBELLECOMPTECOLLECTIF = ldrow["CL_LIBELLECOMPTECOLLECTIF"].ToString();
                                clsComptecollectif.CL_NUMEROCOMPTECOLLECTIF = ldrow["CL_NUMEROCOMPTECOLLECTIF"].ToString();
                                clsComptecollectif.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsComptecollectif.clsResultat.SL_RESULTAT = "TRUE";
                                clsComptecollectif.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                njson.Add(clsComptecollectif);
                            }
                        }
                        else
                        {
                            // A query with no rows still adds one GNE0280 entry for its item, so
                            // an empty lookup shows up as a FALSE entry instead of being skipped.
                            DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                            clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                            clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                            clsComptecollectif.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            njson.Add(clsComptecollectif);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false after SetValue. It carries the same
                        // GNE0280 code and message as an empty result, so the caller cannot tell
                        // the two cases apart.
                        DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                        clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                        clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                        clsComptecollectif.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        njson.Add(clsComptecollectif);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A database error appends one entry after any rows already added for earlier
                // items, and the remaining items are not processed. Unlike the validation and
                // empty-result entries, this entry has no SL_CODEMESSAGE.
                DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                clsComptecollectif.clsResultat.SL_MESSAGE = ex.Message;
                njson.Add(clsComptecollectif);
            }
            catch (Exception ex)
            {
                // Any other exception, including a failed column lookup in the row mapping, is
                // reported the same way as a SqlException.
                DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                clsComptecollectif.clsResultat.SL_MESSAGE = ex.Message;
                njson.Add(clsComptecollectif);
            }
            finally
            {
                // The argument is the negation of OR_BOOLEEN as last set in the loop. If an
                // exception occurs before the first SetValue, it holds whatever a newly
                // constructed clsObjetRetour has.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return njson;
        }

        /// <summary>
        /// Methode liste comptes collectifs pour combo
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<DTO.clsComptecollectif> pvgListeCompteCollectifCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // Combo variant of pvgListeCompteCollectif. It loads through
            // pvgChargerDansDataSetPourCombo and maps only the code and number columns, so
            // establishment and label are never set on its entries.
            BOJ.clsObjetRetour clsObjetRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsObjetEnvoi = new BOJ.clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsComptecollectif> njson = new List<DTO.clsComptecollectif>();

            // Same thread-wide fr-FR culture as the other operations; it stays in place for later
            // work on this thread.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Same up-front check as the full list: the first item lacking clsObjetEnvoi or
            // TYPEOPERATION returns a single GNE0001 entry before any database access.
            foreach (DTO.Common.clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                    clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                    clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    clsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    njson.Add(clsComptecollectif);
                    return njson;
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                    clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                    clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                    clsComptecollectif.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    njson.Add(clsComptecollectif);
                    return njson;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe item in Objets)
                {
                    clsObjetEnvoi = new BOJ.clsObjetEnvoi();
                    WSBLL.clsComptecollectifWSBLL clsComptecollectifWSBLL = new WSBLL.clsComptecollectifWSBLL();
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The combo loader gets the same OE_PARAM as the full loader would; only the
                    // business-layer method differs.
                    clsObjetRetour.SetValue(true, clsComptecollectifWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ldrow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                                clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                                // Only these two columns are read, so the combo DataSet needs just
                                // CL_CODECOMPTECOLLECTIF and CL_NUMEROCOMPTECOLLECTIF. Any other
                                // column it returns is ignored.
                                clsComptecollectif.CL_CODECOMPTECOLLECTIF = ldrow["CL_CODECOMPTECOLLECTIF"].ToString();
                                clsComptecollectif.CL_NUMEROCOMPTECOLLECTIF = ldrow["CL_NUMEROCOMPTECOLLECTIF"].ToString();
                                clsComptecollectif.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsComptecollectif.clsResultat.SL_RESULTAT = "TRUE";
                                clsComptecollectif.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                njson.Add(clsComptecollectif);
                            }
                        }
                        else
                        {
                            DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                            clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                            clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                            clsComptecollectif.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            njson.Add(clsComptecollectif);
                        }
                    }
                    else
                    {
                        DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                        clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                        clsComptecollectif.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                        clsComptecollectif.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        njson.Add(clsComptecollectif);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Appended after rows from earlier items; items later in Objets are not queried
                // once an exception is caught.
                DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                clsComptecollectif.clsResultat.SL_MESSAGE = ex.Message;
                njson.Add(clsComptecollectif);
            }
            catch (Exception ex)
            {
                DTO.clsComptecollectif clsComptecollectif = new DTO.clsComptecollectif();
                clsComptecollectif.clsResultat = new DTO.Common.clsResultat();
                clsComptecollectif.clsResultat.SL_RESULTAT = "FALSE";
                clsComptecollectif.clsResultat.SL_MESSAGE = ex.Message;
                njson.Add(clsComptecollectif);
            }
            finally
            {
                // Same rule as the full list: the flag is the negation of the OR_BOOLEEN left by
                // the last SetValue.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return njson;
        }

        /// <summary>
        /// Méthode création/modification/suppression d'un compte
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public clsCompte pvgMajCompte(List<clsCompte> Objets)
        { 
            // Sends each clsCompte to clsCompteWSBLL.pvgMiseajour inside one transaction and
            // returns a single clsCompte whose clsResultat summarises the batch. Successes are
            // appended to njson, errors are inserted at index 0, and only njson[0] is returned, so
            // an error caught mid-batch outranks earlier successes. Example: with items A, B, C
            // where A succeeds and B throws, njson becomes [error B, success A], C is never sent,
            // and the error for B is returned.
            BOJ.clsObjetRetour clsObjetRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsObjetEnvoi = new BOJ.clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsCompte> njson = new List<DTO.clsCompte>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // Every item is checked before any update. TYPEOPERATION decides which fields are
            // required. A value other than "0", "1" or "2" passes with only clsObjetEnvoi and
            // TYPEOPERATION checked.
            foreach (clsCompte item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    DTO.clsCompte clsCompte = new DTO.clsCompte();
                    clsCompte.clsResultat = new DTO.Common.clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    njson.Add(clsCompte);
                    // njson is still empty at this point, so index 0 is the entry just added; the
                    // validation error becomes the only result.
                    return njson[0];
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsCompte clsCompte = new DTO.clsCompte();
                    clsCompte.clsResultat = new DTO.Common.clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    njson.Add(clsCompte);
                    return njson[0];
                }

                // CO_CODECOMPTE is required when TYPEOPERATION is "1" or "2"; with "0" it may be
                // empty.
                if (String.IsNullOrEmpty(item.CO_CODECOMPTE) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DTO.clsCompte clsCompte = new DTO.clsCompte();
                    clsCompte.clsResultat = new DTO.Common.clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_CODECOMPTE";
                    njson.Add(clsCompte);
                    return njson[0];
                }
                // The collective account code, label and number are required for "0" and "1" only.
                // An item with TYPEOPERATION "2" and only CO_CODECOMPTE filled passes all checks.
                if (String.IsNullOrEmpty(item.CL_CODECOMPTECOLLECTIF) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsCompte clsCompte = new DTO.clsCompte();
                    clsCompte.clsResultat = new DTO.Common.clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CL_CODECOMPTECOLLECTIF";
                    njson.Add(clsCompte);
                    return njson[0];
                }
                if (String.IsNullOrEmpty(item.CO_LIBELLECOMPTE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsCompte clsCompte = new DTO.clsCompte();
                    clsCompte.clsResultat = new DTO.Common.clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_LIBELLECOMPTE";
                    njson.Add(clsCompte);
                    return njson[0];
                }
                if (String.IsNullOrEmpty(item.CO_NUMEROCOMPTE) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsCompte clsCompte = new DTO.clsCompte();
                    clsCompte.clsResultat = new DTO.Common.clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CO_NUMEROCOMPTE";
                    njson.Add(clsCompte);
                    return njson[0];
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsCompte item in Objets)
                {
                    // Unlike the list operations, no OE_PARAM is set here. The record travels in
                    // temp, a business-layer clsCompte built field by field from the DTO, with the
                    // item's TYPEOPERATION attached.
                    clsObjetEnvoi = new BOJ.clsObjetEnvoi();
                    WSBLL.clsCompteWSBLL clsCompteWSBLL = new WSBLL.clsCompteWSBLL();
                    BOJ.clsCompte temp = new BOJ.clsCompte();
                    temp.CO_CODECOMPTE = item.CO_CODECOMPTE;
                    temp.CL_CODECOMPTECOLLECTIF = item.CL_CODECOMPTECOLLECTIF;
                    temp.CO_LIBELLECOMPTE = item.CO_LIBELLECOMPTE;
                    temp.CO_NUMEROCOMPTE = item.CO_NUMEROCOMPTE;
                    temp.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    // A true OR_BOOLEEN adds a SUCCESS entry. When it comes back false, nothing is
                    // added for that item. If that happens for every item, njson stays empty and
                    // the fallback at the end is returned.
                    clsObjetRetour.SetValue(true, clsCompteWSBLL.pvgMiseajour(clsDonnee, temp, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        DTO.clsCompte clsCompte = new DTO.clsCompte();
                        clsCompte.clsResultat = new DTO.Common.clsResultat();
                        clsCompte.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsCompte.clsResultat.SL_RESULTAT = "TRUE";
                        clsCompte.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        njson.Add(clsCompte);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Insert at index 0 instead of Add puts the error ahead of earlier successes. This
                // matters because only njson[0] is returned and only njson[0] is inspected in
                // finally.
                DTO.clsCompte clsCompte = new DTO.clsCompte();
                clsCompte.clsResultat = new DTO.Common.clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                njson.Insert(0, clsCompte);
            }
            catch (Exception ex)
            {
                // Any other exception gets the same front-of-list placement, so either kind of
                // failure becomes the returned result.
                DTO.clsCompte clsCompte = new DTO.clsCompte();
                clsCompte.clsResultat = new DTO.Common.clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                njson.Insert(0, clsCompte);
            }
            finally
            {
                // The flag is true when the last SetValue left OR_BOOLEEN false, or when njson[0]
                // is a FALSE entry, which holds whenever a catch block ran. The Count check guards
                // the index when nothing was added. For a batch of successes only, the flag
                // reduces to the negation of OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || (njson.Count > 0 && njson[0].clsResultat.SL_RESULTAT == "FALSE"));
            }
            // njson is empty when Objets is empty or no item reported success. Both cases return a
            // GNE0001 entry naming Objets instead of throwing.
            return njson.Count > 0 ? njson[0] : new clsCompte { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Méthode liste comptes
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<DTO.clsCompte> pvgListeCompte(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // Lists accounts with the same flow as pvgListeCompteCollectif. Each item's OE_PARAM
            // goes to clsCompteWSBLL.pvgChargerDansDataSet, and each row becomes a clsCompte with
            // code, collective account code, label and number.
            BOJ.clsObjetRetour clsObjetRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsObjetEnvoi = new BOJ.clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsCompte> njson = new List<DTO.clsCompte>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Returns a one-entry GNE0001 list at the first invalid item. None of the items are
            // queried in that case, not even the valid ones that came earlier.
            foreach (DTO.Common.clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    DTO.clsCompte clsCompte = new DTO.clsCompte();
                    clsCompte.clsResultat = new DTO.Common.clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    njson.Add(clsCompte);
                    return njson;
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsCompte clsCompte = new DTO.clsCompte();
                    clsCompte.clsResultat = new DTO.Common.clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    njson.Add(clsCompte);
                    return njson;
                }
            }
            try
            {
                // Started only after every item is checked, so a rejected request never opens a
                // transaction.
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe item in Objets)
                {
                    clsObjetEnvoi = new BOJ.clsObjetEnvoi();
                    WSBLL.clsCompteWSBLL clsCompteWSBLL = new WSBLL.clsCompteWSBLL();
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    clsObjetRetour.SetValue(true, clsCompteWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Entries from several items follow one another in item order. For
                        // example, items returning 2 and 1 rows yield three SUCCESS entries, with
                        // no marker of which item produced them.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ldrow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsCompte clsCompte = new DTO.clsCompte();
                                clsCompte.clsResultat = new DTO.Common.clsResultat();
                                clsCompte.CO_CODECOMPTE = ldrow["CO_CODECOMPTE"].ToString();
                                clsCompte.CL_CODECOMPTECOLLECTIF = ldrow["CL_CODECOMPTECOLLECTIF"].ToString();
                                clsCompte.CO_LIBELLECOMPTE = ldrow["CO_LIBELLECOMPTE"].ToString();
                                clsCompte.CO_NUMEROCOMPTE = ldrow["CO_NUMEROCOMPTE"].ToString();
                                clsCompte.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsCompte.clsResultat.SL_RESULTAT = "TRUE";
                                clsCompte.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                njson.Add(clsCompte);
                            }
                        }
                        else
                        {
                            DTO.clsCompte clsCompte = new DTO.clsCompte();
                            clsCompte.clsResultat = new DTO.Common.clsResultat();
                            clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                            clsCompte.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            njson.Add(clsCompte);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN gives the same GNE0280 entry as an empty table.
                        DTO.clsCompte clsCompte = new DTO.clsCompte();
                        clsCompte.clsResultat = new DTO.Common.clsResultat();
                        clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                        clsCompte.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        njson.Add(clsCompte);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The message of the exception is returned as is, appended after entries already
                // collected. Later items are not queried.
                DTO.clsCompte clsCompte = new DTO.clsCompte();
                clsCompte.clsResultat = new DTO.Common.clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                njson.Add(clsCompte);
            }
            catch (Exception ex)
            {
                DTO.clsCompte clsCompte = new DTO.clsCompte();
                clsCompte.clsResultat = new DTO.Common.clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                njson.Add(clsCompte);
            }
            finally
            {
                // The flag depends only on OR_BOOLEEN; unlike pvgMajCompte, the entries in njson
                // are not inspected.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return njson;
        }

        /// <summary>
        /// Méthode liste comptes pour combo
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<DTO.clsCompte> pvgListeCompteCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // Combo variant of pvgListeCompte. It loads through pvgChargerDansDataSetPourCombo and
            // maps code, label and number; CL_CODECOMPTECOLLECTIF is never set on its entries.
            BOJ.clsObjetRetour clsObjetRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi clsObjetEnvoi = new BOJ.clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsCompte> njson = new List<DTO.clsCompte>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Same up-front check on clsObjetEnvoi and TYPEOPERATION; a failure returns before any
            // database access.
            foreach (DTO.Common.clsObjetEnvoiListe item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    DTO.clsCompte clsCompte = new DTO.clsCompte();
                    clsCompte.clsResultat = new DTO.Common.clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    njson.Add(clsCompte);
                    return njson;
                }

                if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsCompte clsCompte = new DTO.clsCompte();
                    clsCompte.clsResultat = new DTO.Common.clsResultat();
                    clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                    clsCompte.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    njson.Add(clsCompte);
                    return njson;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe item in Objets)
                {
                    clsObjetEnvoi = new BOJ.clsObjetEnvoi();
                    WSBLL.clsCompteWSBLL clsCompteWSBLL = new WSBLL.clsCompteWSBLL();
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // Each item's OE_PARAM goes to the combo loader, and the item's results are
                    // appended to the shared njson list.
                    clsObjetRetour.SetValue(true, clsCompteWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow ldrow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsCompte clsCompte = new DTO.clsCompte();
                                clsCompte.clsResultat = new DTO.Common.clsResultat();
                                // These three columns must exist in the combo DataSet. A missing
                                // one throws inside the loop and ends the batch through the
                                // generic catch.
                                clsCompte.CO_CODECOMPTE = ldrow["CO_CODECOMPTE"].ToString();
                                clsCompte.CO_LIBELLECOMPTE = ldrow["CO_LIBELLECOMPTE"].ToString();
                                clsCompte.CO_NUMEROCOMPTE = ldrow["CO_NUMEROCOMPTE"].ToString();
                                clsCompte.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsCompte.clsResultat.SL_RESULTAT = "TRUE";
                                clsCompte.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                njson.Add(clsCompte);
                            }
                        }
                        else
                        {
                            DTO.clsCompte clsCompte = new DTO.clsCompte();
                            clsCompte.clsResultat = new DTO.Common.clsResultat();
                            clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                            clsCompte.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            njson.Add(clsCompte);
                        }
                    }
                    else
                    {
                        DTO.clsCompte clsCompte = new DTO.clsCompte();
                        clsCompte.clsResultat = new DTO.Common.clsResultat();
                        clsCompte.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                        clsCompte.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        njson.Add(clsCompte);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Added after any rows already mapped, with SL_RESULTAT "FALSE" and no
                // SL_CODEMESSAGE.
                DTO.clsCompte clsCompte = new DTO.clsCompte();
                clsCompte.clsResultat = new DTO.Common.clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                njson.Add(clsCompte);
            }
            catch (Exception ex)
            {
                DTO.clsCompte clsCompte = new DTO.clsCompte();
                clsCompte.clsResultat = new DTO.Common.clsResultat();
                clsCompte.clsResultat.SL_RESULTAT = "FALSE";
                clsCompte.clsResultat.SL_MESSAGE = ex.Message;
                njson.Add(clsCompte);
            }
            finally
            {
                // Same rule as the other list operations: the negation of the last OR_BOOLEEN is
                // passed.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return njson;
        }
    }
}
