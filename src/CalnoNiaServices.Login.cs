/*
 * Exposes two service operations that turn a list of request items into a list of user records,
 * each carrying a result code and message. Both copy two AppSettings values into the shared
 * clsDonnee, switch the thread culture to fr-FR and validate every item before touching the
 * database. They then run one transaction over all items. For each item only OE_PARAM is passed to
 * clsUtilisateursWSBLL, and each row of the first returned table becomes one user entry.
 * Validation failures and exceptions raised inside the try come back as entries in the list, and
 * the finally block decides how the transaction ends.
 */
using System;
using System.Configuration;
using System.Threading;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using Newtonsoft.Json;
using System.Globalization;
using TelnoVex.DTO;
using TelnoVex.WSTOOLS;
using TelnoVex.DTO.Common;
using TelnoVex.BOJ;
using TelnoVex.WSBLL;
using clsUtilisateurs = TelnoVex.DTO.clsUtilisateurs;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// The result can mix success and error entries, so callers must check
        /// clsResultat.SL_RESULTAT on each entry rather than on the first one only.
        /// </summary>
        public List<clsUtilisateurs> pvgLogin(List<clsObjetEnvoiListe> Objets)
        {
            // One return object is reused for every item, so after the loop it holds only the last
            // item's result, and that is what the finally block reads.
            clsObjetRetour loVarObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loVarObjetEnvoi = new clsObjetEnvoi();

            // These settings are copied into clsDonnee before any validation, so they are set on
            // the shared object even when the call returns an early error. A missing key gives
            // null.
            loVarObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loVarObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = loVarObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loVarObjetEnvoi.OE_X;

            List<clsUtilisateurs> loDonnees = new List<clsUtilisateurs>();

            // Changes the culture of the calling thread and does not restore it, so later work on
            // this thread also formats and parses numbers and dates the French way; it governs the
            // ToString calls on row values below too.
            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;

            // The first item with a null clsObjetEnvoi or an empty TYPEOPERATION ends the call
            // with a single GNE0001 entry, before any transaction is opened. A null Objets throws
            // here, outside the try, and reaches the caller as an exception.
            foreach (clsObjetEnvoiListe lsoItem in Objets)
            {
                if (lsoItem.clsObjetEnvoi == null)
                {
                    clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                    vsoItemErreur.clsResultat = new clsResultat();
                    vsoItemErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                    vsoItemErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    loDonnees.Add(vsoItemErreur);
                    return loDonnees;
                }

                if (string.IsNullOrEmpty(lsoItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                    vsoItemErreur.clsResultat = new clsResultat();
                    vsoItemErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                    vsoItemErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    loDonnees.Add(vsoItemErreur);
                    return loDonnees;
                }
            }
            bool vlbSucces = false;
            try
            {
                // The transaction is started once for the whole batch and ended once in finally,
                // not per item.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe lsoItemEnvoi in Objets)
                {
                    // Each fresh request object carries only OE_PARAM. The item's TYPEOPERATION
                    // checked above and the AppSettings values on the first request object are not
                    // passed to the BLL call.
                    loVarObjetEnvoi = new clsObjetEnvoi();
                    clsUtilisateursWSBLL loVarBLL_WS = new clsUtilisateursWSBLL();

                    loVarObjetEnvoi.OE_PARAM = lsoItemEnvoi.OE_PARAM;
                    // The dataset from the BLL call is stored in the return object, and the
                    // branches below read OR_BOOLEEN and OR_DATASET from it. Any exception here
                    // jumps to the catch blocks and skips setting vlbSucces.
                    loVarObjetRetour.SetValue(true, loVarBLL_WS.pvgLogin(clsDonnee, loVarObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loVarObjetRetour.OR_BOOLEEN)
                    {
                        // Only Tables[0] is read. Example: with two items, where the first matches
                        // one row and the second matches none, the list gets two entries, SUCCESS
                        // then GNE0280.
                        if (loVarObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow DATAROW in loVarObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsUtilisateurs item = new clsUtilisateurs();
                                item.clsResultat = new clsResultat();

                                // A DBNull value becomes an empty string through ToString. A
                                // column name that is missing from the table throws
                                // ArgumentException, which lands in the general catch.
                                item.id_utilisateur = DATAROW["id_utilisateur"].ToString();
                                item.identifiant = DATAROW["identifiant"].ToString();
                                item.nom_prenom = DATAROW["nom_prenom"].ToString();
                                item.email = DATAROW["email"].ToString();
                                item.telephone = DATAROW["telephone"].ToString();
                                item.id_niveau = DATAROW["id_niveau"].ToString();               
                                item.se_codessission = DATAROW["se_codessission"].ToString();

                                item.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                item.clsResultat.SL_RESULTAT = "TRUE";
                                item.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                loDonnees.Add(item);
                            }
                        }
                        else
                        {
                            // Zero rows is reported for this item as an invalid login, and the
                            // loop goes on with the next item instead of returning.
                            clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                            vsoItemErreur.clsResultat = new clsResultat();
                            vsoItemErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                            vsoItemErreur.clsResultat.SL_MESSAGE = "Login ou mot de passe invalide !!!";
                            loDonnees.Add(vsoItemErreur);
                        }
                    }
                    else
                    {
                        // Reached when OR_BOOLEEN is false after SetValue. Later items are still
                        // processed.
                        clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                        vsoItemErreur.clsResultat = new clsResultat();
                        vsoItemErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                        vsoItemErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        loDonnees.Add(vsoItemErreur);
                    }
                }
                // Set only when every item was processed without an exception.
                vlbSucces = true;
            }
            catch (SqlException ex)
            {
                // Catch entries set no SL_CODEMESSAGE, only FALSE and the exception text, and they
                // are appended after any entries already built for earlier items.
                clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                vsoItemErreur.clsResultat = new clsResultat();
                vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                vsoItemErreur.clsResultat.SL_MESSAGE = ex.Message;
                loDonnees.Add(vsoItemErreur);
            }
            catch (Exception ex)
            {
                // The SqlException catch must come before this one, because a base-type catch
                // placed first would not compile. Both build the same entry shape.
                clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                vsoItemErreur.clsResultat = new clsResultat();
                vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                vsoItemErreur.clsResultat.SL_MESSAGE = ex.Message;
                loDonnees.Add(vsoItemErreur);
            }
            finally
            {
                // Passing !OR_BOOLEEN selects the transaction outcome from the last SetValue. A
                // fault before the loop ends leaves vlbSucces false, so the transaction rolls back.
                clsDonnee.pvgTerminerTransaction(!(vlbSucces && loVarObjetRetour.OR_BOOLEEN));
            }

            // After a fault the transaction is ended with the rollback flag, yet the success
            // entries built for earlier items are still returned.
            return loDonnees;
        }


        /// <summary>
        /// Follows pvgLogin step for step, including validation, the single transaction and the row
        /// mapping. The only difference is that each item goes to clsUtilisateursWSBLL.pvgLoginID,
        /// and no code is shared, so changes to codes or columns apply to each method separately.
        /// </summary>
        public List<clsUtilisateurs> pvgLoginID(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loVarObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loVarObjetEnvoi = new clsObjetEnvoi();

            // As in pvgLogin, these values reach clsDonnee even when validation returns early.
            loVarObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loVarObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = loVarObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loVarObjetEnvoi.OE_X;

            List<clsUtilisateurs> loDonnees = new List<clsUtilisateurs>();

            CultureInfo newCulture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = newCulture;

            // Any invalid item stops the whole call with one GNE0001 entry, so no item of a partly
            // invalid list is processed.
            foreach (clsObjetEnvoiListe lsoItem in Objets)
            {
                if (lsoItem.clsObjetEnvoi == null)
                {
                    clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                    vsoItemErreur.clsResultat = new clsResultat();
                    vsoItemErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                    vsoItemErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    loDonnees.Add(vsoItemErreur);
                    return loDonnees;
                }

                if (string.IsNullOrEmpty(lsoItem.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                    vsoItemErreur.clsResultat = new clsResultat();
                    vsoItemErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                    vsoItemErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    loDonnees.Add(vsoItemErreur);
                    return loDonnees;
                }
            }
            bool vlbSucces = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe lsoItemEnvoi in Objets)
                {
                    loVarObjetEnvoi = new clsObjetEnvoi();
                    clsUtilisateursWSBLL loVarBLL_WS = new clsUtilisateursWSBLL();

                    loVarObjetEnvoi.OE_PARAM = lsoItemEnvoi.OE_PARAM;
                    // The return object is overwritten for every item, so the finally block sees
                    // only the last item's OR_BOOLEEN.
                    loVarObjetRetour.SetValue(true, loVarBLL_WS.pvgLoginID(clsDonnee, loVarObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loVarObjetRetour.OR_BOOLEEN)
                    {
                        if (loVarObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow DATAROW in loVarObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsUtilisateurs item = new clsUtilisateurs();
                                item.clsResultat = new clsResultat();

                                // Reads the same seven columns as pvgLogin, so the first table
                                // returned by pvgLoginID must expose all of them, or
                                // ArgumentException is caught below.
                                item.id_utilisateur = DATAROW["id_utilisateur"].ToString();
                                item.identifiant = DATAROW["identifiant"].ToString();
                                item.nom_prenom = DATAROW["nom_prenom"].ToString();
                                item.email = DATAROW["email"].ToString();
                                item.telephone = DATAROW["telephone"].ToString();
                                item.id_niveau = DATAROW["id_niveau"].ToString();

                                item.se_codessission = DATAROW["se_codessission"].ToString();

                                item.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                item.clsResultat.SL_RESULTAT = "TRUE";
                                item.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                loDonnees.Add(item);
                            }
                        }
                        else
                        {
                            // An empty table means no user matched this item's OE_PARAM. It gives
                            // GNE0280 and processing continues.
                            clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                            vsoItemErreur.clsResultat = new clsResultat();
                            vsoItemErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                            vsoItemErreur.clsResultat.SL_MESSAGE = "Login ou mot de passe invalide !!!";
                            loDonnees.Add(vsoItemErreur);
                        }
                    }
                    else
                    {
                        clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                        vsoItemErreur.clsResultat = new clsResultat();
                        vsoItemErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                        vsoItemErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        loDonnees.Add(vsoItemErreur);
                    }
                }
                // Skipped on any exception, which makes the finally block pass true and request a
                // rollback.
                vlbSucces = true;
            }
            catch (SqlException ex)
            {
                // The SQL error text goes to the caller as SL_MESSAGE, with no message code.
                clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                vsoItemErreur.clsResultat = new clsResultat();
                vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                vsoItemErreur.clsResultat.SL_MESSAGE = ex.Message;
                loDonnees.Add(vsoItemErreur);
            }
            catch (Exception ex)
            {
                clsUtilisateurs vsoItemErreur = new clsUtilisateurs();
                vsoItemErreur.clsResultat = new clsResultat();
                vsoItemErreur.clsResultat.SL_RESULTAT = "FALSE";
                vsoItemErreur.clsResultat.SL_MESSAGE = ex.Message;
                loDonnees.Add(vsoItemErreur);
            }
            finally
            {
                // The rollback or commit flag comes from the last item's OR_BOOLEEN and vlbSucces,
                // exactly as in pvgLogin.
                clsDonnee.pvgTerminerTransaction(!(vlbSucces && loVarObjetRetour.OR_BOOLEEN));
            }

            // Returns one entry per matched row, one per unmatched item, and at most one exception
            // entry, since only one catch block can run.
            return loDonnees;
        }
    }
}
