/*
 * Exercises the reference-data services end to end through Outils.Services: each test writes rows
 * with a pvgMaj call, reads them back through the matching pvgListe or combo call and, in most
 * cases, modifies and then deletes them, passing every write's clsResultat to Outils.Reussi. The
 * code given to Outils.Op picks the action, and the assertions that follow show "0" creating, "1"
 * modifying and "2" deleting. Generated codes are not known before a write, so a new row is found
 * again by a label from Outils.Unique or a number from NumeroUnique. Parent rows are created first
 * and their returned codes feed the children, so each test's calls must run in the order written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSTOOLS;
using Xunit;

namespace TelnoVex.Tests
{
    /// <summary>Referentiel : etablissements, antennes, exercices, journees, comptes, types, diplomes, mentions, demandes, panier.</summary>
    public class ReferentielTests
    {
        /// <summary>
        /// Shared by every call to NumeroUnique. Random is not thread-safe, so it is only read
        /// under the lock below.
        /// </summary>
        private static readonly Random vloHasard = new Random();

        /// <summary>Identifiant d'utilisateur ou de sujet que nul autre test n'emploie, pour retrouver les lignes par lui.</summary>
        private static string NumeroUnique()
        {
            // Next includes the lower bound and excludes the upper one, so results run from
            // 100000000 to 2147483646 and always have nine or ten digits. The lock stops two
            // callers from using the shared Random at the same moment.
            lock (vloHasard) return vloHasard.Next(100000000, int.MaxValue).ToString();
        }

        /// <summary>
        /// Creates an establishment with operation "0" and returns the code the service assigned to
        /// it. The code cannot be known before the write, so the helper reads all establishments
        /// back and picks the new one by its label.
        /// </summary>
        private static string CreerEtablissement(string vppLibelle)
        {
            Outils.Reussi(Outils.Services.pvgMajEtablissement(Outils.Un(new clsEtablissement
            {
                clsObjetEnvoi = Outils.Op("0"), ET_LIBELLEETABLISSEMENT = vppLibelle, ET_CONTACT = "0102030405", ET_EMAIL = "ecole@telnovex.ci",
                ET_MOTDEPASSEEMAIL = "secret", ET_ADRESSEGEOGRAPHIQUE = "Cocody", ET_DATECREATION = "01/09/2020", ET_DATESAISIE = Outils.Aujourdhui
            })).clsResultat);
            // Single throws when no row or more than one row has this label, so callers pass a
            // label that no other row carries.
            return Outils.Services.pvgListeEtablissement(Outils.Parametres("")).Single(e => e.ET_LIBELLEETABLISSEMENT == vppLibelle).ET_CODEETABLISSEMENT;
        }

        /// <summary>
        /// Builds one antenna DTO for any operation, so creation and deletion send the same field
        /// values. vppCode stays null on creation because the code only exists once the service has
        /// stored the row; deletion passes it.
        /// </summary>
        private static clsAntenne Antenne(string vppOperation, string vppEtablissement, string vppLibelle, string vppCode = null) => new clsAntenne
        {
            clsObjetEnvoi = Outils.Op(vppOperation), AN_CODEANTENNE = vppCode, AG_CODEAGENT = "AG01", ET_CODEETABLISSEMENT = vppEtablissement,
            AN_LIBELLEANTENNE = vppLibelle, AN_CONTACT = "0102030405", AN_EMAIL = "antenne@telnovex.ci", AN_MOTDEPASSEEMAIL = "secret",
            AN_ADRESSEGEOGRAPHIQUE = "Plateau", AN_DATECREATION = "01/09/2020", AN_DATESAISIE = Outils.Aujourdhui
        };

        /// <summary>
        /// Same create-then-find-by-label pattern as CreerEtablissement. The antenna is tied to its
        /// establishment only through ET_CODEETABLISSEMENT.
        /// </summary>
        private static string CreerAntenne(string vppEtablissement, string vppLibelle)
        {
            Outils.Reussi(Outils.Services.pvgMajAntenne(Outils.Un(Antenne("0", vppEtablissement, vppLibelle))).clsResultat);
            return Outils.Services.pvgListeAntenne(Outils.Parametres("")).Single(a => a.AN_LIBELLEANTENNE == vppLibelle).AN_CODEANTENNE;
        }

        /// <summary>
        /// Dates are fixed to calendar 2024 and the state is "O". Only vppDescription differs
        /// between the create and modify calls, so the description read back shows whether the
        /// modify took effect.
        /// </summary>
        private static clsExercice Exercice(string vppOperation, string vppAntenne, string vppExercice, string vppDescription) => new clsExercice
        {
            clsObjetEnvoi = Outils.Op(vppOperation), AN_CODEANTENNE = vppAntenne, EX_EXERCICE = vppExercice, AG_CODEAGENT = "AG01",
            JT_DATEJOURNEETRAVAIL = "02/01/2024", EX_DATEDEBUT = "01/01/2024", EX_DATEFIN = "31/12/2024", EX_DESCEXERCICE = vppDescription,
            EX_DATEDEBUTBILAN = "01/01/2024", EX_DATEFINBILAN = "31/12/2024", EX_ETATEXERCICE = "O", EX_DOUBLEEXERCICE = "N", EX_DATESAISIE = Outils.Aujourdhui
        };

        /// <summary>
        /// The second test shows that a working day is matched by antenna and date together. In
        /// these tests vppStatut carries "O" on creation and "F" on closing.
        /// </summary>
        private static clsJourneetravail Journee(string vppOperation, string vppAntenne, string vppDate, string vppStatut) => new clsJourneetravail
        {
            clsObjetEnvoi = Outils.Op(vppOperation), AN_CODEANTENNE = vppAntenne, JT_DATEJOURNEETRAVAIL = vppDate, JT_STATUT = vppStatut, AG_CODEAGENT = "AG01"
        };

        /// <summary>
        /// The number "411" is the same for every collective account built here, so the new row can
        /// only be found again by its label.
        /// </summary>
        private static string CreerCompteCollectif(string vppEtablissement, string vppLibelle)
        {
            Outils.Reussi(Outils.Services.pvgMajCompteCollectif(Outils.Un(new clsComptecollectif
            {
                clsObjetEnvoi = Outils.Op("0"), ET_CODEETABLISSEMENT = vppEtablissement, CL_LIBELLECOMPTECOLLECTIF = vppLibelle, CL_NUMEROCOMPTECOLLECTIF = "411"
            })).clsResultat);
            return Outils.Services.pvgListeCompteCollectif(Outils.Parametres("")).Single(c => c.CL_LIBELLECOMPTECOLLECTIF == vppLibelle).CL_CODECOMPTECOLLECTIF;
        }

        /// <summary>
        /// vppNumero is chosen by the caller because the fourth test relies on the order of account
        /// numbers.
        /// </summary>
        private static string CreerCompte(string vppCollectif, string vppLibelle, string vppNumero)
        {
            Outils.Reussi(Outils.Services.pvgMajCompte(Outils.Un(new clsCompte
            {
                clsObjetEnvoi = Outils.Op("0"), CL_CODECOMPTECOLLECTIF = vppCollectif, CO_LIBELLECOMPTE = vppLibelle, CO_NUMEROCOMPTE = vppNumero
            })).clsResultat);
            return Outils.Services.pvgListeCompte(Outils.Parametres("")).Single(c => c.CO_LIBELLECOMPTE == vppLibelle).CO_CODECOMPTE;
        }

        /// <summary>
        /// Walks down the hierarchy establishment, antenna, exercise, working day, and then deletes
        /// it again from the bottom up.
        /// </summary>
        [Fact]
        public void EtablissementAntenneExerciceEtJourneeDeTravail()
        {
            // Etablissement cree puis modifie
            string vlsLibelle = Outils.Unique("Ecole");
            string vlsEtablissement = CreerEtablissement(vlsLibelle);
            // Modify with operation "1" resends every field but changes only the contact, from
            // 0102030405 to 0708091011.
            Outils.Reussi(Outils.Services.pvgMajEtablissement(Outils.Un(new clsEtablissement
            {
                clsObjetEnvoi = Outils.Op("1"), ET_CODEETABLISSEMENT = vlsEtablissement, ET_LIBELLEETABLISSEMENT = vlsLibelle, ET_CONTACT = "0708091011",
                ET_EMAIL = "ecole@telnovex.ci", ET_MOTDEPASSEEMAIL = "secret", ET_ADRESSEGEOGRAPHIQUE = "Cocody", ET_DATECREATION = "01/09/2020", ET_DATESAISIE = Outils.Aujourdhui
            })).clsResultat);
            // With the new code as the filter, the listing returns just this establishment, which
            // Single checks.
            clsEtablissement vloEtablissement = Outils.Services.pvgListeEtablissement(Outils.Parametres(vlsEtablissement)).Single();
            Assert.Equal("0708091011", vloEtablissement.ET_CONTACT);
            Assert.Equal("01/09/2020", vloEtablissement.ET_DATECREATION);
            // The password was saved as "secret" but comes back null, so the listing does not
            // return it.
            Assert.Null(vloEtablissement.ET_MOTDEPASSEEMAIL);

            // Antenne de l'etablissement
            string vlsLibelleAntenne = Outils.Unique("Antenne");
            string vlsAntenne = CreerAntenne(vlsEtablissement, vlsLibelleAntenne);
            clsAntenne vloAntenne = Outils.Services.pvgListeAntenne(Outils.Parametres(vlsAntenne)).Single();
            // Comparing two tuples checks the parent code and the absent password in a single
            // assertion.
            Assert.Equal((vlsEtablissement, null), (vloAntenne.ET_CODEETABLISSEMENT, vloAntenne.AN_MOTDEPASSEEMAIL));

            // Exercice de l'antenne, cree puis modifie
            Outils.Reussi(Outils.Services.pvgMajExercice(Outils.Un(Exercice("0", vlsAntenne, "2024", "Exercice 2024"))).clsResultat);
            // The modify is matched by antenna and year "2024". Only the description changes.
            Outils.Reussi(Outils.Services.pvgMajExercice(Outils.Un(Exercice("1", vlsAntenne, "2024", "Exercice 2024 modifie"))).clsResultat);
            // Filtered by antenna and year. Single holds because the antenna is new and has only
            // this one exercise.
            clsExercice vloExercice = Outils.Services.pvgListeExercice(Outils.Parametres(vlsAntenne, "2024")).Single();
            Assert.Equal("Exercice 2024 modifie", vloExercice.EX_DESCEXERCICE);
            // The end date was resent unchanged, so it must still read 31/12/2024 after the
            // modify.
            Assert.Equal("31/12/2024", vloExercice.EX_DATEFIN);

            // Journee de travail : ouverte, fermee, supprimee
            Outils.Reussi(Outils.Services.pvgMajJourneeTravail(Outils.Un(Journee("0", vlsAntenne, "02/01/2024", "O"))).clsResultat);
            // Closing resends the same antenna and date with status "F" in place of "O".
            Outils.Reussi(Outils.Services.pvgMajJourneeTravail(Outils.Un(Journee("1", vlsAntenne, "02/01/2024", "F"))).clsResultat);
            clsJourneetravail vloJournee = Outils.Services.pvgListeJourneeTravail(Outils.Parametres(vlsAntenne)).Single();
            Assert.Equal("02/01/2024", vloJournee.JT_DATEJOURNEETRAVAIL);
            Assert.Equal("F", vloJournee.JT_STATUT);
            // Deletion also sends the status. The row is matched by antenna and date.
            Outils.Reussi(Outils.Services.pvgMajJourneeTravail(Outils.Un(Journee("2", vlsAntenne, "02/01/2024", "F"))).clsResultat);
            // The antenna is new, so after the delete no working day may remain for it.
            Assert.DoesNotContain(Outils.Services.pvgListeJourneeTravail(Outils.Parametres(vlsAntenne)), j => j.AN_CODEANTENNE == vlsAntenne);

            // Suppressions en remontant
            Outils.Reussi(Outils.Services.pvgMajExercice(Outils.Un(Exercice("2", vlsAntenne, "2024", ""))).clsResultat);
            // Deletions run from child to parent: working day, exercise, antenna, then
            // establishment. Each row goes before the row it refers to. The exercise is deleted
            // with an empty description.
            Assert.DoesNotContain(Outils.Services.pvgListeExercice(Outils.Parametres(vlsAntenne)), e => e.EX_EXERCICE == "2024");
            // Deletion needs the antenna code, so it goes through the optional vppCode of the
            // Antenne builder.
            Outils.Reussi(Outils.Services.pvgMajAntenne(Outils.Un(Antenne("2", vlsEtablissement, vlsLibelleAntenne, vlsAntenne))).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeAntenne(Outils.Parametres("")), a => a.AN_CODEANTENNE == vlsAntenne);
            // Deleting an establishment sends only its code and the two dates. The other fields
            // are left unset.
            Outils.Reussi(Outils.Services.pvgMajEtablissement(Outils.Un(new clsEtablissement
            {
                clsObjetEnvoi = Outils.Op("2"), ET_CODEETABLISSEMENT = vlsEtablissement, ET_DATECREATION = "01/09/2020", ET_DATESAISIE = Outils.Aujourdhui
            })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeEtablissement(Outils.Parametres("")), e => e.ET_CODEETABLISSEMENT == vlsEtablissement);
        }

        /// <summary>
        /// A has days 02/01/2024 and 03/01/2024, and B also has 02/01/2024. A date alone therefore
        /// points at two rows, and only the antenna tells them apart.
        /// </summary>
        [Fact]
        public void LaJourneeDeTravailSeLitAuJourPresEtSeToucheParAntenneEtDate()
        {
            string vlsEtablissement = CreerEtablissement(Outils.Unique("Ecole"));
            string vlsAntenneA = CreerAntenne(vlsEtablissement, Outils.Unique("Antenne A"));
            string vlsAntenneB = CreerAntenne(vlsEtablissement, Outils.Unique("Antenne B"));
            Outils.Reussi(Outils.Services.pvgMajJourneeTravail(Outils.Un(Journee("0", vlsAntenneA, "02/01/2024", "O"))).clsResultat);
            Outils.Reussi(Outils.Services.pvgMajJourneeTravail(Outils.Un(Journee("0", vlsAntenneA, "03/01/2024", "O"))).clsResultat);
            Outils.Reussi(Outils.Services.pvgMajJourneeTravail(Outils.Un(Journee("0", vlsAntenneB, "02/01/2024", "O"))).clsResultat);

            // Filtre de la liste : antenne et jour
            clsJourneetravail vloJournee = Outils.Services.pvgListeJourneeTravail(Outils.Parametres(vlsAntenneA, "03/01/2024")).Single();
            // Filtering by antenna A and date 03/01/2024 left exactly one of the three rows: A's
            // second day.
            Assert.Equal(vlsAntenneA, vloJournee.AN_CODEANTENNE);
            Assert.Equal("03/01/2024", vloJournee.JT_DATEJOURNEETRAVAIL);
            // Without a date filter, both of A's days come back and B's day is excluded, giving a
            // count of 2.
            Assert.Equal(2, Outils.Services.pvgListeJourneeTravail(Outils.Parametres(vlsAntenneA)).Count);

            // La fermeture et la suppression d'une journee de A laissent la meme date de B
            Outils.Reussi(Outils.Services.pvgMajJourneeTravail(Outils.Un(Journee("1", vlsAntenneA, "02/01/2024", "F"))).clsResultat);
            // Closing and deleting target A's 02/01/2024 day. If either write matched by date
            // alone, B's day on the same date would change or vanish, and the last assertion would
            // fail.
            Outils.Reussi(Outils.Services.pvgMajJourneeTravail(Outils.Un(Journee("2", vlsAntenneA, "02/01/2024", "F"))).clsResultat);
            // Only A's 03/01/2024 day remains for A.
            Assert.Equal("03/01/2024", Outils.Services.pvgListeJourneeTravail(Outils.Parametres(vlsAntenneA)).Single().JT_DATEJOURNEETRAVAIL);
            // B's day on the same date is still open ("O").
            Assert.Equal("O", Outils.Services.pvgListeJourneeTravail(Outils.Parametres(vlsAntenneB, "02/01/2024")).Single().JT_STATUT);
        }

        /// <summary>
        /// Covers a collective account and its account, a service, a document type, and their
        /// removal.
        /// </summary>
        [Fact]
        public void CompteCollectifCompteServiceEtTypeDePiece()
        {
            // Compte collectif d'un etablissement, cree puis renumerote
            string vlsEtablissement = CreerEtablissement(Outils.Unique("Ecole"));
            string vlsLibelleCollectif = Outils.Unique("Clients");
            // The modify keeps the label and changes the number from 411 to 4111.
            string vlsCollectif = CreerCompteCollectif(vlsEtablissement, vlsLibelleCollectif);
            Outils.Reussi(Outils.Services.pvgMajCompteCollectif(Outils.Un(new clsComptecollectif
            {
                clsObjetEnvoi = Outils.Op("1"), CL_CODECOMPTECOLLECTIF = vlsCollectif, ET_CODEETABLISSEMENT = vlsEtablissement,
                CL_LIBELLECOMPTECOLLECTIF = vlsLibelleCollectif, CL_NUMEROCOMPTECOLLECTIF = "4111"
            })).clsResultat);
            clsComptecollectif vloCollectif = Outils.Services.pvgListeCompteCollectif(Outils.Parametres(vlsCollectif)).Single();
            Assert.Equal("4111", vloCollectif.CL_NUMEROCOMPTECOLLECTIF);
            // The link to the establishment survives the modify because it was resent unchanged.
            Assert.Equal(vlsEtablissement, vloCollectif.ET_CODEETABLISSEMENT);

            // Compte du collectif, cree puis renomme
            string vlsLibelleCompte = Outils.Unique("Client");
            // The account keeps the number 41110001 across the modify, and only its label gets "
            // bis".
            string vlsCompte = CreerCompte(vlsCollectif, vlsLibelleCompte, "41110001");
            Outils.Reussi(Outils.Services.pvgMajCompte(Outils.Un(new clsCompte
            {
                clsObjetEnvoi = Outils.Op("1"), CO_CODECOMPTE = vlsCompte, CL_CODECOMPTECOLLECTIF = vlsCollectif, CO_LIBELLECOMPTE = vlsLibelleCompte + " bis", CO_NUMEROCOMPTE = "41110001"
            })).clsResultat);
            clsCompte vloCompte = Outils.Services.pvgListeCompte(Outils.Parametres(vlsCompte)).Single();
            Assert.Equal(vlsLibelleCompte + " bis", vloCompte.CO_LIBELLECOMPTE);
            Assert.Equal(vlsCollectif, vloCompte.CL_CODECOMPTECOLLECTIF);

            // Service : aucune operation d'ecriture, la ligne est posee directement et lue par le combo
            string vlsService = Outils.Unique("Service");
            // Services have no write operation, so the row is inserted with SQL through clsDonnee,
            // inside a transaction.
            clsDonnee vloDonnee = new clsDonnee();
            vloDonnee.pvgDemarrerTransaction();
            // vlsService fills @p0, and RETURNING hands back the generated code. The test ignores
            // that value.
            vloDonnee.pvgExecuterRequeteValeur("INSERT INTO services (se_libelle) VALUES (@p0) RETURNING se_codeservice", vlsService);
            vloDonnee.pvgTerminerTransaction(false);
            // The combo must show the new label together with a non-empty generated code.
            Assert.Contains(Outils.Services.pvgListeServiceCombo(Outils.Parametres()), s => s.SE_LIBELLE == vlsService && s.SE_CODESERVICE != "");

            // Type de piece : cree, modifie, supprime
            string vlsPiece = Outils.Unique("Piece");
            // A document type is created active, with top_actif "1".
            Outils.Reussi(Outils.Services.pvgMajTypepiece(Outils.Un(new clsType_piece { clsObjetEnvoi = Outils.Op("0"), libelle = vlsPiece, top_actif = "1" })).clsResultat);
            // The document type's id is generated, so it is found again by its unique label.
            string vlsTypePiece = Outils.Services.pvgListeTypepiece(Outils.Parametres("")).Single(t => t.libelle == vlsPiece).id_typepiece;
            // Only top_actif changes, from "1" to "0". The label is resent unchanged.
            Outils.Reussi(Outils.Services.pvgMajTypepiece(Outils.Un(new clsType_piece { clsObjetEnvoi = Outils.Op("1"), id_typepiece = vlsTypePiece, libelle = vlsPiece, top_actif = "0" })).clsResultat);
            Assert.Equal("0", Outils.Services.pvgListeTypepiece(Outils.Parametres(vlsTypePiece)).Single().top_actif);
            Outils.Reussi(Outils.Services.pvgMajTypepiece(Outils.Un(new clsType_piece { clsObjetEnvoi = Outils.Op("2"), id_typepiece = vlsTypePiece })).clsResultat);
            // Deletion is checked through the combo listing, not the filtered one.
            Assert.DoesNotContain(Outils.Services.pvgListeTypepieceCombo(Outils.Parametres()), t => t.id_typepiece == vlsTypePiece);

            // Suppression du compte puis du collectif
            Outils.Reussi(Outils.Services.pvgMajCompte(Outils.Un(new clsCompte { clsObjetEnvoi = Outils.Op("2"), CO_CODECOMPTE = vlsCompte })).clsResultat);
            // The account is deleted before its collective account, which it refers to.
            Assert.DoesNotContain(Outils.Services.pvgListeCompteCombo(Outils.Parametres()), c => c.CO_CODECOMPTE == vlsCompte);
            Outils.Reussi(Outils.Services.pvgMajCompteCollectif(Outils.Un(new clsComptecollectif { clsObjetEnvoi = Outils.Op("2"), CL_CODECOMPTECOLLECTIF = vlsCollectif })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeCompteCollectifCombo(Outils.Parametres()), c => c.CL_CODECOMPTECOLLECTIF == vlsCollectif);
        }

        /// <summary>
        /// Two collective accounts are created in one establishment. Only the accounts under the
        /// clients' collective account may be listed.
        /// </summary>
        [Fact]
        public void LesComptesDUneNatureDeTiersSontCeuxDeSonCompteCollectif()
        {
            string vlsEtablissement = CreerEtablissement(Outils.Unique("Ecole"));
            string vlsClients = CreerCompteCollectif(vlsEtablissement, Outils.Unique("Clients"));
            string vlsFournisseurs = CreerCompteCollectif(vlsEtablissement, Outils.Unique("Fournisseurs"));
            // Account numbers are handed out against creation order: Client1 gets 41110002 and
            // Client2 gets 41110001.
            string vlsClient1 = CreerCompte(vlsClients, Outils.Unique("Client"), "41110002");
            string vlsClient2 = CreerCompte(vlsClients, Outils.Unique("Client"), "41110001");
            // The supplier account's number, 40110001, sorts before both client numbers, so it
            // would come first if the filter failed.
            CreerCompte(vlsFournisseurs, Outils.Unique("Fournisseur"), "40110001");

            // Les deux comptes clients seulement, par numero
            List<clsCompte> vloComptes = Outils.Services.pvgListeCompteComboSelonNatureTiers(Outils.Parametres(vlsClients));
            // The parameter is the clients' collective account code. The expected order follows
            // account number, so Client2 (41110001) comes before Client1 (41110002), and the
            // supplier account is absent.
            Assert.Equal(new[] { vlsClient2, vlsClient1 }, vloComptes.Select(c => c.CO_CODECOMPTE));
            // Confirms that the first row really has the lowest number, not just the expected
            // code.
            Assert.Equal("41110001", vloComptes[0].CO_NUMEROCOMPTE);
        }

        /// <summary>
        /// Creates, modifies and deletes an exam type, a subject type, a user's diploma and a
        /// mention, one after another.
        /// </summary>
        [Fact]
        public void TypeDExamenTypeDeSujetDiplomeEtMention()
        {
            // Type d'examen
            string vlsExamen = Outils.Unique("Examen");
            // The exam type is created with amount 5000 and percentage 10.
            Outils.Reussi(Outils.Services.pvgMajTypeExamen(Outils.Un(new clsType_examen
            { clsObjetEnvoi = Outils.Op("0"), libelle_typeexamen = vlsExamen, montant = "5000", pourcentage = "10", top_actif = "1" })).clsResultat);
            string vlsTypeExamen = Outils.Services.pvgListeTypeExamen(Outils.Parametres("")).Single(t => t.libelle_typeexamen == vlsExamen).id_typeexamen;
            // The modify raises the amount to 7500 and the percentage to 15.
            Outils.Reussi(Outils.Services.pvgMajTypeExamen(Outils.Un(new clsType_examen
            { clsObjetEnvoi = Outils.Op("1"), id_typeexamen = vlsTypeExamen, libelle_typeexamen = vlsExamen, montant = "7500", pourcentage = "15", top_actif = "1" })).clsResultat);
            clsType_examen vloTypeExamen = Outils.Services.pvgListeTypeExamen(Outils.Parametres(vlsTypeExamen)).Single();
            Assert.Equal("7500", vloTypeExamen.montant);
            Assert.Equal("15", vloTypeExamen.pourcentage);
            // Read through the combo with the type code, the single row carries an empty
            // id_examen.
            Assert.Equal("", Outils.Services.pvgListeTypeExamenCombo(Outils.Parametres(vlsTypeExamen)).Single().id_examen);
            Outils.Reussi(Outils.Services.pvgMajTypeExamen(Outils.Un(new clsType_examen { clsObjetEnvoi = Outils.Op("2"), id_typeexamen = vlsTypeExamen })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeTypeExamen(Outils.Parametres("")), t => t.id_typeexamen == vlsTypeExamen);

            // Type de sujet
            string vlsSujet = Outils.Unique("Sujet");
            // The subject type starts at amount 1000, percentage 20, active.
            Outils.Reussi(Outils.Services.pvgMajTypeSujet(Outils.Un(new clsType_sujet
            { clsObjetEnvoi = Outils.Op("0"), libelle = vlsSujet, montant = "1000", pourcentage = "20", top_actif = "1" })).clsResultat);
            string vlsTypeSujet = Outils.Services.pvgListeTypeSujet(Outils.Parametres("")).Single(t => t.libelle == vlsSujet).id_typesujet;
            // The amount goes to 1500 and the type becomes inactive. The percentage stays at 20.
            Outils.Reussi(Outils.Services.pvgMajTypeSujet(Outils.Un(new clsType_sujet
            { clsObjetEnvoi = Outils.Op("1"), id_typesujet = vlsTypeSujet, libelle = vlsSujet, montant = "1500", pourcentage = "20", top_actif = "0" })).clsResultat);
            clsType_sujet vloTypeSujet = Outils.Services.pvgListeTypeSujet(Outils.Parametres(vlsTypeSujet)).Single();
            Assert.Equal("1500", vloTypeSujet.montant);
            Assert.Equal("0", vloTypeSujet.top_actif);
            Outils.Reussi(Outils.Services.pvgMajTypeSujet(Outils.Un(new clsType_sujet { clsObjetEnvoi = Outils.Op("2"), id_typesujet = vlsTypeSujet })).clsResultat);
            // Deletion is checked through the combo listing.
            Assert.DoesNotContain(Outils.Services.pvgListeTypeSujetCombo(Outils.Parametres()), t => t.id_typesujet == vlsTypeSujet);

            // Diplome d'un utilisateur
            string vlsIntitule = Outils.Unique("Licence");
            // A number from NumeroUnique makes the diploma findable by its user alone, because no
            // other row uses that user.
            string vlsUtilisateur = NumeroUnique();
            Outils.Reussi(Outils.Services.pvgMajDiplomes(Outils.Un(new clsDiplomes
            { clsObjetEnvoi = Outils.Op("0"), id_utilisateur = vlsUtilisateur, annee_obtention = "2019", intitule_diplome = vlsIntitule, fichier_diplome = "licence.pdf", created_at = Outils.Aujourdhui })).clsResultat);
            clsDiplomes vloDiplome = Outils.Services.pvgListeDiplomes(Outils.Parametres("")).Single(d => d.id_utilisateur == vlsUtilisateur);
            Assert.Equal(vlsIntitule, vloDiplome.intitule_diplome);
            // The modify needs id_diplome, which only the read-back supplies. The year changes
            // from 2019 to 2020 and " pro" is added to the title.
            Outils.Reussi(Outils.Services.pvgMajDiplomes(Outils.Un(new clsDiplomes
            { clsObjetEnvoi = Outils.Op("1"), id_diplome = vloDiplome.id_diplome, id_utilisateur = vlsUtilisateur, annee_obtention = "2020", intitule_diplome = vlsIntitule + " pro", fichier_diplome = "licence.pdf", created_at = Outils.Aujourdhui })).clsResultat);
            // Checks the new title through the combo, then the year through the listing filtered
            // by id.
            Assert.Equal(vlsIntitule + " pro", Outils.Services.pvgListeDiplomesCombo(Outils.Parametres()).Single(d => d.id_diplome == vloDiplome.id_diplome).intitule_diplome);
            Assert.Equal("2020", Outils.Services.pvgListeDiplomes(Outils.Parametres(vloDiplome.id_diplome)).Single().annee_obtention);
            // Deletion sends the id and created_at only.
            Outils.Reussi(Outils.Services.pvgMajDiplomes(Outils.Un(new clsDiplomes { clsObjetEnvoi = Outils.Op("2"), id_diplome = vloDiplome.id_diplome, created_at = Outils.Aujourdhui })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeDiplomes(Outils.Parametres("")), d => d.id_diplome == vloDiplome.id_diplome);

            // Mention
            string vlsMention = Outils.Unique("Bien");
            // The mention starts with note 14, active.
            Outils.Reussi(Outils.Services.pvgMajMention(Outils.Un(new clsMention { clsObjetEnvoi = Outils.Op("0"), note = "14", libelle = vlsMention, top_actif = "1" })).clsResultat);
            clsMention vloMention = Outils.Services.pvgListeMention(Outils.Parametres("")).Single(m => m.libelle == vlsMention);
            Assert.Equal("14", vloMention.note);
            Assert.Equal("1", vloMention.top_actif);
            // The note goes from 14 to 16 and the mention becomes inactive.
            Outils.Reussi(Outils.Services.pvgMajMention(Outils.Un(new clsMention { clsObjetEnvoi = Outils.Op("1"), id_mention = vloMention.id_mention, note = "16", libelle = vlsMention, top_actif = "0" })).clsResultat);
            // Reassigning vloMention is safe because the filter uses the id read before the
            // assignment.
            vloMention = Outils.Services.pvgListeMention(Outils.Parametres(vloMention.id_mention)).Single();
            Assert.Equal("16", vloMention.note);
            Assert.Equal("0", vloMention.top_actif);
            // Deletion resends the note along with the id.
            Outils.Reussi(Outils.Services.pvgMajMention(Outils.Un(new clsMention { clsObjetEnvoi = Outils.Op("2"), id_mention = vloMention.id_mention, note = "16" })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeMentionCombo(Outils.Parametres()), m => m.id_mention == vloMention.id_mention);
        }

        /// <summary>
        /// Every row here belongs to one user, so they can share vlsUtilisateur.
        /// </summary>
        [Fact]
        public void DemandeTemoignageSuggestionNotificationEtPanier()
        {
            string vlsUtilisateur = NumeroUnique();

            // Demande d'un type cree d'abord
            string vlsType = Outils.Unique("Attestation");
            // The request type is created first because the request refers to it by
            // id_type_demande.
            Outils.Reussi(Outils.Services.pvgMajTypeDemande(Outils.Un(new clsType_demande { clsObjetEnvoi = Outils.Op("0"), libelle_type_demande = vlsType })).clsResultat);
            // The new type's id is read through the combo listing and found by its unique label.
            string vlsTypeDemande = Outils.Services.pvgListeTypeDemandeCombo(Outils.Parametres()).Single(t => t.libelle_type_demande == vlsType).id_type_demande;
            string vlsDemande = Outils.Unique("Demande");
            // The request is created dated 15/03/2024 under that type.
            Outils.Reussi(Outils.Services.pvgMajDemande(Outils.Un(new clsDemande
            { clsObjetEnvoi = Outils.Op("0"), date_demande = "15/03/2024", id_utilisateur = vlsUtilisateur, id_type_demande = vlsTypeDemande, libelle_demande = vlsDemande })).clsResultat);
            clsDemande vloDemande = Outils.Services.pvgListeDemande(Outils.Parametres("")).Single(d => d.libelle_demande == vlsDemande);
            Assert.Equal(vlsTypeDemande, vloDemande.id_type_demande);
            Assert.Equal("15/03/2024", vloDemande.date_demande);
            // The date moves to 16/03/2024 and " urgente" is added to the label.
            Outils.Reussi(Outils.Services.pvgMajDemande(Outils.Un(new clsDemande
            { clsObjetEnvoi = Outils.Op("1"), id_demande = vloDemande.id_demande, date_demande = "16/03/2024", id_utilisateur = vlsUtilisateur, id_type_demande = vlsTypeDemande, libelle_demande = vlsDemande + " urgente" })).clsResultat);
            Assert.Equal(vlsDemande + " urgente", Outils.Services.pvgListeDemandeCombo(Outils.Parametres()).Single(d => d.id_demande == vloDemande.id_demande).libelle_demande);
            // Deletion sends the id and the date.
            Outils.Reussi(Outils.Services.pvgMajDemande(Outils.Un(new clsDemande { clsObjetEnvoi = Outils.Op("2"), id_demande = vloDemande.id_demande, date_demande = "16/03/2024" })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeDemande(Outils.Parametres("")), d => d.id_demande == vloDemande.id_demande);

            // Temoignage
            string vlsTemoignage = Outils.Unique("Temoignage");
            // A testimonial is only created and deleted. There is no modify step.
            Outils.Reussi(Outils.Services.pvgMajTemoignage(Outils.Un(new clsTemoignage
            { clsObjetEnvoi = Outils.Op("0"), date_temoignage = Outils.Aujourdhui, id_utilisateur = vlsUtilisateur, libelle_temoignage = vlsTemoignage })).clsResultat);
            clsTemoignage vloTemoignage = Outils.Services.pvgListeTemoignage(Outils.Parametres("")).Single(t => t.libelle_temoignage == vlsTemoignage);
            Assert.Equal(vlsUtilisateur, vloTemoignage.id_utilisateur);
            // Deletion sends the id and date_temoignage.
            Outils.Reussi(Outils.Services.pvgMajTemoignage(Outils.Un(new clsTemoignage { clsObjetEnvoi = Outils.Op("2"), id_temoignage = vloTemoignage.id_temoignage, date_temoignage = Outils.Aujourdhui })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeTemoignageCombo(Outils.Parametres()), t => t.id_temoignage == vloTemoignage.id_temoignage);

            // Suggestion
            string vlsSuggestion = Outils.Unique("Suggestion");
            // The suggestion is later found again by its unique label.
            Outils.Reussi(Outils.Services.pvgMajSuggestion(Outils.Un(new clsSuggestion
            { clsObjetEnvoi = Outils.Op("0"), date_suggestion = Outils.Aujourdhui, id_utilisateur = vlsUtilisateur, libelle_suggestion = vlsSuggestion })).clsResultat);
            string vlsIdSuggestion = Outils.Services.pvgListeSuggestion(Outils.Parametres("")).Single(s => s.libelle_suggestion == vlsSuggestion).id_suggestion;
            // The modify adds " revue" to the label and is checked through the combo listing.
            Outils.Reussi(Outils.Services.pvgMajSuggestion(Outils.Un(new clsSuggestion
            { clsObjetEnvoi = Outils.Op("1"), id_suggestion = vlsIdSuggestion, date_suggestion = Outils.Aujourdhui, id_utilisateur = vlsUtilisateur, libelle_suggestion = vlsSuggestion + " revue" })).clsResultat);
            Assert.Equal(vlsSuggestion + " revue", Outils.Services.pvgListeSuggestionCombo(Outils.Parametres()).Single(s => s.id_suggestion == vlsIdSuggestion).libelle_suggestion);
            // Deletion sends only the id.
            Outils.Reussi(Outils.Services.pvgMajSuggestion(Outils.Un(new clsSuggestion { clsObjetEnvoi = Outils.Op("2"), id_suggestion = vlsIdSuggestion })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeSuggestion(Outils.Parametres("")), s => s.id_suggestion == vlsIdSuggestion);

            // Notification d'un utilisateur a un autre
            string vlsMessage = Outils.Unique("Message");
            // A second NumeroUnique value keeps the recipient distinct from the sender.
            string vlsDestinataire = NumeroUnique();
            Outils.Reussi(Outils.Services.pvgMajNotification(Outils.Un(new clsNotification
            { clsObjetEnvoi = Outils.Op("0"), id_utilisateur_sender = vlsUtilisateur, id_utilisateur_recever = vlsDestinataire, message_notification = vlsMessage, date_notification = Outils.Aujourdhui })).clsResultat);
            // The notification is found by its unique message and must carry the recipient given
            // on creation.
            clsNotification vloNotification = Outils.Services.pvgListeNotification(Outils.Parametres("")).Single(n => n.message_notification == vlsMessage);
            Assert.Equal(vlsDestinataire, vloNotification.id_utilisateur_recever);
            // The notification is deleted by id alone.
            Outils.Reussi(Outils.Services.pvgMajNotification(Outils.Un(new clsNotification { clsObjetEnvoi = Outils.Op("2"), id_notification = vloNotification.id_notification })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListeNotificationCombo(Outils.Parametres()), n => n.id_notification == vloNotification.id_notification);

            // Panier : un sujet, quantite changee, retire
            string vlsSujet = NumeroUnique();
            // The subject id comes from NumeroUnique, so the basket row can be found again by that
            // subject alone. Quantity starts at 1.
            Outils.Reussi(Outils.Services.pvgMajPanier(Outils.Un(new clsPanier
            { clsObjetEnvoi = Outils.Op("0"), id_utilisateur = vlsUtilisateur, id_sujet = vlsSujet, quantite = "1", top_panier = "1", created_at = Outils.Aujourdhui })).clsResultat);
            string vlsPanier = Outils.Services.pvgListePanier(Outils.Parametres("")).Single(p => p.id_sujet == vlsSujet).id_panier;
            // The modify needs the basket id from the read-back and raises the quantity from 1 to
            // 3.
            Outils.Reussi(Outils.Services.pvgMajPanier(Outils.Un(new clsPanier
            { clsObjetEnvoi = Outils.Op("1"), id_panier = vlsPanier, id_utilisateur = vlsUtilisateur, id_sujet = vlsSujet, quantite = "3", top_panier = "1", created_at = Outils.Aujourdhui })).clsResultat);
            // Filtering by the basket id returns the one row, with the new quantity and the
            // unchanged user.
            clsPanier vloPanier = Outils.Services.pvgListePanier(Outils.Parametres(vlsPanier)).Single();
            Assert.Equal("3", vloPanier.quantite);
            Assert.Equal(vlsUtilisateur, vloPanier.id_utilisateur);
            // Deletion sends only the basket id. Removal is checked through the combo listing.
            Outils.Reussi(Outils.Services.pvgMajPanier(Outils.Un(new clsPanier { clsObjetEnvoi = Outils.Op("2"), id_panier = vlsPanier })).clsResultat);
            Assert.DoesNotContain(Outils.Services.pvgListePanierCombo(Outils.Parametres()), p => p.id_panier == vlsPanier);
        }
    }
}
