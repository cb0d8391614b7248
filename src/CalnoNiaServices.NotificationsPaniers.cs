/*
 * Serves notification and cart (panier) requests by passing each request item to a business-layer
 * class and turning the returned rows or outcomes into lists of result objects. Each result
 * carries a code, a TRUE/FALSE flag and a message. Every operation follows the same order. It
 * copies two app settings into the shared clsDonnee object and switches the thread culture to
 * fr-FR. It then checks every input item before any data access, starts a transaction, processes
 * the items in sequence, and ends the transaction in a finally block. Four operations list rows
 * (full or combo form); pvgMajPanier updates cart rows and returns one result.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Collections.Generic;
using System.Configuration;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using Common = TelnoVex.DTO.Common;
using clsNotification = TelnoVex.DTO.clsNotification;
using clsPanier = TelnoVex.DTO.clsPanier;


namespace TelnoVex.WCF
{
    /// <summary>
    ///Cette classe recupere les infos envoyées via le reseau et les envoi a la couche Busines
    /// </summary>
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region clsNotification

        /// <summary>
        /// Returns one notification result per row found for each request item. It returns a single
        /// GNE0280 entry for an item whose query gives no rows, or a single error entry if
        /// validation fails. Results from several items are appended in input order to one flat
        /// list.
        /// </summary>
        public List<clsNotification> pvgListeNotification(List<Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();

            // These settings are read on every call and are placed only on clsDonnee. The per-item
            // send objects built later are fresh and do not carry them.
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is shared state rather than a local, so these assignments must happen
            // before pvgDemarrerTransaction and the data-layer calls that receive clsDonnee.
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            // Accumulates entries across all items and also across the catch blocks. A failure
            // part-way through therefore leaves earlier success rows in the returned list,
            // followed by the error entry.
            List<clsNotification> ListResultats = new List<clsNotification>();

            // Setting the thread culture to fr-FR makes any culture-sensitive ToString on the row
            // values below use French formatting, such as a comma as the decimal separator.
            System.Globalization.CultureInfo myCIintl = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCIintl;

            // A validation pass over all items runs before any data access, so one bad item
            // rejects the whole request without touching the database. A null Objets list throws
            // here, outside the try, and no result list is returned.
            foreach (Common.clsObjetEnvoiListe param in Objets)
            {
                // The method returns at the first invalid item. The list then holds exactly one
                // GNE0001 entry, even if later items would also be invalid.
                if (param.clsObjetEnvoi == null)
                {
                    clsNotification oclsNotification = new clsNotification();
                    oclsNotification.clsResultat = new Common.clsResultat();
                    oclsNotification.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                    oclsNotification.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListResultats.Add(oclsNotification);
                    return ListResultats;
                }

                // TYPEOPERATION only has to be non-empty here. Its value is not otherwise read by
                // this listing operation.
                if (string.IsNullOrEmpty(param.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsNotification oclsNotification = new clsNotification();
                    oclsNotification.clsResultat = new Common.clsResultat();
                    oclsNotification.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                    oclsNotification.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListResultats.Add(oclsNotification);
                    return ListResultats;
                }
            }

            // The try covers the transaction start and every item, so an exception on any item
            // stops the remaining items.
            try
            {
                // One transaction spans all items of the request rather than one transaction per
                // item.
                clsDonnee.pvgDemarrerTransaction();

                foreach (Common.clsObjetEnvoiListe param in Objets)
                {
                    // A fresh send object is built per item, and only OE_PARAM is copied from the
                    // request item. The query parameters therefore come solely from OE_PARAM.
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsNotificationWSBLL odata1 = new clsNotificationWSBLL();
                    loObjetEnvoi.OE_PARAM = param.OE_PARAM;
                    // loObjetRetour is reused across items, so each SetValue replaces the previous
                    // item's dataset and flag. The finally block sees only the last one.
                    loObjetRetour.SetValue(true, odata1.pvgChargerDansDataSet(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN == true)
                    {
                        // Only the first table of the returned dataset is read, and it must exist.
                        // The row count decides between mapping rows and adding a single "nothing
                        // found" entry.
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsNotification lsclsNotification = new clsNotification();
                                lsclsNotification.clsResultat = new Common.clsResultat();

                                // Column values are copied as strings. A DBNull value becomes an
                                // empty string through ToString, so a null column arrives as ""
                                // rather than null.
                                lsclsNotification.id_notification = dr["id_notification"].ToString();
                                lsclsNotification.id_utilisateur_sender = dr["id_utilisateur_sender"].ToString();
                                lsclsNotification.id_utilisateur_recever = dr["id_utilisateur_recever"].ToString();
                                lsclsNotification.message_notification = dr["message_notification"].ToString();
                                // If this column holds a DateTime, its text is produced under the
                                // fr-FR culture set above, so clients receive French date
                                // formatting.
                                lsclsNotification.date_notification = dr["date_notification"].ToString();

                                lsclsNotification.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lsclsNotification.clsResultat.SL_RESULTAT = "TRUE";
                                lsclsNotification.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListResultats.Add(lsclsNotification);

                            }
                        }
                        else
                        {
                            // An empty result is reported per item, not per request. For example,
                            // with three items where the second returns no rows, the list holds
                            // the first item's rows, one GNE0280 entry, then the third item's
                            // rows.
                            clsNotification lsclsNotification = new clsNotification();
                            lsclsNotification.clsResultat = new Common.clsResultat();
                            lsclsNotification.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lsclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                            lsclsNotification.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListResultats.Add(lsclsNotification);
                        }
                    }
                    else
                    {
                        // The same GNE0280 entry is used when the stored flag is false, so callers
                        // cannot tell "no rows" from a negative flag by the code alone.
                        clsNotification lsclsNotification = new clsNotification();
                        lsclsNotification.clsResultat = new Common.clsResultat();
                        lsclsNotification.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lsclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                        lsclsNotification.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListResultats.Add(lsclsNotification);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Error entries from both catch blocks leave SL_CODEMESSAGE unset, unlike the
                // validation and empty-result entries. Callers should rely on SL_RESULTAT being
                // FALSE.
                clsNotification lsclsNotification = new clsNotification();
                lsclsNotification.clsResultat = new Common.clsResultat();
                lsclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                lsclsNotification.clsResultat.SL_MESSAGE = ex.Message;
                ListResultats.Add(lsclsNotification);

            }
            catch (Exception ex)
            {
                // Any other exception, including a missing table or column in the dataset,
                // produces the same shape as the SqlException case, with the exception message as
                // SL_MESSAGE.
                clsNotification lsclsNotification = new clsNotification();
                lsclsNotification.clsResultat = new Common.clsResultat();
                lsclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                lsclsNotification.clsResultat.SL_MESSAGE = ex.Message;
                ListResultats.Add(lsclsNotification);
            }
            finally
            {
                // The argument is the negation of the flag left by the last SetValue. If an
                // exception occurs before the first SetValue, it reflects the initial state of
                // loObjetRetour.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }
            // The list is never empty when returned unless Objets was empty. In that case the loop
            // adds nothing and an empty list comes back.
            return ListResultats;
        }
        #endregion clsNotification



        #region clsNotification Combo Box

        /// <summary>
        /// A reduced form of pvgListeNotification for combo boxes. It uses the same validation,
        /// transaction and error handling, but calls the business layer's combo query and maps only
        /// the identifier and message of each row.
        /// </summary>
        public List<clsNotification> pvgListeNotificationCombo(List<Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();

            // As in the full listing, the settings are copied to clsDonnee before the transaction
            // starts. clsDonnee is the only place the data layer can read them from here.
            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsNotification> ListResultats = new List<clsNotification>();

            // The culture change applies to the current thread and affects the string conversion
            // of the two mapped columns.
            System.Globalization.CultureInfo myCIintl = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCIintl;

            // All items are validated before any data access. The first missing clsObjetEnvoi or
            // empty TYPEOPERATION ends the call with a one-entry list.
            foreach (Common.clsObjetEnvoiListe param in Objets)
            {
                if (param.clsObjetEnvoi == null)
                {
                    clsNotification oclsNotification = new clsNotification();
                    oclsNotification.clsResultat = new Common.clsResultat();
                    oclsNotification.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                    oclsNotification.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListResultats.Add(oclsNotification);
                    return ListResultats;
                }

                if (string.IsNullOrEmpty(param.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsNotification oclsNotification = new clsNotification();
                    oclsNotification.clsResultat = new Common.clsResultat();
                    oclsNotification.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                    oclsNotification.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListResultats.Add(oclsNotification);
                    return ListResultats;
                }
            }

            try
            {
                // One transaction covers every item in the list.
                clsDonnee.pvgDemarrerTransaction();

                foreach (Common.clsObjetEnvoiListe param in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsNotificationWSBLL odata1 = new clsNotificationWSBLL();
                    loObjetEnvoi.OE_PARAM = param.OE_PARAM;
                    // The combo query receives only OE_PARAM, through a fresh send object per
                    // item. The previous item's result in loObjetRetour is overwritten.
                    loObjetRetour.SetValue(true, odata1.pvgChargerDansDataSetPourCombo(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN == true)
                    {
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsNotification lsclsNotification = new clsNotification();
                                lsclsNotification.clsResultat = new Common.clsResultat();

                                // Only these two fields are filled. The other notification fields
                                // stay at their defaults in the returned objects.
                                lsclsNotification.id_notification = dr["id_notification"].ToString();
                                lsclsNotification.message_notification = dr["message_notification"].ToString();

                                lsclsNotification.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lsclsNotification.clsResultat.SL_RESULTAT = "TRUE";
                                lsclsNotification.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListResultats.Add(lsclsNotification);

                            }
                        }
                        else
                        {
                            // Each item with no rows contributes one GNE0280 entry, placed among
                            // the rows of the other items.
                            clsNotification lsclsNotification = new clsNotification();
                            lsclsNotification.clsResultat = new Common.clsResultat();
                            lsclsNotification.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lsclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                            lsclsNotification.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListResultats.Add(lsclsNotification);
                        }
                    }
                    else
                    {
                        clsNotification lsclsNotification = new clsNotification();
                        lsclsNotification.clsResultat = new Common.clsResultat();
                        lsclsNotification.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lsclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                        lsclsNotification.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListResultats.Add(lsclsNotification);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Rows mapped before the exception stay in the list, and the error entry is
                // appended after them without a message code.
                clsNotification lsclsNotification = new clsNotification();
                lsclsNotification.clsResultat = new Common.clsResultat();
                lsclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                lsclsNotification.clsResultat.SL_MESSAGE = ex.Message;
                ListResultats.Add(lsclsNotification);

            }
            catch (Exception ex)
            {
                clsNotification lsclsNotification = new clsNotification();
                lsclsNotification.clsResultat = new Common.clsResultat();
                lsclsNotification.clsResultat.SL_RESULTAT = "FALSE";
                lsclsNotification.clsResultat.SL_MESSAGE = ex.Message;
                ListResultats.Add(lsclsNotification);
            }
            finally
            {
                // The flag reflects only the last item processed, or the initial state if no
                // SetValue ran before an exception.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }
            return ListResultats;
        }
        #endregion clsNotification Combo Box


        #region clsPanier

        /// <summary>
        /// Applies one cart update per input item inside a single transaction and returns a single
        /// result object, not a list. That result is the last entry added: an error if an exception
        /// stopped the loop, otherwise the success entry of the last item whose flag was true.
        /// </summary>
        public clsPanier pvgMajPanier(List<clsPanier> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();

            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            // The list collects all per-item outcomes, but only its last element is returned at
            // the end.
            List<clsPanier> ListResultats = new List<clsPanier>();

            System.Globalization.CultureInfo myCIintl = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCIintl;

            // Every item is validated before the transaction starts. The required fields depend on
            // TYPEOPERATION, and the first failing check returns at once.
            foreach (clsPanier param in Objets)
            {
                if (param.clsObjetEnvoi == null)
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListResultats.Add(oclsPanier);
                    // Nothing has been added before validation, so index 0 is exactly the entry
                    // just created.
                    return ListResultats[0];
                }

                if (string.IsNullOrEmpty(param.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListResultats.Add(oclsPanier);
                    return ListResultats[0];
                }

                // id_panier is required only when TYPEOPERATION is "1" or "2". For example, an
                // item with TYPEOPERATION "2" and only id_panier set passes every check below.
                if (string.IsNullOrEmpty(param.id_panier) && (param.clsObjetEnvoi.TYPEOPERATION == "1" || param.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_panier";
                    ListResultats.Add(oclsPanier);
                    return ListResultats[0];
                }

                // The remaining field checks apply only to TYPEOPERATION "0" or "1". Any other
                // non-empty value, such as "3", skips them, and the item reaches the business
                // layer with whatever fields it has.
                if (string.IsNullOrEmpty(param.id_utilisateur) && (param.clsObjetEnvoi.TYPEOPERATION == "0" || param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    ListResultats.Add(oclsPanier);
                    return ListResultats[0];
                }

                // id_sujet follows the same rule: it is required only for operations "0" and "1".
                if (string.IsNullOrEmpty(param.id_sujet) && (param.clsObjetEnvoi.TYPEOPERATION == "0" || param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_sujet";
                    ListResultats.Add(oclsPanier);
                    return ListResultats[0];
                }

                // This check tests only for presence. Whether quantite is numeric is found only
                // later, by int.Parse inside the try.
                if (string.IsNullOrEmpty(param.quantite) && (param.clsObjetEnvoi.TYPEOPERATION == "0" || param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! quantite";
                    ListResultats.Add(oclsPanier);
                    return ListResultats[0];
                }

                // top_panier is also checked only for presence here and parsed as an integer
                // later.
                if (string.IsNullOrEmpty(param.top_panier) && (param.clsObjetEnvoi.TYPEOPERATION == "0" || param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_panier";
                    ListResultats.Add(oclsPanier);
                    return ListResultats[0];
                }

                // created_at must be present for "0" and "1". Its format is checked only by
                // DateTime.Parse inside the try.
                if (string.IsNullOrEmpty(param.created_at) && (param.clsObjetEnvoi.TYPEOPERATION == "0" || param.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    ListResultats.Add(oclsPanier);
                    return ListResultats[0];
                }

            }

            // vlbErreur records that a catch block ran. The transaction end then receives true
            // even when the last stored flag was true.
            bool vlbErreur = false;
            try
            {
                // One transaction covers all items, so a failure on a later item affects the end
                // of the transaction for earlier ones too.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsPanier param in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsPanierWSBLL odata1 = new clsPanierWSBLL();
                    // The DTO received from the client holds strings. It is converted into the
                    // business-layer cart object, whose numeric and date fields need parsing.
                    BOJ.clsPanier loPanier = new BOJ.clsPanier();
                    loPanier.id_panier = param.id_panier;
                    loPanier.id_utilisateur = param.id_utilisateur;
                    loPanier.id_sujet = param.id_sujet;
                    // int.Parse uses the fr-FR culture set above. A non-numeric value throws
                    // FormatException, which is caught by the general catch and stops the
                    // remaining items.
                    if (!string.IsNullOrEmpty(param.quantite))
                        loPanier.quantite = int.Parse(param.quantite);
                    if (!string.IsNullOrEmpty(param.top_panier))
                        loPanier.top_panier = int.Parse(param.top_panier);
                    // DateTime.Parse reads the text under fr-FR, so a numeric date is read day
                    // first. An empty created_at, possible when TYPEOPERATION is not "0" or "1",
                    // leaves the field at its default.
                    if (!string.IsNullOrEmpty(param.created_at))
                        loPanier.created_at = DateTime.Parse(param.created_at);
                    // TYPEOPERATION travels on the cart object itself, while the send object
                    // passed alongside it is fresh and carries no OE_PARAM.
                    loPanier.TYPEOPERATION = param.clsObjetEnvoi.TYPEOPERATION;
                    // pvgMiseajour's return value goes through SetValue into the shared
                    // loObjetRetour, replacing the previous item's outcome.
                    loObjetRetour.SetValue(true, odata1.pvgMiseajour(clsDonnee, loPanier, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    // An item whose stored flag is false adds no entry. The returned result then
                    // comes from an earlier item, or is the "Objets" fallback if no entry was
                    // added at all.
                    if (loObjetRetour.OR_BOOLEEN == true)
                    {
                        clsPanier lsclsPanier = new clsPanier();
                        lsclsPanier.clsResultat = new Common.clsResultat();
                        lsclsPanier.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        lsclsPanier.clsResultat.SL_RESULTAT = "TRUE";
                        lsclsPanier.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        ListResultats.Add(lsclsPanier);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The SQL error entry is appended last, so it becomes the returned result.
                // vlbErreur is set so the transaction end receives true.
                clsPanier lsclsPanier = new clsPanier();
                lsclsPanier.clsResultat = new Common.clsResultat();
                lsclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                lsclsPanier.clsResultat.SL_MESSAGE = ex.Message;
                ListResultats.Add(lsclsPanier);
                vlbErreur = true;

            }
            catch (Exception ex)
            {
                // Parse failures and any other exception take this path, with the same return and
                // transaction effect as a SQL error.
                clsPanier lsclsPanier = new clsPanier();
                lsclsPanier.clsResultat = new Common.clsResultat();
                lsclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                lsclsPanier.clsResultat.SL_MESSAGE = ex.Message;
                ListResultats.Add(lsclsPanier);
                vlbErreur = true;
            }
            finally
            {
                // The argument is true when the last stored flag is false or any exception was
                // caught. For example, after one successful item and then a FormatException on the
                // second, the argument is true.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN || vlbErreur);
            }
            // When the list is empty, because Objets was empty or no item produced an entry, a
            // GNE0001 object naming Objets is returned instead of indexing into the empty list.
            return ListResultats.Count > 0 ? ListResultats[ListResultats.Count - 1] : new clsPanier { clsResultat = new Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Lists full cart rows for each request item. Like the notification listing, it returns
        /// one entry per row, one GNE0280 entry per item with no rows, or a single error entry for
        /// invalid input or an exception.
        /// </summary>
        public List<clsPanier> pvgListePanier(List<Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();

            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsPanier> ListResultats = new List<clsPanier>();

            System.Globalization.CultureInfo myCIintl = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCIintl;

            // Only the presence of clsObjetEnvoi and a non-empty TYPEOPERATION are checked. The
            // contents of OE_PARAM are passed on unvalidated.
            foreach (Common.clsObjetEnvoiListe param in Objets)
            {
                if (param.clsObjetEnvoi == null)
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListResultats.Add(oclsPanier);
                    return ListResultats;
                }

                if (string.IsNullOrEmpty(param.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListResultats.Add(oclsPanier);
                    return ListResultats;
                }
            }

            try
            {
                // The read queries for all items run inside one transaction opened here and closed
                // in finally.
                clsDonnee.pvgDemarrerTransaction();

                foreach (Common.clsObjetEnvoiListe param in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsPanierWSBLL odata1 = new clsPanierWSBLL();
                    // Each item gets its own send object holding only its OE_PARAM, so the items'
                    // queries are independent.
                    loObjetEnvoi.OE_PARAM = param.OE_PARAM;
                    loObjetRetour.SetValue(true, odata1.pvgChargerDansDataSet(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN == true)
                    {
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPanier lsclsPanier = new clsPanier();
                                lsclsPanier.clsResultat = new Common.clsResultat();

                                // All six cart columns are returned as strings, including
                                // quantite, top_panier and created_at. Numbers and dates are
                                // formatted under fr-FR, and DBNull becomes "".
                                lsclsPanier.id_panier = dr["id_panier"].ToString();
                                lsclsPanier.id_utilisateur = dr["id_utilisateur"].ToString();
                                lsclsPanier.id_sujet = dr["id_sujet"].ToString();
                                lsclsPanier.quantite = dr["quantite"].ToString();
                                lsclsPanier.top_panier = dr["top_panier"].ToString();
                                lsclsPanier.created_at = dr["created_at"].ToString();

                                lsclsPanier.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lsclsPanier.clsResultat.SL_RESULTAT = "TRUE";
                                lsclsPanier.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListResultats.Add(lsclsPanier);

                            }
                        }
                        else
                        {
                            // An item with an empty result adds one GNE0280 entry, and processing
                            // continues with the next item.
                            clsPanier lsclsPanier = new clsPanier();
                            lsclsPanier.clsResultat = new Common.clsResultat();
                            lsclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lsclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                            lsclsPanier.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListResultats.Add(lsclsPanier);
                        }
                    }
                    else
                    {
                        // A negative stored flag is reported the same way as an empty table.
                        clsPanier lsclsPanier = new clsPanier();
                        lsclsPanier.clsResultat = new Common.clsResultat();
                        lsclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lsclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                        lsclsPanier.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListResultats.Add(lsclsPanier);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Entries added before the exception remain, followed by this entry without a
                // message code.
                clsPanier lsclsPanier = new clsPanier();
                lsclsPanier.clsResultat = new Common.clsResultat();
                lsclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                lsclsPanier.clsResultat.SL_MESSAGE = ex.Message;
                ListResultats.Add(lsclsPanier);

            }
            catch (Exception ex)
            {
                clsPanier lsclsPanier = new clsPanier();
                lsclsPanier.clsResultat = new Common.clsResultat();
                lsclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                lsclsPanier.clsResultat.SL_MESSAGE = ex.Message;
                ListResultats.Add(lsclsPanier);
            }
            finally
            {
                // Only the last item's flag, or the initial state, reaches the transaction end.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }
            // The caller receives the flat list of rows and status entries for all items, in input
            // order.
            return ListResultats;
        }
        #endregion clsPanier



        #region clsPanier Combo Box

        /// <summary>
        /// The combo form of the cart listing. It uses the same flow as pvgListePanier but calls
        /// the combo query and maps only id_panier and quantite.
        /// </summary>
        public List<clsPanier> pvgListePanierCombo(List<Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour loObjetRetour = new clsObjetRetour();
            clsObjetEnvoi loObjetEnvoi = new clsObjetEnvoi();

            loObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            loObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = loObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = loObjetEnvoi.OE_X;

            List<clsPanier> ListResultats = new List<clsPanier>();

            System.Globalization.CultureInfo myCIintl = new System.Globalization.CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = myCIintl;

            // As in the other listings, invalid input is rejected before any data access, with a
            // one-entry GNE0001 list.
            foreach (Common.clsObjetEnvoiListe param in Objets)
            {
                if (param.clsObjetEnvoi == null)
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListResultats.Add(oclsPanier);
                    return ListResultats;
                }

                if (string.IsNullOrEmpty(param.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsPanier oclsPanier = new clsPanier();
                    oclsPanier.clsResultat = new Common.clsResultat();
                    oclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    oclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                    oclsPanier.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListResultats.Add(oclsPanier);
                    return ListResultats;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (Common.clsObjetEnvoiListe param in Objets)
                {
                    loObjetEnvoi = new clsObjetEnvoi();
                    clsPanierWSBLL odata1 = new clsPanierWSBLL();
                    loObjetEnvoi.OE_PARAM = param.OE_PARAM;
                    // The combo query's dataset replaces the previous item's result in the shared
                    // loObjetRetour.
                    loObjetRetour.SetValue(true, odata1.pvgChargerDansDataSetPourCombo(clsDonnee, loObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (loObjetRetour.OR_BOOLEEN == true)
                    {
                        if (loObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in loObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsPanier lsclsPanier = new clsPanier();
                                lsclsPanier.clsResultat = new Common.clsResultat();

                                // quantite is returned as text, formatted under fr-FR if the
                                // column is numeric. The other cart fields stay unset.
                                lsclsPanier.id_panier = dr["id_panier"].ToString();
                                lsclsPanier.quantite = dr["quantite"].ToString();

                                lsclsPanier.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                lsclsPanier.clsResultat.SL_RESULTAT = "TRUE";
                                lsclsPanier.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListResultats.Add(lsclsPanier);

                            }
                        }
                        else
                        {
                            // An empty table produces one GNE0280 entry for this item.
                            clsPanier lsclsPanier = new clsPanier();
                            lsclsPanier.clsResultat = new Common.clsResultat();
                            lsclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            lsclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                            lsclsPanier.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListResultats.Add(lsclsPanier);
                        }
                    }
                    else
                    {
                        clsPanier lsclsPanier = new clsPanier();
                        lsclsPanier.clsResultat = new Common.clsResultat();
                        lsclsPanier.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        lsclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                        lsclsPanier.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListResultats.Add(lsclsPanier);
                    }
                }
            }
            catch (SqlException ex)
            {
                // The error entry follows any rows already added and has no SL_CODEMESSAGE.
                clsPanier lsclsPanier = new clsPanier();
                lsclsPanier.clsResultat = new Common.clsResultat();
                lsclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                lsclsPanier.clsResultat.SL_MESSAGE = ex.Message;
                ListResultats.Add(lsclsPanier);

            }
            catch (Exception ex)
            {
                clsPanier lsclsPanier = new clsPanier();
                lsclsPanier.clsResultat = new Common.clsResultat();
                lsclsPanier.clsResultat.SL_RESULTAT = "FALSE";
                lsclsPanier.clsResultat.SL_MESSAGE = ex.Message;
                ListResultats.Add(lsclsPanier);
            }
            finally
            {
                // The transaction end receives the negation of the last stored flag.
                clsDonnee.pvgTerminerTransaction(!loObjetRetour.OR_BOOLEEN);
            }
            // The list may mix success rows, "nothing found" entries and at most one trailing
            // error entry.
            return ListResultats;
        }
        #endregion clsPanier Combo Box

    }
}
