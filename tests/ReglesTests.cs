/*
 * Checks the rules shared by every service operation, using establishments as the test subject. A
 * missing field yields code GNE0001 with the field name in the message, a database refusal comes
 * back as FALSE with the database text, and a listing with no rows yields GNE0280. Each new
 * establishment gets its libelle from Outils.Unique, so a test can find its own rows in a full
 * listing.
 */
using System.Collections.Generic;
using System.Linq;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using Xunit;

namespace TelnoVex.Tests
{
    /// <summary>Les regles communes a toutes les operations : controles de saisie, refus de la base, liste vide.</summary>
    public class ReglesTests
    {
        /// <summary>
        /// Builds a complete establishment with the given operation type; null leaves clsObjetEnvoi
        /// unset so the missing-envelope check can answer.
        /// </summary>
        private static clsEtablissement Etablissement(string vppTypeOperation) => new clsEtablissement
        {
            ET_LIBELLEETABLISSEMENT = Outils.Unique("Lycee"), ET_CONTACT = "0102030405", ET_EMAIL = "lycee@exemple.ci", ET_MOTDEPASSEEMAIL = "secret",
            ET_ADRESSEGEOGRAPHIQUE = "Abidjan", ET_DATECREATION = Outils.Aujourdhui, ET_DATESAISIE = Outils.Aujourdhui,
            clsObjetEnvoi = vppTypeOperation == null ? null : Outils.Op(vppTypeOperation)
        };

        /// <summary>
        /// A missing field is reported in three agreeing parts: code GNE0001, result FALSE, and the
        /// fixed message followed by the field name, e.g. "Saisie obligatoire !!! TYPEOPERATION".
        /// </summary>
        private static void AssertSaisieObligatoire(clsResultat vppResultat, string vppChamp)
        {
            Assert.Equal("GNE0001", vppResultat.SL_CODEMESSAGE);
            Assert.Equal("FALSE", vppResultat.SL_RESULTAT);
            Assert.Equal("Saisie obligatoire !!! " + vppChamp, vppResultat.SL_MESSAGE);
        }

        [Fact]
        public void UneSaisieIncompleteEstRefuseeAvantLaBase()
        {
            // Each call lacks exactly one element, and the expected field name shows which check
            // answered.
            AssertSaisieObligatoire(Outils.Services.pvgMajEtablissement(Outils.Un(Etablissement(null))).clsResultat, "clsObjetEnvoi");
            AssertSaisieObligatoire(Outils.Services.pvgMajEtablissement(Outils.Un(Etablissement(""))).clsResultat, "TYPEOPERATION");
            // La cle n'est exigee que pour modifier ou supprimer ; le libelle pour creer ou modifier
            AssertSaisieObligatoire(Outils.Services.pvgMajEtablissement(Outils.Un(Etablissement("1"))).clsResultat, "ET_CODEETABLISSEMENT");
            clsEtablissement vloSansLibelle = Etablissement("0");
            vloSansLibelle.ET_LIBELLEETABLISSEMENT = "";
            AssertSaisieObligatoire(Outils.Services.pvgMajEtablissement(Outils.Un(vloSansLibelle)).clsResultat, "ET_LIBELLEETABLISSEMENT");
            // The listing answers with a list whose single element carries the error.
            AssertSaisieObligatoire(Outils.Services.pvgListeEtablissement(Outils.Un(new clsObjetEnvoiListe())).Single().clsResultat, "clsObjetEnvoi");
            AssertSaisieObligatoire(Outils.Services.pvgMajEtablissement(new List<clsEtablissement>()).clsResultat, "Objets");
        }

        [Fact]
        public void UnLotDontUnElementEchoueNEcritRienEtRenvoieLErreur()
        {
            clsEtablissement vloPremier = Etablissement("0"), vloSecond = Etablissement("0");
            // February has no 31st, so only the second item fails, yet the first libelle must be
            // absent afterwards: the batch is written whole or not at all.
            vloSecond.ET_DATECREATION = "31/02/2020";
            clsResultat vloResultat = Outils.Services.pvgMajEtablissement(new List<clsEtablissement> { vloPremier, vloSecond }).clsResultat;
            Assert.Equal("FALSE", vloResultat.SL_RESULTAT);
            Assert.DoesNotContain(Outils.Services.pvgListeEtablissement(Outils.Parametres("")), e => e.ET_LIBELLEETABLISSEMENT == vloPremier.ET_LIBELLEETABLISSEMENT);
        }

        [Fact]
        public void UneSuppressionNeDemandeQueLaCle()
        {
            clsEtablissement vloEtablissement = Etablissement("0");
            Outils.Reussi(Outils.Services.pvgMajEtablissement(Outils.Un(vloEtablissement)).clsResultat);
            // The creation sent no code, so it is read back from the listing by the unique
            // libelle.
            string vlsCode = Outils.Services.pvgListeEtablissement(Outils.Parametres("")).Single(e => e.ET_LIBELLEETABLISSEMENT == vloEtablissement.ET_LIBELLEETABLISSEMENT).ET_CODEETABLISSEMENT;
            // Type 2 with only the key set must succeed.
            Outils.Reussi(Outils.Services.pvgMajEtablissement(Outils.Un(new clsEtablissement { clsObjetEnvoi = Outils.Op("2"), ET_CODEETABLISSEMENT = vlsCode })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeEtablissement(Outils.Parametres("")), e => e.ET_CODEETABLISSEMENT == vlsCode);
        }

        [Fact]
        public void UneEcritureRefuseeParLaBaseRevientFausseAvecSonMessage()
        {
            clsEtablissement vloEtablissement = Etablissement("1");
            // A key that is not a number passes the input checks but is refused by the database.
            vloEtablissement.ET_CODEETABLISSEMENT = "pas un code";
            clsResultat vloResultat = Outils.Services.pvgMajEtablissement(Outils.Un(vloEtablissement)).clsResultat;
            Assert.Equal("FALSE", vloResultat.SL_RESULTAT);
            Assert.Contains("invalid input syntax for type integer", vloResultat.SL_MESSAGE);
        }

        [Fact]
        public void UneListeSansLigneRepondAucunElement()
        {
            // The parameter "0" is expected to match nothing; the empty result still comes back as
            // one element holding the code.
            clsResultat vloResultat = Outils.Services.pvgListeEtablissement(Outils.Parametres("0")).Single().clsResultat;
            Assert.Equal("GNE0280", vloResultat.SL_CODEMESSAGE);
            Assert.Equal("FALSE", vloResultat.SL_RESULTAT);
        }
    }
}
