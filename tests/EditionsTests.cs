/*
 * Checks the report services of CalnoNiaEditionServices: the list of report templates of a group,
 * an établissement report, and an account statement with the balance after each movement. The
 * report tests read the file named by URL_ETAT as text. This works with the ReportDocument shown,
 * which writes the formulas and the rows of each table as tab-separated text.
 */
using System;
using System.IO;
using System.Linq;
using TelnoVex.DTO;
using TelnoVex.WCF;
using Xunit;

namespace TelnoVex.Tests
{
    public class EditionsTests
    {
        [Fact]
        public void LaListeDesEtatsDonneLesModelesDuGroupe()
        {
            var vloEtats = new CalnoNiaEditionServices().pvgChargerDansDataSetListeEtat(Outils.Parametres("ETABLISSEMENT", ""));
            // Each row of the template list must carry SL_RESULTAT "TRUE", not only the first.
            Assert.All(vloEtats, e => Assert.Equal("TRUE", e.clsResultat.SL_RESULTAT));
            Assert.Contains(vloEtats, e => e.ET_NOMETAT == "Etablissements.rpt" && e.ET_DOSSIER == "Etablissement");
            // Filtering by "ETABLISSEMENT" must keep out every template of another group.
            Assert.DoesNotContain(vloEtats, e => e.ET_NOMGROUPE != "ETABLISSEMENT");
        }

        [Fact]
        public void UnEtatProduitLeFichierDesLignesDemandees()
        {
            string vlsLibelle = Outils.Unique("Lycee edite");
            Assert.Equal("TRUE", Outils.Services.pvgMajEtablissement(Outils.Un(new clsEtablissement
            {
                ET_LIBELLEETABLISSEMENT = vlsLibelle, ET_CONTACT = "0102030405", ET_EMAIL = "lycee@exemple.ci", ET_MOTDEPASSEEMAIL = "secret",
                ET_ADRESSEGEOGRAPHIQUE = "Bouake", ET_DATECREATION = Outils.Aujourdhui, ET_DATESAISIE = Outils.Aujourdhui, clsObjetEnvoi = Outils.Op("0")
            })).clsResultat.SL_RESULTAT);

            // The report uses operation code "ETB". Its period is today, the date the
            // établissement above was given for creation and entry.
            var vloEnvoi = Outils.Op("ETB");
            vloEnvoi.DATEDEBUT = Outils.Aujourdhui;
            vloEnvoi.DATEFIN = Outils.Aujourdhui;
            clsEditionEtatEtablissement vloReponse = new CalnoNiaEditionServices().pvgInsertIntoDatasetEtatEtablissement(Outils.Un(new clsEditionEtatEtablissement
            {
                AG_CODEAGENT = "1", ET_DOSSIER = "Etablissement", ET_NOMETAT = "Etablissements.rpt",
                vappNomFormule = new[] { "Titre" }, vappValeurFormule = new[] { "Etablissements du jour" }, clsObjetEnvoi = vloEnvoi
            })).Single();

            Assert.Equal("TRUE", vloReponse.clsResultat.SL_RESULTAT);
            string vlsContenu = File.ReadAllText(vloReponse.URL_ETAT);
            Assert.Contains(vlsLibelle, vlsContenu);
            Assert.Contains("Bouake", vlsContenu);
            // The formula value appears because the formulas are written into the file as "Titre =
            // Etablissements du jour".
            Assert.Contains("Etablissements du jour", vlsContenu);
        }

        [Fact]
        public void UnReleveDonneLesMouvementsDeLaPeriodeEtLeSoldeApresChacun()
        {
            // A random user id from 100000000 upward keeps the statement to this run's two
            // movements.
            string vlsUtilisateur = new Random().Next(100000000, int.MaxValue).ToString();
            // Credit 1000 then debit 300. The balance is 1000 after the first movement and 1000 −
            // 300 = 700 after the second.
            foreach (var (vlsDebit, vlsCredit) in new[] { ("0", "1000"), ("300", "0") })
                Outils.Reussi(Outils.Services.pvgMouvement(Outils.Un(new clsMouvement
                {
                    clsObjetEnvoi = Outils.Op("0"), id_type_mouvement = "1", libelle_mouvement = "Mouvement du releve",
                    id_utilisateur = vlsUtilisateur, montant_debit_mouvement = vlsDebit, montant_credit_mouvement = vlsCredit
                })).clsResultat);

            // Asks for the statement of a single day, with the same start and end date and no
            // formulas.
            clsEditionEtatBulletin Releve(string vppDate)
            {
                var vloEnvoi = Outils.Op("0");
                vloEnvoi.DATEDEBUT = vppDate;
                vloEnvoi.DATEFIN = vppDate;
                return new CalnoNiaEditionServices().pvgInsertIntoDatasetEtatReleve(Outils.Un(new clsEditionEtatBulletin
                {
                    id_utilisateur = vlsUtilisateur, ET_DOSSIER = "Caisse", ET_NOMETAT = "Releve.rpt",
                    vappNomFormule = new string[0], vappValeurFormule = new string[0], clsObjetEnvoi = vloEnvoi
                })).Single();
            }

            clsEditionEtatBulletin vloReleve = Releve(Outils.Aujourdhui);
            Outils.Reussi(vloReleve.clsResultat);
            string[] vlsLignes = File.ReadAllLines(vloReleve.URL_ETAT).Where(l => l.Contains("Mouvement du releve")).ToArray();
            Assert.Equal(2, vlsLignes.Length);
            Assert.EndsWith("\t1000", vlsLignes[0]);
            // Each row ends with the balance after that movement, so the rows end in 1000 and then
            // 700, in the order the movements were made.
            Assert.EndsWith("\t700", vlsLignes[1]);
            // A day with no movements gives this message in the result instead of a report.
            Assert.Equal("Aucun enregistrement trouvé !!!", Releve("01/01/2000").clsResultat.SL_MESSAGE);
        }
    }
}
