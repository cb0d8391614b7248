/*
 * Integration tests drive the exam services the way a client would: each step writes through a
 * pvgMaj call, expects SL_RESULTAT "TRUE", then reads the rows back through the matching list call
 * and compares fields. Private helpers build the DTOs and create sessions, exams, subjects and
 * questions. Each helper returns the new id by finding the row it just wrote through a label made
 * unique by Outils.Unique. Student ids are random, so lookups with Single only match what the
 * current test wrote. A session must exist before its exam, and an exam before its subjects and
 * registrations. A subject must exist before its copies and questions.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVex.DTO;
using TelnoVex.WSTOOLS;
using Xunit;

namespace TelnoVex.Tests
{
    public class ExamensTests
    {
        /// <summary>
        /// Formatted dd/MM/yyyy like Outils.Aujourdhui. Both values are computed once when the
        /// class loads. Yesterday and tomorrow give a window that contains today, which the "in
        /// progress" listing is expected to match.
        /// </summary>
        private static readonly string Hier = DateTime.Today.AddDays(-1).ToString("dd/MM/yyyy");
        private static readonly string Demain = DateTime.Today.AddDays(1).ToString("dd/MM/yyyy");

        // Identifiant d'eleve propre a chaque test (les tables ne sont pas videes)
        private static string Eleve() => new Random(Guid.NewGuid().GetHashCode()).Next(100000000, 999999999).ToString();

        // Type, niveau et series des examens de ces tests : hors des identifiants que les autres tests creent
        private const string TypeExamen = "900001", Niveau = "900003", Serie = "900002", AutreSerie = "900009";

        /// <summary>
        /// Creates an active session under the given label, then lists every session (empty
        /// parameter) and returns the code of the one carrying that label. Single throws if the
        /// label is missing or repeated, which is why callers pass an Outils.Unique label.
        /// </summary>
        private static string Session(string vppLibelle)
        {
            Assert.Equal("TRUE", Outils.Services.pvgMajSessionexamen(Outils.Un(new clsSessionexamen
            { clsObjetEnvoi = Outils.Op("0"), se_actif = "1", se_libellessession = vppLibelle })).clsResultat.SL_RESULTAT);
            return Outils.Services.pvgListeSessionexamen(Outils.Parametres("")).Single(s => s.se_libellessession == vppLibelle).se_codessission;
        }

        /// <summary>
        /// Fixed fields come from the class constants, so the in-progress filters in the tests can
        /// match on Niveau, Serie and TypeExamen. The amount "2000" is checked after the read-back.
        /// </summary>
        private static clsExamen Examen(string vppSession, string vppTitre, string vppDebut, string vppFin) => new clsExamen
        {
            clsObjetEnvoi = Outils.Op("0"), id_utilisateur = "1", se_codessission = vppSession, id_pays = "1", id_typeexamen = TypeExamen,
            titre = vppTitre, description = "Examen blanc", date_debut = vppDebut, date_fin = vppFin, id_niveau = Niveau, id_serie = Serie,
            montant = "2000", duree = "180", point_total = "20", top_actif = "1", created_at = Outils.Aujourdhui
        };

        /// <summary>
        /// The title must be unique: the id is recovered by listing all exams and matching on titre
        /// with Single.
        /// </summary>
        private static string CreerExamen(string vppSession, string vppTitre, string vppDebut, string vppFin)
        {
            Assert.Equal("TRUE", Outils.Services.pvgMajExamen(Outils.Un(Examen(vppSession, vppTitre, vppDebut, vppFin))).clsResultat.SL_RESULTAT);
            return Outils.Services.pvgListeExamen(Outils.Parametres("")).Single(e => e.titre == vppTitre).id_examen;
        }

        /// <summary>
        /// Points and coefficient are parameters because the report-card test weights subjects by
        /// Re_Coefficient over point_total. Publication is today and closing is tomorrow.
        /// </summary>
        private static clsSujets Sujet(string vppExamen, string vppTitre, string vppSerie, string vppPoints, string vppCoefficient) => new clsSujets
        {
            clsObjetEnvoi = Outils.Op("0"), id_utilisateur = "1", id_typesujet = "1", id_examen = vppExamen, titre = vppTitre,
            description = "Epreuve", texte_sujet = "Traiter les exercices", id_niveau = Niveau, id_serie = vppSerie, id_matiere = "1",
            duree = "120", point_total = vppPoints, date_mel = Outils.Aujourdhui, top_actif = "1", created_at = Outils.Aujourdhui,
            SU_PUBLICATION = Outils.Aujourdhui, SU_CLOTURE = Demain, su_media = "sujet.pdf", Re_Coefficient = vppCoefficient
        };

        /// <summary>
        /// Subjects are listed by exam id, passed as the second parameter, and then matched on the
        /// unique title. With an empty exam id, the lookup relies only on the title being unique.
        /// </summary>
        private static string CreerSujet(string vppExamen, string vppTitre, string vppSerie = Serie, string vppPoints = "20", string vppCoefficient = "1")
        {
            Assert.Equal("TRUE", Outils.Services.pvgMajSujets(Outils.Un(Sujet(vppExamen, vppTitre, vppSerie, vppPoints, vppCoefficient))).clsResultat.SL_RESULTAT);
            return Outils.Services.pvgListeSujets(Outils.Parametres("", vppExamen, "")).Single(s => s.titre == vppTitre).id_sujet;
        }

        /// <summary>
        /// Registers the student with top_compo "0". The first test later updates that flag to "1".
        /// </summary>
        private static void Inscrire(string vppExamen, string vppEleve) =>
            Assert.Equal("TRUE", Outils.Services.pvgMajExamenEleve(Outils.Un(new clsExamen_eleve
            { clsObjetEnvoi = Outils.Op("0"), id_examen = vppExamen, id_utilisateur = vppEleve, top_compo = "0", created_at = Outils.Aujourdhui }))
                .clsResultat.SL_RESULTAT);

        /// <summary>
        /// The operation code is a parameter because the same DTO serves for submission ("0"),
        /// correction ("4") and deletion ("2") in these tests.
        /// </summary>
        private static clsSujetsreponse Copie(string vppOperation, string vppSujet, string vppEleve, string vppNote) => new clsSujetsreponse
        {
            clsObjetEnvoi = Outils.Op(vppOperation), id_sujet = vppSujet, id_utilisateur = vppEleve, Re_media = "copie.pdf",
            Re_date = Outils.Aujourdhui, Re_Note = vppNote, id_mention = "1"
        };

        /// <summary>Copie rendue puis corrigee : renvoie l'identifiant de la copie.</summary>
        private static string CopieCorrigee(string vppSujet, string vppEleve, string vppNote)
        {
            // The submission result is not asserted; the copy id is read from Re_Idreponse on the
            // returned object, and the correction depends on it.
            string vlsCopie = Outils.Services.pvgMajSujetReponse(Outils.Un(Copie("0", vppSujet, vppEleve, "0"))).Re_Idreponse;
            // The correction must carry the submitted copy's id and a corrector id. Without
            // Re_Idreponse, the operation "4" call would not be tied to the copy written just
            // above.
            clsSujetsreponse vloCorrection = Copie("4", vppSujet, vppEleve, vppNote);
            vloCorrection.Re_Idreponse = vlsCopie;
            vloCorrection.id_utilisateurCorrecteur = "7";
            Assert.Equal("TRUE", Outils.Services.pvgMajSujetReponse(Outils.Un(vloCorrection)).clsResultat.SL_RESULTAT);
            return vlsCopie;
        }

        /// <summary>
        /// Every question is worth 10 points. The report-card test relies on this to turn 6 points
        /// obtained into 12 out of 20. Questions are listed by subject, passed as the third
        /// parameter.
        /// </summary>
        private static string CreerQuestion(string vppSujet, string vppLibelle)
        {
            Assert.Equal("TRUE", Outils.Services.pvgMajQuestions(Outils.Un(new clsQuestions
            {
                clsObjetEnvoi = Outils.Op("0"), id_sujet = vppSujet, libelle = vppLibelle, type_question = "1", points = "10",
                explications = "Voir le cours", reponse_attendue = "B", created_at = Outils.Aujourdhui
            })).clsResultat.SL_RESULTAT);
            return Outils.Services.pvgListeQuestions(Outils.Parametres("", "", vppSujet)).Single(q => q.libelle == vppLibelle).id_question;
        }

        /// <summary>
        /// The status passes through unchanged. The tests give "1" to the proposition whose text
        /// matches the answer "B" or "Vrai".
        /// </summary>
        private static clsQuestionspropositionreponse Proposition(string vppQuestion, string vppTexte, string vppOrdre, string vppStatut) =>
            new clsQuestionspropositionreponse
            { clsObjetEnvoi = Outils.Op("0"), id_question = vppQuestion, pr_proposition_reponse = vppTexte, pr_numeroordre = vppOrdre, pr_statut = vppStatut };

        /// <summary>
        /// libelle_reponse is always "B". Only the points obtained vary, and the report card reads
        /// them.
        /// </summary>
        private static clsQuestions_reponses Reponse(string vppQuestion, string vppEleve, string vppPoints) => new clsQuestions_reponses
        {
            clsObjetEnvoi = Outils.Op("0"), id_question = vppQuestion, id_utilisateur = vppEleve, libelle_reponse = "B",
            points_obtenus = vppPoints, observations = "RAS", created_at = Outils.Aujourdhui
        };

        [Fact]
        public void SessionsExamensInscriptionsEtCandidats()
        {
            // Creates the session, then resends it with operation "1" and se_actif "0". The read
            // by code must show the session as inactive.
            string vlsLibelle = Outils.Unique("Session");
            string vlsSession = Session(vlsLibelle);
            Assert.Equal("TRUE", Outils.Services.pvgMajSessionexamen(Outils.Un(new clsSessionexamen
            { clsObjetEnvoi = Outils.Op("1"), se_codessission = vlsSession, se_actif = "0", se_libellessession = vlsLibelle })).clsResultat.SL_RESULTAT);
            Assert.Equal("0", Outils.Services.pvgListeSessionexamen(Outils.Parametres(vlsSession)).Single().se_actif);

            // Examen de la session, en cours
            string vlsTitre = Outils.Unique("Examen");
            string vlsExamen = CreerExamen(vlsSession, vlsTitre, Hier, Demain);
            clsExamen vloExamen = Outils.Services.pvgListeExamen(Outils.Parametres(vlsExamen)).Single();
            Assert.Equal(vlsLibelle, vloExamen.se_libellessession);
            Assert.Equal("2000", vloExamen.montant);
            // Filter order is level, series, exam type. The exam is expected to be listed as in
            // progress even though its session was just set inactive.
            Assert.Contains(Outils.Services.pvgListeExamenEncours(Outils.Parametres(Niveau, Serie, TypeExamen)), e => e.id_examen == vlsExamen);

            // Inscription d'un eleve, modifiee puis supprimee
            string vlsEleve = Eleve();
            Inscrire(vlsExamen, vlsEleve);
            // Lists registrations by exam id (second parameter). Single holds because the exam is
            // new.
            clsExamen_eleve vloInscription = Outils.Services.pvgListeExamenEleve(Outils.Parametres("", vlsExamen, "")).Single();
            Assert.Equal(vlsEleve, vloInscription.id_utilisateur);
            // The row as returned by the list is sent back with operation "1". The changed
            // top_compo must then be read back.
            vloInscription.clsObjetEnvoi = Outils.Op("1");
            vloInscription.top_compo = "1";
            Assert.Equal("TRUE", Outils.Services.pvgMajExamenEleve(Outils.Un(vloInscription)).clsResultat.SL_RESULTAT);
            Assert.Equal("1", Outils.Services.pvgListeExamenEleve(Outils.Parametres("", vlsExamen, "")).Single().top_compo);

            // Candidat : l'eleve inscrit avec son paiement
            string vlsCandidat = Eleve();
            // One call carries the student, the user account data, the exam registration and a
            // payment row. After it, the exam has two registrations: vlsEleve and vlsCandidat.
            clsElevesInscription vloInscrit = Outils.Services.pvgMajElevesInscriptionSansCreationCompte(Outils.Un(new clsElevesInscription
            {
                clsObjetEnvoi = Outils.Op("0"),
                clsEleves = new clsEleves
                {
                    clsObjetEnvoi = Outils.Op("0"), id_utilisateur_eleve = vlsCandidat, id_enseignement = "1", id_niveau = "3",
                    clsUtilisateurs = new clsUtilisateurs
                    { identifiant = vlsCandidat, nom_prenom = "Kone Awa", date_naissance = "01/01/2008", telephone = "0700000000", telephone2 = "-", remember_token = "-" }
                },
                clsExamen_eleve = new clsExamen_eleve
                { clsObjetEnvoi = Outils.Op("0"), id_examen = vlsExamen, id_utilisateur = vlsCandidat, top_compo = "0", created_at = Outils.Aujourdhui },
                clsCinetpay_transactions = new clsCinetpay_transactions
                {
                    clsObjetEnvoi = Outils.Op("0"), id_cinetpay = "1", id_utilisateur = vlsCandidat, transaction_id = Outils.Unique("T"), montant = "2000",
                    payment_token = "jeton", payment_url = "http://paiement", statuss = "PENDING", code = "00", messagess = "SUCCES",
                    payment_method = "OM", operator_id = "op", api_response_id = "api", cel_phone_num = "0700000000", id_examen = vlsExamen,
                    id_serie = Serie, created_at = Outils.Aujourdhui
                }
            }));
            Outils.Reussi(vloInscrit.clsResultat);
            // Le paiement accepte, mis a jour tel que la liste le rend, garde l'examen paye
            clsCinetpay_transactions vloPaiement = Outils.Services.pvgListeCinetpayTransactions(Outils.Parametres(vloInscrit.transaction_id)).Single();
            // The listed payment row is resent as an update with status ACCEPTED. The candidate
            // query below must report that status.
            vloPaiement.clsObjetEnvoi = Outils.Op("1");
            vloPaiement.id_type_mouvement = "1";
            vloPaiement.statuss = "ACCEPTED";
            Outils.Reussi(Outils.Services.pvgMajCinetpayTransactions(Outils.Un(vloPaiement)).clsResultat);
            // Single expects only the paying student among the candidates, although vlsEleve is
            // also registered at this point.
            clsCandidats vloCandidat = Outils.Services.pvgChargerDansDataSetListCandidats(Outils.Parametres(vlsExamen, "")).Single();
            Assert.Equal(vlsCandidat, vloCandidat.id_utilisateur);
            Assert.Equal(vlsTitre, vloCandidat.titreExamen);
            Assert.Equal(vlsLibelle, vloCandidat.se_libellessession);
            Assert.Equal("ACCEPTED", vloCandidat.statutPaiement);

            // Deletes the first student's registration with operation "2". Only the candidate's
            // registration must remain.
            vloInscription.clsObjetEnvoi = Outils.Op("2");
            Assert.Equal("TRUE", Outils.Services.pvgMajExamenEleve(Outils.Un(vloInscription)).clsResultat.SL_RESULTAT);
            Assert.Equal(vlsCandidat, Outils.Services.pvgListeExamenEleve(Outils.Parametres("", vlsExamen, "")).Single().id_utilisateur);
        }

        [Fact]
        public void LesExamensEnCoursSontEntreLeDebutEtLaFin()
        {
            string vlsSession = Session(Outils.Unique("Session"));
            // Three exams with windows that are current, already ended and not yet started. Only
            // the first should appear in the unfiltered in-progress list.
            string vlsEnCours = CreerExamen(vlsSession, Outils.Unique("En cours"), Hier, Demain);
            string vlsTermine = CreerExamen(vlsSession, Outils.Unique("Termine"), "01/01/2020", Hier);
            string vlsAVenir = CreerExamen(vlsSession, Outils.Unique("A venir"), Demain, "31/12/2099");

            List<clsExamen> vloEnCours = Outils.Services.pvgListeExamenEncours(Outils.Parametres("", "", ""));
            Assert.Contains(vloEnCours, e => e.id_examen == vlsEnCours);
            Assert.DoesNotContain(vloEnCours, e => e.id_examen == vlsTermine || e.id_examen == vlsAVenir);
            // Filtre sur la serie
            Assert.DoesNotContain(Outils.Services.pvgListeExamenEncours(Outils.Parametres(Niveau, AutreSerie, "")), e => e.id_examen == vlsEnCours);
        }

        [Fact]
        public void LeBulletinCalculeMoyenneEtRangDesInscrits()
        {
            string vlsSession = Session(Outils.Unique("Session"));
            string vlsExamen = CreerExamen(vlsSession, Outils.Unique("Bulletin"), Hier, Demain);
            // Sujet sur 20 coefficient 2, sujet sur 10 coefficient 1, et un sujet d'une autre serie (hors bulletin)
            string vlsSujet1 = CreerSujet(vlsExamen, Outils.Unique("Francais"), Serie, "20", "2");
            string vlsSujet2 = CreerSujet(vlsExamen, Outils.Unique("Maths"), Serie, "10", "1");
            // If this 0 mark counted with coefficient 1, the first student's mean would be 42 / 4
            // = 10.5 instead of 14.
            string vlsAutreSerie = CreerSujet(vlsExamen, Outils.Unique("Philo"), AutreSerie, "20", "1");
            // The question belongs to the 10-point subject, so that subject's mark comes from
            // question points rather than from a corrected copy.
            string vlsQuestion = CreerQuestion(vlsSujet2, Outils.Unique("Question"));

            string vlsPremier = Eleve(), vlsSecond = Eleve();
            // The second student never answers the question, so the 10-point subject counts as 0
            // for them.
            Inscrire(vlsExamen, vlsPremier);
            Inscrire(vlsExamen, vlsSecond);
            // Premier : 15/20 (copie corrigee) et 6/10 (points des questions) ; second : 10/20 et absent au sujet sur 10
            CopieCorrigee(vlsSujet1, vlsPremier, "15");
            CopieCorrigee(vlsAutreSerie, vlsPremier, "0");
            Assert.Equal("TRUE", Outils.Services.pvgMajReponse(Outils.Un(Reponse(vlsQuestion, vlsPremier, "6"))).clsResultat.SL_RESULTAT);
            CopieCorrigee(vlsSujet1, vlsSecond, "10");

            // The report card is generated for one exam, session, level and series. Subjects of
            // other series fall outside it.
            Assert.Equal("TRUE", Outils.Services.pvgMajGenererBulletin(Outils.Un(new clsExamen
            { clsObjetEnvoi = Outils.Op("0"), id_examen = vlsExamen, id_utilisateur = "1", se_codessission = vlsSession, id_niveau = Niveau, id_serie = Serie }))
                .clsResultat.SL_RESULTAT);

            // Moyenne sur 20 : (15 x 2 + 12 x 1) / 3 = 14 ; (10 x 2 + 0) / 3 = 6,67
            clsDonnee vloDonnee = new clsDonnee();
            // Results are read straight from examen_eleve because total_points, moyenne and rang
            // are only checked as stored columns. id_examen is cast to text to compare with the
            // string parameter. ToDictionary throws if a student has more than one row for the
            // exam.
            vloDonnee.pvgDemarrerTransaction();
            var vloResultats = vloDonnee.pvgExecuterRequete(
                "SELECT id_utilisateur, total_points, moyenne, rang FROM examen_eleve WHERE id_examen::text = @p0", vlsExamen).Tables[0].Rows
                .Cast<System.Data.DataRow>().ToDictionary(r => r["id_utilisateur"].ToString());
            vloDonnee.pvgTerminerTransaction(false);
            // The casts require moyenne and total_points to come back as decimal and rang as int.
            // 6.67 is 20 / 3 = 6.666... rounded to two places. Rank follows the mean: 14 before
            // 6.67.
            Assert.Equal(14m, (decimal)vloResultats[vlsPremier]["moyenne"]);
            Assert.Equal(36m, (decimal)vloResultats[vlsPremier]["total_points"]);
            Assert.Equal(1, (int)vloResultats[vlsPremier]["rang"]);
            Assert.Equal(6.67m, (decimal)vloResultats[vlsSecond]["moyenne"]);
            Assert.Equal(2, (int)vloResultats[vlsSecond]["rang"]);
        }

        [Fact]
        public void SujetsAchatsEtSujetsDesEleves()
        {
            string vlsExamen = CreerExamen(Session(Outils.Unique("Session")), Outils.Unique("Examen"), Hier, Demain);
            string vlsTitre = Outils.Unique("Sujet");
            string vlsSujet = CreerSujet(vlsExamen, vlsTitre);
            // A second DTO reuses the exam with a new title, 40 points and coefficient 3. Given
            // the existing id and operation "1", it updates the subject instead of creating one.
            clsSujets vloSujet = Sujet(vlsExamen, vlsTitre + " corrige", Serie, "40", "3");
            vloSujet.clsObjetEnvoi = Outils.Op("1");
            vloSujet.id_sujet = vlsSujet;
            Assert.Equal("TRUE", Outils.Services.pvgMajSujets(Outils.Un(vloSujet)).clsResultat.SL_RESULTAT);
            clsSujets vloLu = Outils.Services.pvgListeSujets(Outils.Parametres(vlsSujet, "", "")).Single();
            Assert.Equal(vlsTitre + " corrige", vloLu.titre);
            Assert.Equal("40", vloLu.point_total);
            Assert.Equal("3", vloLu.Re_Coefficient);

            // Achat du sujet
            string vlsEleve = Eleve();
            // The percentage uses a decimal comma and is expected back unchanged as text.
            Assert.Equal("TRUE", Outils.Services.pvgMajAchatSujets(Outils.Un(new clsAchat_sujets
            { clsObjetEnvoi = Outils.Op("0"), id_sujet = vlsSujet, id_utilisateur = vlsEleve, montant = "500", pourcentage = "7,5", quantite = "2", created_at = Outils.Aujourdhui }))
                .clsResultat.SL_RESULTAT);
            clsAchat_sujets vloAchat = Outils.Services.pvgListeAchatSujets(Outils.Parametres("", vlsSujet, vlsEleve)).Single();
            Assert.Equal(("500", "7,5", "2"), (vloAchat.montant, vloAchat.pourcentage, vloAchat.quantite));
            // L'achat tel que la liste le rend, decimale a virgule comprise, repasse par la modification
            vloAchat.clsObjetEnvoi = Outils.Op("1");
            Outils.Reussi(Outils.Services.pvgMajAchatSujets(Outils.Un(vloAchat)).clsResultat);
            Assert.Equal("7,5", Outils.Services.pvgListeAchatSujets(Outils.Parametres("", vlsSujet, vlsEleve)).Single().pourcentage);

            // Sujet attribue a l'eleve, puis retire
            Assert.Equal("TRUE", Outils.Services.pvgMajSujetsEleves(Outils.Un(new clsSujets_eleves
            { clsObjetEnvoi = Outils.Op("0"), id_sujet = vlsSujet, id_utilisateur = vlsEleve, top_compo = "0", created_at = Outils.Aujourdhui })).clsResultat.SL_RESULTAT);
            clsSujets_eleves vloSujetEleve = Outils.Services.pvgListeSujetsEleves(Outils.Parametres("", vlsSujet, "")).Single();
            Assert.Equal(vlsEleve, vloSujetEleve.id_utilisateur);
            // After the deletion, the listing by subject is still expected to return one row, but
            // with a null id_sujet_eleve.
            vloSujetEleve.clsObjetEnvoi = Outils.Op("2");
            Assert.Equal("TRUE", Outils.Services.pvgMajSujetsEleves(Outils.Un(vloSujetEleve)).clsResultat.SL_RESULTAT);
            Assert.Null(Outils.Services.pvgListeSujetsEleves(Outils.Parametres("", vlsSujet, "")).Single().id_sujet_eleve);

            // L'epreuve n'est donnee qu'aux eleves inscrits a l'examen
            Inscrire(vlsExamen, vlsEleve);
            // Epreuve is queried by exam and student (first and third parameters). The returned
            // media path is prefixed with "Documents/", while the stored value is just the file
            // name.
            clsSujets vloEpreuve = Outils.Services.pvgChargerDansDataSetEpreuve(Outils.Parametres(vlsExamen, "", vlsEleve)).Single();
            Assert.Equal(vlsSujet, vloEpreuve.id_sujet);
            Assert.Equal("Documents/sujet.pdf", vloEpreuve.su_media);
            // A fresh random student, not registered, must not receive the subject.
            Assert.DoesNotContain(Outils.Services.pvgChargerDansDataSetEpreuve(Outils.Parametres(vlsExamen, "", Eleve())), s => s.id_sujet == vlsSujet);

            // vloSujet still holds the subject id set above, so operation "2" deletes that
            // subject.
            vloSujet.clsObjetEnvoi = Outils.Op("2");
            Assert.Equal("TRUE", Outils.Services.pvgMajSujets(Outils.Un(vloSujet)).clsResultat.SL_RESULTAT);
            Assert.DoesNotContain(Outils.Services.pvgListeSujets(Outils.Parametres("", vlsExamen, "")), s => s.id_sujet == vlsSujet);
        }

        [Fact]
        public void CopiesDesElevesEtLeurCorrection()
        {
            string vlsExamen = CreerExamen(Session(Outils.Unique("Session")), Outils.Unique("Examen"), Hier, Demain);
            string vlsSujet = CreerSujet(vlsExamen, Outils.Unique("Sujet"));
            string vlsEleve = Eleve();

            // Copie rendue : elle est a corriger, avec le sujet et la copie
            string vlsCopie = Outils.Services.pvgMajSujetReponse(Outils.Un(Copie("0", vlsSujet, vlsEleve, "0"))).Re_Idreponse;
            clsSujetsreponse vloLue = Outils.Services.pvgListeSujetReponse(Outils.Parametres("", vlsSujet, vlsEleve)).Single();
            Assert.Equal(vlsCopie, vloLue.Re_Idreponse);
            Assert.Equal("copie.pdf", vloLue.Re_media);
            // The to-be-corrected listing, filtered by exam and subject, returns the copy joined
            // to its subject, with both media paths prefixed by "Documents/".
            clsSujets vloACorriger = Outils.Services.pvgChargerDansDataSetEpreuveACorriger(Outils.Parametres(vlsExamen, vlsSujet, "")).Single();
            Assert.Equal(vlsCopie, vloACorriger.Re_Idreponse);
            Assert.Equal(vlsEleve, vloACorriger.id_utilisateur);
            Assert.Equal("Documents/sujet.pdf", vloACorriger.su_media);
            Assert.Equal("Documents/copie.pdf", vloACorriger.Re_media);

            // Correction : correcteur, note, mention
            clsSujetsreponse vloCorrection = Copie("4", vlsSujet, vlsEleve, "13.5");
            vloCorrection.Re_Idreponse = vlsCopie;
            vloCorrection.id_utilisateurCorrecteur = "7";
            vloCorrection.id_mention = "2";
            Assert.Equal("TRUE", Outils.Services.pvgMajSujetReponse(Outils.Un(vloCorrection)).clsResultat.SL_RESULTAT);
            // The copy is now read by its own id, in the first parameter position.
            vloLue = Outils.Services.pvgListeSujetReponse(Outils.Parametres(vlsCopie)).Single();
            Assert.Equal("7", vloLue.id_utilisateurCorrecteur);
            Assert.Equal("2", vloLue.id_mention);
            Assert.Equal("13,5", Outils.Services.pvgChargerDansDataSetEpreuveACorriger(Outils.Parametres("", vlsSujet, vlsEleve)).Single().Re_Note);

            // Deleting reuses the correction DTO, which carries the copy id.
            vloCorrection.clsObjetEnvoi = Outils.Op("2");
            Assert.Equal("TRUE", Outils.Services.pvgMajSujetReponse(Outils.Un(vloCorrection)).clsResultat.SL_RESULTAT);
            Assert.DoesNotContain(Outils.Services.pvgListeSujetReponse(Outils.Parametres("", vlsSujet, "")), c => c.Re_Idreponse == vlsCopie);
        }

        [Fact]
        public void BanqueDeQuestionsPropositionsEtReponses()
        {
            // The subject is created with an empty exam id. CreerSujet then finds it only through
            // its unique title.
            string vlsSujet = CreerSujet("", Outils.Unique("Sujet"));
            string vlsLibelle = Outils.Unique("Question");
            string vlsQuestion = CreerQuestion(vlsSujet, vlsLibelle);
            // This DTO sets no reponse_attendue. The test checks only the changed label and
            // points.
            clsQuestions vloModifiee = new clsQuestions
            {
                clsObjetEnvoi = Outils.Op("1"), id_question = vlsQuestion, id_sujet = vlsSujet, libelle = vlsLibelle + " ?", type_question = "1",
                points = "5", explications = "Voir le cours", created_at = Outils.Aujourdhui
            };
            Assert.Equal("TRUE", Outils.Services.pvgMajQuestions(Outils.Un(vloModifiee)).clsResultat.SL_RESULTAT);
            clsQuestions vloQuestion = Outils.Services.pvgListeQuestionsUnitaire(Outils.Parametres(vlsQuestion)).Single();
            Assert.Equal(vlsLibelle + " ?", vloQuestion.libelle);
            Assert.Equal("5", vloQuestion.points);

            // Propositions de la question
            Assert.Equal("TRUE", Outils.Services.pvgMajPropositionReponse(new List<clsQuestionspropositionreponse>
            { Proposition(vlsQuestion, "A", "1", "0"), Proposition(vlsQuestion, "B", "2", "1") }).clsResultat.SL_RESULTAT);
            List<clsQuestionspropositionreponse> vloPropositions = Outils.Services.pvgListePropositionReponse(Outils.Parametres(vlsQuestion, ""));
            Assert.Equal(new[] { "A", "B" }, vloPropositions.Select(p => p.pr_proposition_reponse));

            // Reponse de l'eleve et son choix
            string vlsEleve = Eleve();
            Assert.Equal("TRUE", Outils.Services.pvgMajReponse(Outils.Un(Reponse(vlsQuestion, vlsEleve, "5"))).clsResultat.SL_RESULTAT);
            clsQuestions_reponses vloReponse = Outils.Services.pvgListeReponse(Outils.Parametres("", "", vlsQuestion, vlsEleve)).Single();
            Assert.Equal("B", vloReponse.libelle_reponse);
            // Links the student's answer (id_qr) to the second proposition through its pr_index.
            Assert.Equal("TRUE", Outils.Services.pvgMajReponseDetail(Outils.Un(new clsQuestionspropositionreponseeleve
            { clsObjetEnvoi = Outils.Op("0"), id_qr = vloReponse.id_qr, pr_index = vloPropositions[1].pr_index, re_statut = "1" })).clsResultat.SL_RESULTAT);
            Assert.Equal(vloPropositions[1].pr_index, Outils.Services.pvgListeReponseDetail(Outils.Parametres(vloReponse.id_qr)).Single().pr_index);

            vloModifiee.clsObjetEnvoi = Outils.Op("2");
            Assert.Equal("TRUE", Outils.Services.pvgMajQuestions(Outils.Un(vloModifiee)).clsResultat.SL_RESULTAT);
            Assert.DoesNotContain(Outils.Services.pvgListeQuestions(Outils.Parametres("", "", vlsSujet)), q => q.id_question == vlsQuestion);
        }

        [Fact]
        public void RepondreDeNouveauRemplaceLaReponseEtLesPropositions()
        {
            string vlsQuestion = CreerQuestion(CreerSujet("", Outils.Unique("Sujet")), Outils.Unique("Question"));
            // Results of these two calls are not asserted; only the listing afterwards is checked.
            Outils.Services.pvgMajPropositionReponse(new List<clsQuestionspropositionreponse> { Proposition(vlsQuestion, "Ancienne", "1", "0") });
            // Les propositions envoyees remplacent celles de la question
            Outils.Services.pvgMajPropositionReponse(new List<clsQuestionspropositionreponse>
            { Proposition(vlsQuestion, "Vrai", "1", "1"), Proposition(vlsQuestion, "Faux", "2", "0") });
            List<clsQuestionspropositionreponse> vloPropositions = Outils.Services.pvgListePropositionReponse(Outils.Parametres(vlsQuestion, ""));
            // Only the second batch must remain, so the old "Ancienne" proposition was replaced,
            // not kept alongside.
            Assert.Equal(new[] { "Vrai", "Faux" }, vloPropositions.Select(p => p.pr_proposition_reponse));

            // Une nouvelle reponse de l'eleve remplace la precedente et ses choix
            string vlsEleve = Eleve();
            // Answers once per proposition, each time with a detail row for that choice. The
            // second pass must replace the first answer and its detail.
            foreach (clsQuestionspropositionreponse vloChoix in vloPropositions)
            {
                clsQuestions_reponsesDetail vloReponse = new clsQuestions_reponsesDetail
                {
                    clsObjetEnvoi = Outils.Op("0"), id_question = vlsQuestion, id_utilisateur = vlsEleve, libelle_reponse = vloChoix.pr_proposition_reponse,
                    points_obtenus = "1", observations = "RAS", created_at = Outils.Aujourdhui,
                    clsQuestionspropositionreponseeleves = Outils.Un(new clsQuestionspropositionreponseeleve
                    { clsObjetEnvoi = Outils.Op("0"), pr_index = vloChoix.pr_index, re_statut = "1", id_utilisateur = vlsEleve, id_question = vlsQuestion })
                };
                Assert.Equal("TRUE", Outils.Services.pvgMajReponseAvecDetail(Outils.Un(vloReponse)).clsResultat.SL_RESULTAT);
            }
            // One answer remains, the one from the last loop pass ("Faux"), and one detail row
            // pointing at Faux's pr_index. The detail is looked up by student and question here,
            // not by id_qr.
            clsQuestions_reponses vloDerniere = Outils.Services.pvgListeReponse(Outils.Parametres("", "", vlsQuestion, vlsEleve)).Single();
            Assert.Equal("Faux", vloDerniere.libelle_reponse);
            Assert.Equal(vloPropositions[1].pr_index, Outils.Services.pvgListeReponseDetail(Outils.Parametres("", vlsEleve, vlsQuestion)).Single().pr_index);
        }
    }
}
