/*
 * Exposes three Celpay operations and one Celpay transaction operation as service methods, each
 * returning a result object whose clsResultat carries a code, a "TRUE"/"FALSE" flag and a message,
 * instead of throwing. Each method first copies the OE_D and OE_X settings into clsDonnee and sets
 * the thread culture to fr-FR. It then checks every input item before touching the database, and
 * returns at the first failure. Only after that does it call clsDonnee.pvgDemarrerTransaction,
 * hand each item to a clsCelpayWSBLL or clsCelpay_transactionsWSBLL object, and close the work
 * with pvgTerminerTransaction in a finally block. The update methods return only the first entry
 * of their result list; the list methods return the whole list.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.ServiceModel;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSTOOLS;
using System.Threading;
using TelnoVex.WSBLL;
using System.Globalization;
using System.Configuration;
using clsCelpay = TelnoVex.DTO.clsCelpay;
using clsCelpay_transactions = TelnoVex.DTO.clsCelpay_transactions;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

namespace TelnoVex.WCF
{
    /// <summary>
    /// Manipuler les méthodes des services WCF
    /// </summary>
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region Celpay

        /// <summary>
        /// MAJ clsCelpay
        /// Objet(0)                                  = Nouvel élément
        /// Objet(0) = id_celpay                      = MAJ élément
        /// Objet(0) = id_celpay + TYPEOPERATION = "2"  = Suppression élément
        /// Retourne dans Objet(0) le status                                  "FALSE" 
        ///                                                                   "TRUE"
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public clsCelpay pvgMajCelpay(List<clsCelpay> Objets)
        {
            // One response object is reused for every item, so after the loop OR_BOOLEEN holds
            // only the outcome of the last pvgMiseajour call; the finally block reads that value.
            clsObjetRetour lclsObjetReponse = new clsObjetRetour();
            clsObjetEnvoi lclsObjetEnvoi = new clsObjetEnvoi();

            // These settings are copied into clsDonnee, which every method here shares, before any
            // validation, so they are set even when the request is rejected a few lines later.
            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            List<clsCelpay> lclsCelpay_Liste = new List<clsCelpay>();
            // With fr-FR on the current thread, the later double.Parse and DateTime.Parse calls
            // expect a comma as the decimal separator and day-before-month dates; the thread keeps
            // this culture after the method returns.
            CultureInfo enUS = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = enUS;
            // Validation runs over all items before any database work. The first failing item ends
            // the method, so later items are never checked and no transaction has been started
            // that would need ending. A null Objets list throws here, outside the try block.
            foreach (clsCelpay lclsCelpay in Objets)
            {
                // This check must come before the TYPEOPERATION check, which dereferences
                // clsObjetEnvoi.
                if (lclsCelpay.clsObjetEnvoi == null)
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    // The list holds only this entry at this point, so index 0 is the error just
                    // built.
                    return lclsCelpay_Liste[0];
                }

                if (string.IsNullOrEmpty(lclsCelpay.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_Liste[0];
                }

                // id_celpay is required only for TYPEOPERATION "1" and "2". With "0", an empty
                // id_celpay passes.
                if (string.IsNullOrEmpty(lclsCelpay.id_celpay) && (lclsCelpay.clsObjetEnvoi.TYPEOPERATION == "1" || lclsCelpay.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_celpay";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_Liste[0];
                }

                // The next four checks apply only to "0" and "1". A "2" request with just
                // id_celpay passes. A value outside "0", "1" and "2", such as "3", passes with no
                // field required and is passed on unchanged.
                if (string.IsNullOrEmpty(lclsCelpay.solde) && (lclsCelpay.clsObjetEnvoi.TYPEOPERATION == "0" || lclsCelpay.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! solde";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_Liste[0];
                }

                if (string.IsNullOrEmpty(lclsCelpay.id_utilisateur) && (lclsCelpay.clsObjetEnvoi.TYPEOPERATION == "0" || lclsCelpay.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_Liste[0];
                }

                if (string.IsNullOrEmpty(lclsCelpay.created_at) && (lclsCelpay.clsObjetEnvoi.TYPEOPERATION == "0" || lclsCelpay.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_Liste[0];
                }

                if (string.IsNullOrEmpty(lclsCelpay.updated_at) && (lclsCelpay.clsObjetEnvoi.TYPEOPERATION == "0" || lclsCelpay.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! updated_at";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_Liste[0];
                }
            }
           
            try
            {

                // The transaction is opened only once every item has passed validation, which
                // keeps it paired with the pvgTerminerTransaction call in finally.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsCelpay lclsCelpay in Objets)
                {

                    // A new request object is built for each item. It is not given the OE_D/OE_X
                    // values set at the top; those reach the call through clsDonnee.
                    lclsObjetEnvoi = new clsObjetEnvoi();

                    clsCelpayWSBLL lclsCelpayWSBLL = new clsCelpayWSBLL();
                    // The string fields of the service object are converted into the typed fields
                    // of the business object. Empty strings are skipped, so those fields keep
                    // their defaults, as happens for a "2" request that sends only id_celpay.
                    TelnoVex.BOJ.clsCelpay lclsCelpayBOJ = new TelnoVex.BOJ.clsCelpay();

                    lclsCelpayBOJ.id_celpay = lclsCelpay.id_celpay;
                    // Parsed under fr-FR, so "1234,5" gives 1234.5, while "1234.5" throws a
                    // FormatException that the generic catch turns into a "FALSE" entry.
                    if (!string.IsNullOrEmpty(lclsCelpay.solde)) lclsCelpayBOJ.solde = double.Parse(lclsCelpay.solde);
                    lclsCelpayBOJ.id_utilisateur = lclsCelpay.id_utilisateur;
                    // Both dates are read with the fr-FR day-first order. A string that does not
                    // parse throws and ends the whole loop through the generic catch.
                    if (!string.IsNullOrEmpty(lclsCelpay.updated_at)) lclsCelpayBOJ.updated_at = DateTime.Parse(lclsCelpay.updated_at);
                    if (!string.IsNullOrEmpty(lclsCelpay.created_at)) lclsCelpayBOJ.created_at = DateTime.Parse(lclsCelpay.created_at);
                    // The operation code travels on the business object, so pvgMiseajour chooses
                    // insert, update or delete from it.
                    lclsCelpayBOJ.TYPEOPERATION = lclsCelpay.clsObjetEnvoi.TYPEOPERATION;

                    lclsObjetReponse.SetValue(true, lclsCelpayWSBLL.pvgMiseajour(clsDonnee, lclsCelpayBOJ, lclsObjetEnvoi), "Opération effectuée avec succès !!!");


                    // A success entry is added only when OR_BOOLEEN is true. An item whose call
                    // leaves it false adds nothing, so the list can end up shorter than Objets.
                    if (lclsObjetReponse.OR_BOOLEEN == true)
                    {
                        clsCelpay lclsCelpay_retour = new clsCelpay();
                        lclsCelpay_retour.clsResultat = new clsResultat();
                        lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        lclsCelpay_retour.clsResultat.SL_RESULTAT = "TRUE";
                        lclsCelpay_retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lclsCelpay_Liste.Add(lclsCelpay_retour);
                    }
                }
            }
            catch (SqlException ex)
            {
                // SqlException derives from Exception, so this more specific catch must come
                // first. Both handlers build the same entry, which has no SL_CODEMESSAGE, unlike
                // the validation errors.
                clsCelpay lclsCelpay_retour = new clsCelpay();
                lclsCelpay_retour.clsResultat = new clsResultat();
                lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                lclsCelpay_retour.clsResultat.SL_MESSAGE = ex.Message;
                // Inserting at index 0 makes the error the entry that is returned, even after
                // earlier successes. For example, if item 1 succeeds and item 2 throws, the list
                // becomes [FALSE, SUCCESS] and FALSE is returned.
                lclsCelpay_Liste.Insert(0, lclsCelpay_retour);
            }
            catch (Exception ex)
            {
                // Parse failures from the conversions above, and any other non-SQL exception, end
                // up here. Items after the failing one are not processed.
                clsCelpay lclsCelpay_retour = new clsCelpay();
                lclsCelpay_retour.clsResultat = new clsResultat();
                lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                lclsCelpay_retour.clsResultat.SL_MESSAGE = ex.Message;
                lclsCelpay_Liste.Insert(0, lclsCelpay_retour);
            }
            finally
            {
                // The flag is true when the last call left OR_BOOLEEN false or any entry reads
                // "FALSE". In the [FALSE, SUCCESS] example it is true through the Exists test,
                // even though OR_BOOLEEN may still be true from item 1.
                clsDonnee.pvgTerminerTransaction(!lclsObjetReponse.OR_BOOLEEN || lclsCelpay_Liste.Exists(x => x.clsResultat.SL_RESULTAT == "FALSE"));
            }

            // Only the first entry is returned, whatever the number of items. The list is empty
            // when Objets is empty or no call set OR_BOOLEEN, and then a fixed "FALSE" result
            // naming Objets is returned.
            return lclsCelpay_Liste.Count > 0 ? lclsCelpay_Liste[0] : new clsCelpay { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Méthode pour afficher une liste
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsCelpay> pvgListeCelpay(List<clsObjetEnvoiListe> Objets)
        {
            // As in pvgMajCelpay, OR_BOOLEEN after the loop reflects only the last query, and the
            // finally block relies on it.
            clsObjetRetour lclsObjetReponse = new clsObjetRetour();
            clsObjetEnvoi lclsObjetEnvoi = new clsObjetEnvoi();

            // The connection settings are pushed into the shared clsDonnee before validation, as
            // in the other methods.
            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            List<clsCelpay> lclsCelpay_Liste = new List<clsCelpay>();
            // The fr-FR culture also governs how ToString formats the numbers and dates read from
            // the rows below.
            CultureInfo enUS = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = enUS;
            // Only the presence of clsObjetEnvoi and of a non-empty TYPEOPERATION is checked. The
            // TYPEOPERATION value itself is not used afterwards.
            foreach (clsObjetEnvoiListe lclsobjetenvoi in Objets)
            {
                if (lclsobjetenvoi.clsObjetEnvoi == null)
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    // On rejection the caller gets a one-entry list holding the error, not an
                    // empty list.
                    return lclsCelpay_Liste;
                }

                if (string.IsNullOrEmpty(lclsobjetenvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_Liste;
                }
            }
            try
            {
                // This is reached only when every filter passed validation, so the start and end
                // calls stay paired.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe lclsobjetenvoi in Objets)
                {
                    lclsObjetEnvoi = new clsObjetEnvoi();

                    clsCelpayWSBLL lclsCelpayWSBLL = new clsCelpayWSBLL();

                    // OE_PARAM is the only input forwarded to the query. Each element of Objets is
                    // run as a separate query, and their results are appended in order to one
                    // list.
                    lclsObjetEnvoi.OE_PARAM = lclsobjetenvoi.OE_PARAM;

                    lclsObjetReponse.SetValue(true, lclsCelpayWSBLL.pvgChargerDansDataSet(clsDonnee, lclsObjetEnvoi), "Opération effectuée avec succès !!!");
                    

                    if (lclsObjetReponse.OR_BOOLEEN == true)
                    {
                        // This assumes the dataset has at least one table. If it has none, the
                        // indexer throws and the generic catch appends a "FALSE" entry.
                        if (lclsObjetReponse.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            // Each row becomes one entry with its own "SUCCESS" result, so a query
                            // returning three rows adds three entries.
                            foreach (DataRow row in lclsObjetReponse.OR_DATASET.Tables[0].Rows)
                            {
                                clsCelpay lclsCelpay_retour = new clsCelpay();
                                lclsCelpay_retour.clsResultat = new clsResultat();
                                // A DBNull column converts to an empty string. A missing column
                                // name throws and is handled by the generic catch. Numbers come
                                // out in fr-FR form, for example 1234.5 as "1234,5", which
                                // pvgMajCelpay can parse back under the same culture.
                                lclsCelpay_retour.id_celpay = row["id_celpay"].ToString();
                                lclsCelpay_retour.solde = row["solde"].ToString();
                                lclsCelpay_retour.id_utilisateur = row["id_utilisateur"].ToString();
                                lclsCelpay_retour.created_at = row["created_at"].ToString();
                                lclsCelpay_retour.updated_at = row["updated_at"].ToString();
                                lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lclsCelpay_retour.clsResultat.SL_RESULTAT = "TRUE";
                                lclsCelpay_retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lclsCelpay_Liste.Add(lclsCelpay_retour);
                            }
                        }
                        else
                        {
                            // A query with no rows still adds one entry, so a caller using several
                            // filters can see which filter matched nothing by its position in the
                            // list.
                            clsCelpay lclsCelpay_retour = new clsCelpay();
                            lclsCelpay_retour.clsResultat = new clsResultat();
                            lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                            lclsCelpay_retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lclsCelpay_Liste.Add(lclsCelpay_retour);
                        }
                    }
                    else
                    {
                        // When OR_BOOLEEN is false, the entry is the same as for an empty result,
                        // so the caller cannot tell the two cases apart.
                        clsCelpay lclsCelpay_retour = new clsCelpay();
                        lclsCelpay_retour.clsResultat = new clsResultat();
                        lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                        lclsCelpay_retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lclsCelpay_Liste.Add(lclsCelpay_retour);
                    }

                }

                

            }

            catch (SqlException ex)
            {
                clsCelpay lclsCelpay_retour = new clsCelpay();
                lclsCelpay_retour.clsResultat = new clsResultat();
                lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                lclsCelpay_retour.clsResultat.SL_MESSAGE = ex.Message;
                // Errors are appended, not inserted at 0. With two filters where the first returns
                // three rows and the second throws, the list is three SUCCESS entries followed by
                // one FALSE, so callers must scan the whole list rather than read index 0.
                lclsCelpay_Liste.Add(lclsCelpay_retour);
            }

            catch (Exception ex)
            {
                clsCelpay lclsCelpay_retour = new clsCelpay();
                lclsCelpay_retour.clsResultat = new clsResultat();
                lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                lclsCelpay_retour.clsResultat.SL_MESSAGE = ex.Message;
                lclsCelpay_Liste.Add(lclsCelpay_retour);
            }

            finally
            {
                // Only OR_BOOLEEN from the last query decides the flag. "Aucun élément trouvé"
                // entries and caught exceptions do not affect it.
                clsDonnee.pvgTerminerTransaction(!lclsObjetReponse.OR_BOOLEEN);

            }

            // The returned list mixes data rows and status entries, each marked through its own
            // clsResultat.
            return lclsCelpay_Liste;

        }

        /// <summary>
        /// Méthode pour afficher une liste
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsCelpay> pvgListeCelpayCombo(List<clsObjetEnvoiListe> Objets)
        {
            // This method follows pvgListeCelpay step for step, except for the query it calls and
            // the fields it copies out of each row.
            clsObjetRetour lclsObjetReponse = new clsObjetRetour();
            clsObjetEnvoi lclsObjetEnvoi = new clsObjetEnvoi();

            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            List<clsCelpay> lclsCelpay_Liste = new List<clsCelpay>();
            CultureInfo enUS = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = enUS;
            // The same minimal validation as pvgListeCelpay applies: clsObjetEnvoi must be set and
            // TYPEOPERATION must be non-empty.
            foreach (clsObjetEnvoiListe lclsobjetenvoi in Objets)
            {
                if (lclsobjetenvoi.clsObjetEnvoi == null)
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_Liste;
                }

                if (string.IsNullOrEmpty(lclsobjetenvoi.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCelpay lclsCelpay_retour = new clsCelpay();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lclsCelpay_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_Liste;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe lclsobjetenvoi in Objets)
                {
                    lclsObjetEnvoi = new clsObjetEnvoi();

                    clsCelpayWSBLL lclsCelpayWSBLL = new clsCelpayWSBLL();

                    // Each filter's OE_PARAM goes to its own query, so the result list
                    // concatenates the matches of every filter in input order.
                    lclsObjetEnvoi.OE_PARAM = lclsobjetenvoi.OE_PARAM;

                    // The combo query is used here, and only id_celpay and solde are read from its
                    // rows below.
                    lclsObjetReponse.SetValue(true, lclsCelpayWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, lclsObjetEnvoi), "Opération effectuée avec succès !!!");


                    if (lclsObjetReponse.OR_BOOLEEN == true)
                    {
                        // As in the full list, a dataset with no tables makes this index throw
                        // into the generic catch.
                        if (lclsObjetReponse.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            foreach (DataRow row in lclsObjetReponse.OR_DATASET.Tables[0].Rows)
                            {
                                clsCelpay lclsCelpay_retour = new clsCelpay();
                                lclsCelpay_retour.clsResultat = new clsResultat();
                                // Only these two fields are filled, so id_utilisateur, created_at
                                // and updated_at stay at their defaults on every combo entry.
                                // solde is formatted under fr-FR.
                                lclsCelpay_retour.id_celpay = row["id_celpay"].ToString();
                                lclsCelpay_retour.solde = row["solde"].ToString();
                                lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lclsCelpay_retour.clsResultat.SL_RESULTAT = "TRUE";
                                lclsCelpay_retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lclsCelpay_Liste.Add(lclsCelpay_retour);
                            }
                        }
                        else
                        {
                            // An empty result adds one "FALSE" entry for that filter, so the list
                            // is never empty after a completed loop.
                            clsCelpay lclsCelpay_retour = new clsCelpay();
                            lclsCelpay_retour.clsResultat = new clsResultat();
                            lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                            lclsCelpay_retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lclsCelpay_Liste.Add(lclsCelpay_retour);
                        }
                    }
                    else
                    {
                        clsCelpay lclsCelpay_retour = new clsCelpay();
                        lclsCelpay_retour.clsResultat = new clsResultat();
                        lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                        lclsCelpay_retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lclsCelpay_Liste.Add(lclsCelpay_retour);
                    }

                }

               

            }

            catch (SqlException ex)
            {
                clsCelpay lclsCelpay_retour = new clsCelpay();
                lclsCelpay_retour.clsResultat = new clsResultat();
                lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                lclsCelpay_retour.clsResultat.SL_MESSAGE = ex.Message;
                // As in pvgListeCelpay, the error is appended after any rows already collected.
                lclsCelpay_Liste.Add(lclsCelpay_retour);
            }

            catch (Exception ex)
            {
                clsCelpay lclsCelpay_retour = new clsCelpay();
                lclsCelpay_retour.clsResultat = new clsResultat();
                lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                lclsCelpay_retour.clsResultat.SL_MESSAGE = ex.Message;
                lclsCelpay_Liste.Add(lclsCelpay_retour);
            }

            finally
            {
                // The flag depends only on the last query's OR_BOOLEEN, not on any "FALSE" entries
                // in the list.
                clsDonnee.pvgTerminerTransaction(!lclsObjetReponse.OR_BOOLEEN);

            }

            return lclsCelpay_Liste;

        }

        #endregion

        #region celpay_transactions

        /// <summary>
        /// MAJ clsCelpay_transactions
        /// Objet(0)                                  = Nouvel élément
        /// Objet(0) = id_transaction                      = MAJ élément
        /// Objet(0) = id_transaction + TYPEOPERATION = "2"  = Suppression élément
        /// Retourne dans Objet(0) le status                                  "FALSE" 
        ///                                                                   "TRUE"
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public clsCelpay_transactions pvgMajCelpayTransactions(List<clsCelpay_transactions> Objets)
        {
            // The shared response object means OR_BOOLEEN after the loop holds the outcome of the
            // last pvgMiseajour call only.
            clsObjetRetour lclsObjetReponse = new clsObjetRetour();
            clsObjetEnvoi lclsObjetEnvoi = new clsObjetEnvoi();

            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            List<clsCelpay_transactions> lclsCelpay_transactions_Liste = new List<clsCelpay_transactions>();
            CultureInfo enUS = new CultureInfo("fr-FR");
            // Under fr-FR, the montant and created_at strings must use a comma decimal separator
            // and day-first dates.
            Thread.CurrentThread.CurrentCulture = enUS;
            // All items are validated before any database work, and the first failure returns at
            // once. A null Objets list throws here, outside the try block.
            foreach (clsCelpay_transactions lclsCelpay_transactions in Objets)
            {
                if (lclsCelpay_transactions.clsObjetEnvoi == null)
                {
                    clsCelpay_transactions lclsCelpay_retour = new clsCelpay_transactions();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lclsCelpay_transactions_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_transactions_Liste[0];
                }

                if (string.IsNullOrEmpty(lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCelpay_transactions lclsCelpay_retour = new clsCelpay_transactions();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lclsCelpay_transactions_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_transactions_Liste[0];
                }

                // id_transaction is required only for "1" and "2". A "2" request needs nothing
                // else.
                if (string.IsNullOrEmpty(lclsCelpay_transactions.id_transaction) && (lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION == "1" || lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCelpay_transactions lclsCelpay_retour = new clsCelpay_transactions();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_transaction";
                    lclsCelpay_transactions_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_transactions_Liste[0];
                }

                // For "0" and "1", sender, beneficiary, montant and created_at are required. No
                // updated_at is checked or sent for transactions. A TYPEOPERATION outside "0", "1"
                // and "2" passes with no field required.
                if (string.IsNullOrEmpty(lclsCelpay_transactions.id_utilisateur_expediteur) && (lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION == "0" || lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay_transactions lclsCelpay_retour = new clsCelpay_transactions();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur_expediteur";
                    lclsCelpay_transactions_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_transactions_Liste[0];
                }

                if (string.IsNullOrEmpty(lclsCelpay_transactions.id_utilisateur_beneficiaire) && (lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION == "0" || lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay_transactions lclsCelpay_retour = new clsCelpay_transactions();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur_beneficiaire";
                    lclsCelpay_transactions_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_transactions_Liste[0];
                }

                if (string.IsNullOrEmpty(lclsCelpay_transactions.montant) && (lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION == "0" || lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay_transactions lclsCelpay_retour = new clsCelpay_transactions();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant";
                    lclsCelpay_transactions_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_transactions_Liste[0];
                }

                if (string.IsNullOrEmpty(lclsCelpay_transactions.created_at) && (lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION == "0" || lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCelpay_transactions lclsCelpay_retour = new clsCelpay_transactions();
                    lclsCelpay_retour.clsResultat = new clsResultat();
                    lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                    lclsCelpay_retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    lclsCelpay_transactions_Liste.Add(lclsCelpay_retour);
                    return lclsCelpay_transactions_Liste[0];
                }

               
            }
           
            try
            {

                // The transaction starts only after every item is valid, keeping it paired with
                // the finally call.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsCelpay_transactions lclsCelpay_transactions in Objets)
                {

                    lclsObjetEnvoi = new clsObjetEnvoi();

                    clsCelpay_transactionsWSBLL lclsCelpay_transactionsWSBLL = new clsCelpay_transactionsWSBLL();
                    TelnoVex.BOJ.clsCelpay_transactions lclsCelpay_transactionsBOJ = new TelnoVex.BOJ.clsCelpay_transactions();

                    lclsCelpay_transactionsBOJ.id_transaction = lclsCelpay_transactions.id_transaction;
                    lclsCelpay_transactionsBOJ.id_utilisateur_expediteur = lclsCelpay_transactions.id_utilisateur_expediteur;
                    lclsCelpay_transactionsBOJ.id_utilisateur_beneficiaire = lclsCelpay_transactions.id_utilisateur_beneficiaire;
                    // montant is parsed under fr-FR, so "250,75" gives 250.75. A string using a
                    // dot throws, and the generic catch handles it.
                    if (!string.IsNullOrEmpty(lclsCelpay_transactions.montant)) lclsCelpay_transactionsBOJ.montant = double.Parse(lclsCelpay_transactions.montant);
                    if (!string.IsNullOrEmpty(lclsCelpay_transactions.created_at)) lclsCelpay_transactionsBOJ.created_at = DateTime.Parse(lclsCelpay_transactions.created_at);
                    // The operation code rides on the business object, so pvgMiseajour chooses the
                    // action from it.
                    lclsCelpay_transactionsBOJ.TYPEOPERATION = lclsCelpay_transactions.clsObjetEnvoi.TYPEOPERATION;

                    lclsObjetReponse.SetValue(true, lclsCelpay_transactionsWSBLL.pvgMiseajour(clsDonnee, lclsCelpay_transactionsBOJ, lclsObjetEnvoi), "Opération effectuée avec succès !!!");


                    // Only a true OR_BOOLEEN adds a success entry. A false one adds no entry for
                    // that item.
                    if (lclsObjetReponse.OR_BOOLEEN == true)
                    {
                        clsCelpay_transactions lclsCelpay_retour = new clsCelpay_transactions();
                        lclsCelpay_retour.clsResultat = new clsResultat();
                        lclsCelpay_retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        lclsCelpay_retour.clsResultat.SL_RESULTAT = "TRUE";
                        lclsCelpay_retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lclsCelpay_transactions_Liste.Add(lclsCelpay_retour);
                    }

                    

                }
            }
            catch (SqlException ex)
            {
                clsCelpay_transactions lclsCelpay_retour = new clsCelpay_transactions();
                lclsCelpay_retour.clsResultat = new clsResultat();
                lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                lclsCelpay_retour.clsResultat.SL_MESSAGE = ex.Message;
                // Inserting at 0 makes this error the returned entry even when earlier items
                // produced success entries.
                lclsCelpay_transactions_Liste.Insert(0, lclsCelpay_retour);
            }
            catch (Exception ex)
            {
                clsCelpay_transactions lclsCelpay_retour = new clsCelpay_transactions();
                lclsCelpay_retour.clsResultat = new clsResultat();
                lclsCelpay_retour.clsResultat.SL_RESULTAT = "FALSE";
                lclsCelpay_retour.clsResultat.SL_MESSAGE = ex.Message;
                lclsCelpay_transactions_Liste.Insert(0, lclsCelpay_retour);
            }
            finally
            {
                // The flag is true when the last call left OR_BOOLEEN false or any entry reads
                // "FALSE". A single failure anywhere among the inserted errors therefore sets it.
                clsDonnee.pvgTerminerTransaction(!lclsObjetReponse.OR_BOOLEEN || lclsCelpay_transactions_Liste.Exists(x => x.clsResultat.SL_RESULTAT == "FALSE"));
            }

            // Only index 0 is returned. An empty list, from empty input or from no call setting
            // OR_BOOLEEN, yields the fixed "FALSE" result naming Objets.
            return lclsCelpay_transactions_Liste.Count > 0 ? lclsCelpay_transactions_Liste[0] : new clsCelpay_transactions { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        #endregion

    }
}
