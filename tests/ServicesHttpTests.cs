/*
 * Runs the services over real HTTP, as the program hosts them. The fixture HotesServices opens the
 * hosts once for all tests of ServicesHttpTests and closes them afterwards, while one shared
 * HttpClient posts to the configured address. One test sends JSON and checks the wrapped answer;
 * the other creates a subject through direct calls, uploads a document for it as a form, then
 * checks the file on disk and the media URL.
 */
using System;
using System.Configuration;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.ServiceModel.Web;
using System.Text;
using TelnoVex.DTO;
using TelnoVex.WCF;
using Xunit;

namespace TelnoVex.Tests
{
    /// <summary>Les services tels que le programme les heberge : un client HTTP envoie du JSON ou un formulaire.</summary>
    public class HotesServices : IDisposable
    {
        /// <summary>
        /// Opened when xUnit creates the fixture, before the first test of the class runs.
        /// </summary>
        public readonly WebServiceHost[] Hotes = Program.pvgOuvrirServices();

        public void Dispose()
        {
            foreach (WebServiceHost vloHote in Hotes) vloHote.Close();
        }
    }

    public class ServicesHttpTests : IClassFixture<HotesServices>
    {
        /// <summary>
        /// The trailing slash lets each operation name be appended as the last path segment.
        /// </summary>
        private static readonly string Adresse = ConfigurationManager.AppSettings["AdresseCalnoNiaServices"] + "/";
        private static readonly HttpClient Client = new HttpClient();

        private static string Poster(string vppOperation, HttpContent vppContenu)
        {
            // Blocks on .Result; a failed status fails the test, with the status code as message,
            // before the body is read.
            HttpResponseMessage vloReponse = Client.PostAsync(Adresse + vppOperation, vppContenu).Result;
            Assert.True(vloReponse.IsSuccessStatusCode, vloReponse.StatusCode.ToString());
            return vloReponse.Content.ReadAsStringAsync().Result;
        }

        private static string PosterJson(string vppOperation, string vppJson) =>
            Poster(vppOperation, new StringContent(vppJson, Encoding.UTF8, "application/json"));

        [Fact]
        public void UnPostJsonEcritPuisRelitUnEtablissement()
        {
            string vlsLibelle = Outils.Unique("Lycee http");
            string vlsReponse = PosterJson("pvgMajEtablissement",
                "{\"Objets\":[{\"ET_LIBELLEETABLISSEMENT\":\"" + vlsLibelle + "\",\"ET_CONTACT\":\"0102030405\",\"ET_EMAIL\":\"lycee@exemple.ci\"," +
                "\"ET_MOTDEPASSEEMAIL\":\"secret\",\"ET_ADRESSEGEOGRAPHIQUE\":\"Abidjan\",\"ET_DATECREATION\":\"01/09/2020\"," +
                "\"ET_DATESAISIE\":\"" + Outils.Aujourdhui + "\",\"clsObjetEnvoi\":{\"TYPEOPERATION\":\"0\"}}]}");
            // The answer is wrapped in an object named after the operation plus Result, so it is
            // checked as text.
            Assert.StartsWith("{\"pvgMajEtablissementResult\":", vlsReponse);
            Assert.Contains("\"SL_RESULTAT\":\"TRUE\"", vlsReponse);

            vlsReponse = PosterJson("pvgListeEtablissement", "{\"Objets\":[{\"clsObjetEnvoi\":{\"TYPEOPERATION\":\"0\"},\"OE_PARAM\":[]}]}");
            Assert.StartsWith("{\"pvgListeEtablissementResult\":[", vlsReponse);
            Assert.Contains("\"ET_LIBELLEETABLISSEMENT\":\"" + vlsLibelle + "\"", vlsReponse);
            // The serializer escapes slashes, so the date comes back as 01\/09\/2020.
            Assert.Contains("\"ET_DATECREATION\":\"01\\/09\\/2020\"", vlsReponse);
        }

        [Fact]
        public void UnFormulaireEnregistreLeDocumentDuSujet()
        {
            string vlsTitre = Outils.Unique("Sujet");
            clsSujets vloSujet = new clsSujets
            {
                id_utilisateur = "1", id_typesujet = "1", titre = vlsTitre, description = "Epreuve", texte_sujet = "Texte",
                id_niveau = "1", id_serie = "1", id_matiere = "1", duree = "120", point_total = "20", date_mel = Outils.Aujourdhui,
                top_actif = "1", created_at = Outils.Aujourdhui, SU_PUBLICATION = Outils.Aujourdhui, SU_CLOTURE = Outils.Aujourdhui,
                clsObjetEnvoi = Outils.Op("0")
            };
            Assert.Equal("TRUE", Outils.Services.pvgMajSujets(Outils.Un(vloSujet)).clsResultat.SL_RESULTAT);
            // The id is assigned by the service, so the subject is found again by its unique
            // title.
            string vlsIdSujet = Outils.Services.pvgListeSujets(Outils.Parametres()).Single(s => s.titre == vlsTitre).id_sujet;

            string vlsNom = Outils.Unique("epreuve").Replace(" ", "") + ".pdf";
            MultipartFormDataContent vloFormulaire = new MultipartFormDataContent();
            // The subject id goes in part id_qr and the bytes in DOCUMENT_FICHIER, under the
            // unique file name.
            vloFormulaire.Add(new StringContent(vlsIdSujet), "id_qr");
            vloFormulaire.Add(new ByteArrayContent(Encoding.UTF8.GetBytes("contenu de l'epreuve")), "DOCUMENT_FICHIER", vlsNom);
            Assert.Contains("\"SL_RESULTAT\":\"TRUE\"", Poster("pvgUPloadFileDoc", vloFormulaire));

            // The upload must store the bytes under DOSSIER_DOCUMENTS with the sent name and
            // record URL_ROOT_DOSSIER_SUJET plus that name as media.
            Assert.Equal("contenu de l'epreuve", File.ReadAllText(Path.Combine(ConfigurationManager.AppSettings["DOSSIER_DOCUMENTS"], vlsNom)));
            Assert.Equal(ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_SUJET"] + vlsNom,
                Outils.Services.pvgListeSujets(Outils.Parametres(vlsIdSujet)).Single().media);
        }
    }
}
