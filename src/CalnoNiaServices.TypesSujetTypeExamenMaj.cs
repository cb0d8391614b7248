/*
 * Serves four operations on subject types and exam types: two batch updates and two listings of
 * subject types. Each operation copies two application settings into the shared clsDonnee and sets
 * the thread culture to fr-FR. It then checks every input item before touching the database and
 * runs all items inside one transaction, opened with pvgDemarrerTransaction and closed in a
 * finally block by pvgTerminerTransaction. Per-item work goes to a freshly created WSBLL object,
 * and each outcome becomes a DTO whose clsResultat carries a code, a TRUE/FALSE flag and a
 * message. Update methods return only the first resulting DTO; listing methods return all of them.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using TelnoVex.WSTOOLS;
using TelnoVex.DTO;
using System.Configuration;
using TelnoVex.WSBLL;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;
using System.Data;
using TelnoVex.DTO.Common;
using TelnoVex.BOJ;
using clsType_sujet = TelnoVex.DTO.clsType_sujet;
using clsType_examen = TelnoVex.DTO.clsType_examen;

namespace TelnoVex.WCF
{
        public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Mise a jour des types de sujet
        /// </summary>
        /// <param name="Objets">Liste d'objet de la classe clsType_sujet</param>
        /// <returns>L'objet de la classe clsType_sujet contenant le resultat de l'operation</returns>
        public clsType_sujet pvgMajTypeSujet(List<clsType_sujet> Objets)
        {
            /// <summary>
            /// Declaration  des variables 
            /// </summary>
            var clsObjetRetour = new clsObjetRetour();
            // Validates and applies a batch of subject-type changes in one transaction and returns
            // a single DTO. That DTO is the first validation error, the first success entry, the
            // caught exception's message, or a "Objets" missing-input entry when nothing was
            // added. Field checks depend on TYPEOPERATION: id_typesujet is required for "1" and
            // "2"; libelle, top_actif and pourcentage are required for "0" and "1". Any other
            // non-empty code passes with no field checks, and montant is copied but never checked.
            var clsObjetEnvoi = new clsObjetEnvoi();
            // These settings are stored in clsDonnee, the shared object used by the transaction
            // calls and by pvgMiseajour. The clsObjetEnvoi filled here is replaced inside the
            // loop, so the two values reach the business layer only through clsDonnee.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var oMySujetRetourList = new List<clsType_sujet>();
            // The fr-FR culture stays on the current thread after the method returns. It governs
            // culture-sensitive parsing and formatting done later on that thread, for instance a
            // comma as the decimal separator.
            CultureInfo enUS = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = enUS;
            //On verifie les champs obligatoires
            foreach (var item in Objets)
            {

                // Every item is checked before the transaction starts, so one bad item rejects the
                // whole batch with no database call. The first failing check returns at once and
                // later items are not examined. A null Objets or a null item throws here, outside
                // the try block, so no transaction is opened.
                if (item.clsObjetEnvoi == null)
                {
                    var clsObjetRet = new clsType_sujet();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    oMySujetRetourList.Add(clsObjetRet);
                    // The list holds only this entry, so index 0 is this error.
                    return oMySujetRetourList[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsObjetRet = new clsType_sujet();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    oMySujetRetourList.Add(clsObjetRet);
                    return oMySujetRetourList[0];
                }
                // Example: an item with TYPEOPERATION "2" and an empty id_typesujet fails here.
                // With TYPEOPERATION "0" the id may be empty, and only libelle, top_actif and
                // pourcentage are enforced below.
                if (string.IsNullOrEmpty(item.id_typesujet)
                && (item.clsObjetEnvoi.TYPEOPERATION == "1"
                || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var clsObjetRet = new clsType_sujet();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_typesujet";
                    oMySujetRetourList.Add(clsObjetRet);
                    return oMySujetRetourList[0];

                }
                // Checks run in a fixed order (libelle, then top_actif, then pourcentage), so an
                // item missing all three reports libelle.
                if (string.IsNullOrEmpty(item.libelle)
                && (item.clsObjetEnvoi.TYPEOPERATION == "0"
                || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsObjetRet = new clsType_sujet();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                    oMySujetRetourList.Add(clsObjetRet);
                    return oMySujetRetourList[0];
                }
          if (string.IsNullOrEmpty(item.top_actif)
          && (item.clsObjetEnvoi.TYPEOPERATION == "0"
          || item.clsObjetEnvoi.TYPEOPERATION == "1"))
          {
              var clsObjetRet = new clsType_sujet();
              clsObjetRet.clsResultat = new clsResultat();
              clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
              clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
              clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
              oMySujetRetourList.Add(clsObjetRet);
              return oMySujetRetourList[0];
          }
          if (string.IsNullOrEmpty(item.pourcentage)
          && (item.clsObjetEnvoi.TYPEOPERATION == "0"
          || item.clsObjetEnvoi.TYPEOPERATION == "1"))
          {
              var clsObjetRet = new clsType_sujet();
              clsObjetRet.clsResultat = new clsResultat();
              clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
              clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
              clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! pourcentage";
              oMySujetRetourList.Add(clsObjetRet);
              return oMySujetRetourList[0];
          }
            }

            // Only the catch blocks set this flag, so the finally block can signal failure even
            // when the last SetValue left OR_BOOLEEN true.
            bool vlpEchec = false;
            try
            {
                /// <summary>
                /// Demarrer la transcation 
                /// </summary>
                clsDonnee.pvgDemarrerTransaction();
                // Items are processed in input order inside the single transaction opened above.
                // An exception on any item jumps to the catch blocks, and the remaining items are
                // not processed.
                foreach (var item in Objets)
                {
                    // Each item gets a fresh clsObjetEnvoi with neither OE_D nor OE_X set before
                    // it is passed to pvgMiseajour.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_sujetWSBLL clsType_sujetWSBLL = new clsType_sujetWSBLL();
                    // The DTO fields are copied one by one into the TelnoVex.BOJ business object
                    // of the same name. TYPEOPERATION moves from the nested clsObjetEnvoi onto the
                    // business object itself.
                    TelnoVex.BOJ.clsType_sujet clsType_sujet = new TelnoVex.BOJ.clsType_sujet();
                    clsType_sujet.id_typesujet = item.id_typesujet;
                    clsType_sujet.montant = item.montant;
                    clsType_sujet.libelle = item.libelle;
                    clsType_sujet.top_actif = item.top_actif;
                    clsType_sujet.pourcentage = item.pourcentage;
                    clsType_sujet.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    // The result of pvgMiseajour is stored in clsObjetRetour together with the
                    // success message. OR_BOOLEEN, read next, decides whether a success entry is
                    // recorded. An item for which it is false adds nothing, and the loop goes on
                    // to the next item.
                    clsObjetRetour.SetValue(true, clsType_sujetWSBLL.pvgMiseajour(clsDonnee, clsType_sujet, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {

                        // A success entry carries only result fields; no data from the saved item
                        // is echoed back.
                        var ocloTypeSujet = new clsType_sujet();
                        ocloTypeSujet.clsResultat = new clsResultat();
                        ocloTypeSujet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        ocloTypeSujet.clsResultat.SL_RESULTAT = "TRUE";
                        ocloTypeSujet.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        oMySujetRetourList.Add(ocloTypeSujet);

                    }
                }
            }
            catch (SqlException ex)
            {
                // Success entries gathered before the exception are discarded, so the caller sees
                // only the error text. This entry has no SL_CODEMESSAGE.
                vlpEchec = true;
                oMySujetRetourList.Clear();
                var ocloTypeSujet = new clsType_sujet();
                ocloTypeSujet.clsResultat = new clsResultat();
                ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                ocloTypeSujet.clsResultat.SL_MESSAGE = ex.Message;
                oMySujetRetourList.Add(ocloTypeSujet);
            }
            catch (Exception ex)
            {
                // Any other exception type gets the same treatment as the SqlException branch: the
                // flag is set, earlier entries are dropped and only ex.Message is kept.
                vlpEchec = true;
                oMySujetRetourList.Clear();
                var ocloTypeSujet = new clsType_sujet();
                ocloTypeSujet.clsResultat = new clsResultat();
                ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                ocloTypeSujet.clsResultat.SL_MESSAGE = ex.Message;
                oMySujetRetourList.Add(ocloTypeSujet);
            }
            finally
            {
                // The transaction is always closed here, on success, validation success followed
                // by an exception, or failure. The argument is true when an exception was caught,
                // otherwise the negation of OR_BOOLEEN as it stood after the last SetValue. If no
                // SetValue ran, it comes from the freshly constructed clsObjetRetour.
                clsDonnee.pvgTerminerTransaction(vlpEchec || !clsObjetRetour.OR_BOOLEEN);
            }
            // Only the first result is returned. If the list is empty, an entry reporting the
            // missing input is returned instead.
            if (oMySujetRetourList.Count == 0)
            {
                // This runs when Objets is empty or when no item produced OR_BOOLEEN true. A batch
                // in which every update reported failure without throwing therefore also yields
                // this "Objets" message.
                var clsObjetRet = new clsType_sujet();
                clsObjetRet.clsResultat = new clsResultat();
                clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                oMySujetRetourList.Add(clsObjetRet);
            }
            // With three successful items the list holds three identical success entries, and only
            // the first is returned.
            return oMySujetRetourList[0];
        }
        /// <summary>
        /// Liste des types de sujet
        /// </summary>
        /// <param name="Objets">Liste d'objet de la classe clsObjetEnvoiListe(clsTYPEOPERATION)</param>
        /// <returns>La Liste d'objet de la classe clsType_sujet</returns>
        public List<clsType_sujet> pvgListeTypeSujet(List<clsObjetEnvoiListe> Objets)
        {
            /// <summary>
            /// Declaration  des variables 
            /// </summary>
            var clsObjetRetour = new clsObjetRetour();
            // Lists subject types. For each request item it loads a DataSet using the item's
            // OE_PARAM, maps every row of the first table to a DTO, and appends the results of all
            // items into one returned list. Validation only requires clsObjetEnvoi and a non-empty
            // TYPEOPERATION, and TYPEOPERATION is not passed on to the business layer. An empty
            // Objets returns an empty list.
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var oMySujetRetourList = new List<clsType_sujet>();
            CultureInfo enUS = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = enUS;
            // As in the update method, the first invalid item stops validation and returns a
            // one-entry list before any transaction starts.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    var clsObjetRet = new clsType_sujet();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    oMySujetRetourList.Add(clsObjetRet);
                    return oMySujetRetourList;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsObjetRet = new clsType_sujet();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    oMySujetRetourList.Add(clsObjetRet);
                    return oMySujetRetourList;
                }
            }
            try
            {
                /// <summary>
                /// Demarrer la transcation 
                /// </summary>
                clsDonnee.pvgDemarrerTransaction();
                // Example: two items, where the first loads three rows and the second loads none,
                // give four entries. These are three SUCCESS rows followed by one GNE0280 "Aucun
                // élément trouvé" entry.
                foreach (var item in Objets)
                {
                    // Only OE_PARAM is copied from the request; no other request field reaches the
                    // business layer.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_sujetWSBLL clsType_sujetWSBLL = new clsType_sujetWSBLL();
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    clsObjetRetour.SetValue(true, clsType_sujetWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only Tables[0] is read. A DataSet with no tables makes this index throw,
                        // which the catch blocks below record as an error entry.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var ocloTypeSujet = new clsType_sujet();
                                ocloTypeSujet.clsResultat = new clsResultat();
                                // Each column is converted with ToString, so the DTO carries text
                                // whatever the column's database type. A column name absent from
                                // the table throws and is caught below.
                                ocloTypeSujet.id_typesujet = dr["id_typesujet"].ToString();
                                ocloTypeSujet.montant = dr["montant"].ToString();
                                ocloTypeSujet.libelle= dr["libelle"].ToString();
                                ocloTypeSujet.top_actif = dr["top_actif"].ToString();
                                ocloTypeSujet.pourcentage = dr["pourcentage"].ToString();
                                ocloTypeSujet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                ocloTypeSujet.clsResultat.SL_RESULTAT = "TRUE";
                                ocloTypeSujet.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                oMySujetRetourList.Add(ocloTypeSujet);
                            }
                        }
                        else
                        {
                            // An empty result still adds exactly one entry for this item, so the
                            // caller can see which items found nothing.
                            var ocloTypeSujet = new clsType_sujet();
                            ocloTypeSujet.clsResultat = new clsResultat();
                            ocloTypeSujet.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                            ocloTypeSujet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            oMySujetRetourList.Add(ocloTypeSujet);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported exactly like an empty result, with code
                        // GNE0280, so the caller cannot tell the two apart.
                        var ocloTypeSujet = new clsType_sujet();
                        ocloTypeSujet.clsResultat = new clsResultat();
                        ocloTypeSujet.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                        ocloTypeSujet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        oMySujetRetourList.Add(ocloTypeSujet);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Unlike the update methods, the list is not cleared here. Entries mapped before
                // the exception stay, and this error entry, which has no SL_CODEMESSAGE, is
                // appended after them.
                var ocloTypeSujet = new clsType_sujet();
                ocloTypeSujet.clsResultat = new clsResultat();
                ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                ocloTypeSujet.clsResultat.SL_MESSAGE = ex.Message;
                oMySujetRetourList.Add(ocloTypeSujet);
            }
            catch (Exception ex)
            {
                // Non-SQL exceptions are handled the same way: earlier entries are kept and only
                // the message is appended.
                var ocloTypeSujet = new clsType_sujet();
                ocloTypeSujet.clsResultat = new clsResultat();
                ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                ocloTypeSujet.clsResultat.SL_MESSAGE = ex.Message;
                oMySujetRetourList.Add(ocloTypeSujet);
            }
            finally
            {
                // There is no failure flag here, so the argument depends only on OR_BOOLEEN from
                // the last SetValue or from the fresh clsObjetRetour. Catching an exception does
                // not change it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            // The list holds one entry per row plus one entry per empty or failed item, in item
            // order, possibly followed by one exception entry.
            return oMySujetRetourList;
        }
        /// <summary>
        /// Liste des types de sujet pour les listes deroulantes
        /// </summary>
        /// <param name="Objets">Liste d'objet de la classe clsObjetEnvoiListe(clsTYPEOPERATION)</param>
        /// <returns>La Liste d'objet de la classe clsType_sujet (id_typesujet, libelle)</returns>
        public List<clsType_sujet> pvgListeTypeSujetCombo(List<clsObjetEnvoiListe> Objets)
        {
            /// <summary>
            /// Declaration  des variables 
            /// </summary>
            var clsObjetRetour = new clsObjetRetour();
            // Follows the same flow as pvgListeTypeSujet but loads through
            // pvgChargerDansDataSetPourCombo. It maps only id_typesujet and libelle, leaving the
            // other DTO fields unset.
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var oMySujetRetourList = new List<clsType_sujet>();
            CultureInfo enUS = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = enUS;
            // Only clsObjetEnvoi and TYPEOPERATION are checked; the first item missing either
            // returns a one-entry list before the transaction starts.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    var clsObjetRet = new clsType_sujet();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    oMySujetRetourList.Add(clsObjetRet);
                    return oMySujetRetourList;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsObjetRet = new clsType_sujet();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    oMySujetRetourList.Add(clsObjetRet);
                    return oMySujetRetourList;
                }
            }
            try
            {
                /// <summary>
                /// Demarrer la transcation 
                /// </summary>
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    // Each item gets a fresh clsObjetEnvoi, and only the item's OE_PARAM is copied
                    // into it.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_sujetWSBLL clsType_sujetWSBLL = new clsType_sujetWSBLL();
                    clsObjetEnvoi.OE_PARAM = item.OE_PARAM;
                    // The loaded DataSet's first table is expected to contain the id_typesujet and
                    // libelle columns read below. If either is absent, the row access throws and
                    // the catch blocks handle it.
                    clsObjetRetour.SetValue(true, clsType_sujetWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Zero rows and a false OR_BOOLEEN both add a single GNE0280 entry for
                        // this item.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var ocloTypeSujet = new clsType_sujet();
                                ocloTypeSujet.clsResultat = new clsResultat();
                                ocloTypeSujet.id_typesujet = dr["id_typesujet"].ToString();
                                ocloTypeSujet.libelle = dr["libelle"].ToString();
                                ocloTypeSujet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                ocloTypeSujet.clsResultat.SL_RESULTAT = "TRUE";
                                ocloTypeSujet.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                oMySujetRetourList.Add(ocloTypeSujet);
                            }
                        }
                        else
                        {
                            var ocloTypeSujet = new clsType_sujet();
                            ocloTypeSujet.clsResultat = new clsResultat();
                            ocloTypeSujet.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                            ocloTypeSujet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            oMySujetRetourList.Add(ocloTypeSujet);
                        }
                    }
                    else
                    {
                        var ocloTypeSujet = new clsType_sujet();
                        ocloTypeSujet.clsResultat = new clsResultat();
                        ocloTypeSujet.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                        ocloTypeSujet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        oMySujetRetourList.Add(ocloTypeSujet);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Entries mapped before the exception are kept, and the message entry is appended
                // after them.
                var ocloTypeSujet = new clsType_sujet();
                ocloTypeSujet.clsResultat = new clsResultat();
                ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                ocloTypeSujet.clsResultat.SL_MESSAGE = ex.Message;
                oMySujetRetourList.Add(ocloTypeSujet);
            }
            catch (Exception ex)
            {
                var ocloTypeSujet = new clsType_sujet();
                ocloTypeSujet.clsResultat = new clsResultat();
                ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                ocloTypeSujet.clsResultat.SL_MESSAGE = ex.Message;
                oMySujetRetourList.Add(ocloTypeSujet);
            }
            finally
            {
                // The argument comes only from OR_BOOLEEN; a caught exception does not affect it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return oMySujetRetourList;
        }




          /// <summary>
          /// Validates and applies a batch of exam-type changes in one transaction, following the
          /// same flow as pvgMajTypeSujet and returning one DTO. id_typeexamen is required for
          /// TYPEOPERATION "1" and "2". libelle_typeexamen, montant, pourcentage and top_actif are
          /// required for "0" and "1", and are checked in that order, so an item missing several
          /// reports the first one.
          /// </summary>
          public clsType_examen pvgMajTypeExamen(List<clsType_examen> Objets)
        {
            /// <summary>
            /// Declaration  des variables 
            /// </summary>
            var clsObjetRetour = new clsObjetRetour();
            var clsObjetEnvoi = new clsObjetEnvoi();
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // The configured values reach pvgMiseajour only through clsDonnee, because the
            // clsObjetEnvoi filled above is replaced for each item.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var oMyExamenRetourList = new List<clsType_examen>();
            // The thread keeps the fr-FR culture after this method returns.
            CultureInfo enUS = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = enUS;
            //On verifie les champs obligatoires
            foreach (var item in Objets)
            {

                // Every item passes all checks before the transaction opens. The first failure
                // returns a single error entry, and a null Objets or null item throws before any
                // database work.
                if (item.clsObjetEnvoi == null)
                {
                    var clsObjetRet = new clsType_examen();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    oMyExamenRetourList.Add(clsObjetRet);
                    return oMyExamenRetourList[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    var clsObjetRet = new clsType_examen();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    oMyExamenRetourList.Add(clsObjetRet);
                    return oMyExamenRetourList[0];
                }
                // Example: TYPEOPERATION "1" with an empty id_typeexamen stops here; TYPEOPERATION
                // "0" allows an empty id.
                if (string.IsNullOrEmpty(item.id_typeexamen)
                && (item.clsObjetEnvoi.TYPEOPERATION == "1"
                || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var clsObjetRet = new clsType_examen();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_typeexamen";
                    oMyExamenRetourList.Add(clsObjetRet);
                    return oMyExamenRetourList[0];

                }
                if (string.IsNullOrEmpty(item.libelle_typeexamen)
                && (item.clsObjetEnvoi.TYPEOPERATION == "0"
                || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var clsObjetRet = new clsType_examen();
                    clsObjetRet.clsResultat = new clsResultat();
                    clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle_typeexamen";
                    oMyExamenRetourList.Add(clsObjetRet);
                    return oMyExamenRetourList[0];
                }
          // montant is mandatory here for "0" and "1", whereas the subject-type update copies
          // montant without checking it.
          if (string.IsNullOrEmpty(item.montant)
          && (item.clsObjetEnvoi.TYPEOPERATION == "0"
          || item.clsObjetEnvoi.TYPEOPERATION == "1"))
          {
              var clsObjetRet = new clsType_examen();
              clsObjetRet.clsResultat = new clsResultat();
              clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
              clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
              clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant";
              oMyExamenRetourList.Add(clsObjetRet);
              return oMyExamenRetourList[0];
          }
          if (string.IsNullOrEmpty(item.pourcentage)
          && (item.clsObjetEnvoi.TYPEOPERATION == "0"
          || item.clsObjetEnvoi.TYPEOPERATION == "1"))
          {
              var clsObjetRet = new clsType_examen();
              clsObjetRet.clsResultat = new clsResultat();
              clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
              clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
              clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! pourcentage";
              oMyExamenRetourList.Add(clsObjetRet);
              return oMyExamenRetourList[0];
          }
          if (string.IsNullOrEmpty(item.top_actif)
          && (item.clsObjetEnvoi.TYPEOPERATION == "0"
          || item.clsObjetEnvoi.TYPEOPERATION == "1"))
          {
              var clsObjetRet = new clsType_examen();
              clsObjetRet.clsResultat = new clsResultat();
              clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
              clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
              clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
              oMyExamenRetourList.Add(clsObjetRet);
              return oMyExamenRetourList[0];
          }
            }

            // Set only by the catch blocks, so the transaction end can report failure whatever
            // OR_BOOLEEN holds.
            bool vlpEchec = false;
            try
            {
                /// <summary>
                /// Demarrer la transcation 
                /// </summary>
                clsDonnee.pvgDemarrerTransaction();
                // Items are written in input order within the one transaction. An exception stops
                // the loop, and the remaining items are not processed.
                foreach (var item in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsType_examenWSBLL clsType_examenWSBLL = new clsType_examenWSBLL();
                    // The DTO fields are copied into the TelnoVex.BOJ business object, and
                    // TYPEOPERATION is lifted from the nested clsObjetEnvoi onto it.
                    TelnoVex.BOJ.clsType_examen clsType_examen = new TelnoVex.BOJ.clsType_examen();
                    clsType_examen.id_typeexamen = item.id_typeexamen;
                    clsType_examen.montant = item.montant;
                    clsType_examen.libelle_typeexamen = item.libelle_typeexamen;
                    clsType_examen.montant = item.montant;
                    clsType_examen.pourcentage = item.pourcentage;
                    clsType_examen.top_actif = item.top_actif;
                    clsType_examen.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    // OR_BOOLEEN after this call decides whether a success entry is added. An item
                    // for which it is false adds nothing, and the loop continues.
                    clsObjetRetour.SetValue(true, clsType_examenWSBLL.pvgMiseajour(clsDonnee, clsType_examen, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {

                        // The success entry holds result fields only; the exam-type data is not
                        // returned.
                        var ocloTypeSujet = new clsType_examen();
                        ocloTypeSujet.clsResultat = new clsResultat();
                        ocloTypeSujet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        ocloTypeSujet.clsResultat.SL_RESULTAT = "TRUE";
                        ocloTypeSujet.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        oMyExamenRetourList.Add(ocloTypeSujet);

                    }
                }
            }
            catch (SqlException ex)
            {
                // Success entries gathered earlier are dropped, so the caller receives only the
                // exception message, with no SL_CODEMESSAGE.
                vlpEchec = true;
                oMyExamenRetourList.Clear();
                var ocloTypeSujet = new clsType_examen();
                ocloTypeSujet.clsResultat = new clsResultat();
                ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                ocloTypeSujet.clsResultat.SL_MESSAGE = ex.Message;
                oMyExamenRetourList.Add(ocloTypeSujet);
            }
            catch (Exception ex)
            {
                // Other exception types are handled identically to the SqlException branch.
                vlpEchec = true;
                oMyExamenRetourList.Clear();
                var ocloTypeSujet = new clsType_examen();
                ocloTypeSujet.clsResultat = new clsResultat();
                ocloTypeSujet.clsResultat.SL_RESULTAT = "FALSE";
                ocloTypeSujet.clsResultat.SL_MESSAGE = ex.Message;
                oMyExamenRetourList.Add(ocloTypeSujet);
            }
            finally
            {
                // The transaction is always ended here, rolled back when an exception was caught,
                // otherwise with the flag taken from the last SetValue or from the initial
                // clsObjetRetour.
                clsDonnee.pvgTerminerTransaction(vlpEchec || !clsObjetRetour.OR_BOOLEEN);
            }
            // Only the first entry is returned. If the list is empty, an entry reporting the
            // missing input is returned instead.
            if (oMyExamenRetourList.Count == 0)
            {
                // Reached when Objets is empty or when no item yielded OR_BOOLEEN true, including
                // a batch whose updates all reported failure without throwing.
                var clsObjetRet = new clsType_examen();
                clsObjetRet.clsResultat = new clsResultat();
                clsObjetRet.clsResultat.SL_CODEMESSAGE = "GNE0001";
                clsObjetRet.clsResultat.SL_RESULTAT = "FALSE";
                clsObjetRet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                oMyExamenRetourList.Add(clsObjetRet);
            }
            // Even when several items succeed, only the first entry goes back to the caller.
            return oMyExamenRetourList[0];
        }
    }
}
