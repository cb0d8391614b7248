/*
 * Serves amount and movement-type reference data to callers: lists for combos and grids, and
 * writes to movement types and their detail rows. Every method takes the same path: copy the OE_D
 * and OE_X settings onto the shared clsDonnee, switch the thread to fr-FR, check all incoming
 * items, then start a transaction on clsDonnee, call one WSBLL object per item, and end the
 * transaction in a finally block. Results go back as DTOs whose clsResultat carries
 * SL_CODEMESSAGE, SL_RESULTAT and SL_MESSAGE, and exceptions raised inside the transaction become
 * such entries. The list methods return every entry they built, while the two update methods
 * return only element 0 of their list.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
using clsMontant = TelnoVex.DTO.clsMontant;
using clsType_mouvement = TelnoVex.DTO.clsType_mouvement;
using clsType_mouvement_detail = TelnoVex.DTO.clsType_mouvement_detail;


namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region "Variable"

        #region "Public"

        // Cet attribut permet de stocker la valeur de connection pour la transaction
        #endregion

        #endregion

        #region "Liste des fonctions Public"

        #region "Montant"

        /// <summary>
        /// Cette fonction permet d'éxécuter la liste des montants pour les combos
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns>SS_CODEMESSAGE : FALSE, SS_MESSAGE : ""</returns>
        public List<clsMontant> pvgListeMontantCombo(List<clsObjetEnvoiListe> Objets)
        {
            // One status object is reused for every item of the loop, so after the loop it holds
            // the outcome of the last call only, and that outcome decides the argument passed to
            // pvgTerminerTransaction in finally.
            var plsObjetRetour = new clsObjetRetour();
            var plsObjetEnvoi = new clsObjetEnvoi();

            #region "Paramètre de base de donnée"
            // A missing key gives null from AppSettings, and that null is copied onto clsDonnee as
            // is; plsObjetEnvoi is replaced inside the loop, so these two values reach the data
            // layer only through clsDonnee.
            plsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            plsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = plsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = plsObjetEnvoi.OE_X;           
            #endregion
            //Pour gérer les par de virgule
            List<clsMontant> grclsListeMontant = new List<clsMontant>();
            // The culture is set on the current thread, so formatting done later on it, including
            // inside the WSBLL calls, uses French separators: 1234.5 formats as "1234,5".
            CultureInfo c = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = c;
            
            #region "Saisie Obligatoire"
            // All items are checked before any database call, so a bad third item stops the first
            // two from being queried. A null Objets list makes this foreach throw a
            // NullReferenceException, which escapes to the caller because it sits outside the try.
            foreach (clsObjetEnvoiListe itm in Objets)
            {
                #region "Paramètre : clsObjetEnvoi"
                // The check returns at once with a one-entry list, so later items are not looked
                // at and no transaction is started.
                if (itm.clsObjetEnvoi == null)
                {
                    clsMontant grclsResultatError = new clsMontant();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    grclsListeMontant.Add(grclsResultatError);
                    return grclsListeMontant;
                }
                #endregion

                #region "TYPEOPERATION"
                // Only emptiness is checked here; any non-empty TYPEOPERATION value passes, and
                // this method hands only OE_PARAM to the data layer.
                if (string.IsNullOrEmpty(itm.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMontant grclsResultatError = new clsMontant();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    grclsListeMontant.Add(grclsResultatError);
                    return grclsListeMontant;
                }
                #endregion
            }
            #endregion

            // The transaction starts only after the checks have passed, so the early returns above
            // never need to end it.
            try
            {
                // If this call itself throws, the catch blocks still add an error entry and
                // finally still calls pvgTerminerTransaction.
                clsDonnee.pvgDemarrerTransaction();

                #region "MAJ ou SUPPRESSION ou CONSULTATION"
                foreach (clsObjetEnvoiListe itm in Objets)
                {
                    // Each item gets a fresh clsObjetEnvoi carrying only its OE_PARAM, so
                    // parameters from one item cannot leak into the next.
                    plsObjetEnvoi = new clsObjetEnvoi();
                    var loMontant = new clsMontantWSBLL();
                    plsObjetEnvoi.OE_PARAM = itm.OE_PARAM;
                    // SetValue receives the DataSet returned by the combo query, and OR_BOOLEEN
                    // and OR_DATASET are read back from plsObjetRetour just after.
                    plsObjetRetour.SetValue(true, loMontant.pvgChargerDansDataSetPourCombo(clsDonnee, plsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (plsObjetRetour.OR_BOOLEEN)
                    {
                        // A DataSet without tables makes Tables[0] throw, and the generic catch
                        // below turns that into an error entry.
                        if (plsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes one success entry; a DBNull cell gives an empty
                            // string through ToString, and a missing column throws and ends the
                            // loop through the catch.
                            foreach (DataRow dr in plsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsMontant grclsResultat = new clsMontant();
                                grclsResultat.clsResultat = new clsResultat();
                                grclsResultat.id_montant = dr["id_montant"].ToString();
                                grclsResultat.libelle_montant = dr["libelle_montant"].ToString();
                                
                                grclsResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                grclsResultat.clsResultat.SL_RESULTAT = "TRUE";
                                grclsResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                grclsListeMontant.Add(grclsResultat);
                            }
                        }
                        else
                        {
                            // Each OE_PARAM item adds either its rows or this single GNE0280
                            // entry: two items where the first finds 2 rows and the second none
                            // give [row, row, GNE0280].
                            clsMontant grclsResultat = new clsMontant();
                            grclsResultat.clsResultat = new clsResultat();
                            grclsResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            grclsResultat.clsResultat.SL_RESULTAT = "FALSE";
                            grclsResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            grclsListeMontant.Add(grclsResultat);
                        }

                    }
                    else
                    {
                        // A false status after SetValue is reported with the same GNE0280 entry as
                        // an empty table, so the caller cannot tell the two cases apart.
                        clsMontant grclsResultat = new clsMontant();
                        grclsResultat.clsResultat = new clsResultat();
                        grclsResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        grclsResultat.clsResultat.SL_RESULTAT = "FALSE";
                        grclsResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        grclsListeMontant.Add(grclsResultat);
                    }
                }
                #endregion
            }
            catch (SqlException ex)
            {
                #region "Error SQL"
                // SL_CODEMESSAGE is left unset on this entry, and it is appended after any rows
                // already built, so the caller sees earlier results followed by the error.
                clsMontant grclsResultatError = new clsMontant();
                grclsResultatError.clsResultat = new clsResultat();
                grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultatError.clsResultat.SL_MESSAGE = ex.Message;
                grclsListeMontant.Add(grclsResultatError);
                #endregion
            }
            catch (Exception ex)
            {
                #region "Error"
                clsMontant grclsResultatError = new clsMontant();
                grclsResultatError.clsResultat = new clsResultat();
                grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultatError.clsResultat.SL_MESSAGE = ex.Message;
                grclsListeMontant.Add(grclsResultatError);
                #endregion
            }
            finally
            {                
                // The argument is the negated status of the last call that reached SetValue; when
                // an exception came before any SetValue, it is the negated initial value of a new
                // clsObjetRetour.
                clsDonnee.pvgTerminerTransaction(!plsObjetRetour.OR_BOOLEEN);

            }
            // An empty Objets list skips the loop and returns an empty list, with the transaction
            // still started and ended.
            return grclsListeMontant;
        }        
        #endregion

        #region "Type_mouvement"

        /// <summary>
        /// Cette fonction permet de mettre à jour ou supprimer un type_mouvement
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns>SS_CODEMESSAGE : FALSE, SS_MESSAGE : ""</returns>
        public clsType_mouvement pvgMajTypeMouvement(List<clsType_mouvement> Objets)
        {
            // Unlike the list methods, this one returns a single entry, so the catch blocks put
            // their error at index 0 to make it the one returned.
            var plsObjetRetour = new clsObjetRetour();
            var plsObjetEnvoi = new clsObjetEnvoi();
            
            #region "Paramètre de base de donnée"
            plsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            plsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = plsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = plsObjetEnvoi.OE_X;
            #endregion
            
            //Pour gérer les par de virgule
            List<clsType_mouvement> grclsListeTypeMouvement = new List<clsType_mouvement>();
            // This is set before the checks, so the thread already uses fr-FR even when a check
            // returns early.
            CultureInfo c = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = c;
            
            #region "Saisie Obligatoire"
            // The required fields depend on TYPEOPERATION: "0" needs libelle and abreviation, "1"
            // needs id, libelle and abreviation, "2" needs only id. Any other non-empty value
            // passes with no field checked, e.g. "3" with every field empty.
            foreach (clsType_mouvement itm in Objets)
            {
                #region "Paramètre : clsObjetEnvoi"
                if (itm.clsObjetEnvoi == null)
                {
                    clsType_mouvement grclsResultatError = new clsType_mouvement();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    grclsListeTypeMouvement.Add(grclsResultatError);
                    // The list was empty before this Add, so element 0 is the error just built.
                    return grclsListeTypeMouvement[0];
                }
                #endregion

                #region "TYPEOPERATION"
                if (string.IsNullOrEmpty(itm.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement grclsResultatError = new clsType_mouvement();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    grclsListeTypeMouvement.Add(grclsResultatError);
                    return grclsListeTypeMouvement[0];
                }
                #endregion
               
                #region "id_type_mouvement"                
                // With TYPEOPERATION "2" and an empty id, this check fails, while empty libelle
                // and abreviation are accepted for "2".
                if (string.IsNullOrEmpty(itm.id_type_mouvement) && (itm.clsObjetEnvoi.TYPEOPERATION == "1" ||
                    itm.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsType_mouvement grclsResultatError = new clsType_mouvement();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_type_mouvement";
                    grclsListeTypeMouvement.Add(grclsResultatError);
                    return grclsListeTypeMouvement[0];
                }
                #endregion
                
                #region "libelle_type_mouvement"                
                // For "0" the id is not required, so an item with libelle and abreviation but no
                // id passes.
                if (string.IsNullOrEmpty(itm.libelle_type_mouvement) && (itm.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    itm.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement grclsResultatError = new clsType_mouvement();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle_type_mouvement";
                    grclsListeTypeMouvement.Add(grclsResultatError);
                    return grclsListeTypeMouvement[0];
                }
                #endregion
                
                #region "abreviation_type_mouvement"                
                // This is the last check for an item; once it passes, the loop goes on to the next
                // item, and the database is not touched until every item has passed.
                if (string.IsNullOrEmpty(itm.abreviation_type_mouvement) && (itm.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    itm.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement grclsResultatError = new clsType_mouvement();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! abreviation_type_mouvement";
                    grclsListeTypeMouvement.Add(grclsResultatError);
                    return grclsListeTypeMouvement[0];
                }
                #endregion
                
            }
            #endregion

            // This flag turns true only when the loop below finishes without an exception, and
            // finally reads it together with the last status.
            bool vlbTermine = false;
            try
            {
                // All items share this one transaction, so the value passed to
                // pvgTerminerTransaction in finally covers the whole batch.
                clsDonnee.pvgDemarrerTransaction();
                #region "MAJ ou SUPPRESSION ou CONSULTATION"
                foreach (clsType_mouvement itm in Objets)
                {
                    // Each item is copied into a fresh BOJ object, and TYPEOPERATION moves from
                    // the item's clsObjetEnvoi onto that object, where the update call reads it.
                    plsObjetEnvoi = new clsObjetEnvoi();
                    var loTypeMouvement = new clsType_mouvementWSBLL();
                    var clsTypeMouvement = new TelnoVex.BOJ.clsType_mouvement();
                    clsTypeMouvement.id_type_mouvement = itm.id_type_mouvement;
                    clsTypeMouvement.libelle_type_mouvement = itm.libelle_type_mouvement;
                    clsTypeMouvement.abreviation_type_mouvement = itm.abreviation_type_mouvement;
                    clsTypeMouvement.TYPEOPERATION = itm.clsObjetEnvoi.TYPEOPERATION;
                    // The BLL receives clsDonnee, the BOJ object and an empty clsObjetEnvoi, and
                    // its return value is passed to SetValue as the second argument.
                    plsObjetRetour.SetValue(true, loTypeMouvement.pvgMiseajour(clsDonnee, clsTypeMouvement, plsObjetEnvoi), "Opération effectuée avec succès !!!");
                    // Only a true status adds an entry, so a false status leaves no trace for this
                    // item, and finally sees that false if it was the last item.
                    if (plsObjetRetour.OR_BOOLEEN)
                    {
                        clsType_mouvement grclsResultat = new clsType_mouvement();
                        grclsResultat.clsResultat = new clsResultat();
                        grclsResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        grclsResultat.clsResultat.SL_RESULTAT = "TRUE";
                        grclsResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        grclsListeTypeMouvement.Add(grclsResultat);
                    }
                }
                #endregion
                vlbTermine = true;
            }
            catch (SqlException ex)
            {
                #region "Error SQL"
                clsType_mouvement grclsResultatError = new clsType_mouvement();
                grclsResultatError.clsResultat = new clsResultat();
                grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultatError.clsResultat.SL_MESSAGE = ex.Message;
                // Insert at 0 puts the error ahead of success entries from earlier items: items 1
                // and 2 succeed and item 3 throws, giving [error, success, success], and the error
                // is what gets returned.
                grclsListeTypeMouvement.Insert(0, grclsResultatError);
                #endregion
            }
            catch (Exception ex)
            {
                #region "Error"
                clsType_mouvement grclsResultatError = new clsType_mouvement();
                grclsResultatError.clsResultat = new clsResultat();
                grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultatError.clsResultat.SL_MESSAGE = ex.Message;
                grclsListeTypeMouvement.Insert(0, grclsResultatError);
                #endregion
            }
            finally
            {
                // The argument depends on the status of the last item that reached SetValue and on
                // whether the loop ran to its end.
                clsDonnee.pvgTerminerTransaction(!plsObjetRetour.OR_BOOLEEN || !vlbTermine);
            }
            // The list is empty here only if Objets was empty, or every item ended with a false
            // status and no exception; both report the same "Objets" error.
            if (grclsListeTypeMouvement.Count == 0)
            {
                clsType_mouvement grclsResultat = new clsType_mouvement();
                grclsResultat.clsResultat = new clsResultat();
                grclsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                grclsResultat.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                grclsListeTypeMouvement.Add(grclsResultat);
            }
            // Element 0 is the error entry when an exception was caught, put ahead of the success
            // entries, or else the success entry of the first item.
            return grclsListeTypeMouvement[0];
        }

        /// <summary>
        /// Cette fonction permet d'éxécuter la liste des types_mouvements
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns>SS_CODEMESSAGE : FALSE, SS_MESSAGE : ""</returns>
        public List<clsType_mouvement> pvgListeTypeMouvement(List<clsObjetEnvoiListe> Objets)
        {
            // This method follows the pattern of pvgListeMontantCombo, but calls the full listing
            // of the type-mouvement BLL and reads three columns from each row.
            var plsObjetRetour = new clsObjetRetour();
            var plsObjetEnvoi = new clsObjetEnvoi();

            #region "Paramètre de base de donnée"
            plsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            plsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = plsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = plsObjetEnvoi.OE_X;
            #endregion

            //Pour gérer les par de virgule
            List<clsType_mouvement> grclsListeTypeMouvement = new List<clsType_mouvement>();
            // This thread culture change also covers the conversion of the row values to strings
            // below.
            CultureInfo c = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = c;

            #region "Saisie Obligatoire"
            // Only clsObjetEnvoi and its TYPEOPERATION are checked; OE_PARAM may be null or empty,
            // and its handling is left to the data layer.
            foreach (clsObjetEnvoiListe itm in Objets)
            {
                #region "Paramètre : clsObjetEnvoi"
                if (itm.clsObjetEnvoi == null)
                {
                    clsType_mouvement grclsResultatError = new clsType_mouvement();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    grclsListeTypeMouvement.Add(grclsResultatError);
                    return grclsListeTypeMouvement;
                }
                #endregion

                #region "TYPEOPERATION"
                if (string.IsNullOrEmpty(itm.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement grclsResultatError = new clsType_mouvement();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    grclsListeTypeMouvement.Add(grclsResultatError);
                    return grclsListeTypeMouvement;
                }
                #endregion
            }
            #endregion

            try
            {
                // A list call still starts and ends a transaction on clsDonnee, like the update
                // methods.
                clsDonnee.pvgDemarrerTransaction();
                #region "MAJ ou SUPPRESSION ou CONSULTATION"
                foreach (clsObjetEnvoiListe itm in Objets)
                {
                    plsObjetEnvoi = new clsObjetEnvoi();
                    var loTypeMouvement = new clsType_mouvementWSBLL();
                    // Only OE_PARAM is copied, so each item's filter reaches pvgChargerDansDataSet
                    // on its own.
                    plsObjetEnvoi.OE_PARAM = itm.OE_PARAM;
                    // pvgChargerDansDataSet is the full listing, unlike the combo variant called
                    // in pvgListeTypeMouvementCombo.
                    plsObjetRetour.SetValue(true, loTypeMouvement.pvgChargerDansDataSet(clsDonnee, plsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (plsObjetRetour.OR_BOOLEEN)
                    {
                        if (plsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in plsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement grclsResultat = new clsType_mouvement();
                                grclsResultat.clsResultat = new clsResultat();
                                // All three columns must be in the result table; a row without
                                // abreviation_type_mouvement throws and ends the loop, and the
                                // generic catch then appends an error.
                                grclsResultat.id_type_mouvement = dr["id_type_mouvement"].ToString();
                                grclsResultat.libelle_type_mouvement = dr["libelle_type_mouvement"].ToString();
                                grclsResultat.abreviation_type_mouvement = dr["abreviation_type_mouvement"].ToString();
                                
                                grclsResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                grclsResultat.clsResultat.SL_RESULTAT = "TRUE";
                                grclsResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                grclsListeTypeMouvement.Add(grclsResultat);
                            }
                        }
                        else
                        {
                            // This entry has no id or libelle, so a caller must read SL_RESULTAT
                            // before using the data fields.
                            clsType_mouvement grclsResultat = new clsType_mouvement();
                            grclsResultat.clsResultat = new clsResultat();
                            grclsResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            grclsResultat.clsResultat.SL_RESULTAT = "FALSE";
                            grclsResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            grclsListeTypeMouvement.Add(grclsResultat);
                        }

                    }
                    else
                    {
                        clsType_mouvement grclsResultat = new clsType_mouvement();
                        grclsResultat.clsResultat = new clsResultat();
                        grclsResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        grclsResultat.clsResultat.SL_RESULTAT = "FALSE";
                        grclsResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        grclsListeTypeMouvement.Add(grclsResultat);
                    }
                }
                #endregion
            }
            catch (SqlException ex)
            {
                #region "Error SQL"
                clsType_mouvement grclsResultatError = new clsType_mouvement();
                grclsResultatError.clsResultat = new clsResultat();
                grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultatError.clsResultat.SL_MESSAGE = ex.Message;
                // Because the error is appended, the entries built before the failure stay in the
                // returned list ahead of it.
                grclsListeTypeMouvement.Add(grclsResultatError);
                #endregion
            }
            catch (Exception ex)
            {
                #region "Error"
                clsType_mouvement grclsResultatError = new clsType_mouvement();
                grclsResultatError.clsResultat = new clsResultat();
                grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultatError.clsResultat.SL_MESSAGE = ex.Message;
                grclsListeTypeMouvement.Add(grclsResultatError);
                #endregion
            }
            finally
            {
                // As in pvgListeMontantCombo, an exception does not change the argument on its
                // own; only the last recorded status counts.
                clsDonnee.pvgTerminerTransaction(!plsObjetRetour.OR_BOOLEEN);

            }
            // The list mixes success, "not found" and error entries in the order they were
            // produced.
            return grclsListeTypeMouvement;
        }

        
        /// <summary>
        /// Cette fonction permet d'éxécuter la liste des types_mouvements pour les combos
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns>SS_CODEMESSAGE : FALSE, SS_MESSAGE : ""</returns>
        public List<clsType_mouvement> pvgListeTypeMouvementCombo(List<clsObjetEnvoiListe> Objets)
        {
            // Same flow as pvgListeTypeMouvement, but it calls the combo query and fills only id
            // and libelle in each entry.
            var plsObjetRetour = new clsObjetRetour();
            var plsObjetEnvoi = new clsObjetEnvoi();

            #region "Paramètre de base de donnée"
            plsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            plsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = plsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = plsObjetEnvoi.OE_X;
            #endregion
            //Pour gérer les par de virgule
            List<clsType_mouvement> grclsListeTypeMouvement = new List<clsType_mouvement>();
            // The culture is set before the checks, so an early return also leaves the thread in
            // fr-FR.
            CultureInfo c = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = c;

            #region "Saisie Obligatoire"
            // One item with a null clsObjetEnvoi rejects the whole request, even when the other
            // items are valid.
            foreach (clsObjetEnvoiListe itm in Objets)
            {
                #region "Paramètre : clsObjetEnvoi"
                if (itm.clsObjetEnvoi == null)
                {
                    clsType_mouvement grclsResultatError = new clsType_mouvement();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    grclsListeTypeMouvement.Add(grclsResultatError);
                    return grclsListeTypeMouvement;
                }
                #endregion

                #region "TYPEOPERATION"
                if (string.IsNullOrEmpty(itm.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement grclsResultatError = new clsType_mouvement();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    grclsListeTypeMouvement.Add(grclsResultatError);
                    return grclsListeTypeMouvement;
                }
                #endregion
            }
            #endregion

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                #region "MAJ ou SUPPRESSION ou CONSULTATION"
                // Each iteration builds a new BLL object and a new envoi object, so no state is
                // carried from one item to the next except plsObjetRetour.
                foreach (clsObjetEnvoiListe itm in Objets)
                {
                    plsObjetEnvoi = new clsObjetEnvoi();
                    var loTypeMouvement = new clsType_mouvementWSBLL();
                    plsObjetEnvoi.OE_PARAM = itm.OE_PARAM;
                    // The combo query result is read the same way as in the list method, through
                    // OR_BOOLEEN and OR_DATASET.
                    plsObjetRetour.SetValue(true, loTypeMouvement.pvgChargerDansDataSetPourCombo(clsDonnee, plsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (plsObjetRetour.OR_BOOLEEN)
                    {
                        if (plsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in plsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsType_mouvement grclsResultat = new clsType_mouvement();
                                grclsResultat.clsResultat = new clsResultat();
                                // abreviation_type_mouvement is not read here, so it keeps the
                                // default of a new DTO in combo entries.
                                grclsResultat.id_type_mouvement = dr["id_type_mouvement"].ToString();
                                grclsResultat.libelle_type_mouvement = dr["libelle_type_mouvement"].ToString();

                                grclsResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                grclsResultat.clsResultat.SL_RESULTAT = "TRUE";
                                grclsResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                grclsListeTypeMouvement.Add(grclsResultat);
                            }
                        }
                        else
                        {
                            clsType_mouvement grclsResultat = new clsType_mouvement();
                            grclsResultat.clsResultat = new clsResultat();
                            grclsResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            grclsResultat.clsResultat.SL_RESULTAT = "FALSE";
                            grclsResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            grclsListeTypeMouvement.Add(grclsResultat);
                        }

                    }
                    else
                    {
                        clsType_mouvement grclsResultat = new clsType_mouvement();
                        grclsResultat.clsResultat = new clsResultat();
                        grclsResultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        grclsResultat.clsResultat.SL_RESULTAT = "FALSE";
                        grclsResultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        grclsListeTypeMouvement.Add(grclsResultat);
                    }
                }
                #endregion
            }
            catch (SqlException ex)
            {
                #region "Error SQL"
                clsType_mouvement grclsResultatError = new clsType_mouvement();
                grclsResultatError.clsResultat = new clsResultat();
                grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultatError.clsResultat.SL_MESSAGE = ex.Message;
                // SL_CODEMESSAGE stays unset, so callers tell this entry from "not found" by its
                // message rather than its code.
                grclsListeTypeMouvement.Add(grclsResultatError);
                #endregion
            }
            catch (Exception ex)
            {
                #region "Error"
                clsType_mouvement grclsResultatError = new clsType_mouvement();
                grclsResultatError.clsResultat = new clsResultat();
                grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultatError.clsResultat.SL_MESSAGE = ex.Message;
                grclsListeTypeMouvement.Add(grclsResultatError);
                #endregion
            }
            finally
            {
                // When the first query throws before SetValue, the argument is the negated initial
                // value of the new plsObjetRetour.
                clsDonnee.pvgTerminerTransaction(!plsObjetRetour.OR_BOOLEEN);

            }
            // An empty Objets list gives an empty result rather than an error entry.
            return grclsListeTypeMouvement;
        }

        #endregion

        #region "Type_mouvement_detail"

        /// <summary>
        /// Cette fonction permet de mettre à jour ou supprimer un type_mouvement_detail
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns>SS_CODEMESSAGE : FALSE,SS_MESSAGE : ""</returns>
        public clsType_mouvement_detail pvgMajTypeMouvementDetail(List<clsType_mouvement_detail> Objets)
        {
            // This mirrors pvgMajTypeMouvement for detail rows, with the parent id_type_mouvement
            // as one more required field.
            var plsObjetRetour = new clsObjetRetour();
            var plsObjetEnvoi = new clsObjetEnvoi();
            
            #region "Paramètre de base de donnée"
            plsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            plsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = plsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = plsObjetEnvoi.OE_X;
            #endregion
            
            //Pour gérer les par de virgule
            List<clsType_mouvement_detail> grclsListeTypeMouvementDetail = new List<clsType_mouvement_detail>();
            // The culture change sits before validation here as well, so it applies even on the
            // early returns.
            CultureInfo c = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = c;
            
            #region "Saisie Obligatoire"
            // Rules by TYPEOPERATION: "0" needs id_type_mouvement, libelle and abreviation; "1"
            // needs all four fields; "2" needs only id_type_mouvement_detail. An item with "2" and
            // an empty parent id passes.
            foreach (clsType_mouvement_detail itm in Objets)
            {
                #region "Paramètre : clsObjetEnvoi"
                if (itm.clsObjetEnvoi == null)
                {
                    clsType_mouvement_detail grclsResultatError = new clsType_mouvement_detail();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    grclsListeTypeMouvementDetail.Add(grclsResultatError);
                    // Element 0 is the only entry at this point, since nothing was added before
                    // the checks.
                    return grclsListeTypeMouvementDetail[0];
                }
                #endregion

                #region "TYPEOPERATION"
                if (string.IsNullOrEmpty(itm.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsType_mouvement_detail grclsResultatError = new clsType_mouvement_detail();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    grclsListeTypeMouvementDetail.Add(grclsResultatError);
                    return grclsListeTypeMouvementDetail[0];
                }
                #endregion
                
                #region "id_type_mouvement_detail"                
                // The detail id is required for "1" and "2", but not for "0", where it may be left
                // empty.
                if (string.IsNullOrEmpty(itm.id_type_mouvement_detail) && (itm.clsObjetEnvoi.TYPEOPERATION == "1" ||
                    itm.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsType_mouvement_detail grclsResultatError = new clsType_mouvement_detail();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_type_mouvement_detail";
                    grclsListeTypeMouvementDetail.Add(grclsResultatError);
                    return grclsListeTypeMouvementDetail[0];
                }
                #endregion

                #region "id_type_mouvement"                
                // The parent id is checked for "0" and "1" only, so a "2" request may omit it.
                if (string.IsNullOrEmpty(itm.id_type_mouvement) && (itm.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    itm.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement_detail grclsResultatError = new clsType_mouvement_detail();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_type_mouvement";
                    grclsListeTypeMouvementDetail.Add(grclsResultatError);
                    return grclsListeTypeMouvementDetail[0];
                }
                #endregion
                
                #region "libelle_type_mouvement_detail"                
                // These two text checks match those of pvgMajTypeMouvement, applied to the detail
                // fields.
                if (string.IsNullOrEmpty(itm.libelle_type_mouvement_detail) && (itm.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    itm.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement_detail grclsResultatError = new clsType_mouvement_detail();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle_type_mouvement_detail";
                    grclsListeTypeMouvementDetail.Add(grclsResultatError);
                    return grclsListeTypeMouvementDetail[0];
                }
                #endregion
                
                #region "abreviation_type_mouvement_detail"                
                // Passing this check ends the checks for one item; the next item is checked before
                // any database call is made.
                if (string.IsNullOrEmpty(itm.abreviation_type_mouvement_detail) && (itm.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    itm.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsType_mouvement_detail grclsResultatError = new clsType_mouvement_detail();
                    grclsResultatError.clsResultat = new clsResultat();
                    grclsResultatError.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                    grclsResultatError.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! abreviation_type_mouvement_detail";
                    grclsListeTypeMouvementDetail.Add(grclsResultatError);
                    return grclsListeTypeMouvementDetail[0];
                }
                #endregion               
            }
            #endregion

            // Set to true only after the whole loop has run, so an exception on any item leaves it
            // false for finally.
            bool vlbTermine = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                #region "MAJ ou SUPPRESSION ou CONSULTATION"
                foreach (clsType_mouvement_detail itm in Objets)
                {
                    plsObjetEnvoi = new clsObjetEnvoi();
                    var loTypeMouvementDetail = new clsType_mouvement_detailWSBLL();
                    // The BOJ object receives both ids, so the same mapping serves creation,
                    // change and removal, with TYPEOPERATION telling the BLL which applies.
                    var clsTypeMouvementDetail = new TelnoVex.BOJ.clsType_mouvement_detail();
                    clsTypeMouvementDetail.id_type_mouvement_detail = itm.id_type_mouvement_detail;
                    clsTypeMouvementDetail.id_type_mouvement = itm.id_type_mouvement;
                    clsTypeMouvementDetail.libelle_type_mouvement_detail = itm.libelle_type_mouvement_detail;
                    clsTypeMouvementDetail.abreviation_type_mouvement_detail = itm.abreviation_type_mouvement_detail;
                    clsTypeMouvementDetail.TYPEOPERATION = itm.clsObjetEnvoi.TYPEOPERATION;
                    // The update result is passed to SetValue, and OR_BOOLEEN is read back from
                    // plsObjetRetour just after to decide whether a success entry is added.
                    plsObjetRetour.SetValue(true, loTypeMouvementDetail.pvgMiseajour(clsDonnee, clsTypeMouvementDetail, plsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (plsObjetRetour.OR_BOOLEEN)
                    {
                        clsType_mouvement_detail grclsResultat = new clsType_mouvement_detail();
                        grclsResultat.clsResultat = new clsResultat();
                        grclsResultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        grclsResultat.clsResultat.SL_RESULTAT = "TRUE";
                        grclsResultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        grclsListeTypeMouvementDetail.Add(grclsResultat);
                    }
                }
                #endregion
                vlbTermine = true;
            }
            catch (SqlException ex)
            {
                #region "Error SQL"
                clsType_mouvement_detail grclsResultatError = new clsType_mouvement_detail();
                grclsResultatError.clsResultat = new clsResultat();
                grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultatError.clsResultat.SL_MESSAGE = ex.Message;
                // The error goes to index 0 so that it, and not the first success, is what the
                // caller gets back.
                grclsListeTypeMouvementDetail.Insert(0, grclsResultatError);
                #endregion
            }
            catch (Exception ex)
            {
                #region "Error"
                clsType_mouvement_detail grclsResultatError = new clsType_mouvement_detail();
                grclsResultatError.clsResultat = new clsResultat();
                grclsResultatError.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultatError.clsResultat.SL_MESSAGE = ex.Message;
                grclsListeTypeMouvementDetail.Insert(0, grclsResultatError);
                #endregion
            }
            finally
            {
                // The end of the transaction follows the last item's status, negated, and whether
                // the loop ran to its end.
                clsDonnee.pvgTerminerTransaction(!plsObjetRetour.OR_BOOLEEN || !vlbTermine);
            }
            // An empty Objets list, or a batch where no item produced a success entry and nothing
            // threw, ends here with the "Objets" error.
            if (grclsListeTypeMouvementDetail.Count == 0)
            {
                clsType_mouvement_detail grclsResultat = new clsType_mouvement_detail();
                grclsResultat.clsResultat = new clsResultat();
                grclsResultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                grclsResultat.clsResultat.SL_RESULTAT = "FALSE";
                grclsResultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! Objets";
                grclsListeTypeMouvementDetail.Add(grclsResultat);
            }
            // When every item succeeds, this is the first item's success entry, and the entries of
            // later items are not returned.
            return grclsListeTypeMouvementDetail[0];
        }

        #endregion
        #endregion
    }
}
