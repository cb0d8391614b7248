/*
 * Exposes service operations that list requests and diplomas and apply diploma changes, all
 * through the clsDonnee object shared by the class. Each operation follows the same steps. It
 * copies two appSettings values into clsDonnee, switches the thread to French culture, and checks
 * every input item, returning at once on the first bad one. Only then does it open a transaction,
 * hand each item to a fresh clsDemandeWSBLL or clsDiplomesWSBLL, and close the transaction in a
 * finally block. Every outcome travels back as a DTO carrying a clsResultat, where SL_RESULTAT is
 * TRUE or FALSE and SL_CODEMESSAGE and SL_MESSAGE explain it.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Web;
using WEB.WSTOOLS.clsDate;
using System.Configuration;
using System.Threading;
using System.Globalization;
using clsDiplomes = TelnoVex.DTO.clsDiplomes;
using clsDemande = TelnoVex.DTO.clsDemande;
namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices:ICalnoNiaServices
    {
        #region Demande
        /// <summary>
        /// Returns one clsDemande per row found, across all input items in input order, or a single
        /// FALSE entry when validation fails. Only each item's OE_PARAM reaches the query; its
        /// clsObjetEnvoi is checked but not forwarded. Example: two items, the first matching three
        /// rows and the second none, give four entries, and the last one carries GNE0280.
        /// </summary>
        public List<clsDemande> pvgListeDemande(List<clsObjetEnvoiListe> Objets)
        {
            // One clsObjetRetour is reused for every item, so after the loop it holds the outcome
            // of the last load, and that is what the finally block reads.
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            // ConfigurationManager.AppSettings yields null for a missing key, and that null is
            // copied into clsDonnee unchanged.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is not declared in this method, so these two settings are class-level
            // state that every method here overwrites at the start of each call, before
            // pvgDemarrerTransaction is reached.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsDemande> lstTDemande = new List<clsDemande>();
            // Switches the current thread to fr-FR, which governs how ToString formats date and
            // number values taken from rows; the setting stays on the thread after the call
            // returns.
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Checks every item before any database work. The first item with no clsObjetEnvoi or
            // an empty TYPEOPERATION ends the call with one GNE0001 entry, so no transaction is
            // opened. A null Objets list throws here, outside the try block, so the caller
            // receives the exception itself rather than a FALSE entry.
            foreach (clsObjetEnvoiListe itmclsObjetEnvoiListe in Objets)
            {
                #region Controles
                if (itmclsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsDemande _clsDemande = new clsDemande();
                    _clsDemande.clsResultat = new clsResultat();
                    _clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    _clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstTDemande.Add(_clsDemande);

                    return lstTDemande;
                }

                else if (string.IsNullOrEmpty(itmclsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsDemande _clsDemande = new clsDemande();
                    _clsDemande.clsResultat = new clsResultat();
                    _clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    _clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstTDemande.Add(_clsDemande);

                    return lstTDemande;
                }
              
               
            }
            #endregion

            try
            {
                // Opens the transaction only once every item has passed validation; the finally
                // block below closes it whatever happens inside the try.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe itmclsObjetEnvoiListe in Objets)
                {
                    // The fresh clsObjetEnvoi carries only OE_PARAM, so OE_D and OE_X reach
                    // pvgChargerDansDataSet only through clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsDemandeWSBLL _clsDemandeBLL = new clsDemandeWSBLL();
                    clsObjetEnvoi.OE_PARAM = itmclsObjetEnvoiListe.OE_PARAM;
                    // OR_BOOLEEN and OR_DATASET, read below, are taken from clsObjetRetour after
                    // this call wraps the loaded DataSet.
                    clsObjetRetour.SetValue(true, _clsDemandeBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                         // Only the first table is read. A null DataSet or a missing table throws,
                         // and the general catch turns that into a FALSE entry, which also stops
                         // any remaining items.
                         if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                         {
                             // Each row becomes one SUCCESS entry. A DBNull column gives an empty
                             // string through ToString, so absent values arrive as empty text
                             // rather than null.
                             foreach (DataRow dataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                             {
                                 clsDemande _clsDemande = new clsDemande();
                                 _clsDemande.clsResultat = new clsResultat();
                                 _clsDemande.id_demande = dataRow["id_demande"].ToString();
                                                                                            _clsDemande.date_demande = dataRow["date_demande"].ToString();
                                                                                _clsDemande.id_utilisateur = dataRow["id_utilisateur"].ToString();
                                                                                _clsDemande.id_type_demande = dataRow["id_type_demande"].ToString();
                                                                                _clsDemande.libelle_demande = dataRow["libelle_demande"].ToString();
                                                                                // The date_demande sent back is the text
                                                                                // pvgFormaterDate produces from the row value as
                                                                                // ToString renders it under fr-FR.
                                                                                _clsDemande.date_demande = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dataRow["date_demande"].ToString());
                                 _clsDemande.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                 _clsDemande.clsResultat.SL_RESULTAT = "TRUE";
                                 _clsDemande.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                 lstTDemande.Add(_clsDemande);

                             }
                         }
                         else
                         {
                             // An item that matches no rows still adds one GNE0280 entry, so a
                             // search where every item comes back empty returns FALSE entries
                             // instead of an empty list.
                             clsDemande _clsDemande = new clsDemande();
                             _clsDemande.clsResultat = new clsResultat();
                             _clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0280";
                             _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                             _clsDemande.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                             lstTDemande.Add(_clsDemande);

                         }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false after the load; it is reported exactly
                        // like an empty result, with GNE0280.
                        clsDemande _clsDemande = new clsDemande();
                        _clsDemande.clsResultat = new clsResultat();
                        _clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                        _clsDemande.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstTDemande.Add(_clsDemande);

                    } }
            }
            catch (SqlException sqlExp)
            {
                // Database errors are reported with the driver's message and no SL_CODEMESSAGE.
                // Entries already added for earlier items stay in the list, and later items are
                // not processed.
                clsDemande _clsDemande = new clsDemande();
                _clsDemande.clsResultat = new clsResultat();
                _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                _clsDemande.clsResultat.SL_MESSAGE = sqlExp.Message;
                lstTDemande.Add(_clsDemande); 
            }
            catch (Exception exp)
            {
                // Any other failure, such as a column name missing from a row, is reported the
                // same way. This catch comes after the SqlException one because the more specific
                // type has to come first.
                clsDemande _clsDemande = new clsDemande();
                _clsDemande.clsResultat = new clsResultat();
                _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                _clsDemande.clsResultat.SL_MESSAGE = exp.Message;
                lstTDemande.Add(_clsDemande); 
            }
            finally
            {
                // Closes the transaction with the negation of OR_BOOLEEN as last set in the loop.
                // For an empty Objets list the loop never runs, so the value is whatever a new
                // clsObjetRetour starts with.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // An empty Objets list passes validation trivially and comes back as an empty list.
            return lstTDemande;
        }
         /// <summary>
         /// Follows the same flow as pvgListeDemande, but loads through
         /// pvgChargerDansDataSetPourCombo and fills only id_demande and libelle_demande, so the
         /// other clsDemande fields in each entry are left unset.
         /// </summary>
         public List<clsDemande> pvgListeDemandeCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsDemande> lstTDemande = new List<clsDemande>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Uses the same validation as pvgListeDemande: the first item lacking clsObjetEnvoi or
            // TYPEOPERATION returns a single GNE0001 entry before any transaction opens.
            foreach (clsObjetEnvoiListe itmclsObjetEnvoiListe in Objets)
            {
                #region Controles
                if (itmclsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsDemande _clsDemande = new clsDemande();
                    _clsDemande.clsResultat = new clsResultat();
                    _clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    _clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstTDemande.Add(_clsDemande);

                    return lstTDemande;
                }

                else if (string.IsNullOrEmpty(itmclsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsDemande _clsDemande = new clsDemande();
                    _clsDemande.clsResultat = new clsResultat();
                    _clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                    _clsDemande.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstTDemande.Add(_clsDemande);

                    return lstTDemande;
                }
              
               
            }
            #endregion

            try
            {
                // Opened only after the whole list has been validated and closed in the finally
                // block below.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe itmclsObjetEnvoiListe in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsDemandeWSBLL _clsDemandeBLL = new clsDemandeWSBLL();
                    clsObjetEnvoi.OE_PARAM = itmclsObjetEnvoiListe.OE_PARAM;
                    // Rows from the combo loader are read for id_demande and libelle_demande only.
                    // If either column is absent, the DataRow indexer throws ArgumentException,
                    // which the general catch reports.
                    clsObjetRetour.SetValue(true, _clsDemandeBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                         if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                         {
                             foreach (DataRow dataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                             {
                                 // Each row becomes a SUCCESS entry carrying just the identifier
                                 // and its label; DBNull values come back as empty strings.
                                 clsDemande _clsDemande = new clsDemande();
                                 _clsDemande.clsResultat = new clsResultat();
                                 _clsDemande.id_demande = dataRow["id_demande"].ToString();
                                                              _clsDemande.libelle_demande = dataRow["libelle_demande"].ToString();
                                 _clsDemande.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                 _clsDemande.clsResultat.SL_RESULTAT = "TRUE";
                                 _clsDemande.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                 lstTDemande.Add(_clsDemande);

                             }
                         }
                         else
                         {
                             // Empty loads and failed loads both produce GNE0280, as in the full
                             // listing.
                             clsDemande _clsDemande = new clsDemande();
                             _clsDemande.clsResultat = new clsResultat();
                             _clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0280";
                             _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                             _clsDemande.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                             lstTDemande.Add(_clsDemande);

                         }
                    }
                    else
                    {
                        clsDemande _clsDemande = new clsDemande();
                        _clsDemande.clsResultat = new clsResultat();
                        _clsDemande.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                        _clsDemande.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstTDemande.Add(_clsDemande);

                    } }
            }
            catch (SqlException sqlExp)
            {
                // Already collected entries are kept, the SQL message is appended without a code,
                // and the remaining items are skipped.
                clsDemande _clsDemande = new clsDemande();
                _clsDemande.clsResultat = new clsResultat();
                _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                _clsDemande.clsResultat.SL_MESSAGE = sqlExp.Message;
                lstTDemande.Add(_clsDemande); 
            }
            catch (Exception exp)
            {
                // Catches any non-SQL failure, including a missing column or table, and appends it
                // the same way.
                clsDemande _clsDemande = new clsDemande();
                _clsDemande.clsResultat = new clsResultat();
                _clsDemande.clsResultat.SL_RESULTAT = "FALSE";
                _clsDemande.clsResultat.SL_MESSAGE = exp.Message;
                lstTDemande.Add(_clsDemande); 
            }
            finally
            {
                // The flag passed is the negation of the last OR_BOOLEEN value set inside the
                // loop.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return lstTDemande;
        }
        #endregion
        #region Diplomes
        /// <summary>
        /// Validates every incoming diploma, then applies each one through
        /// clsDiplomesWSBLL.pvgMiseajour inside one transaction. Returns a single clsDiplomes: the
        /// last entry added, or a GNE0001 entry naming Objets when nothing was added. Example:
        /// three valid items that all succeed add three SUCCESS entries, and the third is returned.
        /// An exception on the second item leaves one SUCCESS entry and one FALSE entry, and the
        /// FALSE one is returned.
        /// </summary>
        public clsDiplomes pvgMajDiplomes(List<clsDiplomes> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
           // Collects response entries. Only one element is ever returned: index 0 on a validation
           // failure, otherwise the last element.
           List<clsDiplomes> lstTDiplomes = new List<clsDiplomes>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Required fields depend on TYPEOPERATION. Values 1 and 2 need id_diplome; values 0
            // and 1 need id_utilisateur, annee_obtention, intitule_diplome, fichier_diplome and
            // created_at, so value 1 needs all six. Example: 2 with only id_diplome set passes,
            // while 0 with every field but created_at fails on created_at. Any other non-empty
            // value passes once clsObjetEnvoi is present.
            foreach (clsDiplomes itmclsDiplomes in Objets)
            {
                #region Controles
                if (itmclsDiplomes.clsObjetEnvoi == null)
                {
                    clsDiplomes _clsDiplomes = new clsDiplomes();
                    _clsDiplomes.clsResultat = new clsResultat();
                    _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                    _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstTDiplomes.Add(_clsDiplomes);

                    // Nothing has been added to the list before validation ends, so index 0 is the
                    // entry just built.
                    return lstTDiplomes[0];
                }

                else if (string.IsNullOrEmpty(itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsDiplomes _clsDiplomes = new clsDiplomes();
                    _clsDiplomes.clsResultat = new clsResultat();
                    _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                    _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstTDiplomes.Add(_clsDiplomes);

                    return lstTDiplomes[0];
                }
            else if (string.IsNullOrEmpty(itmclsDiplomes.id_diplome) && (itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "1" || itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "2"))
                 {
                     // Checks run in a fixed order and each returns at once, so only the first
                     // missing field of the first failing item is reported. An item under
                     // TYPEOPERATION 1 lacking both id_diplome and id_utilisateur reports
                     // id_diplome.
                     clsDiplomes _clsDiplomes = new clsDiplomes();
                     _clsDiplomes.clsResultat = new clsResultat();
                     _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                     _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_diplome";
                     lstTDiplomes.Add(_clsDiplomes);

                     return lstTDiplomes[0];
                 }
            else if (string.IsNullOrEmpty(itmclsDiplomes.id_utilisateur) && (itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "0" || itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "1"))
                 {
                     clsDiplomes _clsDiplomes = new clsDiplomes();
                     _clsDiplomes.clsResultat = new clsResultat();
                     _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                     _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                     lstTDiplomes.Add(_clsDiplomes);

                     return lstTDiplomes[0];
                 }
            else if (string.IsNullOrEmpty(itmclsDiplomes.annee_obtention) && (itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "0" || itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "1"))
                 {
                     clsDiplomes _clsDiplomes = new clsDiplomes();
                     _clsDiplomes.clsResultat = new clsResultat();
                     _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                     _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! annee_obtention";
                     lstTDiplomes.Add(_clsDiplomes);

                     return lstTDiplomes[0];
                 }
            else if (string.IsNullOrEmpty(itmclsDiplomes.intitule_diplome) && (itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "0" || itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "1"))
                 {
                     clsDiplomes _clsDiplomes = new clsDiplomes();
                     _clsDiplomes.clsResultat = new clsResultat();
                     _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                     _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! intitule_diplome";
                     lstTDiplomes.Add(_clsDiplomes);

                     return lstTDiplomes[0];
                 }
            else if (string.IsNullOrEmpty(itmclsDiplomes.fichier_diplome) && (itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "0" || itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "1"))
                 {
                     clsDiplomes _clsDiplomes = new clsDiplomes();
                     _clsDiplomes.clsResultat = new clsResultat();
                     _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                     _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! fichier_diplome";
                     lstTDiplomes.Add(_clsDiplomes);

                     return lstTDiplomes[0];
                 }
            else if (string.IsNullOrEmpty(itmclsDiplomes.created_at) && (itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "0" || itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION == "1"))
                 {
                     // created_at is only required to be non-empty here; whether it parses is
                     // found out later by DateTime.Parse, inside the transaction.
                     clsDiplomes _clsDiplomes = new clsDiplomes();
                     _clsDiplomes.clsResultat = new clsResultat();
                     _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                     _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                     _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                     lstTDiplomes.Add(_clsDiplomes);

                     return lstTDiplomes[0];
                 }
               
            }
            #endregion

            // vlbErreur records that an exception was caught, so the finally call passes true even
            // when OR_BOOLEEN is still true from an earlier item.
            bool vlbErreur = false;
            try
            {
                // Opened only after every item has passed the checks above, and closed in the
                // finally block.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsDiplomes itmclsDiplomes in Objets)
                {
                    // The new clsObjetEnvoi has no fields set; the item's data reaches
                    // pvgMiseajour through the mapped BOJ object and clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsDiplomesWSBLL _clsDiplomesBLL = new clsDiplomesWSBLL();
                                         // Copies the DTO fields onto the BOJ type, which takes
                                         // created_at as a parsed date and holds TYPEOPERATION on
                                         // the object itself.
                                         TelnoVex.BOJ.clsDiplomes _clsDiplomes = new TelnoVex.BOJ.clsDiplomes();
                                                    _clsDiplomes.id_diplome = itmclsDiplomes.id_diplome;
                                                    _clsDiplomes.id_utilisateur = itmclsDiplomes.id_utilisateur;
                                                    _clsDiplomes.annee_obtention = itmclsDiplomes.annee_obtention;
                                                    _clsDiplomes.intitule_diplome = itmclsDiplomes.intitule_diplome;
                                                    _clsDiplomes.fichier_diplome = itmclsDiplomes.fichier_diplome;
                                                    // created_at is parsed only when present, which
                                                    // matters for TYPEOPERATION 2, where validation
                                                    // allows it to be empty. The parse uses the fr-FR
                                                    // culture set above, so 05/03 reads as day 5, month
                                                    // 3. Text it cannot read throws FormatException into
                                                    // the general catch.
                                                    if (!string.IsNullOrEmpty(itmclsDiplomes.created_at))
                                                        _clsDiplomes.created_at = DateTime.Parse(itmclsDiplomes.created_at);
                                                    _clsDiplomes.TYPEOPERATION = itmclsDiplomes.clsObjetEnvoi.TYPEOPERATION;
                                         // OR_BOOLEEN, read next, is taken from clsObjetRetour
                                         // after this call wraps pvgMiseajour's result.
                                         clsObjetRetour.SetValue(true, _clsDiplomesBLL.pvgMiseajour(clsDonnee,_clsDiplomes, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    // When OR_BOOLEEN is false, no entry is added for this item and the loop moves
                    // on to the next one.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        clsDiplomes _clsDiplomesReponse = new clsDiplomes();
                        _clsDiplomesReponse.clsResultat = new clsResultat();
                        _clsDiplomesReponse.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        _clsDiplomesReponse.clsResultat.SL_RESULTAT = "TRUE";
                        _clsDiplomesReponse.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstTDiplomes.Add(_clsDiplomesReponse);
                    }
                }
            }
            catch (SqlException sqlExp)
            {
                // Setting vlbErreur first ensures the finally block sees the failure. The entry
                // added here becomes the method's result because it is last in the list.
                vlbErreur = true;
                clsDiplomes _clsDiplomesReponse = new clsDiplomes();
                _clsDiplomesReponse.clsResultat = new clsResultat();
                _clsDiplomesReponse.clsResultat.SL_RESULTAT = "FALSE";
                _clsDiplomesReponse.clsResultat.SL_MESSAGE = sqlExp.Message;
                lstTDiplomes.Add(_clsDiplomesReponse); 
            }
            catch (Exception exp)
            {
                // Covers parse failures and other non-SQL exceptions the same way, with the
                // exception message and no SL_CODEMESSAGE.
                vlbErreur = true;
                clsDiplomes _clsDiplomesReponse = new clsDiplomes();
                _clsDiplomesReponse.clsResultat = new clsResultat();
                _clsDiplomesReponse.clsResultat.SL_RESULTAT = "FALSE";
                _clsDiplomesReponse.clsResultat.SL_MESSAGE = exp.Message;
                lstTDiplomes.Add(_clsDiplomesReponse); 
            }
            finally
            {
                // Passes true when the last OR_BOOLEEN value was false or any exception was
                // caught, and false otherwise.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || vlbErreur);
            }
            // Returns the last entry. When Objets is empty, or no item added an entry, a GNE0001
            // FALSE entry naming Objets is built instead.
            return lstTDiplomes.Count > 0 ? lstTDiplomes[lstTDiplomes.Count - 1] : new clsDiplomes { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        /// <summary>
        /// Lists diplomas the way pvgListeDemande lists requests, mapping each row's six diploma
        /// columns onto a clsDiplomes entry and passing created_at through pvgFormaterDate.
        /// </summary>
        public List<clsDiplomes> pvgListeDiplomes(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsDiplomes> lstTDiplomes = new List<clsDiplomes>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Applies the same two checks as the request listings and returns a single GNE0001
            // entry on the first failure, before the transaction opens.
            foreach (clsObjetEnvoiListe itmclsObjetEnvoiListe in Objets)
            {
                #region Controles
                if (itmclsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsDiplomes _clsDiplomes = new clsDiplomes();
                    _clsDiplomes.clsResultat = new clsResultat();
                    _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                    _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstTDiplomes.Add(_clsDiplomes);

                    return lstTDiplomes;
                }

                else if (string.IsNullOrEmpty(itmclsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsDiplomes _clsDiplomes = new clsDiplomes();
                    _clsDiplomes.clsResultat = new clsResultat();
                    _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                    _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstTDiplomes.Add(_clsDiplomes);

                    return lstTDiplomes;
                }
              
               
            }
            #endregion

            try
            {
                // Opened after validation, so a rejected list never touches the database.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe itmclsObjetEnvoiListe in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsDiplomesWSBLL _clsDiplomesBLL = new clsDiplomesWSBLL();
                    // Only OE_PARAM is forwarded, and clsDonnee supplies the settings loaded at
                    // the top.
                    clsObjetEnvoi.OE_PARAM = itmclsObjetEnvoiListe.OE_PARAM;
                    clsObjetRetour.SetValue(true, _clsDiplomesBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                         // Reads only the first table; a missing table or DataSet throws into the
                         // general catch.
                         if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                         {
                             foreach (DataRow dataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                             {
                                 clsDiplomes _clsDiplomes = new clsDiplomes();
                                 _clsDiplomes.clsResultat = new clsResultat();
                                 // Column values are sent back as text. ToString runs under fr-FR,
                                 // so numeric and date values use French formatting, and DBNull
                                 // becomes an empty string.
                                 _clsDiplomes.id_diplome = dataRow["id_diplome"].ToString();
                                                                                            _clsDiplomes.id_utilisateur = dataRow["id_utilisateur"].ToString();
                                                                                _clsDiplomes.annee_obtention = dataRow["annee_obtention"].ToString();
                                                                                _clsDiplomes.intitule_diplome = dataRow["intitule_diplome"].ToString();
                                                                                _clsDiplomes.fichier_diplome = dataRow["fichier_diplome"].ToString();
                                                                                // The created_at sent back is pvgFormaterDate's
                                                                                // output for the row text, not the raw column value.
                                                                                _clsDiplomes.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dataRow["created_at"].ToString());
                                 _clsDiplomes.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                 _clsDiplomes.clsResultat.SL_RESULTAT = "TRUE";
                                 _clsDiplomes.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                 lstTDiplomes.Add(_clsDiplomes);

                             }
                         }
                         else
                         {
                             // An item with no matching rows adds one GNE0280 entry and the loop
                             // continues with the next item.
                             clsDiplomes _clsDiplomes = new clsDiplomes();
                             _clsDiplomes.clsResultat = new clsResultat();
                             _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0280";
                             _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                             _clsDiplomes.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                             lstTDiplomes.Add(_clsDiplomes);

                         }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same GNE0280 code and message as
                        // an empty table.
                        clsDiplomes _clsDiplomes = new clsDiplomes();
                        _clsDiplomes.clsResultat = new clsResultat();
                        _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                        _clsDiplomes.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstTDiplomes.Add(_clsDiplomes);

                    } }
            }
            catch (SqlException sqlExp)
            {
                // Earlier entries stay in the list; the SQL message is appended and later items
                // are skipped.
                clsDiplomes _clsDiplomes = new clsDiplomes();
                _clsDiplomes.clsResultat = new clsResultat();
                _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                _clsDiplomes.clsResultat.SL_MESSAGE = sqlExp.Message;
                lstTDiplomes.Add(_clsDiplomes); 
            }
            catch (Exception exp)
            {
                // Any other exception, including an absent column name, is appended the same way.
                clsDiplomes _clsDiplomes = new clsDiplomes();
                _clsDiplomes.clsResultat = new clsResultat();
                _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                _clsDiplomes.clsResultat.SL_MESSAGE = exp.Message;
                lstTDiplomes.Add(_clsDiplomes); 
            }
            finally
            {
                // The negation of the last OR_BOOLEEN value decides how the transaction is closed.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return lstTDiplomes;
        }
         /// <summary>
         /// Follows the same flow as pvgListeDiplomes, but reads through
         /// pvgChargerDansDataSetPourCombo and fills only id_diplome and intitule_diplome on each
         /// entry.
         /// </summary>
         public List<clsDiplomes> pvgListeDiplomesCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            List<clsDiplomes> lstTDiplomes = new List<clsDiplomes>();
            var culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;
            // Uses the same two-step validation as the other listings, returning at once on the
            // first bad item.
            foreach (clsObjetEnvoiListe itmclsObjetEnvoiListe in Objets)
            {
                #region Controles
                if (itmclsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsDiplomes _clsDiplomes = new clsDiplomes();
                    _clsDiplomes.clsResultat = new clsResultat();
                    _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                    _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstTDiplomes.Add(_clsDiplomes);

                    return lstTDiplomes;
                }

                else if (string.IsNullOrEmpty(itmclsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsDiplomes _clsDiplomes = new clsDiplomes();
                    _clsDiplomes.clsResultat = new clsResultat();
                    _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                    _clsDiplomes.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstTDiplomes.Add(_clsDiplomes);

                    return lstTDiplomes;
                }
              
               
            }
            #endregion

            try
            {
                // Opened only after all items are validated.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe itmclsObjetEnvoiListe in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsDiplomesWSBLL _clsDiplomesBLL = new clsDiplomesWSBLL();
                    clsObjetEnvoi.OE_PARAM = itmclsObjetEnvoiListe.OE_PARAM;
                    // Each item's OE_PARAM is passed alone to the combo loader; clsDonnee carries
                    // the configured settings.
                    clsObjetRetour.SetValue(true, _clsDiplomesBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                         if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                         {
                             foreach (DataRow dataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                             {
                                 // Each row yields a SUCCESS entry with the identifier and title
                                 // only; other fields stay unset.
                                 clsDiplomes _clsDiplomes = new clsDiplomes();
                                 _clsDiplomes.clsResultat = new clsResultat();
                                 _clsDiplomes.id_diplome = dataRow["id_diplome"].ToString();
                                                              _clsDiplomes.intitule_diplome = dataRow["intitule_diplome"].ToString();
                                 _clsDiplomes.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                 _clsDiplomes.clsResultat.SL_RESULTAT = "TRUE";
                                 _clsDiplomes.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                 lstTDiplomes.Add(_clsDiplomes);

                             }
                         }
                         else
                         {
                             // An item whose query returns no rows adds one GNE0280 entry.
                             clsDiplomes _clsDiplomes = new clsDiplomes();
                             _clsDiplomes.clsResultat = new clsResultat();
                             _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0280";
                             _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                             _clsDiplomes.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                             lstTDiplomes.Add(_clsDiplomes);

                         }
                    }
                    else
                    {
                        clsDiplomes _clsDiplomes = new clsDiplomes();
                        _clsDiplomes.clsResultat = new clsResultat();
                        _clsDiplomes.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                        _clsDiplomes.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstTDiplomes.Add(_clsDiplomes);

                    } }
            }
            catch (SqlException sqlExp)
            {
                // A SQL error appends a FALSE entry with the driver's message and stops processing
                // the remaining items.
                clsDiplomes _clsDiplomes = new clsDiplomes();
                _clsDiplomes.clsResultat = new clsResultat();
                _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                _clsDiplomes.clsResultat.SL_MESSAGE = sqlExp.Message;
                lstTDiplomes.Add(_clsDiplomes); 
            }
            catch (Exception exp)
            {
                clsDiplomes _clsDiplomes = new clsDiplomes();
                _clsDiplomes.clsResultat = new clsResultat();
                _clsDiplomes.clsResultat.SL_RESULTAT = "FALSE";
                _clsDiplomes.clsResultat.SL_MESSAGE = exp.Message;
                lstTDiplomes.Add(_clsDiplomes); 
            }
            finally
            {
                // Closes the transaction using the negation of the last OR_BOOLEEN value.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // Returns the entries in the order they were added, and an empty list when Objets was
            // empty.
            return lstTDiplomes;
        }
        #endregion
    }
}
