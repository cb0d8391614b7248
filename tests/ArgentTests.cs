/*
 * Runs the money tests against the service layer reached through Outils.Services, with a Python
 * stub of the money-transfer API started once for the whole test class through an xUnit class
 * fixture. StubTransfertCinetPay finds the stub script by walking up from the test output folders.
 * It starts the script on port 8090 and blocks until the stub writes its first output line, then
 * kills it when the class is done. Tests reset the stub's balance and read its recorded transfers
 * and balance over HTTP. Movement and balance tests each use fresh random user ids, so rows left
 * by other runs do not enter their sums.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using Newtonsoft.Json.Linq;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using Xunit;

namespace TelnoVex.Tests
{
    /// <summary>Le stand-in de l'API de transfert CinetPay (stubs/cinetpay_transfert_stub.py), lance pour la classe de tests.</summary>
    public class StubTransfertCinetPay : IDisposable
    {
        /// <summary>
        /// Base URL used by Etat and Reinitialiser; its port must match the "8090" argument passed
        /// to the script in the constructor.
        /// </summary>
        private const string vlsAdresse = "http://127.0.0.1:8090";
        /// <summary>
        /// The stub process owned by this fixture; Dispose stops it, and its redirected standard
        /// output is read once in the constructor.
        /// </summary>
        private readonly Process vloProcessus;

        /// <summary>
        /// xUnit builds one instance for ArgentTests through IClassFixture and hands the same stub
        /// to every test of that class, so those tests share its state and reset it themselves.
        /// </summary>
        public StubTransfertCinetPay()
        {
            // Two start folders are tried in order, the assembly's own directory and the AppDomain
            // base directory; Racine runs lazily, so the second is only searched if the first
            // yields null, and if both do the constructor throws before any process is started.
            string vlsRacine = new[] { Path.GetDirectoryName(typeof(StubTransfertCinetPay).Assembly.Location), AppDomain.CurrentDomain.BaseDirectory }
                .Select(Racine).FirstOrDefault(d => d != null) ?? throw new InvalidOperationException("stubs/cinetpay_transfert_stub.py introuvable");
            // WorkingDirectory is set to the found root so the relative script path resolves;
            // UseShellExecute must be false for standard output to be redirected, and the redirect
            // is what lets the next lines wait for the stub's first line.
            vloProcessus = Process.Start(new ProcessStartInfo("python3", "stubs/cinetpay_transfert_stub.py 8090")
            {
                WorkingDirectory = vlsRacine, UseShellExecute = false, RedirectStandardOutput = true
            });
            // Le stub annonce son ecoute une fois le port ouvert
            if (vloProcessus.StandardOutput.ReadLine() == null)
                throw new InvalidOperationException("Le stub CinetPay n'a pas demarre (port 8090 occupe ?)");
        }

        /// <summary>
        /// Returns the first folder, starting with vppDossier itself and then each parent up to the
        /// filesystem root, that holds stubs/cinetpay_transfert_stub.py; the loop ends when Parent
        /// becomes null at the root, and the result is then null.
        /// </summary>
        private static string Racine(string vppDossier)
        {
            for (DirectoryInfo vloDossier = new DirectoryInfo(vppDossier); vloDossier != null; vloDossier = vloDossier.Parent)
                if (File.Exists(Path.Combine(vloDossier.FullName, "stubs", "cinetpay_transfert_stub.py"))) return vloDossier.FullName;
            return null;
        }

        /// <summary>
        /// Fetches /stub/etat and parses it as a JSON object; the tests read its "transferts"
        /// array, whose entries have "amount" and "phone", and its "balance" string.
        /// </summary>
        public JObject Etat() => JObject.Parse(new WebClient().DownloadString(vlsAdresse + "/stub/etat"));

        /// <summary>
        /// Posts to /stub/reset, then sets the balance; vppSolde is placed between quotes in the
        /// JSON body as given, so callers pass plain amounts such as "5000".
        /// </summary>
        public void Reinitialiser(string vppSolde)
        {
            new WebClient().UploadString(vlsAdresse + "/stub/reset", "");
            new WebClient().UploadString(vlsAdresse + "/stub/balance", "{\"amount\": \"" + vppSolde + "\"}");
        }

        /// <summary>
        /// Kills the stub only if it is still running, then waits for it to exit before releasing
        /// the Process object.
        /// </summary>
        public void Dispose()
        {
            if (!vloProcessus.HasExited) vloProcessus.Kill();
            vloProcessus.WaitForExit();
            vloProcessus.Dispose();
        }
    }

    /// <summary>
    /// Money tests: amounts, movement types, movements and balances, payment records, and transfers
    /// driven through the stub fixture.
    /// </summary>
    public class ArgentTests : IClassFixture<StubTransfertCinetPay>
    {
        /// <summary>
        /// Shared by all calls of Utilisateur in the run, so successive ids come from one random
        /// sequence.
        /// </summary>
        private static readonly Random vloHasard = new Random();
        private readonly StubTransfertCinetPay vloStub;

        public ArgentTests(StubTransfertCinetPay vppStub) { vloStub = vppStub; }

        /// <summary>
        /// Returns a random id from 100000000 up to int.MaxValue - 1, so nine or ten digits, used
        /// as a user that has no prior movements.
        /// </summary>
        private static string Utilisateur() => vloHasard.Next(100000000, int.MaxValue).ToString();

        /// <summary>
        /// Records one movement of type "1" for the user with the given debit and credit amounts,
        /// and fails the test through Outils.Reussi if the service result is not a success.
        /// </summary>
        private static void Mouvement(string vppUtilisateur, string vppDebit, string vppCredit) =>
            Outils.Reussi(Outils.Services.pvgMouvement(Outils.Un(new clsMouvement
            {
                clsObjetEnvoi = Outils.Op("0"), id_type_mouvement = "1", libelle_mouvement = "Mouvement de test", id_utilisateur = vppUtilisateur,
                montant_debit_mouvement = vppDebit, montant_credit_mouvement = vppCredit
            })).clsResultat);

        /// <summary>
        /// Asks the service for the user's balance, checks that the call succeeded and returns
        /// SOLDE as the service formats it, with a comma as decimal separator (see the test below).
        /// </summary>
        private static string Solde(string vppUtilisateur)
        {
            clsMouvement vloSolde = Outils.Services.pvgChargerDansDataSetSoldeCompte(Outils.Un(new clsMouvement { clsObjetEnvoi = Outils.Op("0"), id_utilisateur = vppUtilisateur }));
            Outils.Reussi(vloSolde.clsResultat);
            return vloSolde.SOLDE;
        }

        [Fact]
        public void LesMontantsLesTypesDeMouvementEtLesMouvementsSEnregistrent()
        {
            // Montant : creation, modification
            string vlsLibelle = Outils.Unique("Recharge");
            // The label comes from Outils.Unique, which is what lets the Single below pick out
            // this run's row among all amounts.
            clsMontant vloMontant = new clsMontant { clsObjetEnvoi = Outils.Op("0"), libelle_montant = vlsLibelle, top_recharge = "1", top_transfert = "1", top_actif = "1" };
            Outils.Reussi(Outils.Services.pvgMajMontant(Outils.Un(vloMontant)).clsResultat);
            clsMontant vloLu = Outils.Services.pvgListeMontant(Outils.Parametres()).Single(m => m.libelle_montant == vlsLibelle);
            Assert.Equal(("1", "1", "1"), (vloLu.top_recharge, vloLu.top_transfert, vloLu.top_actif));
            // The row read back carries the generated id_montant, so sending it again changes that
            // row rather than adding one.
            vloLu.clsObjetEnvoi = Outils.Op("1");
            vloLu.top_transfert = "0";
            Outils.Reussi(Outils.Services.pvgMajMontant(Outils.Un(vloLu)).clsResultat);
            // Passing id_montant to Parametres narrows the list to this one row, so Single also
            // checks that no duplicate was created.
            Assert.Equal("0", Outils.Services.pvgListeMontant(Outils.Parametres(vloLu.id_montant)).Single().top_transfert);

            // Type de mouvement et son detail
            string vlsType = Outils.Unique("Paiement");
            Outils.Reussi(Outils.Services.pvgMajTypeMouvement(Outils.Un(new clsType_mouvement
            {
                clsObjetEnvoi = Outils.Op("0"), libelle_type_mouvement = vlsType, abreviation_type_mouvement = "PAI"
            })).clsResultat);
            // The new type's id is only known by reading the list back and matching the unique
            // label.
            string vlsIdType = Outils.Services.pvgListeTypeMouvement(Outils.Parametres()).Single(t => t.libelle_type_mouvement == vlsType).id_type_mouvement;
            Outils.Reussi(Outils.Services.pvgMajTypeMouvementDetail(Outils.Un(new clsType_mouvement_detail
            {
                clsObjetEnvoi = Outils.Op("0"), id_type_mouvement = vlsIdType, libelle_type_mouvement_detail = "Paiement d'examen", abreviation_type_mouvement_detail = "PEX"
            })).clsResultat);
            // The second parameter filters details by type; the type was created in this run, so
            // exactly one detail is expected.
            Assert.Equal("Paiement d'examen", Outils.Services.pvgListeTypeMouvementDetail(Outils.Parametres("", vlsIdType)).Single().libelle_type_mouvement_detail);

            // Un mouvement enregistre se retrouve dans le solde
            string vlsUtilisateur = Utilisateur();
            Mouvement(vlsUtilisateur, "0", "1500");
            // A fresh user with a single credit of 1500 and no debit has a balance equal to that
            // credit.
            Assert.Equal("1500", Solde(vlsUtilisateur));
        }

        /// <summary>
        /// Worked example: credits 1000 + 250,5 minus debit 300 give 950,5; the 9999 credited to
        /// the other user must not count, and a user with no movements reads "0".
        /// </summary>
        [Fact]
        public void LeSoldeEstLaSommeDesCreditsMoinsCelleDesDebitsDuSeulUtilisateur()
        {
            string vlsUtilisateur = Utilisateur();
            string vlsAutre = Utilisateur();
            Assert.Equal("0", Solde(vlsUtilisateur));
            Mouvement(vlsUtilisateur, "0", "1000");
            Mouvement(vlsUtilisateur, "0", "250,5");
            Mouvement(vlsUtilisateur, "300", "0");
            Mouvement(vlsAutre, "0", "9999");
            Assert.Equal("950,5", Solde(vlsUtilisateur));
        }

        [Fact]
        public void LesPaiementsCelPayEtCinetPaySEnregistrentAvecLeursMontants()
        {
            string vlsUtilisateur = Utilisateur();
            string vlsBeneficiaire = Utilisateur();

            // Compte CelPay : creation puis modification du solde
            Outils.Reussi(Outils.Services.pvgMajCelpay(Outils.Un(new clsCelpay
            {
                clsObjetEnvoi = Outils.Op("0"), solde = "1500", id_utilisateur = vlsUtilisateur, created_at = Outils.Aujourdhui, updated_at = Outils.Aujourdhui
            })).clsResultat);
            // The second filter is the user id; the user is new, so Single expects exactly the
            // account just created.
            clsCelpay vloCompte = Outils.Services.pvgListeCelpay(Outils.Parametres("", vlsUtilisateur)).Single();
            Assert.Equal("1500", vloCompte.solde);
            vloCompte.clsObjetEnvoi = Outils.Op("1");
            vloCompte.solde = "800";
            Outils.Reussi(Outils.Services.pvgMajCelpay(Outils.Un(vloCompte)).clsResultat);
            // Filtering by id_celpay confirms the update changed the same account to 800.
            Assert.Equal("800", Outils.Services.pvgListeCelpay(Outils.Parametres(vloCompte.id_celpay)).Single().solde);

            // Transfert CelPay entre deux utilisateurs
            Outils.Reussi(Outils.Services.pvgMajCelpayTransactions(Outils.Un(new clsCelpay_transactions
            {
                clsObjetEnvoi = Outils.Op("0"), id_utilisateur_expediteur = vlsUtilisateur, id_utilisateur_beneficiaire = vlsBeneficiaire, montant = "700", created_at = Outils.Aujourdhui
            })).clsResultat);
            // Listing by the beneficiary finds the one transfer of 700 and checks that the sender
            // was recorded.
            clsCelpay_transactions vloTransfert = Outils.Services.pvgListeCelpayTransactions(Outils.Parametres("", vlsBeneficiaire)).Single();
            Assert.Equal(("700", vlsUtilisateur), (vloTransfert.montant, vloTransfert.id_utilisateur_expediteur));

            // Parametres CinetPay, transaction et notification de paiement reussi
            string vlsCle = Outils.Unique("cle");
            Outils.Reussi(Outils.Services.pvgMajCinetpay(Outils.Un(new clsCinetpay
            {
                clsObjetEnvoi = Outils.Op("0"), id_pays = "1", apikey = vlsCle, currency = "XOF", site_id = "445160", customer_country = "CI",
                customer_state = "CI", customer_zip_code = "225"
            })).clsResultat);
            // The new settings row is found by its unique apikey, since other runs leave settings
            // rows behind.
            string vlsCinetpay = Outils.Services.pvgListeCinetpay(Outils.Parametres()).Single(c => c.apikey == vlsCle).id_cinetpay;

            // The response object is kept because its transaction_id is the key used to read the
            // stored transaction back.
            clsCinetpay_transactions vloReponse = Outils.Services.pvgMajCinetpayTransactions(Outils.Un(new clsCinetpay_transactions
            {
                clsObjetEnvoi = Outils.Op("0"), id_cinetpay = vlsCinetpay, id_utilisateur = vlsUtilisateur, id_type_mouvement = "1", montant = "2500",
                transaction_id = Outils.Unique("TR"), payment_token = "jeton", payment_url = "https://checkout.exemple/paiement", statuss = "ACCEPTED",
                code = "00", messagess = "SUCCES", payment_method = "OM", operator_id = "MP220915", api_response_id = "1663", cel_phone_num = "0701020304",
                created_at = Outils.Aujourdhui
            }));
            Outils.Reussi(vloReponse.clsResultat);
            // La reponse porte l'identifiant de la transaction enregistree
            clsCinetpay_transactions vloTransaction = Outils.Services.pvgListeCinetpayTransactions(Outils.Parametres(vloReponse.transaction_id)).Single();
            // Amount, user and status must come back exactly as sent.
            Assert.Equal(("2500", vlsUtilisateur, "ACCEPTED"), (vloTransaction.montant, vloTransaction.id_utilisateur, vloTransaction.statuss));

            // The success record links to the stored transaction both by id_cinetrans and by its
            // transaction_id.
            Outils.Reussi(Outils.Services.pvgMajCinetpaySuccess(Outils.Un(new clsCinetpay_success
            {
                clsObjetEnvoi = Outils.Op("0"), id_cinetrans = vloTransaction.id_cinetrans, id_utilisateur = vlsUtilisateur, id_transaction = vloTransaction.transaction_id,
                montant = "2500", moyen_paiement = "OM", id_operateur = "MP220915", date_paiement = Outils.Aujourdhui, created_at = Outils.Aujourdhui
            })).clsResultat);
            clsCinetpay_success vloSucces = Outils.Services.pvgListeCinetpaySuccess(Outils.Parametres("", vlsUtilisateur)).Single();
            Assert.Equal(("2500", vloTransaction.id_cinetrans), (vloSucces.montant, vloSucces.id_cinetrans));
            // StartsWith accepts any text the service appends after today's date in date_paiement.
            Assert.StartsWith(Outils.Aujourdhui, vloSucces.date_paiement);
        }

        /// <summary>
        /// Builds a transfer order to the same prefix and phone that JetonEtContact registers;
        /// spaces are removed from the unique value before it becomes client_transaction_id.
        /// </summary>
        private static clsCinetpayMoneyContac Ordre(string vppMontant) => new clsCinetpayMoneyContac
        {
            prefix = "225", phone = "0701020304", amount = vppMontant, client_transaction_id = Outils.Unique("TRF").Replace(" ", ""), notify_url = "http://127.0.0.1/notification"
        };

        // Demande un jeton et ajoute le contact beneficiaire des transferts
        private static clsDataToken JetonEtContact()
        {
            // Gets a token from the stub with the fixed test credentials; code "0" and
            // OPERATION_SUCCES are required before the token is used.
            clsCinetpay vloConnexion = Outils.Services.pvgDemendetoken(new clsCinetpaytoken { Apikey = "cle-transfert", Password = "secret" }).Single();
            Assert.Equal(("0", "OPERATION_SUCCES"), (vloConnexion.code, vloConnexion.message));
            clsDataToken vloJeton = new clsDataToken { token = vloConnexion.data.token };
            // Registers the beneficiary under the new token; the response must echo the phone in
            // its single data entry.
            clsDataContact vloContact = Outils.Services.pvgAddContact(Outils.Un(new clsCinetpayContact
            {
                prefix = "225", phone = "0701020304", name = "Kouassi", surname = "Ama", email = "ama@exemple.ci"
            }), vloJeton).Single();
            Assert.Equal("0", vloContact.code);
            Assert.Equal("0701020304", vloContact.data.Single().phone);
            return vloJeton;
        }

        [Fact]
        public void LesTransfertsCinetPayPassentParLeJetonLeContactEtLeSolde()
        {
            // Worked example: start at 5000, transfer 1500 leaves 3500, then send 500 leaves 3000,
            // and the stub must hold both transfers in that order.
            vloStub.Reinitialiser("5000");
            clsDataToken vloJeton = JetonEtContact();
            Assert.Equal("5000", Outils.Services.pvgSOLDE_COMPTE_TRANSFERT_CINET_PAY(vloJeton.token).data.available);

            clsDataTransferts vloTransfert = Outils.Services.pvgAddTransfert(Outils.Un(Ordre("1500")), vloJeton).Single();
            Assert.Equal(("0", "OPERATION_SUCCES"), (vloTransfert.code, vloTransfert.message));
            Assert.Equal("1500", vloTransfert.data.Single().amount);
            Assert.Equal("3500", Outils.Services.pvgSOLDE_COMPTE_TRANSFERT_CINET_PAY(vloJeton.token).data.available);

            // pvgSendMoney returns nothing the test checks, so its effect is verified through the
            // stub's own state.
            Outils.Services.pvgSendMoney(Outils.Un(Ordre("500")), vloJeton);
            JObject vloEtat = vloStub.Etat();
            Assert.Equal(new[] { "1500", "500" }, vloEtat["transferts"].Select(t => (string)t["amount"]));
            Assert.Equal("3000", (string)vloEtat["balance"]);
        }

        /// <summary>
        /// Worked example with a balance of 1000: an order of 1500 sends nothing, an order of
        /// exactly 1000 is sent and leaves 0, so an amount equal to the balance is enough.
        /// </summary>
        [Fact]
        public void LEnvoiDArgentNePartQueSiLeSoldeDuCompteDeTransfertSuffit()
        {
            vloStub.Reinitialiser("1000");
            clsDataToken vloJeton = JetonEtContact();
            Outils.Services.pvgSendMoney(Outils.Un(Ordre("1500")), vloJeton);
            Assert.Empty(vloStub.Etat()["transferts"]);
            Outils.Services.pvgSendMoney(Outils.Un(Ordre("1000")), vloJeton);
            Assert.Equal("1000", (string)vloStub.Etat()["transferts"].Single()["amount"]);
            Assert.Equal("0", (string)vloStub.Etat()["balance"]);

            // L'envoi ajoute lui-meme le beneficiaire comme contact
            vloStub.Reinitialiser("700");
            // After the reset a fresh token is put into the same clsDataToken; JetonEtContact is
            // not called here, so the contact used for the 700 transfer can only have been added
            // by pvgSendMoney.
            vloJeton.token = Outils.Services.pvgDemendetoken(new clsCinetpaytoken { Apikey = "cle-transfert", Password = "secret" }).Single().data.token;
            Outils.Services.pvgSendMoney(Outils.Un(Ordre("700")), vloJeton);
            Assert.Equal("0701020304", (string)vloStub.Etat()["transferts"].Single()["phone"]);
        }
    }
}
