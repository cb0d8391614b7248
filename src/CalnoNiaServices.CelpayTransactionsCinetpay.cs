/*
 * Reads and updates rows for transfer transactions and for cinetpay records. Each request item is
 * turned into calls on business-layer classes, and each returned row becomes a DTO that carries a
 * result code and message. Every method follows the same path: it copies two app settings into the
 * shared clsDonnee member, switches the thread culture to fr-FR, and checks every request item,
 * returning a single error entry at the first bad one. It then opens a transaction through
 * clsDonnee, processes the items in order, and closes the transaction in a finally block. One
 * clsObjetRetour is reused for all items of a call, so the flag passed when closing reflects the
 * state it holds at the end. The list methods return one entry per row or per empty result, while
 * the update method returns a single entry.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;

namespace TelnoVex.WCF
{
    /// <summary>
    /// WS expose les méthodes à utiliser
    /// </summary>
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        #region Table : CELPAY_TRANSACTIONS

        /// <summary>
        /// Description : Méthode pour charger la liste
        /// </summary>
        public List<DTO.clsCelpay_transactions> pvgListeCelpayTransactions(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // Builds the full transaction list: one DTO per row of the first table of each item's
            // dataset, with sender, beneficiary, amount and formatted creation date. It also adds
            // one GNE0280 entry for each item whose query yields no rows or whose result flag is
            // false. For example, two items returning 3 and 0 rows give four entries, the last one
            // GNE0280.
            BOJ.clsObjetRetour lObRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi lObInfos = new BOJ.clsObjetEnvoi();
            // Both values are read from configuration on every call; they reach the data layer
            // only through clsDonnee, because the envoi object is replaced for each item further
            // down.
            lObInfos.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            lObInfos.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is a member shared by every method of this class, so these assignments
            // overwrite what any earlier call set, and the transaction opened below runs with
            // them.
            clsDonnee.vogCleCryptage = lObInfos.OE_D;
            clsDonnee.vogUtilisateur = lObInfos.OE_X;

            List<DTO.clsCelpay_transactions> lMaListe = new List<DTO.clsCelpay_transactions>();

            // Setting fr-FR on the current thread makes the ToString calls below format numbers
            // and dates in French style. For example, a decimal montant of 1500.5 comes out as
            // "1500,5", and created_at reaches pvgFormaterDate in the fr-FR date layout.
            System.Globalization.CultureInfo lMaCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = lMaCulture;

            #region LOGIQUE METIER POUR VERIFIER

            // All items are checked before any database work. The first item lacking clsObjetEnvoi
            // or TYPEOPERATION ends the call with a list holding only that error entry, and no
            // transaction is started. An empty Objets skips this loop entirely.
            foreach (DTO.Common.clsObjetEnvoiListe pIem in Objets)
            {
                if (pIem.clsObjetEnvoi == null)
                {
                    DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lMaListe.Add(pMaCel);

                    return lMaListe;
                }
                // IsNullOrEmpty treats null and "" alike, so a whitespace-only TYPEOPERATION
                // passes; its value is not used anywhere else in this method.
                if (string.IsNullOrEmpty(pIem.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lMaListe.Add(pMaCel);

                    return lMaListe;
                }
            }

            #endregion

            #region TRANSACTION

            // Reached only when every item passed the checks above.
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                #region CHARGER DANS DATASET
                foreach (var lIem in Objets)
                {
                    // A fresh envoi object is made for each item and carries only that item's
                    // OE_PARAM; the OE_D and OE_X values set earlier stay on the discarded object.
                    lObInfos = new BOJ.clsObjetEnvoi();
                    WSBLL.clsCelpay_transactionsWSBLL lBllTes = new WSBLL.clsCelpay_transactionsWSBLL();
                    lObInfos.OE_PARAM = lIem.OE_PARAM;
                    // SetValue stores the dataset and message in the shared lObRetour, and the
                    // branch below depends on OR_BOOLEEN as it stands after this call.
                    lObRetour.SetValue(true, lBllTes.pvgChargerDansDataSet(clsDonnee, lObInfos), "Opération effectuée avec succès !!!");

                    if (lObRetour.OR_BOOLEEN)
                    {
                        // Only Tables[0] is read; any further tables in the dataset are ignored.
                        if (lObRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow pDTR in lObRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                                pMaCel.clsResultat = new DTO.Common.clsResultat();

                                // Each column goes through ToString, so a DBNull value becomes an
                                // empty string rather than null.
                                pMaCel.id_transaction = pDTR["id_transaction"].ToString();
                                pMaCel.id_utilisateur_expediteur = pDTR["id_utilisateur_expediteur"].ToString();
                                pMaCel.montant = pDTR["montant"].ToString();
                                pMaCel.id_utilisateur_beneficiaire = pDTR["id_utilisateur_beneficiaire"].ToString();
                                pMaCel.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(pDTR["created_at"].ToString());

                                pMaCel.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                pMaCel.clsResultat.SL_RESULTAT = "TRUE";
                                pMaCel.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                lMaListe.Add(pMaCel);
                            }
                        }
                        else
                        {
                            // Zero rows and a false flag produce the same GNE0280 entry, so the
                            // caller cannot tell the two cases apart from the result.
                            DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                            pMaCel.clsResultat = new DTO.Common.clsResultat();
                            pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                            pMaCel.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lMaListe.Add(pMaCel);
                        }
                    }
                    else
                    {
                        DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                        pMaCel.clsResultat = new DTO.Common.clsResultat();
                        pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                        pMaCel.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lMaListe.Add(pMaCel);
                    }
                }

                #endregion
            }
            catch (SqlException ex)
            {
                // An exception ends the loop. Entries already built for earlier items remain, this
                // error entry is appended after them, and later items are never processed.
                // SL_CODEMESSAGE is not set here, unlike in every other outcome.
                DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                pMaCel.clsResultat = new DTO.Common.clsResultat();

                pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                pMaCel.clsResultat.SL_MESSAGE = ex.Message;
                lMaListe.Add(pMaCel);
            }
            catch (Exception ex)
            {
                // Handled like the SqlException case; ex.Message becomes the message text returned
                // to the caller.
                DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                pMaCel.clsResultat = new DTO.Common.clsResultat();

                pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                pMaCel.clsResultat.SL_MESSAGE = ex.Message;
                lMaListe.Add(pMaCel);
            }
            finally
            {
                // The flag is true when OR_BOOLEEN is false at this point. Because lObRetour is
                // shared across iterations, that is its state after the last SetValue that
                // completed, or its initial state if none did.
                clsDonnee.pvgTerminerTransaction(!lObRetour.OR_BOOLEEN);
            }

            #endregion

            // Successes and failures can be mixed in one list, so callers must read clsResultat on
            // each entry.
            return lMaListe;
        }

        /// <summary>
        /// Description : Méthode pour charger la liste pour combo
        /// </summary>
        public List<DTO.clsCelpay_transactions> pvgListeCelpayTransactionsCombo(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // Same flow as the full transaction list, but it calls pvgChargerDansDataSetPourCombo
            // and copies only id_transaction and montant into each entry, leaving the other fields
            // unset.
            BOJ.clsObjetRetour lObRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi lObInfos = new BOJ.clsObjetEnvoi();
            lObInfos.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            lObInfos.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = lObInfos.OE_D;
            clsDonnee.vogUtilisateur = lObInfos.OE_X;

            List<DTO.clsCelpay_transactions> lMaListe = new List<DTO.clsCelpay_transactions>();

            System.Globalization.CultureInfo lMaCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = lMaCulture;

            #region LOGIQUE METIER POUR VERIFIER

            // Same checks as the full list: the first item missing clsObjetEnvoi or TYPEOPERATION
            // returns a one-entry list before any transaction starts.
            foreach (DTO.Common.clsObjetEnvoiListe pIem in Objets)
            {
                if (pIem.clsObjetEnvoi == null)
                {
                    DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lMaListe.Add(pMaCel);

                    return lMaListe;
                }
                if (string.IsNullOrEmpty(pIem.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lMaListe.Add(pMaCel);

                    return lMaListe;
                }
            }

            #endregion

            #region TRANSACTION

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                #region CHARGER DANS DATASET
                foreach (var lIem in Objets)
                {
                    // Only OE_PARAM is passed on for each item; the configuration values travel
                    // through clsDonnee.
                    lObInfos = new BOJ.clsObjetEnvoi();
                    WSBLL.clsCelpay_transactionsWSBLL lBllTes = new WSBLL.clsCelpay_transactionsWSBLL();
                    lObInfos.OE_PARAM = lIem.OE_PARAM;
                    // This call is the only step that differs from the full list; the dataset it
                    // returns must contain id_transaction and montant columns for the copy below.
                    lObRetour.SetValue(true, lBllTes.pvgChargerDansDataSetPourCombo(clsDonnee, lObInfos), "Opération effectuée avec succès !!!");

                    if (lObRetour.OR_BOOLEEN)
                    {
                        if (lObRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow pDTR in lObRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                                pMaCel.clsResultat = new DTO.Common.clsResultat();

                                // Both values are formatted under the fr-FR culture set above, and
                                // a DBNull column becomes an empty string.
                                pMaCel.id_transaction = pDTR["id_transaction"].ToString();
                                pMaCel.montant = pDTR["montant"].ToString();

                                pMaCel.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                pMaCel.clsResultat.SL_RESULTAT = "TRUE";
                                pMaCel.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                lMaListe.Add(pMaCel);
                            }
                        }
                        else
                        {
                            // An empty first table yields one GNE0280 entry for this item, and the
                            // loop continues with the next item.
                            DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                            pMaCel.clsResultat = new DTO.Common.clsResultat();
                            pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                            pMaCel.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lMaListe.Add(pMaCel);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN produces the same GNE0280 entry as an empty result.
                        DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                        pMaCel.clsResultat = new DTO.Common.clsResultat();
                        pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                        pMaCel.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lMaListe.Add(pMaCel);
                    }
                }

                #endregion
            }
            catch (SqlException ex)
            {
                // The error entry is appended after entries from earlier items, and any remaining
                // items are skipped.
                DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                pMaCel.clsResultat = new DTO.Common.clsResultat();

                pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                pMaCel.clsResultat.SL_MESSAGE = ex.Message;
                lMaListe.Add(pMaCel);
            }
            catch (Exception ex)
            {
                // Same as the SqlException case, with no SL_CODEMESSAGE set.
                DTO.clsCelpay_transactions pMaCel = new DTO.clsCelpay_transactions();
                pMaCel.clsResultat = new DTO.Common.clsResultat();

                pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                pMaCel.clsResultat.SL_MESSAGE = ex.Message;
                lMaListe.Add(pMaCel);
            }
            finally
            {
                // Receives true when the shared lObRetour holds a false OR_BOOLEEN at this point.
                clsDonnee.pvgTerminerTransaction(!lObRetour.OR_BOOLEEN);
            }

            #endregion

            return lMaListe;
        }

        #endregion

        #region Table : CINETPAY

        /// <summary>
        /// Description : Méthode pour mise à jour
        /// </summary>
        public DTO.clsCinetpay pvgMajCinetpay(List<DTO.clsCinetpay> Objets)
        {
            // Checks and applies one or more cinetpay updates and returns a single DTO. That DTO
            // is the first entry of the result list: the first success, or an error entry inserted
            // at the front when an exception occurred.
            BOJ.clsObjetRetour lObRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi lObInfos = new BOJ.clsObjetEnvoi();
            lObInfos.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            lObInfos.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = lObInfos.OE_D;
            clsDonnee.vogUtilisateur = lObInfos.OE_X;

            List<DTO.clsCinetpay> lMaListe = new List<DTO.clsCinetpay>();

            System.Globalization.CultureInfo lMaCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = lMaCulture;

            #region LOGIQUE METIER POUR VERIFIER

            // Checking stops at the first failing test of the first failing item. The lone error
            // entry is returned through lMaListe[0], and no transaction starts.
            foreach (DTO.clsCinetpay pIem in Objets)
            {
                if (pIem.clsObjetEnvoi == null)
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lMaListe.Add(pMaCel);

                    return lMaListe[0];
                }
                if (string.IsNullOrEmpty(pIem.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lMaListe.Add(pMaCel);

                    return lMaListe[0];
                }
                // Required fields depend on TYPEOPERATION: "1" and "2" need id_cinetpay, while "0"
                // and "1" need id_pays, apikey, site_id, currency, customer_country,
                // customer_state and customer_zip_code. So "1" needs all eight, "0" needs all but
                // id_cinetpay, "2" needs only id_cinetpay, and any other value needs none. Matches
                // are exact string comparisons.
                if (string.IsNullOrEmpty(pIem.id_cinetpay) &&
                    (pIem.clsObjetEnvoi.TYPEOPERATION == "1" ||
                    pIem.clsObjetEnvoi.TYPEOPERATION == "2")
                    )
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinetpay";
                    lMaListe.Add(pMaCel);

                    return lMaListe[0];
                }
                // The checks run in this order, so only the first missing field is reported. For
                // example, TYPEOPERATION "0" with id_pays and apikey both empty returns the
                // id_pays message.
                if (string.IsNullOrEmpty(pIem.id_pays) &&
                    (pIem.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    pIem.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_pays";
                    lMaListe.Add(pMaCel);

                    return lMaListe[0];
                }
                if (string.IsNullOrEmpty(pIem.apikey) &&
                    (pIem.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    pIem.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! apikey";
                    lMaListe.Add(pMaCel);

                    return lMaListe[0];
                }
                if (string.IsNullOrEmpty(pIem.site_id) &&
                    (pIem.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    pIem.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! site_id";
                    lMaListe.Add(pMaCel);

                    return lMaListe[0];
                }
                if (string.IsNullOrEmpty(pIem.currency) &&
                    (pIem.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    pIem.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! currency";
                    lMaListe.Add(pMaCel);

                    return lMaListe[0];
                }
                
                // The three customer fields follow the same rule as id_pays: they are required
                // only for TYPEOPERATION "0" or "1".
                if (string.IsNullOrEmpty(pIem.customer_country) &&
                    (pIem.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    pIem.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! customer_country";
                    lMaListe.Add(pMaCel);

                    return lMaListe[0];
                }
                if (string.IsNullOrEmpty(pIem.customer_state) &&
                    (pIem.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    pIem.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! customer_state";
                    lMaListe.Add(pMaCel);

                    return lMaListe[0];
                }
                if (string.IsNullOrEmpty(pIem.customer_zip_code) &&
                    (pIem.clsObjetEnvoi.TYPEOPERATION == "0" ||
                    pIem.clsObjetEnvoi.TYPEOPERATION == "1")
                    )
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! customer_zip_code";
                    lMaListe.Add(pMaCel);

                    return lMaListe[0];
                }
            }

            #endregion

            #region TRANSACTION

            // vlbErreur records a caught exception, so the closing flag covers a failure even when
            // an earlier item left OR_BOOLEEN true.
            bool vlbErreur = false;

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                #region CHARGER DANS DATASET
                // Items are applied in order inside one transaction opened just above.
                foreach (var lIem in Objets)
                {
                    // The envoi object given to pvgMiseajour is left empty; no OE_PARAM or
                    // configuration values are set on it.
                    lObInfos = new BOJ.clsObjetEnvoi();
                    WSBLL.clsCinetpayWSBLL lBllTes = new WSBLL.clsCinetpayWSBLL();

                    // Item fields are copied one to one into the business object. TYPEOPERATION
                    // comes from the item's clsObjetEnvoi, which the checks above have made
                    // non-null.
                    BOJ.clsCinetpay pClsCinetpay = new BOJ.clsCinetpay();
                    pClsCinetpay.id_cinetpay = lIem.id_cinetpay;
                    pClsCinetpay.id_pays = lIem.id_pays;
                    pClsCinetpay.apikey = lIem.apikey;
                    pClsCinetpay.currency = lIem.currency;
                    pClsCinetpay.site_id = lIem.site_id;
                    pClsCinetpay.customer_country = lIem.customer_country;
                    pClsCinetpay.customer_state = lIem.customer_state;
                    pClsCinetpay.customer_zip_code = lIem.customer_zip_code;
                    pClsCinetpay.TYPEOPERATION = lIem.clsObjetEnvoi.TYPEOPERATION;
                    // The return value of pvgMiseajour is stored in lObRetour; whether an entry is
                    // added for this item depends on OR_BOOLEEN afterwards.
                    lObRetour.SetValue(true, lBllTes.pvgMiseajour(clsDonnee, pClsCinetpay,lObInfos), "Opération effectuée avec succès !!!");

                    // When OR_BOOLEEN is false nothing is added for the item. A run where no item
                    // succeeds therefore leaves the list empty and falls through to the fallback
                    // at the end.
                    if (lObRetour.OR_BOOLEEN)
                    {
                        DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                        pMaCel.clsResultat = new DTO.Common.clsResultat();
                        pMaCel.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        pMaCel.clsResultat.SL_RESULTAT = "TRUE";
                        pMaCel.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        lMaListe.Add(pMaCel);
                    }
                }

                #endregion
            }
            catch (SqlException ex)
            {
                // Inserting at index 0 puts the error ahead of earlier successes, so it becomes
                // the returned entry. For example, with three items where the second throws, the
                // list is [error, success of item 1], the error is returned, and item 3 is never
                // processed.
                DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                pMaCel.clsResultat = new DTO.Common.clsResultat();

                pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                pMaCel.clsResultat.SL_MESSAGE = ex.Message;
                vlbErreur = true;
                lMaListe.Insert(0, pMaCel);
            }
            catch (Exception ex)
            {
                // Same handling as the SqlException case, including vlbErreur and the insert at
                // the front.
                DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                pMaCel.clsResultat = new DTO.Common.clsResultat();

                pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                pMaCel.clsResultat.SL_MESSAGE = ex.Message;
                vlbErreur = true;
                lMaListe.Insert(0, pMaCel);
            }
            finally
            {
                // Receives true when OR_BOOLEEN is false at this point or when an exception was
                // caught.
                clsDonnee.pvgTerminerTransaction(!lObRetour.OR_BOOLEEN || vlbErreur);
            }

            #endregion

            // The list is empty when Objets is empty or when no item left OR_BOOLEEN true; both
            // cases return the GNE0001 message naming Objets.
            return lMaListe.Count > 0 ? lMaListe[0] : new DTO.clsCinetpay { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Description : Méthode pour charger la liste
        /// </summary>
        public List<DTO.clsCinetpay> pvgListeCinetpay(List<DTO.Common.clsObjetEnvoiListe> Objets)
        {
            // Loads cinetpay rows and copies all eight columns into each DTO, with the same
            // per-item outcomes as the transaction lists: one entry per row, or one GNE0280 entry
            // when an item yields nothing.
            BOJ.clsObjetRetour lObRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi lObInfos = new BOJ.clsObjetEnvoi();
            lObInfos.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            lObInfos.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = lObInfos.OE_D;
            clsDonnee.vogUtilisateur = lObInfos.OE_X;

            List<DTO.clsCinetpay> lMaListe = new List<DTO.clsCinetpay>();

            System.Globalization.CultureInfo lMaCulture = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = lMaCulture;

            #region LOGIQUE METIER POUR VERIFIER

            // Only clsObjetEnvoi and TYPEOPERATION are checked here; the field rules of the update
            // method do not apply to reading.
            foreach (DTO.Common.clsObjetEnvoiListe pIem in Objets)
            {
                if (pIem.clsObjetEnvoi == null)
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lMaListe.Add(pMaCel);

                    return lMaListe;
                }
                if (string.IsNullOrEmpty(pIem.clsObjetEnvoi.TYPEOPERATION))
                {
                    DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                    pMaCel.clsResultat = new DTO.Common.clsResultat();
                    pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                    pMaCel.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lMaListe.Add(pMaCel);

                    return lMaListe;
                }
            }

            #endregion

            #region TRANSACTION

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                #region CHARGER DANS DATASET
                foreach (var lIem in Objets)
                {
                    // Each item gets a new envoi object carrying only its OE_PARAM, and a new
                    // business-layer instance.
                    lObInfos = new BOJ.clsObjetEnvoi();
                    WSBLL.clsCinetpayWSBLL lBllTes = new WSBLL.clsCinetpayWSBLL();
                    lObInfos.OE_PARAM = lIem.OE_PARAM;
                    // SetValue updates the shared lObRetour, so the closing flag reflects the last
                    // completed call.
                    lObRetour.SetValue(true, lBllTes.pvgChargerDansDataSet(clsDonnee, lObInfos), "Opération effectuée avec succès !!!");

                    if (lObRetour.OR_BOOLEEN)
                    {
                        if (lObRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow pDTR in lObRetour.OR_DATASET.Tables[0].Rows)
                            {
                                DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                                pMaCel.clsResultat = new DTO.Common.clsResultat();

                                // Every column goes through ToString under the fr-FR culture, and
                                // DBNull values become empty strings.
                                pMaCel.id_cinetpay = pDTR["id_cinetpay"].ToString();
                                pMaCel.id_pays = pDTR["id_pays"].ToString();
                                pMaCel.apikey = pDTR["apikey"].ToString();
                                pMaCel.currency = pDTR["currency"].ToString();
                                pMaCel.site_id = pDTR["site_id"].ToString();
                                pMaCel.customer_country = pDTR["customer_country"].ToString();
                                pMaCel.customer_state = pDTR["customer_state"].ToString();
                                pMaCel.customer_zip_code = pDTR["customer_zip_code"].ToString();

                                pMaCel.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                pMaCel.clsResultat.SL_RESULTAT = "TRUE";
                                pMaCel.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                lMaListe.Add(pMaCel);
                            }
                        }
                        else
                        {
                            // An empty first table yields a single GNE0280 entry for this item
                            // rather than no entry.
                            DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                            pMaCel.clsResultat = new DTO.Common.clsResultat();
                            pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                            pMaCel.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lMaListe.Add(pMaCel);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same GNE0280 entry as an empty
                        // result.
                        DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                        pMaCel.clsResultat = new DTO.Common.clsResultat();
                        pMaCel.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                        pMaCel.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lMaListe.Add(pMaCel);
                    }
                }

                #endregion
            }
            catch (SqlException ex)
            {
                // The error entry is appended after entries from earlier items; later items are
                // skipped and SL_CODEMESSAGE stays unset.
                DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                pMaCel.clsResultat = new DTO.Common.clsResultat();

                pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                pMaCel.clsResultat.SL_MESSAGE = ex.Message;
                lMaListe.Add(pMaCel);
            }
            catch (Exception ex)
            {
                // Same as the SqlException case; the exception message is returned as SL_MESSAGE.
                DTO.clsCinetpay pMaCel = new DTO.clsCinetpay();
                pMaCel.clsResultat = new DTO.Common.clsResultat();

                pMaCel.clsResultat.SL_RESULTAT = "FALSE";
                pMaCel.clsResultat.SL_MESSAGE = ex.Message;
                lMaListe.Add(pMaCel);
            }
            finally
            {
                // Receives true when lObRetour holds a false OR_BOOLEEN once the loop ends or an
                // exception stops it.
                clsDonnee.pvgTerminerTransaction(!lObRetour.OR_BOOLEEN);
            }

            #endregion

            // An empty Objets returns an empty list here, with no entry explaining why.
            return lMaListe;
        }

        #endregion
    }
}
