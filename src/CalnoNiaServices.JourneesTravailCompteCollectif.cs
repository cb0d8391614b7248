/*
 * Runs service operations that save working days, list working days (full or for a combo) and save
 * collective accounts, each taking a batch of DTOs from the caller. Every operation loads two app
 * settings into the shared clsDonnee object and switches the current thread to fr-FR culture. It
 * then checks every item before touching the database, and returns a single GNE0001 result for the
 * first missing field. Only when the whole batch passes does it open a transaction on clsDonnee,
 * pass each item to a WSBLL object and map the outcome into clsResultat entries. In finally it
 * ends the transaction with a flag taken from the shared clsObjetRetour r.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Data;
using System.Globalization;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.BOJ;
using TelnoVex.WSBLL;
using System.Configuration;
using System.Threading;
using TelnoVex.WSTOOLS;
using clsJourneetravail = TelnoVex.DTO.clsJourneetravail;
using clsComptecollectif = TelnoVex.DTO.clsComptecollectif;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region Journée travail
        /// <summary>
        /// Checks every working-day item first, then saves them all in one transaction and returns
        /// a single result. A batch either stops on the first invalid item, before any database
        /// work, or runs item by item until the end or until an exception.
        /// </summary>
        public clsJourneetravail pvgMajJourneeTravail(List<clsJourneetravail> Objets)
        {
            // Création du Journee de travail
            clsObjetRetour r = new clsObjetRetour();
            // The two settings are copied onto clsDonnee, which is passed to every WSBLL call
            // below, so they must be set before the transaction starts; c itself is replaced for
            // each item later.
            clsObjetEnvoi c = new clsObjetEnvoi();
            c.OE_D = ConfigurationManager.AppSettings["OE_D"];
            c.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = c.OE_D;
            clsDonnee.vogUtilisateur = c.OE_X;

            List<clsJourneetravail> all = new List<clsJourneetravail>();

            // fr-FR is set on the thread so that DateTime.Parse below reads numeric dates day
            // first; the culture is not restored when the method returns.
            CultureInfo Culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = Culture;

            // Checking pass: nothing is written unless every item passes. A null Objets throws
            // here, outside the try, and an empty list goes straight to the transaction.
            foreach (clsJourneetravail p in Objets)
            {
                if (p.clsObjetEnvoi == null)
                {
                    clsJourneetravail s = new clsJourneetravail();

                    s.clsResultat = new clsResultat();

                    // GNE0001 with FALSE is the shape of every check failure in this method; only
                    // SL_MESSAGE changes, naming the missing field.
                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    all.Add(s);

                    return all[0];
                }
                if (string.IsNullOrEmpty(p.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsJourneetravail s = new clsJourneetravail();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    all.Add(s);

                    return all[0];
                }
                // TYPEOPERATION "2" needs only the antenna code and "0" skips it. Any other
                // non-empty value passes every field check below.
                if (string.IsNullOrEmpty(p.AN_CODEANTENNE) && (p.clsObjetEnvoi.TYPEOPERATION == "1" || p.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsJourneetravail s = new clsJourneetravail();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";

                    all.Add(s);

                    return all[0];
                }
                // Date, status and agent are required only for "0" and "1".
                if (string.IsNullOrEmpty(p.JT_DATEJOURNEETRAVAIL) && (p.clsObjetEnvoi.TYPEOPERATION == "0" || p.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsJourneetravail s = new clsJourneetravail();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! JT_DATEJOURNEETRAVAIL";

                    all.Add(s);

                    return all[0];
                }

                if (string.IsNullOrEmpty(p.JT_STATUT) && (p.clsObjetEnvoi.TYPEOPERATION == "0" || p.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsJourneetravail s = new clsJourneetravail();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! JT_STATUT";

                    all.Add(s);

                    return all[0];
                }

                if (string.IsNullOrEmpty(p.AG_CODEAGENT) && (p.clsObjetEnvoi.TYPEOPERATION == "0" || p.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsJourneetravail s = new clsJourneetravail();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AG_CODEAGENT";

                    all.Add(s);


                    return all[0];
                }

            }

            // The transaction opens only here, after every item has passed, so an early return
            // above leaves no transaction to end.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsJourneetravail p in Objets)
                {
                    // A fresh envoi object for each item, so the config values set on the first c
                    // do not carry over; only OE_PARAM is filled on it.
                    c = new clsObjetEnvoi();

                    clsJourneetravailWSBLL o = new clsJourneetravailWSBLL();
                    // ******************Déclaration des variables*****************
                    TelnoVex.BOJ.clsJourneetravail json = new TelnoVex.BOJ.clsJourneetravail();

                    json.AN_CODEANTENNE = p.AN_CODEANTENNE;
                    // The date is parsed only when present, since type "2" may omit it. An
                    // unparsable value throws FormatException, caught below, and the batch then
                    // ends the same way as any other exception.
                    if (!string.IsNullOrEmpty(p.JT_DATEJOURNEETRAVAIL)) json.JT_DATEJOURNEETRAVAIL = DateTime.Parse(p.JT_DATEJOURNEETRAVAIL);
                    json.JT_STATUT = p.JT_STATUT;
                    json.AG_CODEAGENT = p.AG_CODEAGENT;
                    json.TYPEOPERATION = p.clsObjetEnvoi.TYPEOPERATION;

                    // The raw date string, not the parsed DateTime, goes into OE_PARAM after the
                    // antenna code.
                    c.OE_PARAM = new string[2] { json.AN_CODEANTENNE, p.JT_DATEJOURNEETRAVAIL };
                    // *******************************************************************
                    r.SetValue(true, o.pvgMiseajour(clsDonnee, json, c), "Opération effectuée avec succès !!!");

                    // A failed item adds nothing and the loop goes on to the next one; r keeps
                    // that result until the next item's SetValue overwrites it.
                    if (r.OR_BOOLEEN)
                    {
                        clsJourneetravail s = new clsJourneetravail();

                        s.clsResultat = new clsResultat();

                        s.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        s.clsResultat.SL_RESULTAT = "TRUE";
                        s.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        all.Add(s);
                    }

                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                clsJourneetravail s = new clsJourneetravail();

                s.clsResultat = new clsResultat();

                s.clsResultat.SL_RESULTAT = "FALSE";
                s.clsResultat.SL_MESSAGE = e.Message;

                // Example: with three items where the second throws, all holds the first success,
                // the error is inserted ahead of it, and the third item is never sent.
                all.Insert(0, s);
                r.OR_BOOLEEN = false;
            }
            catch (Exception e)
            {
                clsJourneetravail s = new clsJourneetravail();

                s.clsResultat = new clsResultat();

                s.clsResultat.SL_RESULTAT = "FALSE";
                s.clsResultat.SL_MESSAGE = e.Message;

                all.Insert(0, s);
                r.OR_BOOLEEN = false;
            }
            finally
            {
                // The flag passed is the negation of the last result recorded in r, so the commit
                // or rollback of the whole batch follows the most recent SetValue call; the catch
                // blocks set it to false, so an exception rolls the batch back.
                clsDonnee.pvgTerminerTransaction(!r.OR_BOOLEEN);
            }

            // The reply is always the first entry: the error caught, put ahead of any success, or
            // the first item's success.
            return all.Count > 0 ? all[0] : new clsJourneetravail { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Runs one load per request item inside a single transaction. It returns the rows of all
        /// requests in order, one GNE0280 entry for each request that yields no row, and a trailing
        /// error entry if an exception stops the loop.
        /// </summary>
        public List<clsJourneetravail> pvgListeJourneeTravail(List<clsObjetEnvoiListe> Objets)
        {
            // Liste journée de travail
            clsObjetRetour r = new clsObjetRetour();
            clsObjetEnvoi c = new clsObjetEnvoi();
            c.OE_D = ConfigurationManager.AppSettings["OE_D"];
            c.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = c.OE_D;
            clsDonnee.vogUtilisateur = c.OE_X;

            List<clsJourneetravail> all = new List<clsJourneetravail>();

            CultureInfo Culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = Culture;

            // Only the envoi object and its TYPEOPERATION are checked; OE_PARAM is passed on
            // without any check. An empty Objets list returns an empty list.
            foreach (clsObjetEnvoiListe p in Objets)
            {
                if (p.clsObjetEnvoi == null)
                {
                    clsJourneetravail s = new clsJourneetravail();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    all.Add(s);

                    return all;
                }
                if (string.IsNullOrEmpty(p.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsJourneetravail s = new clsJourneetravail();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    all.Add(s);

                    return all;
                }
            }
           
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe p in Objets)
                {
                    c = new clsObjetEnvoi();

                    clsJourneetravailWSBLL o = new clsJourneetravailWSBLL();

                    // The caller's parameters go to pvgChargerDansDataSet as they are.
                    c.OE_PARAM = p.OE_PARAM;
                    r.SetValue(true, o.pvgChargerDansDataSet(clsDonnee, c), "Opération effectuée avec succès !!!");

                    if (r.OR_BOOLEEN)
                    {
                        // Only the first table of the returned dataset is read.
                        if (r.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in r.OR_DATASET.Tables[0].Rows)
                            {
                                clsJourneetravail s = new clsJourneetravail();
                                s.clsResultat = new clsResultat();

                                s.AN_CODEANTENNE = item["AN_CODEANTENNE"].ToString();
                                // The date cell goes to the pvgFormaterDate helper as a string,
                                // while the combo list parses it itself.
                                s.JT_DATEJOURNEETRAVAIL = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(item["JT_DATEJOURNEETRAVAIL"].ToString());
                                s.JT_STATUT = item["JT_STATUT"].ToString();

                                s.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                s.clsResultat.SL_RESULTAT = "TRUE";
                                s.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                all.Add(s);
                            }

                        }
                        else
                        {
                            // Example: two requests, the first yielding three rows and the second
                            // none, return four entries: three successes, then one GNE0280.
                            clsJourneetravail s = new clsJourneetravail();
                            s.clsResultat = new clsResultat();

                            s.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            s.clsResultat.SL_RESULTAT = "FALSE";
                            s.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!"; 

                            all.Add(s);
                        }
                    }
                    else
                    {

                        // A failed load is reported with the same code and message as an empty
                        // result.
                        clsJourneetravail s = new clsJourneetravail();
                        s.clsResultat = new clsResultat();

                        s.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        s.clsResultat.SL_RESULTAT = "FALSE";
                        s.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!"; 

                        all.Add(s);
                    }

                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                clsJourneetravail s = new clsJourneetravail();

                s.clsResultat = new clsResultat();

                s.clsResultat.SL_RESULTAT = "FALSE";
                s.clsResultat.SL_MESSAGE = e.Message;

                // Here the error is appended after the rows already collected, so a caller must
                // check the whole list, not only its first entry.
                all.Add(s);
            }
            catch (Exception e)
            {
                clsJourneetravail s = new clsJourneetravail();

                s.clsResultat = new clsResultat();

                s.clsResultat.SL_RESULTAT = "FALSE";
                s.clsResultat.SL_MESSAGE = e.Message;

                all.Add(s);
            }
            finally
            {
                // Ends the transaction opened before the loop, whether or not an exception was
                // caught.
                clsDonnee.pvgTerminerTransaction(!r.OR_BOOLEEN);
            }

            return all;
        }

        /// <summary>
        /// Same flow as pvgListeJourneeTravail, but it loads through pvgChargerDansDataSetPourCombo
        /// and returns only date and status for each row, with no antenna code.
        /// </summary>
        public List<clsJourneetravail> pvgListeJourneeTravailCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Liste journée de travail pour le combo
            clsObjetRetour r = new clsObjetRetour();
            clsObjetEnvoi c = new clsObjetEnvoi();
            c.OE_D = ConfigurationManager.AppSettings["OE_D"];
            c.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = c.OE_D;
            clsDonnee.vogUtilisateur = c.OE_X;

            List<clsJourneetravail> all = new List<clsJourneetravail>();

            CultureInfo Culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = Culture;

            foreach (clsObjetEnvoiListe p in Objets)
            {
                if (p.clsObjetEnvoi == null)
                {
                    clsJourneetravail s = new clsJourneetravail();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    all.Add(s);

                    return all;
                }
                if (string.IsNullOrEmpty(p.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsJourneetravail s = new clsJourneetravail();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    all.Add(s);

                    return all;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe p in Objets)
                {
                    c = new clsObjetEnvoi();

                    clsJourneetravailWSBLL o = new clsJourneetravailWSBLL();

                    c.OE_PARAM = p.OE_PARAM;
                    r.SetValue(true, o.pvgChargerDansDataSetPourCombo(clsDonnee, c), "Opération effectuée avec succès !!!");

                    if (r.OR_BOOLEEN)
                    {
                        if (r.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow item in r.OR_DATASET.Tables[0].Rows)
                            {
                                clsJourneetravail s = new clsJourneetravail();
                                s.clsResultat = new clsResultat();
                                // The cell is parsed back to a DateTime and printed with the fr-FR
                                // short date pattern dd/MM/yyyy set on the thread. A cell that
                                // does not parse throws and ends the loop through the general
                                // catch.
                                s.JT_DATEJOURNEETRAVAIL = DateTime.Parse(item["JT_DATEJOURNEETRAVAIL"].ToString()).ToShortDateString();
                                s.JT_STATUT = item["JT_STATUT"].ToString();

                                s.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                s.clsResultat.SL_RESULTAT = "TRUE";
                                s.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                all.Add(s);
                            }

                        }
                        else
                        {
                            clsJourneetravail s = new clsJourneetravail();
                            s.clsResultat = new clsResultat();

                            s.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            s.clsResultat.SL_RESULTAT = "FALSE";
                            s.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!"; 

                            all.Add(s);
                        }
                    }
                    else
                    {
                        clsJourneetravail s = new clsJourneetravail();
                        s.clsResultat = new clsResultat();

                        s.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        s.clsResultat.SL_RESULTAT = "FALSE";
                        s.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!"; 

                        all.Add(s);
                    }

                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                clsJourneetravail s = new clsJourneetravail();

                s.clsResultat = new clsResultat();

                s.clsResultat.SL_RESULTAT = "FALSE";
                s.clsResultat.SL_MESSAGE = e.Message;

                // As in the full list, the error comes after any rows already added.
                all.Add(s);
            }
            catch (Exception e)
            {
                clsJourneetravail s = new clsJourneetravail();

                s.clsResultat = new clsResultat();

                s.clsResultat.SL_RESULTAT = "FALSE";
                s.clsResultat.SL_MESSAGE = e.Message;

                all.Add(s);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!r.OR_BOOLEEN);
            }

            return all;
        }
        #endregion

        #region Comptecollectif
        /// <summary>
        /// Same check-then-transaction flow as pvgMajJourneeTravail, applied to collective
        /// accounts; the first entry of all, error or success, is the reply.
        /// </summary>
        public clsComptecollectif pvgMajCompteCollectif(List<clsComptecollectif> Objets)
        {
            // Création du Compte Collectif
            clsObjetRetour r = new clsObjetRetour();
            clsObjetEnvoi c = new clsObjetEnvoi();
            c.OE_D = ConfigurationManager.AppSettings["OE_D"];
            c.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = c.OE_D;
            clsDonnee.vogUtilisateur = c.OE_X;

            List<clsComptecollectif> all = new List<clsComptecollectif>();

            CultureInfo Culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = Culture;

            foreach (clsComptecollectif p in Objets)
            {
                if (p.clsObjetEnvoi == null)
                {
                    clsComptecollectif s = new clsComptecollectif();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    all.Add(s);

                    return all[0];
                }
                if (string.IsNullOrEmpty(p.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsComptecollectif s = new clsComptecollectif();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    all.Add(s);

                    return all[0];
                }
                // The account code is needed for "1" and "2"; the establishment, label and number
                // are needed for "0" and "1", so type "2" needs only the code.
                if (string.IsNullOrEmpty(p.CL_CODECOMPTECOLLECTIF) && (p.clsObjetEnvoi.TYPEOPERATION == "1" || p.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsComptecollectif s = new clsComptecollectif();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CL_CODECOMPTECOLLECTIF";

                    all.Add(s);

                    return all[0];
                }
                if (string.IsNullOrEmpty(p.ET_CODEETABLISSEMENT) && (p.clsObjetEnvoi.TYPEOPERATION == "0" || p.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsComptecollectif s = new clsComptecollectif();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CODEETABLISSEMENT";

                    all.Add(s);

                    return all[0];
                }
                if (string.IsNullOrEmpty(p.CL_LIBELLECOMPTECOLLECTIF) && (p.clsObjetEnvoi.TYPEOPERATION == "0" || p.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsComptecollectif s = new clsComptecollectif();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CL_LIBELLECOMPTECOLLECTIF";

                    all.Add(s);

                    return all[0];
                }
                if (string.IsNullOrEmpty(p.CL_NUMEROCOMPTECOLLECTIF) && (p.clsObjetEnvoi.TYPEOPERATION == "0" || p.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsComptecollectif s = new clsComptecollectif();

                    s.clsResultat = new clsResultat();

                    s.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    s.clsResultat.SL_RESULTAT = "FALSE";
                    s.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CL_NUMEROCOMPTECOLLECTIF";

                    all.Add(s);

                    return all[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsComptecollectif p in Objets)
                {
                    // Unlike the working-day update, this c gets no OE_PARAM; every field travels
                    // in json.
                    c = new clsObjetEnvoi();

                   clsComptecollectifWSBLL o = new clsComptecollectifWSBLL();
                    // ******************Déclaration des variables*****************
                    TelnoVex.BOJ.clsComptecollectif json = new TelnoVex.BOJ.clsComptecollectif();

                    // Fields are copied as strings with no parsing, so this loop has no step that
                    // depends on culture.
                    json.CL_CODECOMPTECOLLECTIF = p.CL_CODECOMPTECOLLECTIF;
                    json.ET_CODEETABLISSEMENT = p.ET_CODEETABLISSEMENT;
                    json.CL_LIBELLECOMPTECOLLECTIF = p.CL_LIBELLECOMPTECOLLECTIF;
                    json.CL_NUMEROCOMPTECOLLECTIF = p.CL_NUMEROCOMPTECOLLECTIF;
                    json.TYPEOPERATION = p.clsObjetEnvoi.TYPEOPERATION;


                    // *******************************************************************
                    r.SetValue(true, o.pvgMiseajour(clsDonnee, json, c), "Opération effectuée avec succès !!!");

                    if (r.OR_BOOLEEN)
                    {
                        clsComptecollectif s = new clsComptecollectif();

                        s.clsResultat = new clsResultat();

                        s.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        s.clsResultat.SL_RESULTAT = "TRUE";
                        s.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        all.Add(s);
                    }

                }
            }
            catch (System.Data.SqlClient.SqlException e)
            {
                clsComptecollectif s = new clsComptecollectif();

                s.clsResultat = new clsResultat();

                s.clsResultat.SL_RESULTAT = "FALSE";
                s.clsResultat.SL_MESSAGE = e.Message;

                // Inserting at index 0 makes the error the reply even when earlier accounts were
                // already sent within the transaction.
                all.Insert(0, s);
                r.OR_BOOLEEN = false;
            }
            catch (Exception e)
            {
                clsComptecollectif s = new clsComptecollectif();

                s.clsResultat = new clsResultat();

                s.clsResultat.SL_RESULTAT = "FALSE";
                s.clsResultat.SL_MESSAGE = e.Message;

                all.Insert(0, s);
                r.OR_BOOLEEN = false;
            }
            finally
            {
                // Same ending rule as the working-day update: both catch blocks above set r to
                // false before this runs.
                clsDonnee.pvgTerminerTransaction(!r.OR_BOOLEEN);
            }

            // An empty Objets list reaches here with nothing added and gets the GNE0001 fallback
            // naming Objets.
            return all.Count > 0 ? all[0] : new clsComptecollectif { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        #endregion
    }
}
