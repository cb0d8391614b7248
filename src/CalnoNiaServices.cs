/*
 * Exposes web-service operations that create, change or list établissement records, translating
 * between request DTOs, business objects and result DTOs. Each operation copies the OE_D and OE_X
 * application settings into the shared clsDonnee object and switches the thread culture to fr-FR.
 * It then checks the input, stopping at the first missing field. Next it opens a transaction on
 * clsDonnee, calls clsEtablissementWSBLL once per request item and closes the transaction in a
 * finally block. Outcomes and errors are reported through clsResultat codes rather than thrown
 * exceptions.
 */
using System;
using System.Collections.Generic;
using System.Web;
using TelnoVex.DTO;
using System.Configuration;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;
using TelnoVex.DTO.Common;
using System.Data.SqlClient;
using System.Globalization;
using System.Data;
using TelnoVex.WSBLL;
using clsEtablissement = TelnoVex.DTO.clsEtablissement;

namespace TelnoVex.WCF
{
    /// --------------------------------------------------------------------------
    /// <summary>
    ///   ClasseObjetService </summary>
    /// --------------------------------------------------------------------------
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        /// <summary>
        /// Shared data context used by every operation: each one writes the settings values into
        /// it, passes it to the business layer and opens and closes the transaction through it, so
        /// an instance must be assigned before any call.
        /// </summary>
        public clsDonnee clsDonnee
        {
            get => _clsDonnee;
            set => _clsDonnee = value;
        }
        #region Etablissement

        /// <summary>
        /// Validates every item first, then saves them all inside one transaction, returning a
        /// single DTO whose clsResultat describes the last outcome recorded.
        /// </summary>
        public clsEtablissement pvgMajEtablissement(List<clsEtablissement> Objets)
        {
            clsObjetRetour loR_retour = new clsObjetRetour();
            clsObjetEnvoi loC_objetEnvoi = new clsObjetEnvoi();
            // The two settings values are stored on clsDonnee, not on the request objects; the
            // clsObjetEnvoi built here is replaced inside the save loop and not reused.
            loC_objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loC_objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loC_objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loC_objetEnvoi.OE_X;
            List<clsEtablissement> lsoC_DTOs = new List<clsEtablissement>();

            #region TEST SAISIE
            // The fr-FR culture governs how DateTime.Parse reads ET_DATECREATION and ET_DATESAISIE
            // below, so day comes before month; it remains set on the thread after the method
            // returns.
            System.Globalization.CultureInfo culture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;
            // Validation runs over all items before any database work, so a single invalid item
            // stops the whole batch and nothing is saved.
            foreach (clsEtablissement mObjetDTO in Objets)
            {
                // This check must come first because every later check reads
                // clsObjetEnvoi.TYPEOPERATION.
                if (mObjetDTO.clsObjetEnvoi is null)
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs[0];
                }
                if (string.IsNullOrEmpty(mObjetDTO.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs[0];
                }

                // The establishment code is required only when TYPEOPERATION is "1" or "2"; with
                // "0" it may be empty.
                if (string.IsNullOrEmpty(mObjetDTO.ET_CODEETABLISSEMENT) && (mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "1" || mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CODEETABLISSEMENT";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs[0];
                }
                // The checks from here on apply only when TYPEOPERATION is "0" or "1"; with "2"
                // only the code is required, so an item with TYPEOPERATION "2" and an empty label
                // passes.
                if (string.IsNullOrEmpty(mObjetDTO.ET_LIBELLEETABLISSEMENT) && (mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "0" || mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_LIBELLEETABLISSEMENT";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs[0];
                }
                if (string.IsNullOrEmpty(mObjetDTO.ET_CONTACT) && (mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "0" || mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CONTACT";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs[0];
                }
                if (string.IsNullOrEmpty(mObjetDTO.ET_EMAIL) && (mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "0" || mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_EMAIL";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs[0];
                }
                if (string.IsNullOrEmpty(mObjetDTO.ET_MOTDEPASSEEMAIL) && (mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "0" || mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_MOTDEPASSEEMAIL";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs[0];
                }
                if (string.IsNullOrEmpty(mObjetDTO.ET_ADRESSEGEOGRAPHIQUE) && (mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "0" || mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_ADRESSEGEOGRAPHIQUE";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs[0];
                }
                // Only emptiness is checked here; a non-empty string that is not a valid date
                // passes validation and fails later in DateTime.Parse.
                if (string.IsNullOrEmpty(mObjetDTO.ET_DATECREATION) && (mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "0" || mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_DATECREATION";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs[0];
                }
                if (string.IsNullOrEmpty(mObjetDTO.ET_DATESAISIE) && (mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "0" || mObjetDTO.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_DATESAISIE";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs[0];
                }
            }

            #endregion
            // Stays false unless the save loop runs to completion without throwing, and is
            // combined with the last result flag in the finally block.
            bool vlbToutesReussies = false;
            try
            {
                // Started inside the try so the finally block always ends the transaction, even
                // when starting it throws.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsEtablissement mObjetDTO in Objets)
                {
                    // A fresh request object is passed to pvgMiseajour for each item; the one
                    // filled from the settings is not reused here.
                    loC_objetEnvoi = new clsObjetEnvoi();
                    clsEtablissementWSBLL loC_UtilisateurBLL = new clsEtablissementWSBLL();
                    TelnoVex.BOJ.clsEtablissement mParamatreBOJ = new TelnoVex.BOJ.clsEtablissement();
                    mParamatreBOJ.ET_CODEETABLISSEMENT = mObjetDTO.ET_CODEETABLISSEMENT;
                    mParamatreBOJ.ET_LIBELLEETABLISSEMENT = mObjetDTO.ET_LIBELLEETABLISSEMENT;
                    mParamatreBOJ.ET_CONTACT = mObjetDTO.ET_CONTACT;
                    mParamatreBOJ.ET_EMAIL = mObjetDTO.ET_EMAIL;
                    mParamatreBOJ.ET_MOTDEPASSEEMAIL = mObjetDTO.ET_MOTDEPASSEEMAIL;
                    mParamatreBOJ.ET_ADRESSEGEOGRAPHIQUE = mObjetDTO.ET_ADRESSEGEOGRAPHIQUE;
                    // An empty date string leaves the business object's date unassigned. An
                    // unparsable one throws a FormatException, which is caught below and ends the
                    // loop for the remaining items.
                    if (!string.IsNullOrEmpty(mObjetDTO.ET_DATECREATION))
                        mParamatreBOJ.ET_DATECREATION = DateTime.Parse(mObjetDTO.ET_DATECREATION);
                    if (!string.IsNullOrEmpty(mObjetDTO.ET_DATESAISIE))
                        mParamatreBOJ.ET_DATESAISIE = DateTime.Parse(mObjetDTO.ET_DATESAISIE);
                    // The operation type travels with the business object, so pvgMiseajour
                    // receives it together with the field values.
                    mParamatreBOJ.TYPEOPERATION = mObjetDTO.clsObjetEnvoi.TYPEOPERATION;
                    // loR_retour is shared across iterations and overwritten on each call, so
                    // after the loop its OR_BOOLEEN reflects only the last item.
                    loR_retour.SetValue(true, loC_UtilisateurBLL.pvgMiseajour(clsDonnee, mParamatreBOJ, loC_objetEnvoi), "Opération effectuée avec succès !!!");
                    // When the flag is false, no entry is added for that item and the loop
                    // continues with the next one.
                    if (loR_retour.OR_BOOLEEN)
                    {
                        clsEtablissement loC_DTO = new clsEtablissement();
                        loC_DTO.clsResultat = new clsResultat();
                        loC_DTO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        loC_DTO.clsResultat.SL_RESULTAT = "TRUE";
                        loC_DTO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lsoC_DTOs.Add(loC_DTO);
                    }
                }
                // Reached only when every item has gone through pvgMiseajour without an exception.
                vlbToutesReussies = true;

            }
            catch (SqlException ex)
            {
                // SqlException is caught before Exception because the more specific catch must
                // come first. No SL_CODEMESSAGE is set, and this entry is appended after any
                // success entries, so it is the one returned.
                clsEtablissement loC_DTO = new clsEtablissement();
                loC_DTO.clsResultat = new clsResultat();
                loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                loC_DTO.clsResultat.SL_MESSAGE = ex.Message;
                lsoC_DTOs.Add(loC_DTO);
            }
            catch (Exception ex)
            {
                // Also receives FormatException from the date parsing, with the exception text as
                // the message; SL_CODEMESSAGE is again left unset.
                clsEtablissement loC_DTO = new clsEtablissement();
                loC_DTO.clsResultat = new clsResultat();
                loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                loC_DTO.clsResultat.SL_MESSAGE = ex.Message;
                lsoC_DTOs.Add(loC_DTO);
            }
            finally
            {
                // Passes false only when the loop completed and the last result flag is true.
                // Example: three items where the second throws give vlbToutesReussies false, so
                // true is passed.
                clsDonnee.pvgTerminerTransaction(!(loR_retour.OR_BOOLEEN && vlbToutesReussies));
            }
            // Returns the last entry added: the last success, or the error entry when an exception
            // occurred. An empty Objets list adds nothing, so the GNE0001 "Objets" result is built
            // here.
            return lsoC_DTOs.Count > 0 ? lsoC_DTOs[lsoC_DTOs.Count - 1] : new clsEtablissement { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Runs one search per request item and concatenates all found rows, or a not-found entry
        /// per empty search, into one list.
        /// </summary>
        public List<clsEtablissement> pvgListeEtablissement(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loR_retour = new clsObjetRetour();
            clsObjetEnvoi loC_objetEnvoi = new clsObjetEnvoi();
            loC_objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loC_objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loC_objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loC_objetEnvoi.OE_X;
            List<clsEtablissement> lsoC_DTOs = new List<clsEtablissement>();

            #region TEST SAISIE
            // Same culture switch as in the save operation; it also stays on the thread after the
            // method returns.
            CultureInfo culture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;


            // Only the presence of clsObjetEnvoi and a non-empty TYPEOPERATION are checked; the
            // first failure returns a one-entry list and no search runs.
            foreach (clsObjetEnvoiListe mObjetDTO in Objets)
            {
                if (mObjetDTO.clsObjetEnvoi is null)
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs;
                }
                if (string.IsNullOrEmpty(mObjetDTO.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs;
                }
            }

            #endregion

            try
            {
                // The transaction wraps all searches of the batch and is always ended in the
                // finally block.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe mObjetDTO in Objets)
                {
                    // OE_PARAM is the only value forwarded from each request item to the business
                    // layer.
                    loC_objetEnvoi = new clsObjetEnvoi();
                    clsEtablissementWSBLL loC_UtilisateurBLL = new clsEtablissementWSBLL();
                    loC_objetEnvoi.OE_PARAM = mObjetDTO.OE_PARAM;
                    // loR_retour is overwritten by each search, so the flag read in finally
                    // belongs to the last item.
                    loR_retour.SetValue(true, loC_UtilisateurBLL.pvgChargerDansDataSet(clsDonnee, loC_objetEnvoi), "Opération effectuée avec succès !!!");

                    if (loR_retour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read; any further tables
                        // are ignored.
                        if (loR_retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in loR_retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEtablissement loC_DTO = new clsEtablissement();
                                loC_DTO.clsResultat = new clsResultat();
                                // A DBNull column value becomes an empty string through ToString,
                                // so null columns come back as empty fields rather than nulls.
                                loC_DTO.ET_CODEETABLISSEMENT = dr["ET_CODEETABLISSEMENT"].ToString();
                                loC_DTO.ET_LIBELLEETABLISSEMENT = dr["ET_LIBELLEETABLISSEMENT"].ToString();
                                loC_DTO.ET_CONTACT = dr["ET_CONTACT"].ToString();
                                loC_DTO.ET_EMAIL = dr["ET_EMAIL"].ToString();
                                // ET_MOTDEPASSEEMAIL is not copied into the listed DTOs, so it
                                // stays unset in every returned row.
                                loC_DTO.ET_ADRESSEGEOGRAPHIQUE = dr["ET_ADRESSEGEOGRAPHIQUE"].ToString();
                                // Both dates go through pvgFormaterDate as strings, so the DTO
                                // carries text in the format that helper produces.
                                loC_DTO.ET_DATECREATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["ET_DATECREATION"].ToString());
                                loC_DTO.ET_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dr["ET_DATESAISIE"].ToString());
                                loC_DTO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loC_DTO.clsResultat.SL_RESULTAT = "TRUE";
                                loC_DTO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lsoC_DTOs.Add(loC_DTO);
                            }
                        }
                        else
                        {
                            // An empty result adds one GNE0280 entry to the list instead of ending
                            // the batch, so with two items where only the first finds rows the
                            // list holds those rows followed by one not-found entry.
                            clsEtablissement loC_DTO = new clsEtablissement();
                            loC_DTO.clsResultat = new clsResultat();
                            loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                            loC_DTO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lsoC_DTOs.Add(loC_DTO);
                        }

                    }
                    else
                    {
                        // When the flag is false, the same GNE0280 entry is added as for an empty
                        // table.
                        clsEtablissement loC_DTO = new clsEtablissement();
                        loC_DTO.clsResultat = new clsResultat();
                        loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                        loC_DTO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lsoC_DTOs.Add(loC_DTO);
                    }
                }

            }
            catch (SqlException ex)
            {
                // The error entry is appended after any rows already collected from earlier items,
                // so callers may receive a mix of data and one error; later items are not
                // searched.
                clsEtablissement loC_DTO = new clsEtablissement();
                loC_DTO.clsResultat = new clsResultat();
                loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                loC_DTO.clsResultat.SL_MESSAGE = ex.Message;
                lsoC_DTOs.Add(loC_DTO);
            }
            catch (Exception ex)
            {
                // Any other exception is reported the same way, with its message and no
                // SL_CODEMESSAGE.
                clsEtablissement loC_DTO = new clsEtablissement();
                loC_DTO.clsResultat = new clsResultat();
                loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                loC_DTO.clsResultat.SL_MESSAGE = ex.Message;
                lsoC_DTOs.Add(loC_DTO);
            }
            finally
            {
                // The argument is true when the last search's flag is false; the catch blocks do
                // not touch loR_retour, so after an exception the value depends on the last
                // completed call.
                clsDonnee.pvgTerminerTransaction(!loR_retour.OR_BOOLEEN);
            }
            // An empty Objets list passes validation, runs no search and returns an empty list
            // with no result entry.
            return lsoC_DTOs;
        }
        /// <summary>
        /// Same flow as pvgListeEtablissement, but uses the combo query and fills only code and
        /// label for each row.
        /// </summary>
        public List<clsEtablissement> pvgListeEtablissementCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loR_retour = new clsObjetRetour();
            clsObjetEnvoi loC_objetEnvoi = new clsObjetEnvoi();
            loC_objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loC_objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loC_objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loC_objetEnvoi.OE_X;
            List<clsEtablissement> lsoC_DTOs = new List<clsEtablissement>();

            #region TEST SAISIE
            CultureInfo culture = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = culture;


            foreach (clsObjetEnvoiListe mObjetDTO in Objets)
            {
                if (mObjetDTO.clsObjetEnvoi is null)
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs;
                }
                if (string.IsNullOrEmpty(mObjetDTO.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsEtablissement loC_DTO = new clsEtablissement();
                    loC_DTO.clsResultat = new clsResultat();
                    loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                    loC_DTO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lsoC_DTOs.Add(loC_DTO);
                    return lsoC_DTOs;
                }
            }

            #endregion

            try
            {

                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe mObjetDTO in Objets)
                {
                    loC_objetEnvoi = new clsObjetEnvoi();
                    clsEtablissementWSBLL loC_UtilisateurBLL = new clsEtablissementWSBLL();
                    // OE_PARAM is again the only value taken from each request item.
                    loC_objetEnvoi.OE_PARAM = mObjetDTO.OE_PARAM;
                    // Calls the combo variant of the loader; the rest of the loop reads its first
                    // table exactly like the full listing.
                    loR_retour.SetValue(true, loC_UtilisateurBLL.pvgChargerDansDataSetPourCombo(clsDonnee, loC_objetEnvoi), "Opération effectuée avec succès !!!");

                    if (loR_retour.OR_BOOLEEN)
                    {
                        if (loR_retour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in loR_retour.OR_DATASET.Tables[0].Rows)
                            {
                                clsEtablissement loC_DTO = new clsEtablissement();
                                loC_DTO.clsResultat = new clsResultat();
                                // Only the code and label are mapped; the other fields of each
                                // returned DTO stay unset.
                                loC_DTO.ET_CODEETABLISSEMENT = dr["ET_CODEETABLISSEMENT"].ToString();
                                loC_DTO.ET_LIBELLEETABLISSEMENT = dr["ET_LIBELLEETABLISSEMENT"].ToString();
                                loC_DTO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loC_DTO.clsResultat.SL_RESULTAT = "TRUE";
                                loC_DTO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lsoC_DTOs.Add(loC_DTO);
                            }
                        }
                        else
                        {
                            // An empty table contributes one GNE0280 entry and the loop moves on
                            // to the next request item.
                            clsEtablissement loC_DTO = new clsEtablissement();
                            loC_DTO.clsResultat = new clsResultat();
                            loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                            loC_DTO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lsoC_DTOs.Add(loC_DTO);
                        }

                    }
                    else
                    {
                        // A false flag contributes the same not-found entry as an empty table.
                        clsEtablissement loC_DTO = new clsEtablissement();
                        loC_DTO.clsResultat = new clsResultat();
                        loC_DTO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                        loC_DTO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lsoC_DTOs.Add(loC_DTO);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Appended after rows already collected, with the exception text and no
                // SL_CODEMESSAGE.
                clsEtablissement loC_DTO = new clsEtablissement();
                loC_DTO.clsResultat = new clsResultat();
                loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                loC_DTO.clsResultat.SL_MESSAGE = ex.Message;
                lsoC_DTOs.Add(loC_DTO);
            }
            catch (Exception ex)
            {
                // Any non-SQL exception is handled the same way as the SQL one above.
                clsEtablissement loC_DTO = new clsEtablissement();
                loC_DTO.clsResultat = new clsResultat();
                loC_DTO.clsResultat.SL_RESULTAT = "FALSE";
                loC_DTO.clsResultat.SL_MESSAGE = ex.Message;
                lsoC_DTOs.Add(loC_DTO);
            }
            finally
            {
                // As in the listing, the value passed depends only on the last search's flag, and
                // the call is made whether or not an exception occurred.
                clsDonnee.pvgTerminerTransaction(!loR_retour.OR_BOOLEEN);
            }
            // The list combines row entries, not-found entries and possibly a final error entry,
            // in the order the request items were processed.
            return lsoC_DTOs;
        }


        #endregion
    }
}
