/*
 * Exposes exam-type and series data through the service. Each list method copies two app settings
 * onto the shared clsDonnee, sets the thread culture to fr-FR and checks every input entry. It
 * then opens one clsDonnee transaction and calls a WSBLL loader for each entry, turning the rows
 * of the first returned table into result objects whose clsResultat carries a status. pvgMajSeries
 * checks the fields it needs for each TYPEOPERATION, passes each entry to
 * clsSeriesWSBLL.pvgMiseajour in one transaction and returns only the last status. The transaction
 * is always closed in a finally block, committing or rolling back according to the last operation
 * flag.
 */
using TelnoVex.DTO;
using TelnoVex.WSTOOLS;
using System;
using System.Collections.Generic;
using TelnoVex.DTO.Common;
using TelnoVex.BOJ;
using System.Configuration;
using System.Data.SqlClient;
using TelnoVex.WSBLL;
using System.Data;
using System.Globalization;
using System.Threading;
using clsSeries = TelnoVex.DTO.clsSeries;
using clsType_examen = TelnoVex.DTO.clsType_examen;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        
        #region <Fonctions>


        #region Type_Examen

        /// <summary>
        /// FONCTION GROUPE
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsType_examen> pvgListeTypeExamen(List<clsObjetEnvoiListe> Objets)
        {
            // Retour is created once and overwritten by each loop pass, so the value left after
            // the loop (or at the moment an exception is thrown) is what decides how the
            // transaction ends in the finally block.
            clsObjetRetour Retour = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            // The two configured values are copied onto the shared clsDonnee before any validation
            // runs, so clsDonnee holds them even when the method returns early with a validation
            // error.
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsType_examen> clsType_examenOJ = new List<clsType_examen>();
            // Setting fr-FR on the current thread changes how culture-sensitive values format when
            // the rows below call ToString; a decimal 12.5 in a column comes out as "12,5", not
            // "12.5".
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Every entry is checked before the transaction opens, so a bad entry anywhere in the
            // list means no database call is made; the first failing entry in list order returns a
            // one-element list. This loop is outside the try, so a null Objets throws to the
            // caller instead of producing a result entry.
            foreach (clsObjetEnvoiListe Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsType_examen clsOj = new clsType_examen();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsType_examenOJ.Add(clsOj);
                    return clsType_examenOJ;
                }

                // Only the presence of TYPEOPERATION is checked; its value is never passed on,
                // since the loader below receives OE_PARAM alone.
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_examen clsOj = new clsType_examen();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsType_examenOJ.Add(clsOj);
                    return clsType_examenOJ;
                }
            }

            try
            {
                // One transaction covers the whole batch, so every loader call in the loop shares
                // it and the finally block ends it once.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    // A fresh clsObjetEnvoi is built per entry, carrying only that entry's
                    // OE_PARAM; the configured values set on the earlier OE do not travel with it.
                    OE = new clsObjetEnvoi();
                    clsType_examenWSBLL clsType_examenBLL = new clsType_examenWSBLL();
                    OE.OE_PARAM = i.OE_PARAM;

                    // SetValue stores the DataSet from the loader together with the flag and
                    // message; OR_BOOLEEN and OR_DATASET are then read back from Retour, not from
                    // the loader directly.
                    Retour.SetValue(true, clsType_examenBLL.pvgChargerDansDataSet(clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (Retour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read; a DataSet with no tables
                        // throws IndexOutOfRangeException, which the general catch turns into an
                        // error entry.
                        if (Retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes its own result entry with a TRUE status, so results
                            // from several input entries are appended one after another in input
                            // order.
                            foreach (DataRow element in Retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_examen clsOj = new clsType_examen();
                                clsOj.clsResultat = new clsResultat();

                                // A NULL column arrives as DBNull, whose ToString gives an empty
                                // string, so absent values reach the caller as "" rather than
                                // null; a column name missing from the table throws
                                // ArgumentException, handled by the general catch.
                                clsOj.id_typeexamen = element["id_typeexamen"].ToString();
                                clsOj.montant = element["montant"].ToString();
                                clsOj.libelle_typeexamen = element["libelle_typeexamen"].ToString();
                                clsOj.montant = element["montant"].ToString();
                                clsOj.pourcentage = element["pourcentage"].ToString();
                                clsOj.top_actif = element["top_actif"].ToString();


                                clsOj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsOj.clsResultat.SL_RESULTAT = "TRUE";
                                clsOj.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsType_examenOJ.Add(clsOj);
                            }
                        }
                        else
                        {
                            // An empty table still adds one FALSE entry, so the caller can tell
                            // which entry found nothing. Example: two entries, the first returning
                            // 3 rows and the second none, give a list of 4 items whose last has
                            // SL_CODEMESSAGE "GNE0280".
                            clsType_examen clsOj = new clsType_examen();
                            clsOj.clsResultat = new clsResultat();
                            clsOj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsOj.clsResultat.SL_RESULTAT = "FALSE";
                            clsOj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsType_examenOJ.Add(clsOj);
                        }
                    }
                    else
                    {
                        // A false operation flag produces the same "GNE0280" entry as an empty
                        // table, so the caller cannot tell the two cases apart from the result.
                        clsType_examen clsOj = new clsType_examen();
                        clsOj.clsResultat = new clsResultat();

                        clsOj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsOj.clsResultat.SL_RESULTAT = "FALSE";
                        clsOj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsType_examenOJ.Add(clsOj);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Only SL_RESULTAT and SL_MESSAGE are set here, so SL_CODEMESSAGE keeps whatever
                // the clsResultat constructor gives. Entries added before the exception stay in
                // the list and any remaining input entries are not processed.
                clsType_examen clsOj = new clsType_examen();
                clsOj.clsResultat = new clsResultat();
                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = ex.Message;
                clsType_examenOJ.Add(clsOj);
            }
            catch (Exception ex)
            {
                // Non-SQL exceptions, including missing columns and indexing errors from the row
                // mapping, are reported the same way as SqlException, with the exception message
                // as the only detail.
                clsType_examen clsOj = new clsType_examen();
                clsOj.clsResultat = new clsResultat();
                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = ex.Message;
                clsType_examenOJ.Add(clsOj);
            }
            finally
            {
                // The argument is the negation of the last flag stored in Retour. After an
                // exception it reflects the last call that completed, or the freshly constructed
                // Retour if the first call threw.
                clsDonnee.pvgTerminerTransaction(!Retour.OR_BOOLEEN);
            }

            // The list is returned after the transaction is closed; for an empty Objets it is
            // empty, since neither loop adds anything.
            return clsType_examenOJ;
        }

        /// <summary>
        /// FONCTION COMBO
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsType_examen> pvgListeTypeExamenCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Follows the same flow as pvgListeTypeExamen; it differs only in the loader it calls
            // and in the columns it reads from each row.
            clsObjetRetour Retour = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsType_examen> clsType_examenOJ = new List<clsType_examen>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Same up-front checks as the other list methods: a null clsObjetEnvoi or an empty
            // TYPEOPERATION on any entry stops the call before a transaction is opened.
            foreach (clsObjetEnvoiListe Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsType_examen clsOj = new clsType_examen();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsType_examenOJ.Add(clsOj);
                    return clsType_examenOJ;
                }

                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_examen clsOj = new clsType_examen();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsType_examenOJ.Add(clsOj);
                    return clsType_examenOJ;
                }
            }

            try
            {
                // The transaction brackets every combo loader call in the batch and is closed only
                // in the finally block.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsType_examenWSBLL clsType_examenBLL = new clsType_examenWSBLL();
                    OE.OE_PARAM = i.OE_PARAM;

                    // The combo loader is given only the entry's OE_PARAM, in the same way as the
                    // full list loader.
                    Retour.SetValue(true, clsType_examenBLL.pvgChargerDansDataSetPourCombo(clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (Retour.OR_BOOLEEN)
                    {
                        if (Retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow element in Retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_examen clsOj = new clsType_examen();
                                clsOj.clsResultat = new clsResultat();
                                // The combo rows also have to carry an id_examen column, which the
                                // full list does not read; if it is absent, the whole call ends in
                                // the general catch with an ArgumentException message.
                                clsOj.id_typeexamen = element["id_typeexamen"].ToString();
                                clsOj.libelle_typeexamen = element["libelle_typeexamen"].ToString();
                                clsOj.montant = element["montant"].ToString();
                                clsOj.id_examen = element["id_examen"].ToString();

                                clsOj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsOj.clsResultat.SL_RESULTAT = "TRUE";
                                clsOj.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsType_examenOJ.Add(clsOj);
                            }
                        }
                        else
                        {
                            // An entry whose query returns no rows still adds one "GNE0280" entry,
                            // keeping one visible outcome per input entry.
                            clsType_examen clsOj = new clsType_examen();
                            clsOj.clsResultat = new clsResultat();

                            clsOj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsOj.clsResultat.SL_RESULTAT = "FALSE";
                            clsOj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsType_examenOJ.Add(clsOj);
                        }
                    }
                    else
                    {
                        clsType_examen clsOj = new clsType_examen();
                        clsOj.clsResultat = new clsResultat();
                        clsOj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsOj.clsResultat.SL_RESULTAT = "FALSE";
                        clsOj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsType_examenOJ.Add(clsOj);
                    }
                }
            }
            catch (SqlException ex)
            {
                clsType_examen clsOj = new clsType_examen();
                clsOj.clsResultat = new clsResultat();

                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = ex.Message;
                clsType_examenOJ.Add(clsOj);
            }
            catch (Exception ex)
            {
                clsType_examen clsOj = new clsType_examen();
                clsOj.clsResultat = new clsResultat();

                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = ex.Message;
                clsType_examenOJ.Add(clsOj);
            }
            finally
            {
                // As in the other list methods, the commit-or-rollback choice comes from the flag
                // of the last completed loader call.
                clsDonnee.pvgTerminerTransaction(!Retour.OR_BOOLEEN);
            }

            return clsType_examenOJ;
        }



        #endregion

        #region Series
        /// <summary>
        /// Returns a single clsSeries status, not a list; the internal list only gathers entries so
        /// that its last one can be returned.
        /// </summary>
        public clsSeries pvgMajSeries(List<clsSeries> Objets)
        {
            clsObjetRetour Retour = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsSeries> clsSeriesOJ = new List<clsSeries>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // The field checks depend on TYPEOPERATION. id_serie is required for "1" and "2";
            // libelle, top_seconde, top_premiere, top_actif and top_terminale are required for "0"
            // and "1". Any other non-empty value skips every field check.
            foreach (clsSeries Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsSeriesOJ.Add(clsOj);
                    // The list is empty up to this point, so index 0 is the error entry just
                    // added.
                    return clsSeriesOJ[0];
                }

                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ[0];
                }

                // Example: TYPEOPERATION "2" with only id_serie filled passes every check, while
                // "0" with an empty id_serie also passes because id_serie is not required for "0".
                if (string.IsNullOrEmpty(Objet.id_serie) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_serie";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ[0];
                }

                // Checks run in a fixed order, so when several fields are empty the message names
                // the first in this order: libelle, then top_seconde, top_premiere, top_actif,
                // top_terminale.
                if (string.IsNullOrEmpty(Objet.libelle) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ[0];
                }

                if (string.IsNullOrEmpty(Objet.top_seconde) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_seconde";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ[0];
                }

                if (string.IsNullOrEmpty(Objet.top_premiere) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_premiere";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ[0];
                }

                if (string.IsNullOrEmpty(Objet.top_actif) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ[0];
                }

                if (string.IsNullOrEmpty(Objet.top_terminale) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_terminale";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ[0];
                }
            }
            // vlpEchec records whether a catch block ran, so the finally can roll back even if
            // Retour still holds a true flag from an earlier entry.
            bool vlpEchec = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    // The clsObjetEnvoi passed to pvgMiseajour is new and empty for each entry;
                    // the entry's data travels in ObjetD instead.
                    OE = new clsObjetEnvoi();
                    clsSeriesWSBLL clsSeriesBLL = new clsSeriesWSBLL();
                    // Each DTO entry is copied field by field into the BOJ type the BLL expects,
                    // including its TYPEOPERATION, so a field not copied here never reaches
                    // pvgMiseajour.
                    TelnoVex.BOJ.clsSeries ObjetD = new TelnoVex.BOJ.clsSeries();
                    ObjetD.id_serie = i.id_serie;
                    ObjetD.top_seconde = i.top_seconde;
                    ObjetD.libelle = i.libelle;
                    ObjetD.top_seconde = i.top_seconde;
                    ObjetD.top_premiere = i.top_premiere;
                    ObjetD.top_actif = i.top_actif;
                    ObjetD.top_terminale = i.top_terminale;
                    ObjetD.TYPEOPERATION = i.clsObjetEnvoi.TYPEOPERATION;

                    // Retour is overwritten per entry, so only the last call's flag is left when
                    // the loop ends.
                    Retour.SetValue(true, clsSeriesBLL.pvgMiseajour(clsDonnee, ObjetD, OE), "Opération effectuée avec succès !!!");
                    // Only a true flag appends an entry; a false flag adds nothing and the loop
                    // goes on to the next entry.
                    if (Retour.OR_BOOLEEN)
                    {
                        clsSeries clsOj = new clsSeries();
                        clsOj.clsResultat = new clsResultat();
                        clsOj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsOj.clsResultat.SL_RESULTAT = "TRUE";
                        clsOj.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        clsSeriesOJ.Add(clsOj);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Setting the flag before building the error entry makes the finally call roll
                // back whatever happened in earlier iterations.
                vlpEchec = true;
                clsSeries clsOj = new clsSeries();
                clsOj.clsResultat = new clsResultat();

                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = ex.Message;
                clsSeriesOJ.Add(clsOj);
            }
            catch (Exception ex)
            {
                vlpEchec = true;
                clsSeries clsOj = new clsSeries();
                clsOj.clsResultat = new clsResultat();

                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = ex.Message;
                clsSeriesOJ.Add(clsOj);
            }
            finally
            {
                // The argument is true when a catch block ran, or else the negation of the flag
                // from the last pvgMiseajour call that returned.
                clsDonnee.pvgTerminerTransaction(vlpEchec || !Retour.OR_BOOLEEN);
            }

            // The last entry of the list is returned, so an exception message appended after
            // earlier successes is the one the caller sees. An empty result list returns a
            // single entry reporting the missing input.
            if (clsSeriesOJ.Count == 0)
            {
                // This branch is also reached when Objets is not empty but OR_BOOLEEN was false
                // after every pvgMiseajour call, since only true results append an entry.
                clsSeries clsOj = new clsSeries();
                clsOj.clsResultat = new clsResultat();
                clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                clsSeriesOJ.Add(clsOj);
            }
            // Example: three entries where the first two succeed and the third throws give a list
            // of three items, and the exception entry is returned.
            return clsSeriesOJ[clsSeriesOJ.Count - 1];
        }

        /// <summary>
        /// FONCTION GROUPE
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsSeries> pvgListeSeries(List<clsObjetEnvoiListe> Objets)
        {
            // Runs the same flow as pvgListeTypeExamen against clsSeriesWSBLL: validation, one
            // transaction, one loader call per entry and one result entry per row.
            clsObjetRetour Retour = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsSeries> clsSeriesOJ = new List<clsSeries>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Any entry with a null clsObjetEnvoi or an empty TYPEOPERATION returns a one-element
            // error list before the transaction starts.
            foreach (clsObjetEnvoiListe Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ;
                }

                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ;
                }
            }

            try
            {
                // The transaction spans all entries; it is opened only after every entry has
                // passed validation.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsSeriesWSBLL clsSeriesBLL = new clsSeriesWSBLL();
                    OE.OE_PARAM = i.OE_PARAM;

                    // Each call is given only the entry's OE_PARAM; the TYPEOPERATION that was
                    // checked above is not passed on.
                    Retour.SetValue(true, clsSeriesBLL.pvgChargerDansDataSet(clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (Retour.OR_BOOLEEN)
                    {
                        if (Retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow element in Retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSeries clsOj = new clsSeries();
                                clsOj.clsResultat = new clsResultat();

                                // Columns are read by name from the first table, and NULL values
                                // become empty strings through DBNull.ToString.
                                clsOj.id_serie = element["id_serie"].ToString();
                                clsOj.top_seconde = element["top_seconde"].ToString();
                                clsOj.libelle = element["libelle"].ToString();
                                clsOj.top_seconde = element["top_seconde"].ToString();
                                clsOj.top_premiere = element["top_premiere"].ToString();
                                clsOj.top_actif = element["top_actif"].ToString();
                                clsOj.top_terminale = element["top_terminale"].ToString();


                                clsOj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsOj.clsResultat.SL_RESULTAT = "TRUE";
                                clsOj.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsSeriesOJ.Add(clsOj);
                            }
                        }
                        else
                        {
                            // No rows for an entry adds one "GNE0280" entry instead of leaving
                            // that entry without a result.
                            clsSeries clsOj = new clsSeries();
                            clsOj.clsResultat = new clsResultat();
                            clsOj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsOj.clsResultat.SL_RESULTAT = "FALSE";
                            clsOj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsSeriesOJ.Add(clsOj);
                        }
                    }
                    else
                    {
                        clsSeries clsOj = new clsSeries();
                        clsOj.clsResultat = new clsResultat();

                        clsOj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsOj.clsResultat.SL_RESULTAT = "FALSE";
                        clsOj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsSeriesOJ.Add(clsOj);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Rows mapped before the exception remain in the returned list, followed by this
                // error entry.
                clsSeries clsOj = new clsSeries();
                clsOj.clsResultat = new clsResultat();
                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = ex.Message;
                clsSeriesOJ.Add(clsOj);
            }
            catch (Exception ex)
            {
                clsSeries clsOj = new clsSeries();
                clsOj.clsResultat = new clsResultat();
                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = ex.Message;
                clsSeriesOJ.Add(clsOj);
            }
            finally
            {
                // The argument comes from the last loader call that completed, so an exception on
                // a later entry does not by itself change it.
                clsDonnee.pvgTerminerTransaction(!Retour.OR_BOOLEEN);
            }

            return clsSeriesOJ;
        }

        /// <summary>
        /// FONCTION COMBO
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsSeries> pvgListeSeriesCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Combo variant of pvgListeSeries, with the same validation and transaction flow; each
            // row yields only an identifier and a label.
            clsObjetRetour Retour = new clsObjetRetour();
            clsObjetEnvoi OE = new clsObjetEnvoi();
            OE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            OE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = OE.OE_D;
            clsDonnee.vogUtilisateur = OE.OE_X;

            List<clsSeries> clsSeriesOJ = new List<clsSeries>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Validation stops at the first entry with a null clsObjetEnvoi or an empty
            // TYPEOPERATION and returns that single error entry.
            foreach (clsObjetEnvoiListe Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ;
                }

                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSeries clsOj = new clsSeries();
                    clsOj.clsResultat = new clsResultat();
                    clsOj.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsOj.clsResultat.SL_RESULTAT = "FALSE";
                    clsOj.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    clsSeriesOJ.Add(clsOj);
                    return clsSeriesOJ;
                }
            }

            try
            {
                // All combo loader calls run inside this single transaction, which the finally
                // block ends.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var i in Objets)
                {
                    OE = new clsObjetEnvoi();
                    clsSeriesWSBLL clsSeriesBLL = new clsSeriesWSBLL();
                    OE.OE_PARAM = i.OE_PARAM;

                    // pvgChargerDansDataSetPourCombo takes the same arguments as the full loader;
                    // only the columns read from its result differ.
                    Retour.SetValue(true, clsSeriesBLL.pvgChargerDansDataSetPourCombo(clsDonnee, OE), "Opération effectuée avec succès !!!");
                    if (Retour.OR_BOOLEEN)
                    {
                        if (Retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow element in Retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSeries clsOj = new clsSeries();
                                clsOj.clsResultat = new clsResultat();

                                // Only id_serie and libelle are read, so the flag fields of each
                                // returned clsSeries keep their default values.
                                clsOj.id_serie = element["id_serie"].ToString();
                                clsOj.libelle = element["libelle"].ToString();

                                clsOj.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsOj.clsResultat.SL_RESULTAT = "TRUE";
                                clsOj.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                clsSeriesOJ.Add(clsOj);
                            }
                        }
                        else
                        {
                            // An empty table for an entry yields one "GNE0280" entry, so several
                            // input entries can each add their own.
                            clsSeries clsOj = new clsSeries();
                            clsOj.clsResultat = new clsResultat();
                            clsOj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsOj.clsResultat.SL_RESULTAT = "FALSE";
                            clsOj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            clsSeriesOJ.Add(clsOj);
                        }
                    }
                    else
                    {
                        clsSeries clsOj = new clsSeries();
                        clsOj.clsResultat = new clsResultat();
                        clsOj.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsOj.clsResultat.SL_RESULTAT = "FALSE";
                        clsOj.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        clsSeriesOJ.Add(clsOj);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The SqlException message becomes SL_MESSAGE and SL_CODEMESSAGE is not set,
                // unlike the validation and not-found entries.
                clsSeries clsOj = new clsSeries();
                clsOj.clsResultat = new clsResultat();

                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = ex.Message;
                clsSeriesOJ.Add(clsOj);
            }
            catch (Exception ex)
            {
                clsSeries clsOj = new clsSeries();
                clsOj.clsResultat = new clsResultat();

                clsOj.clsResultat.SL_RESULTAT = "FALSE";
                clsOj.clsResultat.SL_MESSAGE = ex.Message;
                clsSeriesOJ.Add(clsOj);
            }
            finally
            {
                // Ends the shared transaction using the flag left by the last completed combo
                // loader call.
                clsDonnee.pvgTerminerTransaction(!Retour.OR_BOOLEEN);
            }

            return clsSeriesOJ;
        }



        #endregion


        #endregion
    }
}
