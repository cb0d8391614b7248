/*
 * Exposes three WCF operations over Cinetpay transaction records. One saves a batch through
 * clsCinetpay_transactionsWSBLL.pvgMiseajour; the other two read records back through its dataset
 * loaders, one with all columns and one with only two. Each operation copies the OE_D and OE_X
 * settings onto the shared clsDonnee and switches the thread culture to fr-FR. It then validates
 * every request before touching the database and runs all calls inside one pvgDemarrerTransaction
 * / pvgTerminerTransaction pair. Results travel back as DTOs whose clsResultat carries a code
 * (GNE0001 for missing input, GNE0280 for no rows, SUCCESS), a TRUE/FALSE flag and a message, and
 * exceptions in the database phase become a FALSE result with the exception message.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data.SqlClient;
using System.ServiceModel;
using System.Globalization;
using System.Threading;
using System.Data;

using TelnoVex.WSTOOLS;

using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.BOJ;
using TelnoVex.WSBLL;

using clsCinetpay_transactions = TelnoVex.DTO.clsCinetpay_transactions;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region CinetpayTransactions        
        /// <summary>
        /// Validates and then saves a batch of transactions but returns a single DTO. That DTO is
        /// the first validation error, the error from a caught exception, the first success entry,
        /// or a GNE0001 result naming Objets when nothing was added.
        /// </summary>
        public clsCinetpay_transactions pvgMajCinetpayTransactions(List<clsCinetpay_transactions> Objets)
        {
            // One instance is reused for every record in the save loop, so after the loop it holds
            // only the last pvgMiseajour result.
            clsObjetRetour lclsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lclsObjetEnvoi = new clsObjetEnvoi();

            // These values reach the business layer only through clsDonnee below. The local
            // clsObjetEnvoi is replaced by a fresh one for each record in the save loop, so the
            // object passed to pvgMiseajour does not carry them.
            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];            

            clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            List<clsCinetpay_transactions> loclsListeCinetpayTransactions = new List<clsCinetpay_transactions>();

            // fr-FR makes the comma the decimal separator and day-before-month the numeric date
            // order for the double.Parse and DateTime.Parse calls below. The culture is set on the
            // current thread and is not restored before the method returns.
            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Every record is validated before the transaction starts, so a bad record anywhere in
            // the batch ends the call with nothing saved. The first failing record, and within it
            // the first missing field in check order, decides the message.
            foreach (clsCinetpay_transactions oclsObjetCinetpayTransactions in Objets)
            {
                // A null clsObjetEnvoi has to be rejected first, because every later check reads
                // its TYPEOPERATION.
                if (oclsObjetCinetpayTransactions.clsObjetEnvoi == null)
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    // At this point the list holds only the entry just built, so index 0 is that
                    // validation error.
                    return loclsListeCinetpayTransactions[0];
                }

                // TYPEOPERATION decides which fields are mandatory below: id_cinetrans for 1 and
                // 2, and the payment fields for 0 and 1. A record with 2 therefore needs only
                // id_cinetrans, and a value other than 0, 1 or 2 passes every remaining check.
                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                // With TYPEOPERATION 0, a record without id_cinetrans passes this check and is
                // tested only on the fields that follow.
                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.id_cinetrans) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinetrans";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                // From here on each check applies to TYPEOPERATION 0 and 1 only, so a record with
                // 1 needs every field, including id_cinetrans above.
                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.id_type_mouvement) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_type_mouvement";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.id_cinetpay) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinetpay";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.id_utilisateur) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.transaction_id) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! transaction_id";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                // Only presence is checked here. Whether montant is a number is found only when it
                // is parsed inside the transaction, where a bad value becomes an exception result.
                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.montant) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.payment_token) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_token";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.payment_url) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_url";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.statuss) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! statuss";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.code) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! code";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.messagess) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! messagess";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.payment_method) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_method";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                // As with montant, only presence is tested; an unparseable date surfaces later as
                // an exception inside the transaction.
                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.created_at) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.operator_id) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! operator_id";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.api_response_id) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! api_response_id";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.cel_phone_num) && (oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "0" || oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! cel_phone_num";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions[0];
                }

            }

            // Set by either catch block so the call in finally learns of an exception even when
            // the last pvgMiseajour result reported success.
            bool vlbErreur = false;
            try
            {
                // One transaction covers the whole batch, so every record's save is ended together
                // by the single pvgTerminerTransaction call in finally.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsCinetpay_transactions oclsObjetCinetpayTransactions in Objets)
                {
                    lclsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpay_transactionsWSBLL oclsCinetpay_transactionsWSBLL = new clsCinetpay_transactionsWSBLL();
                    // The DTO carries every value as a string, while this business object takes
                    // montant as a double and created_at as a DateTime, converted below.
                    TelnoVex.BOJ.clsCinetpay_transactions loclsCinetpay_transactions = new TelnoVex.BOJ.clsCinetpay_transactions();

                    loclsCinetpay_transactions.id_cinetrans = oclsObjetCinetpayTransactions.id_cinetrans;
                    loclsCinetpay_transactions.id_cinetpay = oclsObjetCinetpayTransactions.id_cinetpay;
                    loclsCinetpay_transactions.id_utilisateur = oclsObjetCinetpayTransactions.id_utilisateur;
                    // Dots become commas because fr-FR reads the comma as the decimal separator:
                    // 1500.50 becomes 1500,50 and parses to 1500.5. A value holding both
                    // separators, such as 1,500.50, becomes 1,500,50 and makes double.Parse throw
                    // a FormatException, handled by the general catch. When montant is empty,
                    // which validation allows for TYPEOPERATION 2, the field keeps its default.
                    if (!string.IsNullOrEmpty(oclsObjetCinetpayTransactions.montant))
                        loclsCinetpay_transactions.montant = double.Parse(oclsObjetCinetpayTransactions.montant.Replace(".", ","));
                    loclsCinetpay_transactions.transaction_id = oclsObjetCinetpayTransactions.transaction_id;
                    loclsCinetpay_transactions.payment_token = oclsObjetCinetpayTransactions.payment_token;
                    loclsCinetpay_transactions.payment_url = oclsObjetCinetpayTransactions.payment_url;
                    loclsCinetpay_transactions.statuss = oclsObjetCinetpayTransactions.statuss;
                    loclsCinetpay_transactions.code = oclsObjetCinetpayTransactions.code;
                    loclsCinetpay_transactions.operator_id = oclsObjetCinetpayTransactions.operator_id;
                    loclsCinetpay_transactions.cel_phone_num = oclsObjetCinetpayTransactions.cel_phone_num;
                    loclsCinetpay_transactions.api_response_id = oclsObjetCinetpayTransactions.api_response_id;
                    loclsCinetpay_transactions.id_type_mouvement = oclsObjetCinetpayTransactions.id_type_mouvement;
                    loclsCinetpay_transactions.payment_method = oclsObjetCinetpayTransactions.payment_method;
                    loclsCinetpay_transactions.messagess = oclsObjetCinetpayTransactions.messagess;
                    // Parsed under fr-FR, so a numeric date like 05/03 reads as day 5 of month 3.
                    // An unparseable value throws a FormatException that the general catch turns
                    // into a FALSE result.
                    if (!string.IsNullOrEmpty(oclsObjetCinetpayTransactions.created_at))
                        loclsCinetpay_transactions.created_at = DateTime.Parse(oclsObjetCinetpayTransactions.created_at);
                    loclsCinetpay_transactions.ts_codeTest = oclsObjetCinetpayTransactions.ts_codeTest;
                    // TYPEOPERATION is copied onto the business object itself, the only route by
                    // which this method passes the operation code to pvgMiseajour.
                    loclsCinetpay_transactions.TYPEOPERATION = oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION;
                    // Because lclsObjetRetour is shared across iterations, its OR_BOOLEEN after
                    // the loop reflects only the last record's call, and that value feeds the flag
                    // passed to pvgTerminerTransaction.
                    lclsObjetRetour.SetValue(true, oclsCinetpay_transactionsWSBLL.pvgMiseajour(clsDonnee, loclsCinetpay_transactions, lclsObjetEnvoi), "Opération effectuée avec succès !!!");

                    // Only a record whose result sets OR_BOOLEEN adds an entry, and its
                    // transaction_id comes from lclsObjetRetour.OR_STRING, not from the request. A
                    // record whose result leaves OR_BOOLEEN false adds nothing.
                    if (lclsObjetRetour.OR_BOOLEEN)
                    {
                        clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                        loclsCinetpayTransactions.transaction_id = lclsObjetRetour.OR_STRING;
                        loclsCinetpayTransactions.clsResultat = new clsResultat();
                        loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "TRUE";
                        loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Inserting at index 0 places the error ahead of success entries already added for
                // earlier records, so it becomes the returned DTO. The loop stops at the failing
                // record, and SL_CODEMESSAGE stays unset.
                vlbErreur = true;
                clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                loclsCinetpayTransactions.clsResultat = new clsResultat();

                loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                loclsCinetpayTransactions.clsResultat.SL_MESSAGE = ex.Message;
                loclsListeCinetpayTransactions.Insert(0, loclsCinetpayTransactions);
            }
            catch (Exception ex)
            {
                // Catches everything else, including the FormatException from parsing montant or
                // created_at or the effects of a bad record. It is handled like the SQL case: the
                // error goes to index 0 with no code.
                vlbErreur = true;
                clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                loclsCinetpayTransactions.clsResultat = new clsResultat();

                loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                loclsCinetpayTransactions.clsResultat.SL_MESSAGE = ex.Message;
                loclsListeCinetpayTransactions.Insert(0, loclsCinetpayTransactions);
            }
            finally
            {
                // The flag is true when the last record's OR_BOOLEEN is false or either catch ran.
                // It is evaluated after the catch blocks, so vlbErreur is already set.
                clsDonnee.pvgTerminerTransaction(!lclsObjetRetour.OR_BOOLEEN || vlbErreur);
            }
            // An empty list means no entry was ever added, for example when Objets is empty or
            // every call left OR_BOOLEEN false. With several successful records, only the first
            // one's entry is returned.
            return loclsListeCinetpayTransactions.Count > 0 ? loclsListeCinetpayTransactions[0] : new clsCinetpay_transactions { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Runs one dataset query per request and returns every resulting row, or result entry, in
        /// a single list. A validation error returns a one-element list instead.
        /// </summary>
        public List<clsCinetpay_transactions> pvgListeCinetpayTransactions(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lclsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lclsObjetEnvoi = new clsObjetEnvoi();

            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
                                                
            clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            List<clsCinetpay_transactions> loclsListeCinetpayTransactions = new List<clsCinetpay_transactions>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Both checks run for all requests before the transaction starts. OE_PARAM itself is
            // not checked, and TYPEOPERATION must be present but is not read afterwards.
            foreach (clsObjetEnvoiListe oclsObjetCinetpayTransactions in Objets)
            {
                if (oclsObjetCinetpayTransactions.clsObjetEnvoi == null)
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions;
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions;
                }

            }

            try
            {
                // All queries of the call share this one transaction, ended in finally.
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe oclsObjetCinetpayTransactions in Objets)
                {
                    // A fresh clsObjetEnvoi per request carries only that request's OE_PARAM, not
                    // the OE_D/OE_X values set above.
                    lclsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpay_transactionsWSBLL oclsCinetpay_transactionsWSBLL = new clsCinetpay_transactionsWSBLL();
                   
                    lclsObjetEnvoi.OE_PARAM = oclsObjetCinetpayTransactions.OE_PARAM;
                    // As in the save method, lclsObjetRetour is reused, so the flag passed in
                    // finally depends only on the last request's OR_BOOLEEN.
                    lclsObjetRetour.SetValue(true, oclsCinetpay_transactionsWSBLL.pvgChargerDansDataSet(clsDonnee, lclsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (lclsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned dataset is read; further tables are
                        // ignored.
                        if (lclsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow odrwDonnees in lclsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                                loclsCinetpayTransactions.clsResultat = new clsResultat();
                                // Each value goes through ToString, so a database NULL arrives as
                                // an empty string rather than null. If a column is numeric it is
                                // formatted under fr-FR, so a montant of 1500.5 comes back as
                                // 1500,5; the save method accepts this form because it parses with
                                // a comma.
                                loclsCinetpayTransactions.id_cinetrans = odrwDonnees["id_cinetrans"].ToString();
                                loclsCinetpayTransactions.id_cinetpay = odrwDonnees["id_cinetpay"].ToString();
                                loclsCinetpayTransactions.id_utilisateur = odrwDonnees["id_utilisateur"].ToString();
                                loclsCinetpayTransactions.montant = odrwDonnees["montant"].ToString();
                                loclsCinetpayTransactions.transaction_id = odrwDonnees["transaction_id"].ToString();
                                loclsCinetpayTransactions.payment_token = odrwDonnees["payment_token"].ToString();
                                loclsCinetpayTransactions.payment_url = odrwDonnees["payment_url"].ToString();
                                loclsCinetpayTransactions.statuss = odrwDonnees["statuss"].ToString();
                                loclsCinetpayTransactions.code = odrwDonnees["code"].ToString();
                                loclsCinetpayTransactions.messagess = odrwDonnees["messagess"].ToString();
                                loclsCinetpayTransactions.payment_method = odrwDonnees["payment_method"].ToString();
                                loclsCinetpayTransactions.operator_id = odrwDonnees["operator_id"].ToString();
                                loclsCinetpayTransactions.cel_phone_num = odrwDonnees["cel_phone_num"].ToString();
                                loclsCinetpayTransactions.api_response_id = odrwDonnees["api_response_id"].ToString();
                                // created_at reaches pvgFormaterDate as the text produced by
                                // ToString under fr-FR, not as the raw column value.
                                loclsCinetpayTransactions.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(odrwDonnees["created_at"].ToString());

                                loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "TRUE";
                                loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                            }
                        }
                        else
                        {
                            // Each request with no rows appends its own GNE0280 entry, so with
                            // several requests the list can mix data rows from one request with a
                            // not-found entry from another.
                            clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                            loclsCinetpayTransactions.clsResultat = new clsResultat();

                            loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                            loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                        }
                    }
                    else
                    {
                        // Reached when the loader's result leaves OR_BOOLEEN false. It is reported
                        // with the same GNE0280 not-found code as an empty table, so callers
                        // cannot tell the two apart by code.
                        clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                        loclsCinetpayTransactions.clsResultat = new clsResultat();

                        loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                        loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Appended after any rows already collected, so a caller has to scan the whole
                // list, not just its first entry, to find the error. The loop stops at the failing
                // request, and no code is set.
                clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                loclsCinetpayTransactions.clsResultat = new clsResultat();

                loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                loclsCinetpayTransactions.clsResultat.SL_MESSAGE = ex.Message;
                loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
            }
            catch (Exception ex)
            {
                // Same handling as the SQL case for any other exception, including a missing
                // column when a row is read.
                clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                loclsCinetpayTransactions.clsResultat = new clsResultat();

                loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                loclsCinetpayTransactions.clsResultat.SL_MESSAGE = ex.Message;
                loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
            }
            finally
            {
                // Unlike the save method, no error flag is combined here. The value passed comes
                // only from the last OR_BOOLEEN set before the loop ended or an exception was
                // thrown.
                clsDonnee.pvgTerminerTransaction(!lclsObjetRetour.OR_BOOLEEN);
            }
            return loclsListeCinetpayTransactions;
        }

        /// <summary>
        /// Same flow as pvgListeCinetpayTransactions but uses pvgChargerDansDataSetPourCombo and
        /// fills only id_cinetrans and transaction_id. Every other DTO field is left at its
        /// default.
        /// </summary>
        public List<clsCinetpay_transactions> pvgListeCinetpayTransactionsCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour lclsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi lclsObjetEnvoi = new clsObjetEnvoi();

            lclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            lclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
                                                
            clsDonnee.vogCleCryptage = lclsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = lclsObjetEnvoi.OE_X;

            List<clsCinetpay_transactions> loclsListeCinetpayTransactions = new List<clsCinetpay_transactions>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Same two checks as the full listing, run on every request before any query.
            foreach (clsObjetEnvoiListe oclsObjetCinetpayTransactions in Objets)
            {
                if (oclsObjetCinetpayTransactions.clsObjetEnvoi == null)
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions;
                }

                if (string.IsNullOrEmpty(oclsObjetCinetpayTransactions.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                    loclsCinetpayTransactions.clsResultat = new clsResultat();

                    loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                    loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    return loclsListeCinetpayTransactions;
                }

            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsObjetEnvoiListe oclsObjetCinetpayTransactions in Objets)
                {
                    lclsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpay_transactionsWSBLL oclsCinetpay_transactionsWSBLL = new clsCinetpay_transactionsWSBLL();
                   
                    // OE_PARAM is the only per-request input forwarded to the loader besides
                    // clsDonnee.
                    lclsObjetEnvoi.OE_PARAM = oclsObjetCinetpayTransactions.OE_PARAM;
                    lclsObjetRetour.SetValue(true, oclsCinetpay_transactionsWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, lclsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (lclsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table is read, and an empty one yields a single GNE0280
                        // entry for this request.
                        if (lclsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow odrwDonnees in lclsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                                loclsCinetpayTransactions.clsResultat = new clsResultat();
                                // Only these two columns are read, so the loader's result has to
                                // contain both. A missing column makes the DataRow indexer throw,
                                // which the general catch turns into a FALSE entry.
                                loclsCinetpayTransactions.id_cinetrans = odrwDonnees["id_cinetrans"].ToString();
                                loclsCinetpayTransactions.transaction_id = odrwDonnees["transaction_id"].ToString();

                                loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "TRUE";
                                loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                            }
                        }
                        else
                        {
                            clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                            loclsCinetpayTransactions.clsResultat = new clsResultat();

                            loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                            loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                        }
                    }
                    else
                    {
                        // A false OR_BOOLEEN is reported with the same not-found code as an empty
                        // table.
                        clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                        loclsCinetpayTransactions.clsResultat = new clsResultat();

                        loclsCinetpayTransactions.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                        loclsCinetpayTransactions.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Appended after rows already gathered, so the error may not be the first entry of
                // the list.
                clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                loclsCinetpayTransactions.clsResultat = new clsResultat();

                loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                loclsCinetpayTransactions.clsResultat.SL_MESSAGE = ex.Message;
                loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
            }
            catch (Exception ex)
            {
                clsCinetpay_transactions loclsCinetpayTransactions = new clsCinetpay_transactions();
                loclsCinetpayTransactions.clsResultat = new clsResultat();

                loclsCinetpayTransactions.clsResultat.SL_RESULTAT = "FALSE";
                loclsCinetpayTransactions.clsResultat.SL_MESSAGE = ex.Message;
                loclsListeCinetpayTransactions.Add(loclsCinetpayTransactions);
            }
            finally
            {
                // As in the full listing, only the last OR_BOOLEEN decides the flag; caught
                // exceptions do not change it.
                clsDonnee.pvgTerminerTransaction(!lclsObjetRetour.OR_BOOLEEN);
            }
            return loclsListeCinetpayTransactions;
        }
        #endregion
    }
}
