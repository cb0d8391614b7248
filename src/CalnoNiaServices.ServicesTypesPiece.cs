/*
 * Serves requests for lists of accounts, services and piece types, and applies piece-type updates.
 * Every operation follows the same sequence: copy two app settings into the shared clsDonnee
 * member, set the thread culture to fr-FR, validate every input element, then run the
 * business-layer calls inside one transaction. That transaction is opened with
 * pvgDemarrerTransaction and closed in a finally block with pvgTerminerTransaction. Validation
 * finishes before the transaction starts, so a rejected request never opens one. The list
 * operations turn each row of the first returned table into a DTO marked SUCCESS, and report empty
 * tables and exceptions as extra FALSE items instead of throwing. pvgMajTypepiece reduces its
 * results to one returned item.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.ServiceModel;

using TelnoVex.DTO.Common;
using TelnoVex.DTO;
using TelnoVex.BOJ;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using clsType_piece = TelnoVex.DTO.clsType_piece;
using clsCompte = TelnoVex.DTO.clsCompte;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region clsCompte
        /// <summary>
        /// Returns account combo entries for all elements of Objets in one list, with each
        /// element's rows appended in input order. For example, two elements yielding 3 rows and 0
        /// rows give three SUCCESS items followed by one GNE0280 item. A validation error returns a
        /// list holding only that error item.
        /// </summary>
        public List<clsCompte> pvgListeCompteComboSelonNatureTiers(List<clsObjetEnvoiListe> Objets)
        {
            // objObjetRetour is reused across loop iterations. After the loop, its OR_BOOLEEN
            // holds what the last SetValue call left, and that value decides the flag passed to
            // pvgTerminerTransaction.
            clsObjetRetour objObjetRetour = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();

            // Both settings are read again on every call. A missing key gives null from
            // AppSettings, and that null is copied into clsDonnee as is.
            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is a class member, so these assignments change state that every later call
            // using it will see. The OE_D value goes to vogCleCryptage and OE_X to vogUtilisateur
            // before any transaction starts.
            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsCompte> Liste = new List<clsCompte>();

            CultureInfo x_info = new System.Globalization.CultureInfo("fr-FR");

            // The culture change affects culture-sensitive parsing and formatting done later on
            // this thread, including inside the business layer. It is not restored before the
            // method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = x_info;

            #region Controle Objet
            //***** Debut des controles et affectations*************//
            foreach (clsObjetEnvoiListe objl in Objets)
            {
                // The first invalid element ends the call. The list is still empty at this point,
                // so the caller gets exactly one GNE0001 item naming the missing input. A null
                // Objets throws at the foreach, outside any try block. An empty Objets passes and
                // returns an empty list after an empty transaction.
                if (objl.clsObjetEnvoi == null)
                {
                    clsCompte objO = new clsCompte();
                    objO.clsResultat = new clsResultat();
                    objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objO.clsResultat.SL_RESULTAT = "FALSE";
                    objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(objO);
                    return Liste;
                }
                else if (String.IsNullOrEmpty(objl.clsObjetEnvoi.TYPEOPERATION))
                {
                    // TYPEOPERATION only has to be non-empty. Its value is not passed on, since
                    // the loop below copies only OE_PARAM into the object sent to the business
                    // layer.
                    clsCompte objO = new clsCompte();
                    objO.clsResultat = new clsResultat();
                    objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objO.clsResultat.SL_RESULTAT = "FALSE";
                    objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(objO);
                    return Liste;
                }

            }

            //***** Fin des controles et affectations*************//
            #endregion

            try
            {
                // The transaction starts inside the try, so an exception here reaches the catch
                // blocks below and the finally still calls pvgTerminerTransaction.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe objl in Objets)
                {
                    // Each element gets a fresh clsObjetEnvoi that carries only OE_PARAM. The OE_D
                    // and OE_X values set on the first object reach this call only through
                    // clsDonnee.
                    objObjetEnvoi = new clsObjetEnvoi();
                    clsCompteWSBLL objW = new clsCompteWSBLL();
                    objObjetEnvoi.OE_PARAM = objl.OE_PARAM;

                    // SetValue receives true together with the loaded DataSet, and the test below
                    // reads OR_BOOLEEN back from it. Its else branch reports GNE0280 exactly as an
                    // empty table does.
                    objObjetRetour.SetValue(true, objW.pvgChargerDansDataSetPourComboSelonNatureTiers(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (objObjetRetour.OR_BOOLEEN == true)
                    {
                        // Only the first table is read. A DataSet with no tables, or a null
                        // OR_DATASET, raises an exception that the general catch turns into a
                        // FALSE item.
                        if (objObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow objRow in objObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCompte objO = new clsCompte();
                                objO.clsResultat = new clsResultat();

                                // ToString turns a DBNull column into an empty string. A column
                                // name missing from the table makes the DataRow indexer throw
                                // ArgumentException, which ends the loop while keeping the rows
                                // already added.
                                objO.CO_CODECOMPTE = objRow["CO_CODECOMPTE"].ToString();
                                objO.CO_LIBELLECOMPTE = objRow["CO_LIBELLECOMPTE"].ToString();
                                objO.CO_NUMEROCOMPTE = objRow["CO_NUMEROCOMPTE"].ToString();

                                objO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objO.clsResultat.SL_RESULTAT = "TRUE";
                                objO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Liste.Add(objO);
                            }

                        }
                        else
                        {
                            // An element with no rows adds one GNE0280 item and processing goes on
                            // with the next element, so GNE0280 items can sit between SUCCESS
                            // items.
                            clsCompte objO = new clsCompte();
                            objO.clsResultat = new clsResultat();
                            objO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objO.clsResultat.SL_RESULTAT = "FALSE";
                            objO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Liste.Add(objO);

                        }
                    }
                    else
                    {
                        clsCompte objO = new clsCompte();
                        objO.clsResultat = new clsResultat();
                        objO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objO.clsResultat.SL_RESULTAT = "FALSE";
                        objO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Liste.Add(objO);

                    }

                }
            }
            catch (SqlException x)
            {
                // An exception skips the remaining elements. Items already added stay, and this
                // FALSE item is appended last with the exception message. SL_CODEMESSAGE is not
                // assigned here, unlike on the GNE items.
                clsCompte objO = new clsCompte();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = x.Message;
                Liste.Add(objO);

            }
            catch (Exception x)
            {
                // Any other exception, such as one from an unexpected DataSet shape, is reported
                // the same way as a SqlException.
                clsCompte objO = new clsCompte();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = x.Message;
                Liste.Add(objO);

            }
            finally
            {
                // The flag is the negation of OR_BOOLEEN as the last SetValue left it. When Objets
                // is empty, or the first business call throws before SetValue runs, it is the
                // negation of a new clsObjetRetour's initial value.
                clsDonnee.pvgTerminerTransaction(!objObjetRetour.OR_BOOLEEN);
            }


            // Apart from validation errors, every outcome comes back in this list, so callers must
            // check each item's clsResultat rather than expect an exception.
            return Liste;
        }
        #endregion
        #region clsServices
        /// <summary>
        /// Returns service combo entries built from SE_CODESERVICE and SE_LIBELLE. It follows the
        /// same validation, transaction and result-item rules as
        /// pvgListeCompteComboSelonNatureTiers; only the business object and the mapped columns
        /// differ.
        /// </summary>
        public List<clsServices> pvgListeServiceCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objObjetRetour = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();

            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // The same shared clsDonnee setup as the account combo, and the values stay on the
            // member after the call.
            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsServices> Liste = new List<clsServices>();

            CultureInfo x_info = new System.Globalization.CultureInfo("fr-FR");

            // The thread keeps fr-FR after this method returns.
            System.Threading.Thread.CurrentThread.CurrentCulture = x_info;

            #region Controle Objet
            //***** Debut des controles et affectations*************//
            foreach (clsObjetEnvoiListe objl in Objets)
            {
                // The first element lacking clsObjetEnvoi or TYPEOPERATION returns a single
                // GNE0001 item, before any transaction is opened.
                if (objl.clsObjetEnvoi == null)
                {
                    clsServices objO = new clsServices();
                    objO.clsResultat = new clsResultat();
                    objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objO.clsResultat.SL_RESULTAT = "FALSE";
                    objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(objO);
                    return Liste;
                }
                else if (String.IsNullOrEmpty(objl.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsServices objO = new clsServices();
                    objO.clsResultat = new clsResultat();
                    objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objO.clsResultat.SL_RESULTAT = "FALSE";
                    objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(objO);
                    return Liste;
                }

            }

            //***** Fin des controles et affectations*************//
            #endregion

            try
            {
                // One transaction spans every element, even though each iteration only reads.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe objl in Objets)
                {
                    objObjetEnvoi = new clsObjetEnvoi();
                    clsServicesWSBLL objW = new clsServicesWSBLL();
                    // Only OE_PARAM is forwarded. TYPEOPERATION, although required above, is not
                    // passed to the business layer.
                    objObjetEnvoi.OE_PARAM = objl.OE_PARAM;

                    // The else branch below, taken when OR_BOOLEEN is not true, adds the same
                    // GNE0280 item as an empty table.
                    objObjetRetour.SetValue(true, objW.pvgChargerDansDataSetPourCombo(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (objObjetRetour.OR_BOOLEEN == true)
                    {
                        if (objObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow objRow in objObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsServices objO = new clsServices();
                                objO.clsResultat = new clsResultat();

                                // Only these two columns are copied, and a DBNull value becomes an
                                // empty string.
                                objO.SE_CODESERVICE = objRow["SE_CODESERVICE"].ToString();
                                objO.SE_LIBELLE = objRow["SE_LIBELLE"].ToString();
                                
                                objO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objO.clsResultat.SL_RESULTAT = "TRUE";
                                objO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Liste.Add(objO);
                            }

                        }
                        else
                        {
                            // This not-found item covers only the current element, and later
                            // elements are still processed.
                            clsServices objO = new clsServices();
                            objO.clsResultat = new clsResultat();
                            objO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objO.clsResultat.SL_RESULTAT = "FALSE";
                            objO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Liste.Add(objO);

                        }
                    }
                    else
                    {
                        clsServices objO = new clsServices();
                        objO.clsResultat = new clsResultat();
                        objO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objO.clsResultat.SL_RESULTAT = "FALSE";
                        objO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Liste.Add(objO);

                    }

                }
            }
            catch (SqlException x)
            {
                // The error item is appended after any rows already collected, and the remaining
                // elements are skipped.
                clsServices objO = new clsServices();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = x.Message;
                Liste.Add(objO);

            }
            catch (Exception x)
            {
                clsServices objO = new clsServices();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = x.Message;
                Liste.Add(objO);

            }
            finally
            {
                // The flag comes from OR_BOOLEEN, as in the account combo.
                clsDonnee.pvgTerminerTransaction(!objObjetRetour.OR_BOOLEEN);
            }


            return Liste;
        }
        #endregion
        #region clsType_piece
        /// <summary>
        /// Applies piece-type changes for each element, where every element carries its own
        /// clsObjetEnvoi and TYPEOPERATION. It returns one item: the first validation error, the
        /// exception item, the last element's SUCCESS item, or a GNE0001 item when nothing else was
        /// added.
        /// </summary>
        public clsType_piece pvgMajTypepiece(List<clsType_piece> Objets)
        {
            clsObjetRetour objObjetRetour = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();

            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            // Liste only gathers intermediate items, and the caller receives just one of them.
            List<clsType_piece> Liste = new List<clsType_piece>();
            CultureInfo x_info = new System.Globalization.CultureInfo("fr-FR");

            System.Threading.Thread.CurrentThread.CurrentCulture = x_info;

            #region Controle Objet
            //***** Debut des controles et affectations*************//
            foreach (clsType_piece obj in Objets)
            {

                // Each element is checked in full before the next one. A failing rule returns
                // Liste[0], which is the item just added, because the list stays empty until the
                // update loop.
                if (obj.clsObjetEnvoi == null)
                {
                    clsType_piece objO = new clsType_piece();
                    objO.clsResultat = new clsResultat();
                    objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objO.clsResultat.SL_RESULTAT = "FALSE";
                    objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(objO);
                    return Liste[0];
                }
                else if (String.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    // As in the list operations, an empty TYPEOPERATION stops the whole call
                    // before any element is updated.
                    clsType_piece objO = new clsType_piece();
                    objO.clsResultat = new clsResultat();
                    objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objO.clsResultat.SL_RESULTAT = "FALSE";
                    objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(objO);
                    return Liste[0];
                }

                                                        
                        else if (((String.IsNullOrEmpty(obj.id_typepiece)))
                            &&(obj.clsObjetEnvoi.TYPEOPERATION == "1" || obj.clsObjetEnvoi.TYPEOPERATION == "2") )
                        {
                            // id_typepiece is required only when TYPEOPERATION is "1" or "2". With
                            // "0", an empty id passes.
                            clsType_piece objO = new clsType_piece();
                            objO.clsResultat = new clsResultat();
                            objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                            objO.clsResultat.SL_RESULTAT = "FALSE";
                            objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_typepiece";
                            Liste.Add(objO);
                            return Liste[0];
                        }

                        else if (((String.IsNullOrEmpty(obj.libelle)))
                            && (obj.clsObjetEnvoi.TYPEOPERATION == "0" || obj.clsObjetEnvoi.TYPEOPERATION == "1") )
                        {
                            // libelle and top_actif are required only for "0" and "1". So
                            // TYPEOPERATION "2" with empty libelle and top_actif passes. A value
                            // outside "0", "1" and "2", such as "3", passes every rule and reaches
                            // pvgMiseajour as is.
                            clsType_piece objO = new clsType_piece();
                            objO.clsResultat = new clsResultat();
                            objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                            objO.clsResultat.SL_RESULTAT = "FALSE";
                            objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                            Liste.Add(objO);
                            return Liste[0];
                        }

                        else if (((String.IsNullOrEmpty(obj.top_actif)))
                            && (obj.clsObjetEnvoi.TYPEOPERATION == "0" || obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                        {
                            // The order of checks decides the message. An element with
                            // TYPEOPERATION "1" and every field empty reports id_typepiece, the
                            // first rule that matches.
                            clsType_piece objO = new clsType_piece();
                            objO.clsResultat = new clsResultat();
                            objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                            objO.clsResultat.SL_RESULTAT = "FALSE";
                            objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                            Liste.Add(objO);
                            return Liste[0];
                        }
            }

            //***** Fin des controles et affectations*************//
            #endregion

            bool vlbSucces = false;
            // vlbSucces becomes true only after the loop ends without an exception. It, not
            // OR_BOOLEEN, decides the pvgTerminerTransaction flag here.
            try
            {
                // One transaction covers every element. It is committed only when every element
                // has been updated; a caught exception rolls back the whole transaction.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsType_piece objl in Objets)
                {

                    // The clsObjetEnvoi passed to pvgMiseajour is new and carries nothing from the
                    // element. The element's own clsObjetEnvoi contributes only TYPEOPERATION,
                    // copied onto the BOJ object below.
                    objObjetEnvoi = new clsObjetEnvoi();
                    clsType_pieceWSBLL objW = new clsType_pieceWSBLL();
                    // The DTO and the BOJ type share a name but are different types. Only
                    // id_typepiece, libelle, top_actif and TYPEOPERATION are copied across.
                    TelnoVex.BOJ.clsType_piece objBOJ = new TelnoVex.BOJ.clsType_piece();

                    objBOJ.id_typepiece = objl.id_typepiece;
                    objBOJ.libelle = objl.libelle;
                    objBOJ.top_actif = objl.top_actif;

                    objBOJ.TYPEOPERATION = objl.clsObjetEnvoi.TYPEOPERATION;
                    // The result of pvgMiseajour is stored through SetValue. When OR_BOOLEEN is
                    // not true, no item is added for the element and the loop moves on.
                    objObjetRetour.SetValue(true, objW.pvgMiseajour(clsDonnee, objBOJ, objObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (objObjetRetour.OR_BOOLEEN == true)
                    {
                        clsType_piece objO = new clsType_piece();
                        objO.clsResultat = new clsResultat();
                        objO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objO.clsResultat.SL_RESULTAT = "TRUE";
                        objO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        Liste.Add(objO);
                    }

                }
                // Reached only when every element was processed without an exception.
                vlbSucces = true;
            }
            catch (SqlException x)
            {
                // After an exception, SUCCESS items from earlier elements remain, but this item is
                // last and is therefore the one returned.
                clsType_piece objO = new clsType_piece();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = x.Message;
                Liste.Add(objO);

            }
            catch (Exception x)
            {
                clsType_piece objO = new clsType_piece();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = x.Message;
                Liste.Add(objO);

            }
            finally
            {
                // Passes true whenever the loop did not run to completion.
                clsDonnee.pvgTerminerTransaction(!vlbSucces);
            }


            // The last item is returned: the error item when an element failed, otherwise the
            // SUCCESS item of the last element. With an empty input, a GNE0001 item is returned.
            if (Liste.Count == 0)
            {
                // Count is zero for an empty input. It is also zero when every element ran without
                // an exception but OR_BOOLEEN was never true, and both cases return this item.
                clsType_piece objO = new clsType_piece();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                Liste.Add(objO);
            }
            // For example, three elements where the second throws leave [SUCCESS, FALSE], the
            // third is never reached, and the FALSE item is returned.
            return Liste[Liste.Count - 1];
        }

        /// <summary>
        /// Lists piece types with id_typepiece, libelle and top_actif through
        /// pvgChargerDansDataSet. Validation, per-element result items and transaction handling
        /// match the combo lists.
        /// </summary>
        public List<clsType_piece> pvgListeTypepiece(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objObjetRetour = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();

            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            
            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsType_piece> Liste = new List<clsType_piece>();

            CultureInfo x_info = new System.Globalization.CultureInfo("fr-FR");

            System.Threading.Thread.CurrentThread.CurrentCulture = x_info;

            #region Controle Objet
            //***** Debut des controles et affectations*************//
            foreach (clsObjetEnvoiListe objl in Objets)
            {
                // The first element lacking clsObjetEnvoi or TYPEOPERATION returns a list with
                // only its GNE0001 item.
                if (objl.clsObjetEnvoi == null)
                {
                    clsType_piece objO = new clsType_piece();
                    objO.clsResultat = new clsResultat();
                    objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objO.clsResultat.SL_RESULTAT = "FALSE";
                    objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(objO);
                    return Liste;
                }
                else if (String.IsNullOrEmpty(objl.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_piece objO = new clsType_piece();
                    objO.clsResultat = new clsResultat();
                    objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objO.clsResultat.SL_RESULTAT = "FALSE";
                    objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(objO);
                    return Liste;
                }

            }

            //***** Fin des controles et affectations*************//
            #endregion

            try
            {
                // The transaction covers every element's read, and the finally below closes it.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe objl in Objets)
                {
                    objObjetEnvoi = new clsObjetEnvoi();
                    clsType_pieceWSBLL objW = new clsType_pieceWSBLL();
                    // Only OE_PARAM is forwarded to the business layer.
                    objObjetEnvoi.OE_PARAM = objl.OE_PARAM;

                    // SetValue wraps the loaded DataSet, and the checks below read its first
                    // table.
                    objObjetRetour.SetValue(true, objW.pvgChargerDansDataSet(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (objObjetRetour.OR_BOOLEEN == true)
                    {
                        if (objObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow objRow in objObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_piece objO = new clsType_piece();
                                objO.clsResultat = new clsResultat();

                                // All three columns are copied as text, so a DBNull top_actif
                                // becomes an empty string. A missing column throws, and the
                                // exception is turned into a FALSE item below.
                                objO.id_typepiece = objRow["id_typepiece"].ToString();
                                objO.libelle = objRow["libelle"].ToString();
                                objO.top_actif = objRow["top_actif"].ToString();
                                objO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objO.clsResultat.SL_RESULTAT = "TRUE";
                                objO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Liste.Add(objO);
                            }

                        }
                        else
                        {
                            // An element with no rows adds one GNE0280 item without stopping the
                            // loop.
                            clsType_piece objO = new clsType_piece();
                            objO.clsResultat = new clsResultat();
                            objO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objO.clsResultat.SL_RESULTAT = "FALSE";
                            objO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Liste.Add(objO);

                        }
                    }
                    else
                    {
                        clsType_piece objO = new clsType_piece();
                        objO.clsResultat = new clsResultat();
                        objO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objO.clsResultat.SL_RESULTAT = "FALSE";
                        objO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Liste.Add(objO);

                    }

                }
            }
            catch (SqlException x)
            {
                // The exception message becomes the last item, and the remaining elements are
                // skipped.
                clsType_piece objO = new clsType_piece();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = x.Message;
                Liste.Add(objO);

            }
            catch (Exception x)
            {
                clsType_piece objO = new clsType_piece();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = x.Message;
                Liste.Add(objO);

            }
            finally
            {
                // The flag depends on the last SetValue, as in the other list operations.
                clsDonnee.pvgTerminerTransaction(!objObjetRetour.OR_BOOLEEN);
            }


            return Liste;
        }

        /// <summary>
        /// Combo variant of pvgListeTypepiece. It calls pvgChargerDansDataSetPourCombo and copies
        /// only id_typepiece and libelle, leaving top_actif unset on every item.
        /// </summary>
        public List<clsType_piece> pvgListeTypepieceCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objObjetRetour = new clsObjetRetour();
            clsObjetEnvoi objObjetEnvoi = new clsObjetEnvoi();

            objObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            
            clsDonnee.vogCleCryptage = objObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objObjetEnvoi.OE_X;

            List<clsType_piece> Liste = new List<clsType_piece>();

            CultureInfo x_info = new System.Globalization.CultureInfo("fr-FR");

            System.Threading.Thread.CurrentThread.CurrentCulture = x_info;

            #region Controle Objet
            //***** Debut des controles et affectations*************//
            foreach (clsObjetEnvoiListe objl in Objets)
            {
                // Validation stops at the first faulty element and opens no transaction.
                if (objl.clsObjetEnvoi == null)
                {
                    clsType_piece objO = new clsType_piece();
                    objO.clsResultat = new clsResultat();
                    objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objO.clsResultat.SL_RESULTAT = "FALSE";
                    objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(objO);
                    return Liste;
                }
                else if (String.IsNullOrEmpty(objl.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_piece objO = new clsType_piece();
                    objO.clsResultat = new clsResultat();
                    objO.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objO.clsResultat.SL_RESULTAT = "FALSE";
                    objO.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(objO);
                    return Liste;
                }

            }

            //***** Fin des controles et affectations*************//
            #endregion

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe objl in Objets)
                {
                    objObjetEnvoi = new clsObjetEnvoi();
                    clsType_pieceWSBLL objW = new clsType_pieceWSBLL();
                    // Only OE_PARAM is forwarded to the business layer.
                    objObjetEnvoi.OE_PARAM = objl.OE_PARAM;

                    objObjetRetour.SetValue(true, objW.pvgChargerDansDataSetPourCombo(clsDonnee, objObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (objObjetRetour.OR_BOOLEEN == true)
                    {
                        if (objObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow objRow in objObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_piece objO = new clsType_piece();
                                objO.clsResultat = new clsResultat();

                                // A DBNull value maps to an empty string, and a column missing
                                // from the combo result throws into the general catch.
                                objO.id_typepiece = objRow["id_typepiece"].ToString();
                                objO.libelle = objRow["libelle"].ToString();
                                objO.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objO.clsResultat.SL_RESULTAT = "TRUE";
                                objO.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Liste.Add(objO);
                            }

                        }
                        else
                        {
                            // This not-found item covers only the current element.
                            clsType_piece objO = new clsType_piece();
                            objO.clsResultat = new clsResultat();
                            objO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objO.clsResultat.SL_RESULTAT = "FALSE";
                            objO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Liste.Add(objO);

                        }
                    }
                    else
                    {
                        clsType_piece objO = new clsType_piece();
                        objO.clsResultat = new clsResultat();
                        objO.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objO.clsResultat.SL_RESULTAT = "FALSE";
                        objO.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Liste.Add(objO);

                    }

                }
            }
            catch (SqlException x)
            {
                // Items added before the exception remain, with this FALSE item appended after
                // them.
                clsType_piece objO = new clsType_piece();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = x.Message;
                Liste.Add(objO);

            }
            catch (Exception x)
            {
                clsType_piece objO = new clsType_piece();
                objO.clsResultat = new clsResultat();
                objO.clsResultat.SL_RESULTAT = "FALSE";
                objO.clsResultat.SL_MESSAGE = x.Message;
                Liste.Add(objO);

            }
            finally
            {
                // The flag again comes from the last OR_BOOLEEN value.
                clsDonnee.pvgTerminerTransaction(!objObjetRetour.OR_BOOLEEN);
            }


            // Callers must inspect each item's clsResultat, since failures are returned as items
            // rather than thrown.
            return Liste;
        }
        #endregion
    }
}
