/*
 * Exercises the people side of the service: accounts and login, parents, students, teachers and
 * administrators, reference lists, exam sessions, exams, paid enrolments and the admin and teacher
 * dashboards. Private helpers build complete requests with values from Outils.Unique, and each
 * test finds its own rows in list results by those values, since the database is shared with other
 * runs. Records are then changed and removed through the same Maj calls; removal is checked by a
 * refused login or by the code "GNE0280" in the single result a list returns when nothing matches.
 * Lire reads columns of stored payments straight from the database.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVex.DTO;
using TelnoVex.WSTOOLS;
using Xunit;

namespace TelnoVex.Tests
{
    /// <summary>
    /// No fixture is used; every test creates the sessions, exams and accounts it needs.
    /// </summary>
    public class PersonnesTests
    {
        /// <summary>
        /// Dates are formatted dd/MM/yyyy like the other request dates; exams run from yesterday to
        /// tomorrow so they are open today.
        /// </summary>
        private static readonly string Hier = DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy");
        private static readonly string Demain = DateTime.Today.AddDays(1).ToString("dd/MM/yyyy");

        // Compte tel que le client l'envoie : identifiant et mot de passe uniques
        private static clsUtilisateurs Compte(string vppOperation, string vppIdentifiant, string vppNom = "Kone Awa") => new clsUtilisateurs
        {
            clsObjetEnvoi = Outils.Op(vppOperation), identifiant = vppIdentifiant, nom_prenom = vppNom, date_naissance = "01/01/1990",
            email = "awa@mail.ci", telephone = "0700000000", telephone2 = "0500000000", id_pays = "1", id_ville = "1", quartier = "Cocody",
            genre = "F", mdp = "mdp " + vppIdentifiant, top_user = "1", top_actif = "1", created_at = Outils.Aujourdhui, remember_token = "-", url_photo = "-"
        };

        /// <summary>
        /// Parent request with id_utilisateur_parent "0" and the account nested in clsUtilisateurs;
        /// the service fills the parent id from the created account, and the response returns the
        /// account's identifier and password.
        /// </summary>
        private static clsParents Parent(string vppIdentifiant) => new clsParents
        {
            clsObjetEnvoi = Outils.Op("0"), id_utilisateur_parent = "0", profession = "Comptable", nbre_enfants = "2", clsUtilisateurs = Compte("0", vppIdentifiant)
        };

        /// <summary>Cree un parent et renvoie l'identifiant de son compte.</summary>
        private static string CreerParent() => Outils.Services.pvgMajParents(Outils.Un(Parent(Outils.Unique("P")))).id_utilisateur_parent;

        /// <summary>
        /// Student request with level "3"; vppParent is the parent's account id, or "0" when the
        /// parent is created in the same enrolment request.
        /// </summary>
        private static clsEleves Eleve(string vppParent, string vppNom) => new clsEleves
        {
            clsObjetEnvoi = Outils.Op("0"), id_utilisateur_eleve = "0", id_utilisateur_parent = vppParent, id_enseignement = "1", id_niveau = "3",
            clsUtilisateurs = Compte("0", Outils.Unique("E"), vppNom)
        };

        /// <summary>
        /// Accepted payment by default; vppExamen may stay null, and a non-numeric vppMontant makes
        /// the whole enrolment fail (see InscriptionsDesEleves).
        /// </summary>
        private static clsCinetpay_transactions Paiement(string vppUtilisateur, string vppTransaction, string vppExamen = null, string vppMontant = "2000") => new clsCinetpay_transactions
        {
            clsObjetEnvoi = Outils.Op("0"), id_cinetpay = "1", id_utilisateur = vppUtilisateur, transaction_id = vppTransaction, montant = vppMontant, id_examen = vppExamen,
            payment_token = "jeton", payment_url = "http://paiement", statuss = "ACCEPTED", code = "00", messagess = "SUCCES", payment_method = "OM",
            operator_id = "op", api_response_id = "api", cel_phone_num = "0700000000", created_at = Outils.Aujourdhui
        };

        /// <summary>
        /// Creates an active session with a unique label and returns its code, found by reading the
        /// list back, because the create call's response is not used.
        /// </summary>
        private static string Session()
        {
            string vlsLibelle = Outils.Unique("Session");
            Outils.Services.pvgMajSessionexamen(Outils.Un(new clsSessionexamen { clsObjetEnvoi = Outils.Op("0"), se_actif = "1", se_libellessession = vlsLibelle }));
            return Outils.Services.pvgListeSessionexamen(Outils.Parametres("")).Single(s => s.se_libellessession == vlsLibelle).se_codessission;
        }

        /// <summary>Type d'examen de ce libelle (cree s'il n'existe pas encore).</summary>
        private static string TypeExamen(string vppLibelle)
        {
            // The lookup is called before and after the create, so fixed labels such as "BEPC" or
            // "CEP" reuse one type across runs while unique labels always create a new type; if
            // the create fails, the second lookup returns null and the id access throws.
            Func<clsType_examen> vloTrouver = () => Outils.Services.pvgListeTypeExamen(Outils.Parametres("")).FirstOrDefault(t => t.libelle_typeexamen == vppLibelle);
            if (vloTrouver() == null)
                Outils.Services.pvgMajTypeExamen(Outils.Un(new clsType_examen
                { clsObjetEnvoi = Outils.Op("0"), libelle_typeexamen = vppLibelle, montant = "2000", pourcentage = "10", top_actif = "1" }));
            return vloTrouver().id_typeexamen;
        }

        /// <summary>
        /// Creates an active exam in the given session and type, dated Hier to Demain, with fixed
        /// level and series ids, asserts TRUE and returns its id found by the unique title.
        /// </summary>
        private static string Examen(string vppSession, string vppType)
        {
            string vlsTitre = Outils.Unique("Examen");
            Assert.Equal("TRUE", Outils.Services.pvgMajExamen(Outils.Un(new clsExamen
            {
                clsObjetEnvoi = Outils.Op("0"), id_utilisateur = "1", se_codessission = vppSession, id_pays = "1", id_typeexamen = vppType, titre = vlsTitre,
                description = "Examen", date_debut = Hier, date_fin = Demain, id_niveau = "900003", id_serie = "900002", montant = "2000", duree = "180",
                point_total = "20", top_actif = "1", created_at = Outils.Aujourdhui
            })).clsResultat.SL_RESULTAT);
            return Outils.Services.pvgListeExamen(Outils.Parametres("")).Single(e => e.titre == vlsTitre).id_examen;
        }

        /// <summary>
        /// Enrols a user id in an exam and asserts TRUE; the tests pass fixed ids such as "910001"
        /// that no helper creates as accounts.
        /// </summary>
        private static void Inscrire(string vppExamen, string vppEleve) =>
            Assert.Equal("TRUE", Outils.Services.pvgMajExamenEleve(Outils.Un(new clsExamen_eleve
            { clsObjetEnvoi = Outils.Op("0"), id_examen = vppExamen, id_utilisateur = vppEleve, top_compo = "0", created_at = Outils.Aujourdhui })).clsResultat.SL_RESULTAT);

        /// <summary>Inscription a un test payee, sans creation de compte.</summary>
        private static clsElevesInscription InscriptionTest(string vppTest, string vppEleve, string vppTransaction, string vppMontant = "2000") =>
            Outils.Services.pvgMajElevesInscriptionTestSansCreationCompte(Outils.Un(new clsElevesInscription
            {
                clsObjetEnvoi = Outils.Op("0"),
                clsEleves = new clsEleves { clsUtilisateurs = new clsUtilisateurs() },
                clsTesteleve = new clsTesteleve
                { clsObjetEnvoi = Outils.Op("0"), id_test_eleve = "0", ts_codeTest = vppTest, id_utilisateur = vppEleve, te_dateSaisie = Outils.Aujourdhui, te_dateCloture = Demain },
                clsCinetpay_transactions = Paiement(vppEleve, vppTransaction, null, vppMontant)
            }));

        /// <summary>
        /// Runs a single-value query inside its own clsDonnee transaction, ended with false once
        /// the value is read; it is used to read the id_examen and ts_codetest columns of stored
        /// payments.
        /// </summary>
        private static string Lire(string vppRequete, params object[] vppValeurs)
        {
            clsDonnee vloDonnee = new clsDonnee();
            vloDonnee.pvgDemarrerTransaction();
            string vlsValeur = vloDonnee.pvgExecuterRequeteValeur(vppRequete, vppValeurs);
            vloDonnee.pvgTerminerTransaction(false);
            return vlsValeur;
        }

        /// <summary>
        /// Follows one account through creation, listing, login by identifier and password, login
        /// by internal id, a failed login, an update and a deletion.
        /// </summary>
        [Fact]
        public void UtilisateursEtConnexion()
        {
            string vlsIdentifiant = Outils.Unique("U");
            Assert.Equal("TRUE", Outils.Services.pvgMajUtilisateurs(Outils.Un(Compte("0", vlsIdentifiant))).clsResultat.SL_RESULTAT);
            clsUtilisateurs vloUtilisateur = Outils.Services.pvgListeUtilisateurs(Outils.Parametres("")).Single(u => u.identifiant == vlsIdentifiant);
            Assert.Equal("Kone Awa", vloUtilisateur.nom_prenom);
            // The list call returns accounts without their password.
            Assert.Null(vloUtilisateur.mdp);

            // Connexion par identifiant et mot de passe, puis par l'identifiant interne
            clsUtilisateurs vloConnecte = Outils.Services.pvgLogin(Outils.Parametres(vlsIdentifiant, "mdp " + vlsIdentifiant)).Single();
            Assert.Equal("TRUE", vloConnecte.clsResultat.SL_RESULTAT);
            Assert.Equal(vloUtilisateur.id_utilisateur, vloConnecte.id_utilisateur);
            Assert.Equal(vlsIdentifiant, Outils.Services.pvgLoginID(Outils.Parametres(vloUtilisateur.id_utilisateur)).Single().identifiant);
            // A wrong password comes back as a result object carrying the code GNE0280, not as an
            // exception or an empty list.
            Assert.Equal("GNE0280", Outils.Services.pvgLogin(Outils.Parametres(vlsIdentifiant, "faux")).Single().clsResultat.SL_CODEMESSAGE);

            // Modification, puis suppression : la connexion est alors refusee
            clsUtilisateurs vloModifie = Compte("1", vlsIdentifiant, "Kone Awa Marie");
            vloModifie.id_utilisateur = vloUtilisateur.id_utilisateur;
            Assert.Equal("TRUE", Outils.Services.pvgMajUtilisateurs(Outils.Un(vloModifie)).clsResultat.SL_RESULTAT);
            Assert.Equal("Kone Awa Marie", Outils.Services.pvgListeUtilisateurs(Outils.Parametres(vloUtilisateur.id_utilisateur)).Single().nom_prenom);
            // The modified request, which already carries the id, is sent again for deletion;
            // afterwards the same credentials that worked above are refused.
            vloModifie.clsObjetEnvoi = Outils.Op("2");
            Assert.Equal("TRUE", Outils.Services.pvgMajUtilisateurs(Outils.Un(vloModifie)).clsResultat.SL_RESULTAT);
            Assert.Equal("FALSE", Outils.Services.pvgLogin(Outils.Parametres(vlsIdentifiant, "mdp " + vlsIdentifiant)).Single().clsResultat.SL_RESULTAT);
        }

        /// <summary>
        /// Checks that a login only succeeds when identifier and password belong to the same
        /// account.
        /// </summary>
        [Fact]
        public void LaConnexionExigeLeCoupleIdentifiantMotDePasse()
        {
            string vlsIdentifiant = Outils.Unique("U");
            Outils.Services.pvgMajUtilisateurs(Outils.Un(Compte("0", vlsIdentifiant)));
            string vlsAutre = Outils.Unique("U");
            Outils.Services.pvgMajUtilisateurs(Outils.Un(Compte("0", vlsAutre)));

            // Le mot de passe d'un autre compte, un identifiant inconnu, un mot de passe vide : refuses
            foreach (string[] vlsCouple in new[] { new[] { vlsIdentifiant, "mdp " + vlsAutre }, new[] { Outils.Unique("Inconnu"), "mdp " + vlsIdentifiant }, new[] { vlsIdentifiant, "" } })
            {
                // Each of the three refused pairs must give the same code and the same message, so
                // the answer does not show which half was wrong.
                clsUtilisateurs vloRefus = Outils.Services.pvgLogin(Outils.Parametres(vlsCouple)).Single();
                Assert.Equal("GNE0280", vloRefus.clsResultat.SL_CODEMESSAGE);
                Assert.Equal("Login ou mot de passe invalide !!!", vloRefus.clsResultat.SL_MESSAGE);
            }
            // An unknown internal id is refused with the same code as a bad password.
            Assert.Equal("GNE0280", Outils.Services.pvgLoginID(Outils.Parametres("999999999")).Single().clsResultat.SL_CODEMESSAGE);
        }

        /// <summary>
        /// Parents, then parent statuses, then genders, each created, changed and removed, plus a
        /// check of the user type list.
        /// </summary>
        [Fact]
        public void ParentsStatutsEtGenres()
        {
            // Parent : son compte est cree d'abord, le parent le reprend ; la reponse rend identifiant et mot de passe
            string vlsIdentifiant = Outils.Unique("P");
            // Compte sends top_user "1", but the test expects the stored parent account to read
            // "4", the code that the last line of this test ties to the "Parent" user type.
            clsParents vloReponse = Outils.Services.pvgMajParents(Outils.Un(Parent(vlsIdentifiant)));
            Assert.Equal("TRUE", vloReponse.clsResultat.SL_RESULTAT);
            Assert.Equal(vlsIdentifiant, vloReponse.clsUtilisateurs.identifiant);
            Assert.Equal("mdp " + vlsIdentifiant, vloReponse.clsUtilisateurs.mdp);
            clsParents vloParent = Outils.Services.pvgListeParents(Outils.Parametres("")).Single(p => p.id_utilisateur_parent == vloReponse.id_utilisateur_parent);
            Assert.Equal(("Comptable", "2", "4"), (vloParent.profession, vloParent.nbre_enfants, vloParent.clsUtilisateurs.top_user));
            Assert.Equal(vlsIdentifiant, vloParent.clsUtilisateurs.identifiant);

            clsParents vloModifie = Parent(vlsIdentifiant);
            vloModifie.clsObjetEnvoi = Outils.Op("1");
            // An update needs both the parent row id and the account id on the nested account; the
            // nested account is sent with its own update operation.
            vloModifie.id_parent = vloParent.id_parent;
            vloModifie.profession = "Medecin";
            vloModifie.clsUtilisateurs = Compte("1", vlsIdentifiant);
            vloModifie.clsUtilisateurs.id_utilisateur = vloParent.id_utilisateur_parent;
            Assert.Equal("TRUE", Outils.Services.pvgMajParents(Outils.Un(vloModifie)).clsResultat.SL_RESULTAT);
            Assert.Equal("Medecin", Outils.Services.pvgListeParents(Outils.Parametres(vloParent.id_parent)).Single().profession);
            // Deletion is set on both the parent and its nested account, and the list must then no
            // longer hold the parent.
            vloModifie.clsObjetEnvoi = Outils.Op("2");
            vloModifie.clsUtilisateurs.clsObjetEnvoi = Outils.Op("2");
            Assert.Equal("TRUE", Outils.Services.pvgMajParents(Outils.Un(vloModifie)).clsResultat.SL_RESULTAT);
            Assert.DoesNotContain(Outils.Services.pvgListeParents(Outils.Parametres("")), p => p.id_parent == vloParent.id_parent);

            // Statut de parent : cree, modifie, supprime
            string vlsStatut = Outils.Unique("Tuteur");
            Assert.Equal("TRUE", Outils.Services.pvgMajStatutParent(Outils.Un(new clsStatutparent { clsObjetEnvoi = Outils.Op("0"), Libelle_statutparent = vlsStatut })).clsResultat.SL_RESULTAT);
            string vlsCodeStatut = Outils.Services.pvgListeStatutParent(Outils.Parametres("")).Single(s => s.Libelle_statutparent == vlsStatut).Code_statutparent;
            Assert.Equal("TRUE", Outils.Services.pvgMajStatutParent(Outils.Un(new clsStatutparent
            { clsObjetEnvoi = Outils.Op("1"), Code_statutparent = vlsCodeStatut, Libelle_statutparent = vlsStatut + " legal" })).clsResultat.SL_RESULTAT);
            Assert.Contains(Outils.Services.pvgListeStatutParentCombo(Outils.Parametres("")), s => s.Libelle_statutparent == vlsStatut + " legal");
            // The result of this deletion is not asserted; the check is that the status code no
            // longer appears in the list.
            Outils.Services.pvgMajStatutParent(Outils.Un(new clsStatutparent { clsObjetEnvoi = Outils.Op("2"), Code_statutparent = vlsCodeStatut }));
            Assert.DoesNotContain(Outils.Services.pvgListeStatutParent(Outils.Parametres("")), s => s.Code_statutparent == vlsCodeStatut);

            // Genre : cree, modifie, supprime ; les types d'utilisateur sont ceux du schema
            string vlsGenre = Outils.Unique("Genre");
            Assert.Equal("TRUE", Outils.Services.pvgMajGenre(Outils.Un(new clsGenre { clsObjetEnvoi = Outils.Op("0"), LibelleGenre = vlsGenre })).clsResultat.SL_RESULTAT);
            string vlsCodeGenre = Outils.Services.pvgListeGenre(Outils.Parametres("")).Single(g => g.LibelleGenre == vlsGenre).CodeGenre;
            // The update result is not asserted either; the combo list must show the same code
            // with the new label.
            Outils.Services.pvgMajGenre(Outils.Un(new clsGenre { clsObjetEnvoi = Outils.Op("1"), CodeGenre = vlsCodeGenre, LibelleGenre = vlsGenre + " bis" }));
            Assert.Contains(Outils.Services.pvgListeGenreCombo(Outils.Parametres("")), g => g.CodeGenre == vlsCodeGenre && g.LibelleGenre == vlsGenre + " bis");
            Assert.Equal("TRUE", Outils.Services.pvgMajGenre(Outils.Un(new clsGenre { clsObjetEnvoi = Outils.Op("2"), CodeGenre = vlsCodeGenre })).clsResultat.SL_RESULTAT);
            Assert.DoesNotContain(Outils.Services.pvgListeGenre(Outils.Parametres("")), g => g.CodeGenre == vlsCodeGenre);
            // Type code "4" must be labelled "Parent", which is the value parent accounts were
            // expected to carry above.
            Assert.Equal("Parent", Outils.Services.pvgListeTypeUtilisateurCombo(Outils.Parametres("")).Single(t => t.Tu_codeTypeutilisateur == "4").Tu_LibelleTypeUtilisateur);
        }

        /// <summary>
        /// Two students under one parent and one under another; listing by the first parent must
        /// return only its two.
        /// </summary>
        [Fact]
        public void ElevesEtElevesDUnParent()
        {
            string vlsParent = CreerParent();
            clsEleves vloReponse = Outils.Services.pvgMajEleves(Outils.Un(Eleve(vlsParent, "Kone Ali")));
            Assert.Equal("TRUE", vloReponse.clsResultat.SL_RESULTAT);
            Outils.Services.pvgMajEleves(Outils.Un(Eleve(vlsParent, "Kone Fatou")));
            Outils.Services.pvgMajEleves(Outils.Un(Eleve(CreerParent(), "Autre enfant")));

            // Les eleves du parent, avec leur compte (type eleve)
            List<clsEleves> vloEnfants = Outils.Services.pvgListeElevesSelonParent(Outils.Parametres(vlsParent));
            // Assert.Equal on sequences is order sensitive, so the two names must come back in the
            // order they were created.
            Assert.Equal(new[] { "Kone Ali", "Kone Fatou" }, vloEnfants.Select(e => e.clsUtilisateurs.nom_prenom));
            clsEleves vloEleve = Outils.Services.pvgListeEleves(Outils.Parametres(vloEnfants[0].id_eleve)).Single();
            // The student keeps its account id and level "3", and its account is expected to carry
            // type "2".
            Assert.Equal((vloReponse.id_utilisateur_eleve, "3", "2"), (vloEleve.id_utilisateur_eleve, vloEleve.id_niveau, vloEleve.clsUtilisateurs.top_user));

            // Suppression de l'eleve et de son compte
            clsEleves vloSuppression = Eleve(vlsParent, "Kone Ali");
            vloSuppression.clsObjetEnvoi = Outils.Op("2");
            vloSuppression.id_eleve = vloEleve.id_eleve;
            vloSuppression.id_utilisateur_eleve = vloEleve.id_utilisateur_eleve;
            vloSuppression.clsUtilisateurs.clsObjetEnvoi = Outils.Op("2");
            vloSuppression.clsUtilisateurs.id_utilisateur = vloEleve.id_utilisateur_eleve;
            Assert.Equal("TRUE", Outils.Services.pvgMajEleves(Outils.Un(vloSuppression)).clsResultat.SL_RESULTAT);
            Assert.Equal("Kone Fatou", Outils.Services.pvgListeElevesSelonParent(Outils.Parametres(vlsParent)).Single().clsUtilisateurs.nom_prenom);
            // Once the student's account is deleted, login by its internal id is refused.
            Assert.Equal("GNE0280", Outils.Services.pvgLoginID(Outils.Parametres(vloEleve.id_utilisateur_eleve)).Single().clsResultat.SL_CODEMESSAGE);
        }

        /// <summary>
        /// Worked example: student 910001 is in two CEP-type exams and 910002 in one, giving 2 for
        /// CEP; 910003 in BEPC gives 1, and 910004 in BAC gives 1; the contest entry and 910006,
        /// enrolled in a BEPC exam of another session, must not be counted.
        /// </summary>
        [Fact]
        public void LeDecompteCompteLesElevesInscritsParTypeDExamenDansLaSession()
        {
            string vlsSession = Session();
            // "CEP" and "BEPC" are fixed labels shared with other runs, while the others are new
            // types each time.
            string vlsCep = Examen(vlsSession, TypeExamen(Outils.Unique("CEPE"))), vlsAutreCep = Examen(vlsSession, TypeExamen("CEP"));
            string vlsBepc = Examen(vlsSession, TypeExamen("BEPC")), vlsBac = Examen(vlsSession, TypeExamen(Outils.Unique("BAC")));
            string vlsConcours = Examen(vlsSession, TypeExamen(Outils.Unique("Concours")));
            // Un eleve inscrit a deux examens CEP ne compte qu'une fois ; le concours n'est pas compte
            Inscrire(vlsCep, "910001"); Inscrire(vlsAutreCep, "910001"); Inscrire(vlsCep, "910002");
            Inscrire(vlsBepc, "910003"); Inscrire(vlsBac, "910004"); Inscrire(vlsConcours, "910005");
            // Une inscription d'une autre session n'est pas comptee
            Inscrire(Examen(Session(), TypeExamen("BEPC")), "910006");

            clsDecompte vloDecompte = Outils.Services.pvgChargerDansDataSetDecompte(Outils.Parametres(vlsSession)).Single();
            Assert.Equal("TRUE", vloDecompte.clsResultat.SL_RESULTAT);
            Assert.Equal(("2", "1", "1"), (vloDecompte.NOMBREINSCRITCEP, vloDecompte.NOMBREINSCRITBPC, vloDecompte.NOMBREINSCRITBAC));
        }

        /// <summary>
        /// Enrolment with account creation, several enrolments in one request, their full removal,
        /// enrolment of an existing student without creating accounts and its withdrawal, then paid
        /// test enrolments including a refused payment.
        /// </summary>
        [Fact]
        public void InscriptionsDesEleves()
        {
            string vlsExamen = Examen(Session(), TypeExamen("BEPC"));

            // Avec creation des comptes : parent, puis eleve rattache au parent, puis inscription et paiement au nom de l'eleve
            string vlsParent = Outils.Unique("P"), vlsEleve = Outils.Unique("E"), vlsTransaction = Outils.Unique("T");
            // One request creates the parent account, the student account tied to it, the exam
            // entry and the payment; the student's parent and the payment's user are sent as "0",
            // and the checks below show they end up pointing at the new accounts.
            clsElevesInscription vloReponse = Outils.Services.pvgMajElevesInscription(Outils.Un(new clsElevesInscription
            {
                clsObjetEnvoi = Outils.Op("0"),
                clsParents = Parent(vlsParent),
                clsEleves = Eleve("0", "Kone Ali"),
                clsExamen_eleve = new clsExamen_eleve { clsObjetEnvoi = Outils.Op("0"), id_examen = vlsExamen, top_compo = "0", created_at = Outils.Aujourdhui },
                clsCinetpay_transactions = Paiement("0", vlsTransaction, vlsExamen)
            }));
            Assert.Equal("TRUE", vloReponse.clsResultat.SL_RESULTAT);
            // The parent account id is only known by logging in with the identifier and password
            // that Parent built.
            string vlsCompteParent = Outils.Services.pvgLogin(Outils.Parametres(vlsParent, "mdp " + vlsParent)).Single().id_utilisateur;
            // nbre_enfants is the "2" that Parent sends, not a count of the students created.
            Assert.Equal("2", Outils.Services.pvgListeParents(Outils.Parametres("")).Single(p => p.id_utilisateur_parent == vlsCompteParent).nbre_enfants);
            clsEleves vloEleve = Outils.Services.pvgListeElevesSelonParent(Outils.Parametres(vlsCompteParent)).Single();
            Assert.Equal("Kone Ali", vloEleve.clsUtilisateurs.nom_prenom);
            // Le niveau de l'eleve revient a la connexion
            Assert.Equal("3", Outils.Services.pvgLoginID(Outils.Parametres(vloEleve.id_utilisateur_eleve)).Single().id_niveau);
            Assert.Equal(vlsExamen, Outils.Services.pvgListeExamenEleve(Outils.Parametres("", "", vloEleve.id_utilisateur_eleve)).Single().id_examen);
            clsCinetpay_transactions vloPaiement = Outils.Services.pvgListeCinetpayTransactions(Outils.Parametres("", vloEleve.id_utilisateur_eleve)).Single();
            // The response's transaction_id carries the stored payment's id_cinetrans, while the
            // payment keeps the client transaction id that was sent.
            Assert.Equal((vloReponse.transaction_id, vlsTransaction), (vloPaiement.id_cinetrans, vloPaiement.transaction_id));
            // The exam id sent with the payment is read from the database to prove it was stored
            // on the payment row.
            Assert.Equal(vlsExamen, Lire("SELECT id_examen FROM cinetpay_transactions WHERE id_cinetrans::text = @p0", vloPaiement.id_cinetrans));
            Assert.Equal(vloEleve.id_utilisateur_eleve, Outils.Services.pvgChargerDansDataSetListCandidats(Outils.Parametres(vlsExamen, "")).Single().id_utilisateur);

            // Deux inscriptions d'un envoi : chaque eleve a son parent, son inscription et son paiement
            string[] vlsParents = { Outils.Unique("P"), Outils.Unique("P") };
            // Two enrolments in one call; only the overall result is checked here, and each parent
            // is then checked separately in the loop.
            Outils.Reussi(Outils.Services.pvgMajElevesInscription(vlsParents.Select(p => new clsElevesInscription
            {
                clsObjetEnvoi = Outils.Op("0"), clsParents = Parent(p), clsEleves = Eleve("0", "Kone " + p),
                clsExamen_eleve = new clsExamen_eleve { clsObjetEnvoi = Outils.Op("0"), id_examen = vlsExamen, top_compo = "0", created_at = Outils.Aujourdhui },
                clsCinetpay_transactions = Paiement("0", Outils.Unique("T"), vlsExamen)
            }).ToList()).clsResultat);
            foreach (string vlsP in vlsParents)
            {
                // Each parent's account is found again by logging in with the credentials that
                // Parent built.
                string vlsCompte = Outils.Services.pvgLogin(Outils.Parametres(vlsP, "mdp " + vlsP)).Single().id_utilisateur;
                clsEleves vloEnfant = Outils.Services.pvgListeElevesSelonParent(Outils.Parametres(vlsCompte)).Single();
                Assert.Equal("Kone " + vlsP, vloEnfant.clsUtilisateurs.nom_prenom);
                clsExamen_eleve vloEntree = Outils.Services.pvgListeExamenEleve(Outils.Parametres("", "", vloEnfant.id_utilisateur_eleve)).Single();
                clsCinetpay_transactions vloPaye = Outils.Services.pvgListeCinetpayTransactions(Outils.Parametres("", vloEnfant.id_utilisateur_eleve)).Single();
                Assert.Equal(vlsExamen, vloEntree.id_examen);

                // Suppression de l'inscription entiere, les dates et le montant laisses vides
                Outils.Reussi(Outils.Services.pvgMajElevesInscription(Outils.Un(new clsElevesInscription
                {
                    clsObjetEnvoi = Outils.Op("2"),
                    clsParents = new clsParents { clsObjetEnvoi = Outils.Op("2"), id_parent = Outils.Services.pvgListeParents(Outils.Parametres("")).Single(x => x.id_utilisateur_parent == vlsCompte).id_parent,
                        clsUtilisateurs = new clsUtilisateurs { clsObjetEnvoi = Outils.Op("2"), id_utilisateur = vlsCompte } },
                    clsEleves = new clsEleves { clsObjetEnvoi = Outils.Op("2"), id_eleve = vloEnfant.id_eleve,
                        clsUtilisateurs = new clsUtilisateurs { clsObjetEnvoi = Outils.Op("2"), id_utilisateur = vloEnfant.id_utilisateur_eleve } },
                    clsExamen_eleve = new clsExamen_eleve { clsObjetEnvoi = Outils.Op("2"), id_examen_eleve = vloEntree.id_examen_eleve },
                    clsCinetpay_transactions = new clsCinetpay_transactions { clsObjetEnvoi = Outils.Op("2"), id_cinetrans = vloPaye.id_cinetrans, id_type_mouvement = "1" }
                })).clsResultat);
                // After removal the parent's login is refused and the student's payments are gone.
                Assert.Equal("FALSE", Outils.Services.pvgLogin(Outils.Parametres(vlsP, "mdp " + vlsP)).Single().clsResultat.SL_RESULTAT);
                Assert.Equal("GNE0280", Outils.Services.pvgListeCinetpayTransactions(Outils.Parametres("", vloEnfant.id_utilisateur_eleve)).Single().clsResultat.SL_CODEMESSAGE);
            }

            // Sans creation de compte : l'eleve existant s'inscrit a l'examen et paie
            string vlsCandidat = vloEleve.id_utilisateur_eleve;
            // A new exam in a new session, so the existing student has no earlier entry in it.
            string vlsExamen2 = Examen(Session(), TypeExamen("BEPC"));
            clsElevesInscription vloInscription = new clsElevesInscription
            {
                clsObjetEnvoi = Outils.Op("0"),
                clsEleves = new clsEleves { clsObjetEnvoi = Outils.Op("0"), id_utilisateur_eleve = vlsCandidat, id_enseignement = "1", id_niveau = "3", clsUtilisateurs = Compte("0", vlsEleve) },
                clsExamen_eleve = new clsExamen_eleve { clsObjetEnvoi = Outils.Op("0"), id_examen = vlsExamen2, id_utilisateur = vlsCandidat, top_compo = "0", created_at = Outils.Aujourdhui },
                clsCinetpay_transactions = Paiement(vlsCandidat, Outils.Unique("T"))
            };
            // The existing student's account id is used as the payment user and exam entry user;
            // the response again returns the payment id in transaction_id.
            vloReponse = Outils.Services.pvgMajElevesInscriptionSansCreationCompte(Outils.Un(vloInscription));
            Assert.Equal("TRUE", vloReponse.clsResultat.SL_RESULTAT);
            Assert.Equal(vlsCandidat, Outils.Services.pvgListeExamenEleve(Outils.Parametres("", vlsExamen2, "")).Single().id_utilisateur);
            Assert.Equal(vlsCandidat, Outils.Services.pvgListeCinetpayTransactions(Outils.Parametres(vloReponse.transaction_id, "")).Single().id_utilisateur);
            // puis s'en retire, les dates et le montant laisses vides
            vloInscription.clsObjetEnvoi = vloInscription.clsExamen_eleve.clsObjetEnvoi = vloInscription.clsCinetpay_transactions.clsObjetEnvoi = Outils.Op("2");
            // The withdrawal reuses the same request with the student, exam entry and payment ids
            // filled in and dates and amount set to null; the exam then has no entry left.
            vloInscription.clsEleves.id_eleve = vloEleve.id_eleve;
            vloInscription.clsEleves.clsUtilisateurs.id_utilisateur = vlsCandidat;
            vloInscription.clsExamen_eleve.id_examen_eleve = Outils.Services.pvgListeExamenEleve(Outils.Parametres("", vlsExamen2, "")).Single().id_examen_eleve;
            vloInscription.clsExamen_eleve.created_at = vloInscription.clsCinetpay_transactions.created_at = vloInscription.clsCinetpay_transactions.montant = null;
            vloInscription.clsCinetpay_transactions.id_cinetrans = vloReponse.transaction_id;
            Outils.Reussi(Outils.Services.pvgMajElevesInscriptionSansCreationCompte(Outils.Un(vloInscription)).clsResultat);
            Assert.Equal("GNE0280", Outils.Services.pvgListeExamenEleve(Outils.Parametres("", vlsExamen2, "")).Single().clsResultat.SL_CODEMESSAGE);

            // Inscription a un test : la transaction porte le code du test achete
            string vlsTest = new Random(Guid.NewGuid().GetHashCode()).Next(100000000, 999999999).ToString();
            // The test code is a random nine-digit number, from a Random seeded by a Guid hash so
            // that instances created close together do not share a seed; the student is not
            // re-created.
            vloReponse = InscriptionTest(vlsTest, vlsCandidat, Outils.Unique("T"));
            Assert.Equal("TRUE", vloReponse.clsResultat.SL_RESULTAT);
            Assert.Equal(vlsCandidat, Outils.Services.pvgListeTestEleve(Outils.Parametres("", vlsTest, "")).Single().id_utilisateur);
            // The stored payment's ts_codetest must equal the code of the test bought.
            Assert.Equal(vlsTest, Lire("SELECT ts_codetest FROM cinetpay_transactions WHERE id_cinetrans::text = @p0", vloReponse.transaction_id));

            // Un paiement au montant illisible fait revenir l'inscription en erreur, et le test n'est pas acquis
            string vlsTestRefuse = new Random(Guid.NewGuid().GetHashCode()).Next(100000000, 999999999).ToString();
            // A montant of "deux mille" makes the service answer FALSE, and the test entry must
            // not be kept.
            Assert.Equal("FALSE", InscriptionTest(vlsTestRefuse, vlsCandidat, Outils.Unique("T"), "deux mille").clsResultat.SL_RESULTAT);
            Assert.Equal("GNE0280", Outils.Services.pvgListeTestEleve(Outils.Parametres("", vlsTestRefuse, "")).Single().clsResultat.SL_CODEMESSAGE);
        }

        /// <summary>
        /// Creates a teacher, checks the listings and the admin dashboard count, then makes that
        /// teacher an administrator, changes the privileges and removes them.
        /// </summary>
        [Fact]
        public void EnseignantsAdministrateursEtTableauDeBordAdmin()
        {
            // The teacher total is read before the creation; the +1 check below assumes no other
            // teacher is created between the two reads.
            int vliEnseignants = int.Parse(Outils.Services.pvgChargerDansDataSetTableauDeBordAdmine(Outils.Parametres("")).Single().TOTALENSEIGNANT);
            string vlsIdentifiant = Outils.Unique("Prof");
            clsEnseignants vloReponse = Outils.Services.pvgMajEnseignants(Outils.Un(new clsEnseignants
            {
                clsObjetEnvoi = Outils.Op("0"), id_utilisateur_enseignant = "0", id_enseignement = "1", id_matiere = "2", etablissement = "Lycee classique",
                id_experience = "1", id_typepiece = "1", num_piece = "CI0001", date_delivrance_piece = "01/01/2020", date_expiration_piece = "01/01/2030",
                fichier_piece = "piece.pdf", fichier_cv = "cv.pdf", top_infos_perso = "1", top_piece = "1", top_cv = "1", top_diplome = "0", top_profil = "1",
                top_publication = "0", clsUtilisateurs = Compte("0", vlsIdentifiant, "Yao Paul")
            }));
            Assert.Equal(("TRUE", vlsIdentifiant), (vloReponse.clsResultat.SL_RESULTAT, vloReponse.clsUtilisateurs.identifiant));
            clsEnseignants vloEnseignant = Outils.Services.pvgListeEnseignants(Outils.Parametres("")).Single(e => e.id_utilisateur_enseignant == vloReponse.id_utilisateur_enseignant);
            // The teacher's account is expected to carry type "3" even though Compte sends "1".
            Assert.Equal(("Lycee classique", "Yao Paul", "3"), (vloEnseignant.etablissement, vloEnseignant.clsUtilisateurs.nom_prenom, vloEnseignant.clsUtilisateurs.top_user));
            Assert.Contains(Outils.Services.pvgListeEnseignantsCombo(Outils.Parametres("")), e => e.id_enseignant == vloEnseignant.id_enseignant);
            Assert.Equal(vliEnseignants + 1, int.Parse(Outils.Services.pvgChargerDansDataSetTableauDeBordAdmine(Outils.Parametres("")).Single().TOTALENSEIGNANT));

            // L'enseignant devient administrateur, ses privileges changent, puis il est retire
            string vlsCompte = vloReponse.id_utilisateur_enseignant;
            // The administrator row points at the teacher's account id, so no new account is
            // needed.
            Assert.Equal("TRUE", Outils.Services.pvgMajAdministrateurs(Outils.Un(new clsAdministrateurs
            { clsObjetEnvoi = Outils.Op("0"), privilèges = "lecture", id_utilisateur = vlsCompte })).clsResultat.SL_RESULTAT);
            clsAdministrateurs vloAdmin = Outils.Services.pvgListeAdministrateurs(Outils.Parametres("")).Single(a => a.id_utilisateur == vlsCompte);
            Assert.Equal("lecture", vloAdmin.privilèges);
            Outils.Services.pvgMajAdministrateurs(Outils.Un(new clsAdministrateurs
            { clsObjetEnvoi = Outils.Op("1"), id_admin = vloAdmin.id_admin, privilèges = "tout", id_utilisateur = vlsCompte }));
            Assert.Equal("tout", Outils.Services.pvgListeAdministrateurs(Outils.Parametres(vloAdmin.id_admin)).Single().privilèges);
            Assert.Equal("TRUE", Outils.Services.pvgMajAdministrateurs(Outils.Un(new clsAdministrateurs
            { clsObjetEnvoi = Outils.Op("2"), id_admin = vloAdmin.id_admin })).clsResultat.SL_RESULTAT);
            Assert.DoesNotContain(Outils.Services.pvgListeAdministrateurs(Outils.Parametres("")), a => a.id_admin == vloAdmin.id_admin);
        }

        /// <summary>
        /// Worked example: a random teacher id starts with no tests; one test published yesterday
        /// and one to be published tomorrow give 1 published, two purchases of the published one
        /// give 2 sold, and the subject and copy counts stay 0.
        /// </summary>
        [Fact]
        public void LeTableauDeBordDeLEnseignantCompteSesTestsPubliesEtVendus()
        {
            string vlsEnseignant = new Random(Guid.NewGuid().GetHashCode()).Next(100000000, 999999999).ToString();
            // Creates a test for this teacher with the given publication date and returns its
            // code, found in the list filtered by the same level, subject and series ("3", "1",
            // "2").
            Func<string, string> vloCreerTest = vppPublication =>
            {
                string vlsLibelle = Outils.Unique("Test");
                Assert.Equal("TRUE", Outils.Services.pvgMajTest(Outils.Un(new clsTest
                {
                    clsObjetEnvoi = Outils.Op("0"), id_niveau = "3", id_matiere = "1", id_serie = "2", id_utilisateur = vlsEnseignant, ts_libelleTest = vlsLibelle,
                    ts_datePublication = vppPublication, ts_ordreAffichage = "1", ts_points = "20", ts_statutTest = "1", ts_descriptionTest = "Test",
                    ts_prix = "500", ts_nbrequestin = "10", ts_duree = "30"
                })).clsResultat.SL_RESULTAT);
                return Outils.Services.pvgListeTest(Outils.Parametres("", "3", "1", "2")).Single(t => t.ts_libelleTest == vlsLibelle).ts_codeTest;
            };
            string vlsPublie = vloCreerTest(Hier);
            vloCreerTest(Demain);
            // Deux achats du test publie
            InscriptionTest(vlsPublie, "920001", Outils.Unique("T"));
            InscriptionTest(vlsPublie, "920002", Outils.Unique("T"));

            clsTableaudeBords vloTableau = Outils.Services.pvgChargerDansDataSetTableauDeBordEnseignant(Outils.Parametres(vlsEnseignant)).Single();
            Assert.Equal("TRUE", vloTableau.clsResultat.SL_RESULTAT);
            Assert.Equal(("1", "2", "0", "0"), (vloTableau.TOTALTESTPUBLIES, vloTableau.TOTALTESTVENDUS, vloTableau.TOTALTESTSUJETPUBLIES, vloTableau.TOTALCOPIESACORRIGER));
        }
    }
}
