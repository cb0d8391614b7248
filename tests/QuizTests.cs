/*
 * Integration tests for quizzes cover tests, their questions, each question's answer options and
 * students' answers, all through the services as a client calls them. A quiz is created with a
 * null code and found again by its unique label. Questions are saved together with their options,
 * and options are read back filtered on a non-null option code. The tests also check that
 * re-saving a question replaces its options. They check that display flags are set per question,
 * and that only top-level questions are offered as parent questions.
 */
using System;
using System.Linq;
using TelnoVex.DTO;
using Xunit;

namespace TelnoVex.Tests
{
    public class QuizTests
    {
        private static readonly Random vloHasard = new Random();

        /// <summary>
        /// The result ranges from 100000000 to int.MaxValue - 1, so it has nine or ten digits. A
        /// random id keeps lookups by student unique across runs.
        /// </summary>
        private static string Eleve() => vloHasard.Next(100000000, int.MaxValue).ToString();

        /// <summary>
        /// The code is null when creating and set to the quiz code when updating ("1") or deleting
        /// ("2").
        /// </summary>
        private static clsTest Test(string vppTypeOperation, string vppCode, string vppLibelle) => new clsTest
        {
            clsObjetEnvoi = Outils.Op(vppTypeOperation), ts_codeTest = vppCode, id_niveau = "1", id_matiere = "1", id_serie = "1",
            id_utilisateur = "1", ts_libelleTest = vppLibelle, ts_datePublication = Outils.Aujourdhui, ts_ordreAffichage = "1",
            ts_points = "20", ts_statutTest = "A", ts_descriptionTest = "Quiz de geographie", ts_prix = "500", ts_nbrequestin = "2", ts_duree = "30"
        };

        // Cree un test et renvoie son code, retrouve par son libelle unique
        private static string CreerTest()
        {
            string vlsLibelle = Outils.Unique("Quiz");
            Outils.Reussi(Outils.Services.pvgMajTest(Outils.Un(Test("0", null, vlsLibelle))).clsResultat);
            // Parametres() sends an empty parameter array, listing every quiz. Single on the
            // unique label gives the generated code.
            return Outils.Services.pvgListeTest(Outils.Parametres()).Single(t => t.ts_libelleTest == vlsLibelle).ts_codeTest;
        }

        /// <summary>
        /// The option code "0" is sent when creating. The status is "O" or "N" in these tests, and
        /// the later test expects options marked "O" among the correct ones.
        /// </summary>
        private static clsTestquestionreponse Option(string vppTest, string vppLibelle, string vppStatut) => new clsTestquestionreponse
        {
            clsObjetEnvoi = Outils.Op("0"), rt_codeReponseTest = "0", ts_codeTest = vppTest, rt_libelleReponseTest = vppLibelle, rt_points = "1", rt_statut = vppStatut
        };

        /// <summary>
        /// A non-empty vppPrincipale makes this a sub-question of that code. With no options
        /// passed, clsTestquestionreponses is an empty list.
        /// </summary>
        private static clsTestquestion Question(string vppTypeOperation, string vppCode, string vppTest, string vppLibelle, string vppOrdre,
            string vppPrincipale, params clsTestquestionreponse[] vppOptions) => new clsTestquestion
        {
            clsObjetEnvoi = Outils.Op(vppTypeOperation), tq_codequestion = vppCode, ts_codeTest = vppTest, tq_libelleQuestion = vppLibelle,
            tq_codequestionPrincipale = vppPrincipale, tq_points = "2", id_typequestion = "1", tq_datePublication = Outils.Aujourdhui,
            tq_ordreAffichage = vppOrdre, clsTestquestionreponses = vppOptions.ToList()
        };

        private static void Enregistrer(clsTestquestion vppQuestion) =>
            Outils.Reussi(Outils.Services.pvgMajTestQuestionAvecOptionReponse(Outils.Un(vppQuestion)).clsResultat);

        /// <summary>
        /// Rows without an option code are dropped, so only real options are counted and compared.
        /// </summary>
        private static clsTestquestionreponse[] Options(string vppQuestion) =>
            Outils.Services.pvgListeTestQuestionReponse(Outils.Parametres("", vppQuestion)).Where(r => r.rt_codeReponseTest != null).ToArray();

        [Fact]
        public void UnQuizSeCreeAvecSesQuestionsSesOptionsEtLesReponsesDesEleves()
        {
            string vlsTest = CreerTest();

            // La question enregistree avec ses options leur donne son code
            Enregistrer(Question("0", null, vlsTest, "Capitale politique ?", "1", "",
                Option(vlsTest, "Yamoussoukro", "O"), Option(vlsTest, "Abidjan", "N")));
            clsTestquestion vloQuestion = Outils.Services.pvgListeTestQuestion(Outils.Parametres("", vlsTest)).Single();
            Assert.Equal("Capitale politique ?", vloQuestion.tq_libelleQuestion);
            clsTestquestionreponse[] vloOptions = Options(vloQuestion.tq_codequestion);
            Assert.Equal(new[] { "Yamoussoukro", "Abidjan" }, vloOptions.Select(r => r.rt_libelleReponseTest));
            // Options saved with the question must carry the question's generated code.
            Assert.All(vloOptions, r => Assert.Equal(vloQuestion.tq_codequestion, r.tq_codequestion));

            // La question seule se modifie
            Outils.Reussi(Outils.Services.pvgMajTestQuestion(Outils.Un(
                Question("1", vloQuestion.tq_codequestion, vlsTest, "Capitale de la Cote d'Ivoire ?", "1", ""))).clsResultat);
            Assert.Equal("Capitale de la Cote d'Ivoire ?", Outils.Services.pvgListeTestQuestion(Outils.Parametres("", vlsTest)).Single().tq_libelleQuestion);

            // Un eleve passe le test et repond
            string vlsEleve = Eleve();
            Outils.Reussi(Outils.Services.pvgMajTestEleve(Outils.Un(new clsTesteleve
            {
                clsObjetEnvoi = Outils.Op("0"), ts_codeTest = vlsTest, id_utilisateur = vlsEleve, te_dateSaisie = Outils.Aujourdhui, te_dateCloture = Outils.Aujourdhui
            })).clsResultat);
            string vlsTestEleve = Outils.Services.pvgListeTestEleve(Outils.Parametres("", vlsTest, vlsEleve)).Single().id_test_eleve;
            // The in-progress listing for the student must return the same test-student row.
            Assert.Equal(vlsTestEleve, Outils.Services.pvgListeTestEleveCompo(Outils.Parametres(vlsEleve)).Single().id_test_eleve);

            Outils.Reussi(Outils.Services.pvgMajTestQuestionReponseEleve(Outils.Un(new clsTestquestionreponseeleve
            {
                clsObjetEnvoi = Outils.Op("0"), id_test_eleve = vlsTestEleve, ts_codeTest = vlsTest, tq_codequestion = vloQuestion.tq_codequestion,
                rt_codeReponseTest = vloOptions[0].rt_codeReponseTest, re_points = "1", id_utilisateur = vlsEleve, re_statut = "O"
            })).clsResultat);
            clsTestquestionreponseeleve vloReponse = Outils.Services.pvgListeTestQuestionReponseEleve(Outils.Parametres("", vlsTestEleve)).Single();
            Assert.Equal(vloOptions[0].rt_codeReponseTest, vloReponse.rt_codeReponseTest);
            Assert.Equal(vlsEleve, vloReponse.id_utilisateur);

            // Une option se supprime (le client renvoie la ligne entiere)
            vloOptions[1].clsObjetEnvoi = Outils.Op("2");
            Outils.Reussi(Outils.Services.pvgMajTestQuestionReponse(Outils.Un(vloOptions[1])).clsResultat);
            Assert.Equal("Yamoussoukro", Options(vloQuestion.tq_codequestion).Single().rt_libelleReponseTest);

            // Le test se modifie puis se supprime
            Outils.Reussi(Outils.Services.pvgMajTest(Outils.Un(Test("1", vlsTest, "Quiz modifie " + vlsTest))).clsResultat);
            Assert.Equal("Quiz modifie " + vlsTest, Outils.Services.pvgListeTest(Outils.Parametres(vlsTest)).Single().ts_libelleTest);
            // The delete reuses the same DTO builder with operation "2"; the quiz must then be
            // gone from the listing by code.
            Outils.Reussi(Outils.Services.pvgMajTest(Outils.Un(Test("2", vlsTest, "Quiz modifie " + vlsTest))).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeTest(Outils.Parametres(vlsTest)), t => t.ts_codeTest == vlsTest);
        }

        [Fact]
        public void LesOptionsSontRemplaceesALEnregistrementEtLAffichageSuitChaqueQuestion()
        {
            string vlsTest = CreerTest();
            Enregistrer(Question("0", null, vlsTest, "Question principale", "1", "", Option(vlsTest, "A", "O"), Option(vlsTest, "B", "N")));
            string vlsPrincipale = Outils.Services.pvgListeTestQuestion(Outils.Parametres("", vlsTest)).Single().tq_codequestion;
            // A sub-question under the first one, with no options. The display checks below depend
            // on it.
            Enregistrer(Question("0", null, vlsTest, "Sous-question sans option", "2", vlsPrincipale));

            // Enregistrer a nouveau la question remplace ses options au lieu de les ajouter
            Enregistrer(Question("1", vlsPrincipale, vlsTest, "Question principale", "1", "", Option(vlsTest, "C", "N"), Option(vlsTest, "D", "O")));
            Assert.Equal(new[] { "C", "D" }, Options(vlsPrincipale).Select(r => r.rt_libelleReponseTest));

            // Chaque question a son propre affichage : la question sans option ne reprend pas celui de la precedente
            foreach (var vloListe in new[] { Outils.Services.pvgListeTestQuestionAvecReponse(Outils.Parametres(vlsTest)),
                                             Outils.Services.pvgListeTestQuestionAvecReponsePourCompos(Outils.Parametres(vlsTest)) })
            {
                Assert.Equal(2, vloListe.Count);
                Assert.True(vloListe[0].AffichageQuestion);
                Assert.True(vloListe[0].AffichageReponse);
                Assert.Equal("D", vloListe[0].clsTestquestionreponseCorrects.Single().rt_libelleReponseTest);
                Assert.Equal(2, vloListe[0].clsTestquestionreponses.Count);
                Assert.Equal("Sous-question sans option", vloListe[1].tq_libelleQuestion);
                Assert.False(vloListe[1].AffichageQuestion);
                Assert.False(vloListe[1].AffichageReponse);
            }

            // Seules les questions principales se proposent comme question principale
            Assert.Equal(vlsPrincipale, Outils.Services.pvgChargerDansDataSetPourComboQuestionPrincipale(Outils.Parametres(vlsTest)).Single().tq_codequestion);
        }
    }
}
