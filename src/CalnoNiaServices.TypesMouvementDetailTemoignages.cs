/*
 * Exposes five service operations that read or update two record kinds, type_mouvement_detail and
 * temoignage, through their WSBLL business classes. Each result goes back as DTOs carrying a
 * clsResultat with a code, a TRUE/FALSE flag and a message. Every operation runs the same
 * sequence: copy the OE_D and OE_X app settings onto the shared clsDonnee object, switch the
 * thread culture to fr-FR, and check every input item. It then opens one transaction, calls the
 * business layer once per item and closes the transaction in a finally block. Input errors return
 * before the transaction opens, and exceptions raised inside it become result entries rather than
 * propagating. The list and combo operations return every collected entry, while pvgMajTemoignage
 * returns only the first.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Configuration;

using System.Data.SqlClient;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;
using TelnoVex.WSBLL;
using TelnoVex.DTO;
using Newtonsoft.Json;
using Common = TelnoVex.DTO.Common;
using clsTemoignage = TelnoVex.DTO.clsTemoignage;
using clsType_mouvement_detail = TelnoVex.DTO.clsType_mouvement_detail;

namespace TelnoVex.WCF
{
    /// <summary>
    /// Remarque : vous pouvez utiliser la commande Renommer du menu Refactoriser pour changer le nom de classe "CalnoNiaServices" dans le code, le fichier svc et le fichier de configuration.
    /// </summary>
    
    // NOTE : pour démarrer le client test WCF afin de tester ce service, sélectionnez CalnoNiaServices.svc ou CalnoNiaServices.svc.cs dans l'Explorateur de solutions et démarrez le débogage.
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region MODULE GEN
        #region MODULE TYPE MOUVEMENT DETAIL
        #region LISTE DES ENREGISTREMENTS
        /// <summary>module de liste des type_mouvement_detail list[]</summary>
        public List<clsType_mouvement_detail> pvgListeTypeMouvementDetail(List<Common.clsObjetEnvoiListe> Objets)
        {
            // clsOR is reused for every item, so after the loop its OR_BOOLEEN reflects only the
            // last business-layer call that completed; the finally block reads that value.
            clsObjetRetour clsOR = new clsObjetRetour();// on déclare l'object de retour ici 
            clsObjetEnvoi clsOE = new clsObjetEnvoi();
            // Both settings are copied onto clsDonnee here, before pvgDemarrerTransaction and the
            // business-layer calls that receive clsDonnee. They are not carried by the per-item
            // send objects, which are recreated inside the loop.
            clsOE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsOE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsOE.OE_D;
            clsDonnee.vogUtilisateur = clsOE.OE_X;
            // déclaration de la liste des DTO
            List<clsType_mouvement_detail> O_E = new List<clsType_mouvement_detail>();
            // Sets fr-FR on the current thread, so culture-sensitive conversions later in the
            // call, such as DataRow values turned into strings, use French formatting (comma
            // decimal separator, day-first dates). Nothing here restores the previous culture when
            // the method returns.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // A first pass validates every item before any database work. The first item lacking
            // clsObjetEnvoi or TYPEOPERATION ends the call with a one-entry GNE0001 list, and
            // valid items before it are not processed either. Example: with three items where the
            // second has an empty TYPEOPERATION, the caller gets one entry whose message ends in
            // TYPEOPERATION, and no transaction is opened.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                    clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                    clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    O_E.Add(clsType_mouvement_detail);
                    return O_E;
                }
                // TYPEOPERATION is only checked for presence; this list operation never reads its
                // value afterwards.
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                    clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                    clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    O_E.Add(clsType_mouvement_detail);
                    return O_E;
                }
            }// fin foreach (var item in Objets)
            // One transaction spans all items, so every per-item query runs inside it and the
            // transaction is closed once, in finally.
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    // A fresh send object per item carries only that item's OE_PARAM; the OE_D and
                    // OE_X values set on the first clsOE are not copied onto it.
                    clsOE = new clsObjetEnvoi();
                    // les objets envoi de  la liste
                    clsType_mouvement_detailWSBLL clsT = new clsType_mouvement_detailWSBLL();
                    // les DTO de la liste
                    clsOE.OE_PARAM = item.OE_PARAM;
                    // If pvgChargerDansDataSet throws, SetValue is never reached and clsOR keeps
                    // the values from the previous item, or its initial state on the first item.
                    // The finally block then reads those values.
                    clsOR.SetValue(true, clsT.pvgChargerDansDataSet(clsDonnee, clsOE), "Opération effectuée avec succès !!!");
                    if (clsOR.OR_BOOLEEN)
                    {
                        // BIEN RENVOYER UN RESULTAT MEME S'IL EST VIDE
                        if (clsOR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Only the first table of the returned DataSet is read, and each row
                            // becomes one DTO with a SUCCESS result. Results from successive items
                            // are appended in order, so two items returning 3 and 0 rows give 4
                            // entries, the last being a GNE0280 entry.
                            foreach (DataRow row in clsOR.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                                clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                                // Values are converted with ToString, so a DBNull column yields an
                                // empty string rather than null. A column name absent from the
                                // table makes the indexer throw ArgumentException, which lands in
                                // the generic catch.
                                clsType_mouvement_detail.id_type_mouvement_detail = row["id_type_mouvement_detail"].ToString();
                                clsType_mouvement_detail.id_type_mouvement = row["id_type_mouvement"].ToString();
                                clsType_mouvement_detail.libelle_type_mouvement_detail = row["libelle_type_mouvement_detail"].ToString();
                                clsType_mouvement_detail.abreviation_type_mouvement_detail = row["abreviation_type_mouvement_detail"].ToString();
                                
                                clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsType_mouvement_detail.clsResultat.SL_RESULTAT = "TRUE";
                                clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                O_E.Add(clsType_mouvement_detail);
                            }
                        }
                        else
                        {
                            // An empty first table still adds one FALSE entry with code GNE0280,
                            // so every item processed without an exception contributes at least
                            // one entry.
                            clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                            clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                            clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                            clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            O_E.Add(clsType_mouvement_detail);
                        }// FIN rows > 0
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same code and message as an
                        // empty table.
                        clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                        clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                        clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                        clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        O_E.Add(clsType_mouvement_detail);
                    }// FIN BOOLEEN
                }// fin foreach (var item in Objets)
                
            }
            catch (SqlException ex)
            {
                // SqlException derives from Exception, so this clause has to come before the
                // general one. Error entries set no SL_CODEMESSAGE, and they are appended after
                // any entries already collected, which are kept.
                clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                clsType_mouvement_detail.clsResultat.SL_MESSAGE = ex.Message;
                O_E.Add(clsType_mouvement_detail);
            }
            catch (Exception ex)
            {
                // Any other failure is reported the same way with the exception's message. This
                // includes a null OR_DATASET (NullReferenceException) and a DataSet without tables
                // (IndexOutOfRangeException on Tables[0]).
                clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                clsType_mouvement_detail.clsResultat.SL_MESSAGE = ex.Message;
                O_E.Add(clsType_mouvement_detail);
            }
            finally
            {
                // Passes the negation of the last recorded OR_BOOLEEN. An exception does not
                // change that flag by itself, so a failure on the first item leaves clsOR in its
                // initial state.
                clsDonnee.pvgTerminerTransaction(!(clsOR.OR_BOOLEEN));
            }
            // When Objets had items, the list holds at least one entry, because each item adds one
            // or an exception adds one. An empty Objets yields an empty list, since neither loop
            // runs.
            return O_E;
        }
        #endregion
        #region LISTE DES ENREGISTREMENTS POUR COMBOBOX
        /// <summary>module de liste des type_mouvement_detail list[] pour combobox</summary>
        public List<clsType_mouvement_detail> pvgListeTypeMouvementDetailCombo(List<Common.clsObjetEnvoiListe> Objets)
        {
            // Follows the same flow as pvgListeTypeMouvementDetail. It differs in the
            // business-layer call and in mapping only the identifier and label columns.
            clsObjetRetour clsOR = new clsObjetRetour();// on déclare l'object de retour ici 
            clsObjetEnvoi clsOE = new clsObjetEnvoi();
            clsOE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsOE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsOE.OE_D;
            clsDonnee.vogUtilisateur = clsOE.OE_X;
            // déclaration de la liste des DTO
            List<clsType_mouvement_detail> O_E = new List<clsType_mouvement_detail>();
            // The culture is set before validation, so it stays changed even when validation
            // returns early.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // All items are validated before the transaction, and the first invalid one returns a
            // single GNE0001 entry naming the missing input.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                    clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                    clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    O_E.Add(clsType_mouvement_detail);
                    return O_E;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                    clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                    clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                    clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    O_E.Add(clsType_mouvement_detail);
                    return O_E;
                }
            }// fin foreach (var item in Objets)
            try
            {
                // The transaction is opened only after every item has passed validation.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    clsOE = new clsObjetEnvoi();
                    // les objets envoi de  la liste
                    clsType_mouvement_detailWSBLL clsT = new clsType_mouvement_detailWSBLL();
                    // les DTO de la liste
                    clsOE.OE_PARAM = item.OE_PARAM;
                    // pvgChargerDansDataSetPourCombo supplies the rows here. As in the full list,
                    // an exception thrown by it skips SetValue and leaves clsOR unchanged.
                    clsOR.SetValue(true, clsT.pvgChargerDansDataSetPourCombo(clsDonnee, clsOE), "Opération effectuée avec succès !!!");
                    if (clsOR.OR_BOOLEEN)
                    {
                        // BIEN RENVOYER UN RESULTAT MEME S'IL EST VIDE
                        if (clsOR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Only id_type_mouvement_detail and libelle_type_mouvement_detail are
                            // read, so the first table needs just those two columns.
                            // id_type_mouvement and the abbreviation stay unset on these DTOs.
                            foreach (DataRow row in clsOR.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                                clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                                clsType_mouvement_detail.id_type_mouvement_detail = row["id_type_mouvement_detail"].ToString();
                                clsType_mouvement_detail.libelle_type_mouvement_detail = row["libelle_type_mouvement_detail"].ToString();

                                clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsType_mouvement_detail.clsResultat.SL_RESULTAT = "TRUE";
                                clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                O_E.Add(clsType_mouvement_detail);
                            }
                        }
                        else
                        {
                            // An empty table gives this item one FALSE GNE0280 entry.
                            clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                            clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                            clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                            clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            O_E.Add(clsType_mouvement_detail);
                        }// FIN rows > 0
                    }
                    else
                    {
                        clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                        clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                        clsType_mouvement_detail.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                        clsType_mouvement_detail.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        O_E.Add(clsType_mouvement_detail);
                    }// FIN BOOLEEN
                }// fin foreach (var item in Objets)
            }
            catch (SqlException ex)
            {
                // SQL errors become a FALSE entry with the exception message and no code, appended
                // after entries already collected.
                clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                clsType_mouvement_detail.clsResultat.SL_MESSAGE = ex.Message;
                O_E.Add(clsType_mouvement_detail);
            }
            catch (Exception ex)
            {
                clsType_mouvement_detail clsType_mouvement_detail = new clsType_mouvement_detail();
                clsType_mouvement_detail.clsResultat = new Common.clsResultat();
                clsType_mouvement_detail.clsResultat.SL_RESULTAT = "FALSE";
                clsType_mouvement_detail.clsResultat.SL_MESSAGE = ex.Message;
                O_E.Add(clsType_mouvement_detail);
            }
            finally
            {
                // Closes the transaction with the negated flag from the last business-layer call
                // that completed.
                clsDonnee.pvgTerminerTransaction(!(clsOR.OR_BOOLEEN));
            }
            return O_E;
        }
        #endregion
        #endregion
        #region MODULE TEMOIGNAGE
        #region AJOUTER/MODIFIER/SUPPRIMER
        /// <summary>module de mise à jour des temoignage</summary>
        public clsTemoignage pvgMajTemoignage(List<clsTemoignage> Objets)
        {
            // This operation returns a single clsTemoignage, unlike the list operations. O_E only
            // collects entries so that the first one can be returned at the end.
            clsObjetRetour clsOR = new clsObjetRetour();// on déclare l'object de retour ici 
            clsObjetEnvoi clsOE = new clsObjetEnvoi();
            clsOE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsOE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsOE.OE_D;
            clsDonnee.vogUtilisateur = clsOE.OE_X;
            // déclaration de la liste des DTO
            List<clsTemoignage> O_E = new List<clsTemoignage>();
            // fr-FR matters here because date_temoignage strings are parsed with DateTime.Parse
            // under the current culture, which reads numeric dates day first.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // Every item is validated before the transaction. The checks depend on TYPEOPERATION,
            // and the first failing check returns its GNE0001 entry naming the missing field, so
            // later items are not examined.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsTemoignage clsTemoignage = new clsTemoignage();
                    clsTemoignage.clsResultat = new Common.clsResultat();
                    clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                    clsTemoignage.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    O_E.Add(clsTemoignage);
                    return O_E[0];
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTemoignage clsTemoignage = new clsTemoignage();
                    clsTemoignage.clsResultat = new Common.clsResultat();
                    clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                    clsTemoignage.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    O_E.Add(clsTemoignage);
                    return O_E[0];
                }
                
                // id_temoignage is required when TYPEOPERATION is "1" or "2"; for "0" it may be
                // empty.
                if (string.IsNullOrEmpty(item.id_temoignage) && 
                    (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsTemoignage clsTemoignage = new clsTemoignage();
                    clsTemoignage.clsResultat = new Common.clsResultat();
                    clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                    clsTemoignage.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_temoignage";
                    O_E.Add(clsTemoignage);
                    return O_E[0];
                }
                
                // date_temoignage, id_utilisateur and libelle_temoignage are required only for "0"
                // and "1", so a "2" item needs just id_temoignage. Example: an item with
                // TYPEOPERATION "2" and only id_temoignage set passes every check, while the same
                // item with "1" fails here on date_temoignage.
                if (string.IsNullOrEmpty(item.date_temoignage) && 
                    (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsTemoignage clsTemoignage = new clsTemoignage();
                    clsTemoignage.clsResultat = new Common.clsResultat();
                    clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                    clsTemoignage.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "date_temoignage";
                    O_E.Add(clsTemoignage);
                    return O_E[0];
                }
                
                // This check runs after date_temoignage, so when both fields are missing the
                // message names date_temoignage.
                if (string.IsNullOrEmpty(item.id_utilisateur) && 
                    (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsTemoignage clsTemoignage = new clsTemoignage();
                    clsTemoignage.clsResultat = new Common.clsResultat();
                    clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                    clsTemoignage.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_utilisateur";
                    O_E.Add(clsTemoignage);
                    return O_E[0];
                }
                
                // A non-empty TYPEOPERATION other than "0", "1" or "2" passes every check and
                // reaches the business layer as given.
                if (string.IsNullOrEmpty(item.libelle_temoignage) && 
                    (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsTemoignage clsTemoignage = new clsTemoignage();
                    clsTemoignage.clsResultat = new Common.clsResultat();
                    clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                    clsTemoignage.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "libelle_temoignage";
                    O_E.Add(clsTemoignage);
                    return O_E[0];
                }
            }// fin foreach (var item in Objets)
            try
            {
                // A single transaction covers all updates and is closed once, in finally, for all
                // items together.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    // This clsOE is a fresh, empty send object with no OE_PARAM; the item's data
                    // travels in the BOJ clsTemoignage instead.
                    clsOE = new clsObjetEnvoi();
                    // les objets envoi de  la liste
                    clsTemoignageWSBLL clsT = new clsTemoignageWSBLL();
                    // les DTO de la liste
                    TelnoVex.BOJ.clsTemoignage clsTemoignage = new TelnoVex.BOJ.clsTemoignage();
                    clsTemoignage.id_temoignage = item.id_temoignage;
                    // The date is parsed only when present, so when it is optional and empty the
                    // BOJ field keeps its default. A string that fr-FR cannot parse throws
                    // FormatException, which the generic catch turns into a FALSE entry at index
                    // 0.
                    if (!string.IsNullOrEmpty(item.date_temoignage)) clsTemoignage.date_temoignage = DateTime.Parse(item.date_temoignage);
                    clsTemoignage.id_utilisateur = item.id_utilisateur;
                    clsTemoignage.libelle_temoignage = item.libelle_temoignage;
                    // The operation code is carried on the business object itself, copied from the
                    // item's clsObjetEnvoi.
                    clsTemoignage.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    // As in the list operations, a throw from pvgMiseajour skips SetValue and
                    // leaves clsOR as the previous item set it.
                    clsOR.SetValue(true, clsT.pvgMiseajour(clsDonnee, clsTemoignage, clsOE), "Opération effectuée avec succès !!!");
                    // Only successes add an entry, and an item whose flag comes back false adds
                    // nothing. So O_E[0] is the first success unless a catch inserts an error in
                    // front of it.
                    if (clsOR.OR_BOOLEEN)
                    {
                        clsTemoignage clsTemoignage_1 = new clsTemoignage();
                        clsTemoignage_1.clsResultat = new Common.clsResultat();
                        clsTemoignage_1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsTemoignage_1.clsResultat.SL_RESULTAT = "TRUE";
                        clsTemoignage_1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        O_E.Add(clsTemoignage_1);
                    }
                }// fin foreach (var item in Objets)
            }
            catch (SqlException ex)
            {
                // Errors are inserted at index 0 rather than appended, so the single returned
                // entry is the error even when earlier items succeeded.
                clsTemoignage clsTemoignage = new clsTemoignage();
                clsTemoignage.clsResultat = new Common.clsResultat();
                clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                clsTemoignage.clsResultat.SL_MESSAGE = ex.Message;
                O_E.Insert(0, clsTemoignage);
            }
            catch (Exception ex)
            {
                // Non-SQL failures such as a FormatException from DateTime.Parse are placed the
                // same way.
                clsTemoignage clsTemoignage = new clsTemoignage();
                clsTemoignage.clsResultat = new Common.clsResultat();
                clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                clsTemoignage.clsResultat.SL_MESSAGE = ex.Message;
                O_E.Insert(0, clsTemoignage);
            }
            finally
            {
                // The flag is true when the last recorded OR_BOOLEEN is false or when a catch put
                // a FALSE entry first; the Count check guards the index on an empty list. The try
                // adds only TRUE entries, so a FALSE first entry means an exception occurred.
                // Example: item 1 succeeds and item 2 has an unparsable date; OR_BOOLEEN stays
                // true from item 1, but O_E[0] is FALSE, so true is passed.
                clsDonnee.pvgTerminerTransaction(!(clsOR.OR_BOOLEEN) || (O_E.Count > 0 && O_E[0].clsResultat.SL_RESULTAT == "FALSE"));
            }
            // Returns the first entry. When nothing was collected, because Objets was empty or no
            // item reported success, it returns a GNE0001 entry whose message names Objets.
            return O_E.Count > 0 ? O_E[0] : new clsTemoignage { clsResultat = new Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        #endregion
        #region LISTE DES ENREGISTREMENTS
        /// <summary>module de liste des temoignage list[]</summary>
        public List<clsTemoignage> pvgListeTemoignage(List<Common.clsObjetEnvoiListe> Objets)
        {
            // Same structure as pvgListeTypeMouvementDetail, applied to temoignage rows through
            // clsTemoignageWSBLL.
            clsObjetRetour clsOR = new clsObjetRetour();// on déclare l'object de retour ici 
            clsObjetEnvoi clsOE = new clsObjetEnvoi();
            clsOE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsOE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsOE.OE_D;
            clsDonnee.vogUtilisateur = clsOE.OE_X;
            // déclaration de la liste des DTO
            List<clsTemoignage> O_E = new List<clsTemoignage>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // A first pass validates every item; the first one missing clsObjetEnvoi or
            // TYPEOPERATION returns a one-entry GNE0001 list before the transaction.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsTemoignage clsTemoignage = new clsTemoignage();
                    clsTemoignage.clsResultat = new Common.clsResultat();
                    clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                    clsTemoignage.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    O_E.Add(clsTemoignage);
                    return O_E;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTemoignage clsTemoignage = new clsTemoignage();
                    clsTemoignage.clsResultat = new Common.clsResultat();
                    clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                    clsTemoignage.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    O_E.Add(clsTemoignage);
                    return O_E;
                }
            }// fin foreach (var item in Objets)
            try
            {
                // One transaction covers all the per-item queries.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    clsOE = new clsObjetEnvoi();
                    // les objets envoi de  la liste
                    clsTemoignageWSBLL clsT = new clsTemoignageWSBLL();
                    // les DTO de la liste
                    clsOE.OE_PARAM = item.OE_PARAM;
                    // Each item's OE_PARAM is the only query input. A throw here leaves clsOR as
                    // the previous item set it.
                    clsOR.SetValue(true, clsT.pvgChargerDansDataSet(clsDonnee, clsOE), "Opération effectuée avec succès !!!");
                    if (clsOR.OR_BOOLEEN)
                    {
                        // BIEN RENVOYER UN RESULTAT MEME S'IL EST VIDE
                        if (clsOR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsOR.OR_DATASET.Tables[0].Rows)
                            {
                                clsTemoignage clsTemoignage = new clsTemoignage();
                                clsTemoignage.clsResultat = new Common.clsResultat();
                                clsTemoignage.id_temoignage = row["id_temoignage"].ToString();
                                // date_temoignage is returned as text produced by ToString under
                                // the fr-FR culture set above, so a DateTime column comes out in
                                // French day-first form, the same culture pvgMajTemoignage parses
                                // with.
                                clsTemoignage.date_temoignage = row["date_temoignage"].ToString();
                                clsTemoignage.id_utilisateur = row["id_utilisateur"].ToString();
                                clsTemoignage.libelle_temoignage = row["libelle_temoignage"].ToString();
                                
                                clsTemoignage.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTemoignage.clsResultat.SL_RESULTAT = "TRUE";
                                clsTemoignage.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                O_E.Add(clsTemoignage);
                            }
                        }
                        else
                        {
                            // An empty first table adds one FALSE GNE0280 entry for this item.
                            clsTemoignage clsTemoignage = new clsTemoignage();
                            clsTemoignage.clsResultat = new Common.clsResultat();
                            clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                            clsTemoignage.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            O_E.Add(clsTemoignage);
                        }// FIN rows > 0
                    }
                    else
                    {
                        clsTemoignage clsTemoignage = new clsTemoignage();
                        clsTemoignage.clsResultat = new Common.clsResultat();
                        clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                        clsTemoignage.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        O_E.Add(clsTemoignage);
                    }// FIN BOOLEEN
                }// fin foreach (var item in Objets)
                
            }
            catch (SqlException ex)
            {
                // The error entry is appended at the end, after any rows already collected, unlike
                // pvgMajTemoignage, which inserts errors at index 0.
                clsTemoignage clsTemoignage = new clsTemoignage();
                clsTemoignage.clsResultat = new Common.clsResultat();
                clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                clsTemoignage.clsResultat.SL_MESSAGE = ex.Message;
                O_E.Add(clsTemoignage);
            }
            catch (Exception ex)
            {
                clsTemoignage clsTemoignage = new clsTemoignage();
                clsTemoignage.clsResultat = new Common.clsResultat();
                clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                clsTemoignage.clsResultat.SL_MESSAGE = ex.Message;
                O_E.Add(clsTemoignage);
            }
            finally
            {
                // Closes the transaction with the negation of the last recorded OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!(clsOR.OR_BOOLEEN));
            }
            // Returns all entries in item order, successes and failures mixed; callers check each
            // entry's SL_RESULTAT.
            return O_E;
        }
        #endregion
        #region LISTE DES ENREGISTREMENTS POUR COMBOBOX
        /// <summary>module de liste des temoignage list[] pour combobox</summary>
        public List<clsTemoignage> pvgListeTemoignageCombo(List<Common.clsObjetEnvoiListe> Objets)
        {
            // Combo variant of pvgListeTemoignage with the same validation, transaction and error
            // handling. Rows come from pvgChargerDansDataSetPourCombo, and only the id and label
            // are mapped.
            clsObjetRetour clsOR = new clsObjetRetour();// on déclare l'object de retour ici 
            clsObjetEnvoi clsOE = new clsObjetEnvoi();
            clsOE.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsOE.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsOE.OE_D;
            clsDonnee.vogUtilisateur = clsOE.OE_X;
            // déclaration de la liste des DTO
            List<clsTemoignage> O_E = new List<clsTemoignage>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // Validation covers all items before any query; the first invalid item returns a
            // single GNE0001 entry.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsTemoignage clsTemoignage = new clsTemoignage();
                    clsTemoignage.clsResultat = new Common.clsResultat();
                    clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                    clsTemoignage.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    O_E.Add(clsTemoignage);
                    return O_E;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsTemoignage clsTemoignage = new clsTemoignage();
                    clsTemoignage.clsResultat = new Common.clsResultat();
                    clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                    clsTemoignage.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    O_E.Add(clsTemoignage);
                    return O_E;
                }
            }// fin foreach (var item in Objets)
            try
            {
                // The transaction opens only after every item has passed validation.
                clsDonnee.pvgDemarrerTransaction();
                foreach (var item in Objets)
                {
                    clsOE = new clsObjetEnvoi();
                    // les objets envoi de  la liste
                    clsTemoignageWSBLL clsT = new clsTemoignageWSBLL();
                    // les DTO de la liste
                    clsOE.OE_PARAM = item.OE_PARAM;
                    // A throw from pvgChargerDansDataSetPourCombo skips SetValue, so clsOR keeps
                    // its previous state for the finally block.
                    clsOR.SetValue(true, clsT.pvgChargerDansDataSetPourCombo(clsDonnee, clsOE), "Opération effectuée avec succès !!!");
                    if (clsOR.OR_BOOLEEN)
                    {
                        // BIEN RENVOYER UN RESULTAT MEME S'IL EST VIDE
                        if (clsOR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow row in clsOR.OR_DATASET.Tables[0].Rows)
                            {
                                clsTemoignage clsTemoignage = new clsTemoignage();
                                clsTemoignage.clsResultat = new Common.clsResultat();
                                // date_temoignage and id_utilisateur stay unset on combo entries,
                                // so the first table needs only these two columns.
                                clsTemoignage.id_temoignage = row["id_temoignage"].ToString();
                                clsTemoignage.libelle_temoignage = row["libelle_temoignage"].ToString();

                                clsTemoignage.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTemoignage.clsResultat.SL_RESULTAT = "TRUE";
                                clsTemoignage.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                O_E.Add(clsTemoignage);
                            }
                        }
                        else
                        {
                            // An empty first table still adds one FALSE GNE0280 entry for this
                            // item.
                            clsTemoignage clsTemoignage = new clsTemoignage();
                            clsTemoignage.clsResultat = new Common.clsResultat();
                            clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                            clsTemoignage.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            O_E.Add(clsTemoignage);
                        }// FIN rows > 0
                    }
                    else
                    {
                        clsTemoignage clsTemoignage = new clsTemoignage();
                        clsTemoignage.clsResultat = new Common.clsResultat();
                        clsTemoignage.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                        clsTemoignage.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        O_E.Add(clsTemoignage);
                    }// FIN BOOLEEN
                }// fin foreach (var item in Objets)
            }
            catch (SqlException ex)
            {
                // SQL errors are appended as a FALSE entry with the exception message and no
                // SL_CODEMESSAGE.
                clsTemoignage clsTemoignage = new clsTemoignage();
                clsTemoignage.clsResultat = new Common.clsResultat();
                clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                clsTemoignage.clsResultat.SL_MESSAGE = ex.Message;
                O_E.Add(clsTemoignage);
            }
            catch (Exception ex)
            {
                clsTemoignage clsTemoignage = new clsTemoignage();
                clsTemoignage.clsResultat = new Common.clsResultat();
                clsTemoignage.clsResultat.SL_RESULTAT = "FALSE";
                clsTemoignage.clsResultat.SL_MESSAGE = ex.Message;
                O_E.Add(clsTemoignage);
            }
            finally
            {
                // As in the other list operations, the transaction is closed with the negated last
                // OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!(clsOR.OR_BOOLEEN));
            }
            // With an empty Objets the list comes back empty, since neither loop adds anything.
            return O_E;
        }
        #endregion
        #endregion
        #endregion
    }
}
