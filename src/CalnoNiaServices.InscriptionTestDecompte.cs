/*
 * Runs two service operations, each handling a batch of requests inside one database transaction
 * opened on clsDonnee. The first checks a list of enrolment requests field by field. It then
 * writes every test record, and after that every clsCinetpay_transactions record, passing the test
 * code from each test write on to the matching transaction. The second runs a count query for each
 * request and turns every returned row into a result holding three count columns. Both copy OE_D
 * and OE_X from the app settings onto clsDonnee and switch the current thread to the fr-FR culture
 * before doing anything else, and both end the transaction in a finally block on every path.
 */
using System;
using System.Web;
using TelnoVex.DTO;
using TelnoVex.WSBLL;
using System.Collections.Generic;
using TelnoVex.WSTOOLS;
using System.Data;
using System.Net.Mail;
using System.Threading;
using System.ServiceModel;
using System.ServiceModel.Web;
using System.Configuration;
using System.Data.SqlClient;
using TelnoVex.BOJ;
using TelnoVex.DTO.Common;
using System.Security.Cryptography;
using CrystalDecisions.CrystalReports.Engine;
using System.Globalization;
using clsTesteleve = TelnoVex.BOJ.clsTesteleve;
using clsCinetpay_transactions = TelnoVex.BOJ.clsCinetpay_transactions;
namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Checks the whole batch before touching the database, so one incomplete item rejects
        /// every item and nothing is written. The caller receives a single clsElevesInscription:
        /// the first validation failure, the first error caught during the writes, the first
        /// successfully stored item, or a GNE0001 default when nothing was stored. A null list
        /// throws at the first foreach, before any transaction starts.
        /// </summary>
        public clsElevesInscription pvgMajElevesInscriptionTestSansCreationCompte(List<clsElevesInscription> Objets)
        {
            string Message1 = "";
            string Message2 = "";
            // Receives OR_STRING after each successful transaction write; only its last value ends
            // up on the returned item.
            string Transaction_id = "";
            // Set only in the catch blocks. It makes the finally block pass true even when
            // OR_BOOLEEN is still true from an earlier successful write.
            bool blnErreur = false;
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            // The two settings are copied onto clsDonnee here, before pvgDemarrerTransaction, so
            // every data call made through clsDonnee in this method sees them.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            // Collects results; every return point hands back its first entry only.
            var retour = new List<clsElevesInscription>();
            // fr-FR changes how DateTime.Parse and double.Parse read text below: dates are read
            // day first and the decimal separator is a comma, which is why montant has its dots
            // replaced.
            CultureInfo ci = new CultureInfo("fr-FR"); System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            // Validation pass over every item. Each failing check builds one result with code
            // GNE0001 and returns it at once, so the caller learns only about the first missing
            // field of the first bad item.
            foreach (var Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    retour.Add(Resultat);
                    // During validation retour is still empty, so retour[0] is the error just
                    // added.
                    return retour[0];
                }
                // Only the presence of clsEleves and its clsUtilisateurs is checked; neither is
                // read later in this method.
                if (Objet.clsEleves == null || Objet.clsEleves.clsUtilisateurs == null)
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!!clsEleves: clsUtilisateurs";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (Objet.clsObjetEnvoi == null)
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    retour.Add(Resultat);
                    return retour[0];
                }
                // Field rules depend on TYPEOPERATION. ts_codeTest is required for "1" and "2";
                // the other test fields are required for "0" and "1". Objet.clsTesteleve must not
                // be null here, because it is dereferenced whether or not the field is required
                // for the operation type.
                if (string.IsNullOrEmpty(Objet.clsTesteleve.ts_codeTest) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_codeTest";
                    retour.Add(Resultat);
                    return retour[0];
                }
                // Taken together, "1" requires every checked field, "0" requires all but
                // ts_codeTest and id_cinetrans, "2" requires only those two, and any other
                // non-empty TYPEOPERATION passes every conditional check.
                if (string.IsNullOrEmpty(Objet.clsTesteleve.id_utilisateur) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsTesteleve.te_dateSaisie) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! te_dateSaisie";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsTesteleve.te_dateCloture) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! te_dateCloture";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsTesteleve.id_test_eleve) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_test_eleve";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (Objet.clsObjetEnvoi == null)
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    retour.Add(Resultat);
                    return retour[0];
                }
                // Transaction fields follow the same split: id_cinetrans for "1" and "2", the rest
                // for "0" and "1". Objet.clsCinetpay_transactions must not be null. Its
                // id_utilisateur, id_typeexamen, id_serie, id_matiere and id_type_mouvement are
                // copied below but never checked here.
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.id_cinetrans) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinetrans";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.id_cinetpay) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_cinetpay";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.transaction_id) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! transaction_id";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.montant) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.payment_token) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_token";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.payment_url) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_url";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.statuss) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! statuss";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.code) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! code";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.messagess) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! messagess";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.payment_method) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! payment_method";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.created_at) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.operator_id) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! operator_id";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.api_response_id) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! api_response_id";
                    retour.Add(Resultat);
                    return retour[0];
                }
                if (string.IsNullOrEmpty(Objet.clsCinetpay_transactions.cel_phone_num) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var Resultat = new clsElevesInscription();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! cel_phone_num";
                    retour.Add(Resultat);
                    return retour[0];
                }
            }

            try
            {
                // Everything from here runs inside one transaction on clsDonnee; the finally block
                // below ends it on both the success and the failure path.
                clsDonnee.pvgDemarrerTransaction();

                // First pass writes all test records. It must finish before the second pass,
                // because it stores each ts_codeTest onto the item's transaction data, which the
                // second pass reads.
                foreach (var Objet in Objets)
                {

                    // A fresh, empty clsObjetEnvoi is passed to each write, so the OE_D and OE_X
                    // values set at the top reach the data layer only through clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsTesteleveWSBLL clsTesteleveWSBLL = new clsTesteleveWSBLL();
                    // A new clsTesteleve is filled from the item, with dates converted from text;
                    // fields not assigned here keep their defaults.
                    clsTesteleve clsTesteleve = new clsTesteleve();
                    clsTesteleve.id_test_eleve = Objet.clsTesteleve.id_test_eleve;
                    clsTesteleve.ts_codeTest = Objet.clsTesteleve.ts_codeTest;
                    clsTesteleve.id_utilisateur = Objet.clsTesteleve.id_utilisateur;
                    // Optional dates are parsed only when present, using the fr-FR culture set
                    // above. Text that does not parse throws FormatException, which the general
                    // catch below reports.
                    if (!string.IsNullOrEmpty(Objet.clsTesteleve.te_dateSaisie))
                        clsTesteleve.te_dateSaisie = DateTime.Parse(Objet.clsTesteleve.te_dateSaisie);
                    if (!string.IsNullOrEmpty(Objet.clsTesteleve.te_dateCloture))
                        clsTesteleve.te_dateCloture = DateTime.Parse(Objet.clsTesteleve.te_dateCloture);

                    // The operation type used for the write comes from the clsObjetEnvoi nested in
                    // Objet.clsTesteleve, not from the Objet.clsObjetEnvoi validated above, so
                    // that nested object must also be set.
                    clsTesteleve.TYPEOPERATION = Objet.clsTesteleve.clsObjetEnvoi.TYPEOPERATION;
                    // OR_BOOLEEN, as left by SetValue, gates the copy below. It is then
                    // overwritten by the transaction writes of the second pass.
                    clsObjetRetour.SetValue(true, clsTesteleveWSBLL.pvgMiseajour(clsDonnee, clsTesteleve, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Copies the test code held by the written record onto the transaction
                        // data, linking the transaction stored in the second pass to this test.
                        // When the write reports failure, the transaction keeps the ts_codeTest it
                        // arrived with.
                        Objet.clsCinetpay_transactions.ts_codeTest=clsTesteleve.ts_codeTest;
                    }
                }
                // Second pass writes one transaction record per item. Only here do items enter
                // retour, so an item is returned only when its transaction write reports success.
                foreach (var Objet in Objets)
                {

                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsCinetpay_transactionsWSBLL clsCinetpay_transactionsWSBLL = new clsCinetpay_transactionsWSBLL();
                    // Built the same way as the test record: each field is copied from the item,
                    // and montant and created_at are converted from text.
                    clsCinetpay_transactions clsCinetpay_transactions = new clsCinetpay_transactions();
                    clsCinetpay_transactions.id_cinetrans = Objet.clsCinetpay_transactions.id_cinetrans;
                    clsCinetpay_transactions.id_cinetpay = Objet.clsCinetpay_transactions.id_cinetpay;
                    clsCinetpay_transactions.id_utilisateur = Objet.clsCinetpay_transactions.id_utilisateur;
                    // montant is parsed under fr-FR after dots are turned into commas, so
                    // "1500.50" becomes "1500,50" and is read as 1500.5. A value already written
                    // with a comma is read the same way.
                    if (!string.IsNullOrEmpty(Objet.clsCinetpay_transactions.montant))
                        clsCinetpay_transactions.montant = double.Parse(Objet.clsCinetpay_transactions.montant.Replace(".", ","));
                    clsCinetpay_transactions.transaction_id = Objet.clsCinetpay_transactions.transaction_id;
                    clsCinetpay_transactions.payment_token = Objet.clsCinetpay_transactions.payment_token;
                    clsCinetpay_transactions.payment_url = Objet.clsCinetpay_transactions.payment_url;
                    clsCinetpay_transactions.statuss = Objet.clsCinetpay_transactions.statuss;
                    clsCinetpay_transactions.code = Objet.clsCinetpay_transactions.code;
                    clsCinetpay_transactions.operator_id = Objet.clsCinetpay_transactions.operator_id;
                    clsCinetpay_transactions.cel_phone_num = Objet.clsCinetpay_transactions.cel_phone_num;
                    clsCinetpay_transactions.api_response_id = Objet.clsCinetpay_transactions.api_response_id;
                    clsCinetpay_transactions.id_typeexamen = Objet.clsCinetpay_transactions.id_typeexamen;
                    clsCinetpay_transactions.id_serie = Objet.clsCinetpay_transactions.id_serie;
                    clsCinetpay_transactions.id_matiere = Objet.clsCinetpay_transactions.id_matiere;
                    clsCinetpay_transactions.payment_method = Objet.clsCinetpay_transactions.payment_method;
                    clsCinetpay_transactions.messagess = Objet.clsCinetpay_transactions.messagess;
                    clsCinetpay_transactions.ts_codeTest = Objet.clsCinetpay_transactions.ts_codeTest;
                    clsCinetpay_transactions.id_type_mouvement = Objet.clsCinetpay_transactions.id_type_mouvement;
                    // created_at is optional at this point and parsed with the same day-first
                    // fr-FR rules as the test dates.
                    if (!string.IsNullOrEmpty(Objet.clsCinetpay_transactions.created_at))
                        clsCinetpay_transactions.created_at = DateTime.Parse(Objet.clsCinetpay_transactions.created_at);

                    // As in the first pass, the operation type comes from the clsObjetEnvoi nested
                    // in Objet.clsCinetpay_transactions.
                    clsCinetpay_transactions.TYPEOPERATION = Objet.clsCinetpay_transactions.clsObjetEnvoi.TYPEOPERATION;
                    clsObjetRetour.SetValue(true, clsCinetpay_transactionsWSBLL.pvgMiseajour(clsDonnee, clsCinetpay_transactions, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)

                    {
                        // The input item itself is marked successful and added, so the caller gets
                        // back the same object it sent, now with clsResultat set.
                        Objet.clsResultat = new clsResultat();
                        Objet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        Objet.clsResultat.SL_RESULTAT = "TRUE";
                        Objet.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        retour.Add(Objet);
                        // retour[0] is always the first stored item, so each later success
                        // overwrites its transaction_id. With two items whose writes return "A"
                        // then "B", the returned item carries "B".
                        Transaction_id = clsObjetRetour.OR_STRING;
                        retour[0].transaction_id = Transaction_id;
                    }
                }
                    
            }
            catch (SqlException ex)
            {
                // The error result is inserted at the front of retour, ahead of any items already
                // stored, because the method returns only retour[0]. SL_CODEMESSAGE is left unset.
                blnErreur = true;
                var Resultat = new clsElevesInscription();
                Resultat.clsResultat = new clsResultat();

                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;
       
                retour.Insert(0, Resultat);
            }
            catch (Exception ex)
            {
                // Any other exception, including a date or amount that fails to parse, is reported
                // the same way and also sets blnErreur.
                blnErreur = true;
                var Resultat = new clsElevesInscription();
                Resultat.clsResultat = new clsResultat();

                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;

                retour.Insert(0, Resultat);
            }
            finally
            {
                
                        // The flag is true when the last write reported failure or any exception
                        // was caught. It reflects only the last SetValue and blnErreur, so a
                        // failed test write followed by successful transaction writes passes
                        // false.
                        clsDonnee.pvgTerminerTransaction(!(clsObjetRetour.OR_BOOLEEN) || blnErreur);
                
            }

            // retour is empty when the list had no items or when no transaction write reported
            // success; a GNE0001 result is then returned in place of a stored item. Otherwise only
            // the first entry is returned and any further entries are dropped.
            return retour.Count > 0 ? retour[0] : new clsElevesInscription { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
               /// <summary>
               /// Runs one count query per request and returns every result in request order, so
               /// the list can hold more entries than there were requests. Validation again covers
               /// all requests before the transaction opens and returns a one-entry list on the
               /// first failure. An empty request list yields an empty list.
               /// </summary>
               public List<clsDecompte> pvgChargerDansDataSetDecompte(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();
            // Same settings as in the enrolment method, placed on clsDonnee before any query.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;
            var retour = new List<clsDecompte>();
                        CultureInfo ci = new CultureInfo("fr-FR"); System.Threading.Thread.CurrentThread.CurrentCulture = ci;

            foreach (var Objet in Objets)
            {
                // Only clsObjetEnvoi and a non-empty TYPEOPERATION are required. The TYPEOPERATION
                // value is not used after this check; only OE_PARAM reaches the query.
                if (Objet.clsObjetEnvoi == null)
                {
                    var Resultat = new clsDecompte();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    retour.Add(Resultat);
                    return retour;
                }
                if (string.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    var Resultat = new clsDecompte();
                    Resultat.clsResultat = new clsResultat();

                    Resultat.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Resultat.clsResultat.SL_RESULTAT = "FALSE";
                    Resultat.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    retour.Add(Resultat);
                    return retour;
                }
            }

            try
            {
                // All queries run inside one transaction on clsDonnee, which the finally block
                // ends.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var Objet in Objets)
                {
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsElevesWSBLL clsElevesWSBLL = new clsElevesWSBLL();
                    // Only OE_PARAM is taken from each request; a null OE_PARAM is handed on
                    // unchanged.
                    clsObjetEnvoi.OE_PARAM = Objet.OE_PARAM;

                    // Success is read back from OR_BOOLEEN after SetValue, and the rows come from
                    // OR_DATASET.
                    clsObjetRetour.SetValue(true, clsElevesWSBLL.pvgChargerDansDataSetDecompte(clsDonnee, clsObjetEnvoi),"Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read. A success with no rows
                        // still produces one GNE0280 entry, so two requests where the first
                        // returns one row and the second returns none give a count entry followed
                        // by a GNE0280 entry.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow Row in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var Resultat = new clsDecompte();
                                Resultat.clsResultat = new clsResultat();
                               
                                // The three counts are returned as text. A DBNull cell becomes an
                                // empty string through ToString, and a missing column throws
                                // ArgumentException, which the general catch below reports.
                                Resultat.NOMBREINSCRITCEP=Row["NOMBREINSCRITCEP"].ToString();
                                Resultat.NOMBREINSCRITBPC =Row["NOMBREINSCRITBPC"].ToString();
                                Resultat.NOMBREINSCRITBAC = Row["NOMBREINSCRITBAC"].ToString();
                                Resultat.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Resultat.clsResultat.SL_RESULTAT = "TRUE";
                                Resultat.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                retour.Add(Resultat);

                            }
                        }
                        else
                        {
                            var Resultat = new clsDecompte();
                            Resultat.clsResultat = new clsResultat();

                            Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Resultat.clsResultat.SL_RESULTAT = "FALSE";
                            Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            retour.Add(Resultat);
                        }
                    }
                    else
                    {
                        // A load reported as failed gets the same GNE0280 entry as an empty
                        // result, so the caller cannot tell the two apart by code or message.
                        var Resultat = new clsDecompte();
                        Resultat.clsResultat = new clsResultat();

                        Resultat.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Resultat.clsResultat.SL_RESULTAT = "FALSE";
                        Resultat.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        retour.Add(Resultat);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Unlike the enrolment method, errors are appended after the entries already
                // built, so the caller must scan the list rather than read its first entry. No
                // SL_CODEMESSAGE is set.
                var Resultat = new clsDecompte();
                Resultat.clsResultat = new clsResultat();

                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;

                retour.Add(Resultat);
            }
            catch (Exception ex)
            {
                // Any other exception is appended the same way and also stops the loop.
                var Resultat = new clsDecompte();
                Resultat.clsResultat = new clsResultat();

                Resultat.clsResultat.SL_RESULTAT = "FALSE";
                Resultat.clsResultat.SL_MESSAGE = ex.Message;

                retour.Add(Resultat);
            }
            finally
            {
                // Only OR_BOOLEEN from the last query decides the flag here. No error flag is kept
                // in this method, so an exception raised after a successful load still passes
                // false.
                clsDonnee.pvgTerminerTransaction(!(clsObjetRetour.OR_BOOLEEN));
            }

            // Returns the collected entries; when an exception ended the loop, requests after the
            // failing one have no entry.
            return retour;
        }
    }
}
