/*
 * Sends updates for, and lists, two reference tables: parent statuses and genres. Incoming DTO
 * lists become BOJ parameters for the matching WSBLL classes, and the results come back as DTOs
 * that carry a clsResultat status. Every operation takes the same path: copy the OE_D and OE_X
 * settings onto the shared clsDonnee member, switch the thread to fr-FR, check every input item
 * and stop at the first failure, then process all items inside one transaction. That transaction
 * is opened by pvgDemarrerTransaction and closed in finally by pvgTerminerTransaction. The update
 * operations return one DTO, the first in their result list, while the list operations return one
 * DTO per row found.
 */
using TelnoVex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Web;
using System.Web.UI.WebControls;
using TelnoVex.BOJ;
using TelnoVex.WSBLL;
using System.Data.SqlClient;
using System.Data.OleDb;
using TelnoVex.DTO.Common;
using Newtonsoft.Json;
using TelnoVex.DTO;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Data;
using CrystalDecisions.Shared;
using System.Data.Common;
using System.Net.Mail;
using CrystalDecisions.CrystalReports.Engine;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Checks every item before touching the database, then sends each one to
        /// clsStatutparentWSBLL.pvgMiseajour inside one transaction. Only the first entry of the
        /// result list is returned: an error if validation or a database call failed, otherwise the
        /// first success. For example, two valid items that both succeed give two SUCCESS entries,
        /// and the caller sees only the first.
        /// </summary>
        public DTO.clsStatutparent pvgMajStatutParent(List<DTO.clsStatutparent> Objets)
        {
            // objetRetour is shared by the whole loop and by the finally block, so its OR_BOOLEEN
            // after the last item, or after a catch, decides the value passed to
            // pvgTerminerTransaction.
            clsObjetRetour objetRetour = new clsObjetRetour();
            BOJ.clsObjetEnvoi objetEnvoi = new BOJ.clsObjetEnvoi();
            // The OE_D and OE_X settings are copied onto clsDonnee here. This first objetEnvoi is
            // replaced inside the loop, so these values reach the business layer only through
            // clsDonnee.
            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<DTO.clsStatutparent> listObjet = new List<DTO.clsStatutparent>();

            //Culture
            CultureInfo ci = new CultureInfo("fr-FR");
            // Sets fr-FR on the current thread for all later formatting and parsing in this call.
            // The setting is not restored, so it stays on the thread after the method returns.
            Thread.CurrentThread.CurrentCulture = ci;

            // Validation pass: no database work starts until every item has been checked, and the
            // first failing item ends the call with a single GNE0001 entry naming the missing
            // field. A null Objets list throws here, before the try block.
            foreach (DTO.clsStatutparent obj in Objets)
            {
                if (obj.clsObjetEnvoi == null)
                {
                    DTO.clsStatutparent objt = new DTO.clsStatutparent();
                    // Each validation error entry is built fresh and returned at once, so on these
                    // paths listObjet holds only this one entry.
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listObjet.Add(objt);
                    return listObjet[0];
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsStatutparent objt = new DTO.clsStatutparent();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listObjet.Add(objt);
                    return listObjet[0];
                }
                // TYPEOPERATION decides which fields are required: "0" needs only
                // Libelle_statutparent, "1" needs both the code and the libelle, and "2" needs
                // only Code_statutparent. For example, an item with "2" and an empty libelle
                // passes, while "1" with an empty code stops here. Any other non-empty value
                // passes both checks.
                if (string.IsNullOrEmpty(obj.Code_statutparent) && (obj.clsObjetEnvoi.TYPEOPERATION == "1" || obj.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DTO.clsStatutparent objt = new DTO.clsStatutparent();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Code_statutparent";
                    listObjet.Add(objt);
                    return listObjet[0];
                }
                if (string.IsNullOrEmpty(obj.Libelle_statutparent) && (obj.clsObjetEnvoi.TYPEOPERATION == "0" || obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsStatutparent objt = new DTO.clsStatutparent();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Libelle_statutparent";
                    listObjet.Add(objt);
                    return listObjet[0];
                }
            }

            try
            {
                // One transaction covers every item, so all updates in the list are ended together
                // by the single pvgTerminerTransaction call in finally.
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.clsStatutparent obj in Objets)
                {
                    // A fresh, empty objetEnvoi is passed for each item; the item's code, libelle
                    // and TYPEOPERATION travel in param instead.
                    objetEnvoi = new BOJ.clsObjetEnvoi();
                    clsStatutparentWSBLL nsl = new clsStatutparentWSBLL();
                    BOJ.clsStatutparent param = new BOJ.clsStatutparent();
                    param.Code_statutparent = obj.Code_statutparent;
                    param.Libelle_statutparent = obj.Libelle_statutparent;
                    param.TYPEOPERATION = obj.clsObjetEnvoi.TYPEOPERATION;
                    // SetValue receives true and the result of pvgMiseajour; the OR_BOOLEEN it
                    // leaves behind decides whether a SUCCESS entry is added for this item. An
                    // item for which it is false adds nothing, so the list can end up shorter than
                    // Objets.
                    objetRetour.SetValue(true, nsl.pvgMiseajour(clsDonnee, param, objetEnvoi), "Opération effectuée avec succès !!!");
                    if (objetRetour.OR_BOOLEEN)
                    {
                        DTO.clsStatutparent objt = new DTO.clsStatutparent();
                        objt.clsResultat = new DTO.Common.clsResultat();
                        objt.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objt.clsResultat.SL_RESULTAT = "TRUE";
                        objt.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        listObjet.Add(objt);
                    }
                }
            }
            catch (SqlException ex)
            {
                // A database error stops the loop at the failing item. The error entry is inserted
                // at index 0 so that it is the one returned, ahead of any SUCCESS entries already
                // added. For three items where the third throws, the list becomes error, success,
                // success. OR_BOOLEEN is forced to false, so finally receives true.
                DTO.clsStatutparent objt = new DTO.clsStatutparent();
                objt.clsResultat = new DTO.Common.clsResultat();
                objt.clsResultat.SL_RESULTAT = "FALSE";
                objt.clsResultat.SL_MESSAGE = ex.Message;
                listObjet.Insert(0, objt);
                objetRetour.OR_BOOLEEN = false;
            }
            catch (Exception exr)
            {
                // Any other exception is reported the same way: first in the list, with OR_BOOLEEN
                // forced to false. Unlike validation failures, these entries carry no
                // SL_CODEMESSAGE.
                DTO.clsStatutparent objt = new DTO.clsStatutparent();
                objt.clsResultat = new DTO.Common.clsResultat();
                objt.clsResultat.SL_RESULTAT = "FALSE";
                objt.clsResultat.SL_MESSAGE = exr.Message;
                listObjet.Insert(0, objt);
                objetRetour.OR_BOOLEEN = false;
            }
            finally
            {
                // Runs on every path that entered the try block and receives the negation of
                // OR_BOOLEEN: false after a successful last item, true after either catch.
                // Validation failures return before the transaction starts, so they never reach
                // this call.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }

            // An empty Objets list passes validation and adds nothing in the loop. The list stays
            // empty, and this fallback GNE0001 entry naming Objets is returned instead of indexing
            // an empty list.
            return listObjet.Count > 0 ? listObjet[0] : new DTO.clsStatutparent { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Runs each request's OE_PARAM through clsStatutparentWSBLL.pvgChargerDansDataSet and
        /// returns every row found as a DTO, appending the results of several requests in request
        /// order. For example, a request yielding two rows followed by one yielding none returns
        /// two SUCCESS entries and then one GNE0280 entry.
        /// </summary>
        public List<DTO.clsStatutparent> pvgListeStatutParent(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            BOJ.clsObjetEnvoi objetEnvoi = new BOJ.clsObjetEnvoi();
            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<DTO.clsStatutparent> listObjet = new List<DTO.clsStatutparent>();

            //Culture
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            // Each request must carry a clsObjetEnvoi with a non-empty TYPEOPERATION, although
            // only OE_PARAM is forwarded to the loader. The first failing request ends the call
            // with a one-entry list.
            foreach (DTO.Common.clsObjetEnvoiListe obj in Objets)
            {
                if (obj.clsObjetEnvoi == null)
                {
                    DTO.clsStatutparent objt = new DTO.clsStatutparent();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listObjet.Add(objt);
                    return listObjet;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsStatutparent objt = new DTO.clsStatutparent();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listObjet.Add(objt);
                    return listObjet;
                }
            }
            try
            {
                // The reads run inside a transaction just as the updates do, and finally ends it
                // with the negation of OR_BOOLEEN.
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe obj in Objets)
                {
                    objetEnvoi = new BOJ.clsObjetEnvoi();
                    clsStatutparentWSBLL nsl = new clsStatutparentWSBLL();
                    // Only OE_PARAM is copied onto the new objetEnvoi, so it is the sole
                    // per-request input the loader receives besides clsDonnee.
                    objetEnvoi.OE_PARAM = obj.OE_PARAM;
                    objetRetour.SetValue(true, nsl.pvgChargerDansDataSet(clsDonnee, objetEnvoi), "Opération effectuée avec succès !!!");
                    
                    if (objetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned data set is read. Each row becomes
                        // one DTO whose code and libelle come from the named columns via ToString,
                        // so a DBNull value becomes an empty string.
                        if (objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsStatutparent objt = new DTO.clsStatutparent();
                                objt.clsResultat = new DTO.Common.clsResultat();

                                objt.Code_statutparent = dr["Code_statutparent"].ToString();
                                objt.Libelle_statutparent = dr["Libelle_statutparent"].ToString();

                                objt.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objt.clsResultat.SL_RESULTAT = "TRUE";
                                objt.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listObjet.Add(objt);
                            }
                        }
                        else
                        {
                            // A request that matches no rows still adds one GNE0280 entry, so
                            // every request leaves at least one entry in the list.
                            DTO.clsStatutparent objt = new DTO.clsStatutparent();
                            objt.clsResultat = new DTO.Common.clsResultat();
                            objt.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objt.clsResultat.SL_RESULTAT = "FALSE";
                            objt.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listObjet.Add(objt);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN gets the same GNE0280 entry as an empty result, so
                        // the caller cannot tell the two cases apart from the code alone.
                        DTO.clsStatutparent objt = new DTO.clsStatutparent();
                        objt.clsResultat = new DTO.Common.clsResultat();
                        objt.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objt.clsResultat.SL_RESULTAT = "FALSE";
                        objt.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listObjet.Add(objt);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Errors here are appended at the end rather than inserted first, so rows from
                // earlier requests stay ahead of the error entry, and later requests are not run.
                // OR_BOOLEEN keeps whatever the last SetValue left, and that value goes to
                // pvgTerminerTransaction.
                DTO.clsStatutparent objt = new DTO.clsStatutparent();
                objt.clsResultat = new DTO.Common.clsResultat();
                objt.clsResultat.SL_RESULTAT = "FALSE";
                objt.clsResultat.SL_MESSAGE = ex.Message;
                listObjet.Add(objt);
            }
            catch (Exception exr)
            {
                DTO.clsStatutparent objt = new DTO.clsStatutparent();
                objt.clsResultat = new DTO.Common.clsResultat();
                objt.clsResultat.SL_RESULTAT = "FALSE";
                objt.clsResultat.SL_MESSAGE = exr.Message;
                listObjet.Add(objt);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }

            // When Objets had items, the list is not empty here, because each request adds at
            // least one entry or a catch adds one. An empty Objets returns an empty list.
            return listObjet;
        }
        /// <summary>
        /// Same flow as pvgListeStatutParent, except that rows come from
        /// pvgChargerDansDataSetPourCombo and are read from the same Code_statutparent and
        /// Libelle_statutparent columns.
        /// </summary>
        public List<DTO.clsStatutparent> pvgListeStatutParentCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            BOJ.clsObjetEnvoi objetEnvoi = new BOJ.clsObjetEnvoi();
            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<DTO.clsStatutparent> listObjet = new List<DTO.clsStatutparent>();

            //Culture
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            foreach (DTO.Common.clsObjetEnvoiListe obj in Objets)
            {
                if (obj.clsObjetEnvoi == null)
                {
                    DTO.clsStatutparent objt = new DTO.clsStatutparent();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listObjet.Add(objt);
                    return listObjet;
                }
                // Same request checks as the other list methods: a missing clsObjetEnvoi or an
                // empty TYPEOPERATION returns a one-entry GNE0001 list before any transaction
                // starts.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsStatutparent objt = new DTO.clsStatutparent();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listObjet.Add(objt);
                    return listObjet;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe obj in Objets)
                {
                    objetEnvoi = new BOJ.clsObjetEnvoi();
                    clsStatutparentWSBLL nsl = new clsStatutparentWSBLL();
                    objetEnvoi.OE_PARAM = obj.OE_PARAM;
                    // The combo loader's first table must hold both the Code_statutparent and
                    // Libelle_statutparent columns. A missing column makes the DataRow indexer
                    // throw, which ends in the general catch below.
                    objetRetour.SetValue(true, nsl.pvgChargerDansDataSetPourCombo(clsDonnee, objetEnvoi), "Opération effectuée avec succès !!!");
                    
                    if (objetRetour.OR_BOOLEEN)
                    {
                        if (objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsStatutparent objt = new DTO.clsStatutparent();
                                objt.clsResultat = new DTO.Common.clsResultat();
                                objt.Code_statutparent = dr["Code_statutparent"].ToString();
                                objt.Libelle_statutparent = dr["Libelle_statutparent"].ToString();

                                objt.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objt.clsResultat.SL_RESULTAT = "TRUE";
                                objt.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listObjet.Add(objt);
                            }
                        }
                        else
                        {
                            DTO.clsStatutparent objt = new DTO.clsStatutparent();
                            objt.clsResultat = new DTO.Common.clsResultat();
                            objt.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objt.clsResultat.SL_RESULTAT = "FALSE";
                            objt.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listObjet.Add(objt);
                        }
                    }
                    else
                    {
                        DTO.clsStatutparent objt = new DTO.clsStatutparent();
                        objt.clsResultat = new DTO.Common.clsResultat();
                        objt.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objt.clsResultat.SL_RESULTAT = "FALSE";
                        objt.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listObjet.Add(objt);
                    }
                }
            }
            catch (SqlException ex)
            {
                // As in the other list methods, the error is appended after any rows already
                // collected, and the remaining requests are skipped.
                DTO.clsStatutparent objt = new DTO.clsStatutparent();
                objt.clsResultat = new DTO.Common.clsResultat();
                objt.clsResultat.SL_RESULTAT = "FALSE";
                objt.clsResultat.SL_MESSAGE = ex.Message;
                listObjet.Add(objt);
            }
            catch (Exception exr)
            {
                DTO.clsStatutparent objt = new DTO.clsStatutparent();
                objt.clsResultat = new DTO.Common.clsResultat();
                objt.clsResultat.SL_RESULTAT = "FALSE";
                objt.clsResultat.SL_MESSAGE = exr.Message;
                listObjet.Add(objt);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }

            return listObjet;
        }
        /// <summary>
        /// Genre version of pvgMajStatutParent: same validation, transaction and single-result
        /// return, with CodeGenre and LibelleGenre sent to clsGenreWSBLL.pvgMiseajour.
        /// </summary>
        public DTO.clsGenre pvgMajGenre(List<DTO.clsGenre> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            BOJ.clsObjetEnvoi objetEnvoi = new BOJ.clsObjetEnvoi();
            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<DTO.clsGenre> listObjet = new List<DTO.clsGenre>();

            //Culture
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            foreach (DTO.clsGenre obj in Objets)
            {
                if (obj.clsObjetEnvoi == null)
                {
                    DTO.clsGenre objt = new DTO.clsGenre();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listObjet.Add(objt);
                    return listObjet[0];
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsGenre objt = new DTO.clsGenre();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listObjet.Add(objt);
                    return listObjet[0];
                }
                // Same type rules as for parent statuses: "1" and "2" require CodeGenre, while "0"
                // and "1" require LibelleGenre. For example, "0" with an empty CodeGenre passes,
                // but "2" with an empty CodeGenre stops here.
                if (string.IsNullOrEmpty(obj.CodeGenre) && (obj.clsObjetEnvoi.TYPEOPERATION == "1" || obj.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    DTO.clsGenre objt = new DTO.clsGenre();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! CodeGenre";
                    listObjet.Add(objt);
                    return listObjet[0];
                }
                if (string.IsNullOrEmpty(obj.LibelleGenre) && (obj.clsObjetEnvoi.TYPEOPERATION == "0" || obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    DTO.clsGenre objt = new DTO.clsGenre();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! LibelleGenre";
                    listObjet.Add(objt);
                    return listObjet[0];
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.clsGenre obj in Objets)
                {
                    objetEnvoi = new BOJ.clsObjetEnvoi();
                    clsGenreWSBLL nsl = new clsGenreWSBLL();
                    BOJ.clsGenre param = new BOJ.clsGenre();
                    param.CodeGenre = obj.CodeGenre;
                    param.LibelleGenre = obj.LibelleGenre;
                    param.TYPEOPERATION = obj.clsObjetEnvoi.TYPEOPERATION;
                    // Each genre goes through its own clsGenreWSBLL instance but the same
                    // clsDonnee, so all of them run within the transaction opened above.
                    objetRetour.SetValue(true, nsl.pvgMiseajour(clsDonnee, param, objetEnvoi), "Opération effectuée avec succès !!!");
                    if (objetRetour.OR_BOOLEEN)
                    {
                        DTO.clsGenre objt = new DTO.clsGenre();
                        objt.clsResultat = new DTO.Common.clsResultat();
                        objt.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objt.clsResultat.SL_RESULTAT = "TRUE";
                        objt.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        listObjet.Add(objt);
                    }
                }
            }
            catch (SqlException ex)
            {
                DTO.clsGenre objt = new DTO.clsGenre();
                objt.clsResultat = new DTO.Common.clsResultat();
                objt.clsResultat.SL_RESULTAT = "FALSE";
                objt.clsResultat.SL_MESSAGE = ex.Message;
                // Inserted first so that the error, not an earlier success, is the single DTO
                // returned.
                listObjet.Insert(0, objt);
                objetRetour.OR_BOOLEEN = false;
            }
            catch (Exception exr)
            {
                DTO.clsGenre objt = new DTO.clsGenre();
                objt.clsResultat = new DTO.Common.clsResultat();
                objt.clsResultat.SL_RESULTAT = "FALSE";
                objt.clsResultat.SL_MESSAGE = exr.Message;
                listObjet.Insert(0, objt);
                objetRetour.OR_BOOLEEN = false;
            }
            finally
            {
                // Receives true after either catch, since both force OR_BOOLEEN to false, and
                // false when the last item's SetValue left it true.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }

            // An empty Objets list falls through to this GNE0001 entry naming Objets.
            return listObjet.Count > 0 ? listObjet[0] : new DTO.clsGenre { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Genre version of pvgListeStatutParent: each request's OE_PARAM goes to
        /// clsGenreWSBLL.pvgChargerDansDataSet, and every row of the first returned table becomes a
        /// DTO read from the CodeGenre and LibelleGenre columns.
        /// </summary>
        public List<DTO.clsGenre> pvgListeGenre(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            BOJ.clsObjetEnvoi objetEnvoi = new BOJ.clsObjetEnvoi();
            objetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;

            List<DTO.clsGenre> listObjet = new List<DTO.clsGenre>();

            //Culture
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            foreach (DTO.Common.clsObjetEnvoiListe obj in Objets)
            {
                if (obj.clsObjetEnvoi == null)
                {
                    DTO.clsGenre objt = new DTO.clsGenre();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    listObjet.Add(objt);
                    return listObjet;
                }
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsGenre objt = new DTO.clsGenre();
                    objt.clsResultat = new DTO.Common.clsResultat();
                    objt.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objt.clsResultat.SL_RESULTAT = "FALSE";
                    objt.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    listObjet.Add(objt);
                    return listObjet;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (DTO.Common.clsObjetEnvoiListe obj in Objets)
                {
                    // A fresh objetEnvoi per request keeps one request's OE_PARAM from carrying
                    // into the next.
                    objetEnvoi = new BOJ.clsObjetEnvoi();
                    clsGenreWSBLL nsl = new clsGenreWSBLL();
                    objetEnvoi.OE_PARAM = obj.OE_PARAM;
                    objetRetour.SetValue(true, nsl.pvgChargerDansDataSet(clsDonnee, objetEnvoi), "Opération effectuée avec succès !!!");
                    
                    if (objetRetour.OR_BOOLEEN)
                    {
                        if (objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in objetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsGenre objt = new DTO.clsGenre();
                                objt.clsResultat = new DTO.Common.clsResultat();

                                // Column names must match the genre loader's output exactly. An
                                // unknown name throws and ends the whole call in the general
                                // catch.
                                objt.CodeGenre = dr["CodeGenre"].ToString();
                                objt.LibelleGenre = dr["LibelleGenre"].ToString();

                                objt.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objt.clsResultat.SL_RESULTAT = "TRUE";
                                objt.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                listObjet.Add(objt);
                            }
                        }
                        else
                        {
                            // No rows for this request yields one GNE0280 entry, so each empty
                            // request still shows up in the output.
                            DTO.clsGenre objt = new DTO.clsGenre();
                            objt.clsResultat = new DTO.Common.clsResultat();
                            objt.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objt.clsResultat.SL_RESULTAT = "FALSE";
                            objt.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            listObjet.Add(objt);
                        }
                    }
                    else
                    {
                        DTO.clsGenre objt = new DTO.clsGenre();
                        objt.clsResultat = new DTO.Common.clsResultat();
                        objt.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objt.clsResultat.SL_RESULTAT = "FALSE";
                        objt.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        listObjet.Add(objt);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Appended after the rows already collected, and the requests after the failing
                // one are not run.
                DTO.clsGenre objt = new DTO.clsGenre();
                objt.clsResultat = new DTO.Common.clsResultat();
                objt.clsResultat.SL_RESULTAT = "FALSE";
                objt.clsResultat.SL_MESSAGE = ex.Message;
                listObjet.Add(objt);
            }
            catch (Exception exr)
            {
                DTO.clsGenre objt = new DTO.clsGenre();
                objt.clsResultat = new DTO.Common.clsResultat();
                objt.clsResultat.SL_RESULTAT = "FALSE";
                objt.clsResultat.SL_MESSAGE = exr.Message;
                listObjet.Add(objt);
            }
            finally
            {
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }

            // An empty Objets gives an empty list here; otherwise the list holds at least one
            // entry.
            return listObjet;
        }
    }
}
