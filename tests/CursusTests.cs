/*
 * Runs the curriculum operations of CalnoNiaServices from end to end. Each test creates rows
 * through the pvgMaj* operations, reads them back through the pvgListe*, *Combo and
 * pvgChargerDansDataSet* operations, then modifies and deletes some of them. The private helpers
 * create a parent row and return its id, found as the single listed row with the label or title
 * just sent, so steps can be chained: a type and a niveau feed an examen, which feeds a sujet, and
 * a niveau and a matiere feed a chapitre. Here Op("0") creates, Op("1") modifies and Op("2")
 * deletes, as the steps and their checks show.
 */
using System.Collections.Generic;
using System.Linq;
using TelnoVex.DTO;
using TelnoVex.WCF;
using Xunit;

namespace TelnoVex.Tests
{
    /// <summary>Cursus : niveaux, enseignements, experiences, matieres, pays, villes, series, lecons, chapitres, exercices, compositions.</summary>
    public class CursusTests
    {

        #region Creation des lignes parentes (par les services)

        /// <summary>
        /// Creates an active enseignement and returns its id. The list with an empty first
        /// parameter gives every row, and Single fails the calling test if no row or more than one
        /// row carries this label, so the label must not already be in use.
        /// </summary>
        private static string Enseignement(string vppLibelle)
        {
            Outils.Reussi(Outils.Services.pvgMajEnseignement(Outils.Un(new clsEnseignement
            { clsObjetEnvoi = Outils.Op("0"), libelle = vppLibelle, top_actif = "O", statut = "1" })).clsResultat);
            return Outils.Services.pvgListeEnseignement(Outils.Parametres("")).Single(e => e.libelle == vppLibelle).id_enseignement;
        }

        /// <summary>
        /// Creates a niveau with abreviation N1 and finds it in the list filtered by
        /// vppEnseignement. The default "" goes both into id_enseignement and into the list's
        /// second parameter, so only NiveauxEnseignementsEtExperiences attaches a niveau to an
        /// enseignement.
        /// </summary>
        private static string Niveau(string vppLibelle, string vppEnseignement = "")
        {
            Outils.Reussi(Outils.Services.pvgMajNiveau(Outils.Un(new clsNiveaux
            { clsObjetEnvoi = Outils.Op("0"), id_enseignement = vppEnseignement, libelle = vppLibelle, abreviation = "N1", top_actif = "O" })).clsResultat);
            return Outils.Services.pvgListeNiveau(Outils.Parametres("", vppEnseignement)).Single(n => n.libelle == vppLibelle).id_niveau;
        }

        /// <summary>
        /// Creates a matiere with only top_secondaire set to "O". MatieresPaysEtVilles relies on
        /// that when it checks what a later modification leaves in that flag.
        /// </summary>
        private static string Matiere(string vppLibelle)
        {
            Outils.Reussi(Outils.Services.pvgMajMatiere(Outils.Un(new clsMatieres
            { clsObjetEnvoi = Outils.Op("0"), libelle = vppLibelle, top_secondaire = "O", top_actif = "O" })).clsResultat);
            return Outils.Services.pvgListeMatiere(Outils.Parametres("")).Single(m => m.libelle == vppLibelle).id_matiere;
        }

        /// <summary>
        /// Creates a serie for premiere and terminale but not seconde. These are the flags
        /// SeriesLeconsChapitresExercicesEtCompositions changes when it modifies a serie.
        /// </summary>
        private static string Serie(string vppLibelle)
        {
            Outils.Reussi(Outils.Services.pvgMajSeries(Outils.Un(new clsSeries
            { clsObjetEnvoi = Outils.Op("0"), libelle = vppLibelle, top_seconde = "N", top_premiere = "O", top_terminale = "O", top_actif = "O" })).clsResultat);
            return Outils.Services.pvgListeSeries(Outils.Parametres("")).Single(s => s.libelle == vppLibelle).id_serie;
        }

        /// <summary>
        /// A chapitre links vppNiveau to vppMatiere.
        /// pvgChargerDansDataSetPourComboMatiereSelonNiveau reads that link, so tests create a
        /// chapitre only to put a matiere into a niveau's combo.
        /// </summary>
        private static string Chapitre(string vppLibelle, string vppNiveau, string vppMatiere)
        {
            Outils.Reussi(Outils.Services.pvgMajChapitres(Outils.Un(new clsChapitres
            { clsObjetEnvoi = Outils.Op("0"), libelle = vppLibelle, id_niveau = vppNiveau, id_matiere = vppMatiere, top_actif = "O" })).clsResultat);
            return Outils.Services.pvgListeChapitres(Outils.Parametres("", vppNiveau, vppMatiere)).Single(c => c.libelle == vppLibelle).id_chapitre;
        }

        /// <summary>
        /// The type's label is what pvgListeExercices later reports as libelle_typeexamen for an
        /// exercice of a sujet of an examen of this type.
        /// </summary>
        private static string TypeExamen(string vppLibelle)
        {
            Outils.Reussi(Outils.Services.pvgMajTypeExamen(Outils.Un(new clsType_examen
            { clsObjetEnvoi = Outils.Op("0"), libelle_typeexamen = vppLibelle, montant = "1000", pourcentage = "10", top_actif = "O" })).clsResultat);
            return Outils.Services.pvgListeTypeExamen(Outils.Parametres("")).Single(t => t.libelle_typeexamen == vppLibelle).id_typeexamen;
        }

        /// <summary>
        /// The examen's title is built here, so callers pass only the type, niveau and serie that
        /// the combo tests filter on. The user, session and country are fixed at "1".
        /// </summary>
        private static string Examen(string vppType, string vppNiveau, string vppSerie)
        {
            string vlsTitre = Outils.Unique("Examen");
            Outils.Reussi(Outils.Services.pvgMajExamen(Outils.Un(new clsExamen
            {
                clsObjetEnvoi = Outils.Op("0"), id_utilisateur = "1", se_codessission = "1", id_pays = "1", id_typeexamen = vppType,
                titre = vlsTitre, description = "Examen blanc", date_debut = Outils.Aujourdhui, date_fin = Outils.Aujourdhui, id_niveau = vppNiveau,
                id_serie = vppSerie, montant = "0", duree = "120", point_total = "20", top_actif = "O", created_at = Outils.Aujourdhui
            })).clsResultat);
            return Outils.Services.pvgListeExamen(Outils.Parametres("")).Single(e => e.titre == vlsTitre).id_examen;
        }

        /// <summary>
        /// The author is fixed at "7", which pvgListeMatiereSelonNiveau returns as id_utilisateur.
        /// Duree and points are strings, so a test can send a decimal such as "1.5". The sujet is
        /// looked up only among those of vppExamen.
        /// </summary>
        private static string Sujet(string vppExamen, string vppNiveau, string vppMatiere, string vppDuree, string vppPoints)
        {
            string vlsTitre = Outils.Unique("Sujet");
            Outils.Reussi(Outils.Services.pvgMajSujets(Outils.Un(new clsSujets
            {
                clsObjetEnvoi = Outils.Op("0"), id_utilisateur = "7", id_typesujet = "1", id_examen = vppExamen, titre = vlsTitre, description = "Epreuve",
                texte_sujet = "Texte", id_niveau = vppNiveau, id_serie = "1", id_matiere = vppMatiere, duree = vppDuree, point_total = vppPoints,
                date_mel = Outils.Aujourdhui, top_actif = "O", created_at = Outils.Aujourdhui, SU_PUBLICATION = Outils.Aujourdhui, SU_CLOTURE = Outils.Aujourdhui
            })).clsResultat);
            return Outils.Services.pvgListeSujets(Outils.Parametres("", vppExamen)).Single(s => s.titre == vlsTitre).id_sujet;
        }

        #endregion

        [Fact]
        public void NiveauxEnseignementsEtExperiences()
        {
            CalnoNiaServices vloServices = Outils.Services;
            // type d'enseignement puis niveau rattache
            string vlsEnseignement = Enseignement(Outils.Unique("Enseignement"));
            Assert.Contains(vloServices.pvgListeEnseignementCombo(Outils.Parametres()), e => e.id_enseignement == vlsEnseignement);
            string vlsLibelle = Outils.Unique("Niveau");
            string vlsNiveau = Niveau(vlsLibelle, vlsEnseignement);
            clsNiveaux vloNiveau = vloServices.pvgListeNiveau(Outils.Parametres(vlsNiveau)).Single();
            // The four values are compared as arrays, so one failure shows all of them. The niveau
            // keeps the enseignement it was created under and the N1 abreviation set by the
            // helper.
            Assert.Equal(new[] { vlsEnseignement, vlsLibelle, "N1", "O" }, new[] { vloNiveau.id_enseignement, vloNiveau.libelle, vloNiveau.abreviation, vloNiveau.top_actif });
            Assert.Contains(vloServices.pvgListeNiveauCombo(Outils.Parametres(vlsEnseignement)), n => n.id_niveau == vlsNiveau && n.libelle == vlsLibelle);

            // modification du niveau
            Outils.Reussi(vloServices.pvgMajNiveau(Outils.Un(new clsNiveaux
            { clsObjetEnvoi = Outils.Op("1"), id_niveau = vlsNiveau, id_enseignement = vlsEnseignement, libelle = vlsLibelle + " bis", abreviation = "N2", top_actif = "N" })).clsResultat);
            // The modification sent N2 and top_actif "N". The row read back by its id shows the
            // new abreviation.
            Assert.Equal("N2", vloServices.pvgListeNiveau(Outils.Parametres(vlsNiveau)).Single().abreviation);

            // niveaux d'un type d'examen : celui d'un examen d'un autre type n'y est pas
            string vlsType = TypeExamen(Outils.Unique("Type"));
            string vlsSerie = Serie(Outils.Unique("Serie"));
            Examen(vlsType, vlsNiveau, vlsSerie);
            Examen(TypeExamen(Outils.Unique("Type")), Niveau(Outils.Unique("Niveau")), vlsSerie);
            // Two examens exist here: one of vlsType at vlsNiveau, and one of another new type at
            // another new niveau. Assert.Equal on the sequence needs exactly one niveau back, so
            // the filter must drop the second examen's niveau and must list vlsNiveau only once.
            Assert.Equal(new[] { vlsNiveau }, vloServices.pvgChargerDansDataSetPourComboNiveauSelonTypeExamen(Outils.Parametres(vlsType)).Select(n => n.id_niveau));

            // experience : creation, modification, suppression
            string vlsExperience = Outils.Unique("Experience");
            Outils.Reussi(vloServices.pvgMajExperiences(Outils.Un(new clsExperiences { clsObjetEnvoi = Outils.Op("0"), libelle = vlsExperience, top_actif = "O" })).clsResultat);
            // pvgMajExperiences returns only a result, so the new id is taken from the combo by
            // the label just sent.
            string vlsIdExperience = vloServices.pvgListeExperiencesCombo(Outils.Parametres()).Single(x => x.libelle == vlsExperience).id_experience;
            Outils.Reussi(vloServices.pvgMajExperiences(Outils.Un(new clsExperiences { clsObjetEnvoi = Outils.Op("1"), id_experience = vlsIdExperience, libelle = vlsExperience, top_actif = "N" })).clsResultat);
            Assert.Equal("N", vloServices.pvgListeExperiences(Outils.Parametres(vlsIdExperience)).Single().top_actif);
            // The deletion sends only the id. The full list afterwards must no longer hold it.
            Outils.Reussi(vloServices.pvgMajExperiences(Outils.Un(new clsExperiences { clsObjetEnvoi = Outils.Op("2"), id_experience = vlsIdExperience })).clsResultat);
            Assert.DoesNotContain(vloServices.pvgListeExperiences(Outils.Parametres("")), x => x.id_experience == vlsIdExperience);

            // suppression du niveau et de l'enseignement
            Outils.Reussi(vloServices.pvgMajNiveau(Outils.Un(new clsNiveaux { clsObjetEnvoi = Outils.Op("2"), id_niveau = vlsNiveau })).clsResultat);
            Outils.Reussi(vloServices.pvgMajEnseignement(Outils.Un(new clsEnseignement { clsObjetEnvoi = Outils.Op("2"), id_enseignement = vlsEnseignement })).clsResultat);
            Assert.DoesNotContain(vloServices.pvgListeNiveau(Outils.Parametres("")), n => n.id_niveau == vlsNiveau);
            Assert.DoesNotContain(vloServices.pvgListeEnseignement(Outils.Parametres("")), e => e.id_enseignement == vlsEnseignement);
        }

        [Fact]
        public void MatieresPaysEtVilles()
        {
            CalnoNiaServices vloServices = Outils.Services;
            // pays : les champs de la reponse portent un 1 que les colonnes n'ont pas
            string vlsPays = Outils.Unique("Pays");
            Outils.Reussi(vloServices.pvgMajPays(Outils.Un(new clsPays1
            { clsObjetEnvoi = Outils.Op("0"), code_pays1 = "CI", nom_pays1 = vlsPays, top_actif = "O", code_iso = "CIV", devise_monetaire = "XOF" })).clsResultat);
            clsPays1 vloPays = vloServices.pvgListePays(Outils.Parametres("")).Single(p => p.nom_pays1 == vlsPays);
            Assert.Equal(new[] { "CI", "O", "CIV", "XOF" }, new[] { vloPays.code_pays1, vloPays.top_actif, vloPays.code_iso, vloPays.devise_monetaire });
            Assert.Contains(vloServices.pvgListePaysCombo(Outils.Parametres()), p => p.id_pays1 == vloPays.id_pays1 && p.nom_pays1 == vlsPays);

            // ville du pays : creation, modification, suppression
            string vlsVille = Outils.Unique("Ville");
            Outils.Reussi(vloServices.pvgMajVille(Outils.Un(new clsVilles { clsObjetEnvoi = Outils.Op("0"), id_pays = vloPays.id_pays1, nom_ville = vlsVille, top_actif = "1" })).clsResultat);
            // The country was just created, so its city list, filtered by id_pays1, holds exactly
            // the one city and Single succeeds.
            clsVilles vloVille = vloServices.pvgListeVille(Outils.Parametres("", vloPays.id_pays1)).Single();
            Assert.Equal(new[] { vlsVille, "1" }, new[] { vloVille.nom_ville, vloVille.top_actif });
            // For cities this test sends and reads top_actif as "1" and "0", not "O" and "N" as
            // for the other tables.
            Outils.Reussi(vloServices.pvgMajVille(Outils.Un(new clsVilles { clsObjetEnvoi = Outils.Op("1"), id_ville = vloVille.id_ville, id_pays = vloPays.id_pays1, nom_ville = vlsVille + " bis", top_actif = "0" })).clsResultat);
            Assert.Equal(vlsVille + " bis", vloServices.pvgListeVilleCombo(Outils.Parametres(vloPays.id_pays1)).Single().nom_ville);
            Outils.Reussi(vloServices.pvgMajVille(Outils.Un(new clsVilles { clsObjetEnvoi = Outils.Op("2"), id_ville = vloVille.id_ville, top_actif = "0" })).clsResultat);
            // Once the only city is deleted, the list by country is not empty. It holds one object
            // whose clsResultat carries the code GNE0280, which these tests take as the sign that
            // nothing was found.
            Assert.Equal("GNE0280", vloServices.pvgListeVille(Outils.Parametres("", vloPays.id_pays1)).Single().clsResultat.SL_CODEMESSAGE);

            // matiere : creation, modification, matieres d'un niveau, suppression
            string vlsLibelle = Outils.Unique("Matiere");
            string vlsMatiere = Matiere(vlsLibelle);
            Outils.Reussi(vloServices.pvgMajMatiere(Outils.Un(new clsMatieres
            { clsObjetEnvoi = Outils.Op("1"), id_matiere = vlsMatiere, libelle = vlsLibelle, top_superieur = "O", top_actif = "O" })).clsResultat);
            clsMatieres vloMatiere = vloServices.pvgListeMatiere(Outils.Parametres(vlsMatiere)).Single();
            // The modification sent top_superieur but no top_secondaire. The row then reads
            // top_secondaire as "" rather than the "O" it was created with, so a modification
            // writes every field, including ones left unset.
            Assert.Equal(new[] { "", "O" }, new[] { vloMatiere.top_secondaire, vloMatiere.top_superieur });
            Assert.Contains(vloServices.pvgListeMatiereCombo(Outils.Parametres()), m => m.id_matiere == vlsMatiere);
            string vlsNiveau = Niveau(Outils.Unique("Niveau"));
            Chapitre(Outils.Unique("Chapitre"), vlsNiveau, vlsMatiere);
            // The new niveau has one chapitre, in vlsMatiere, so the combo for that niveau gives
            // exactly that matiere.
            Assert.Equal(new[] { vlsMatiere }, vloServices.pvgChargerDansDataSetPourComboMatiereSelonNiveau(Outils.Parametres(vlsNiveau)).Select(m => m.id_matiere));
            Outils.Reussi(vloServices.pvgMajMatiere(Outils.Un(new clsMatieres { clsObjetEnvoi = Outils.Op("2"), id_matiere = vlsMatiere })).clsResultat);
            Assert.DoesNotContain(vloServices.pvgListeMatiere(Outils.Parametres("")), m => m.id_matiere == vlsMatiere);
        }

        [Fact]
        public void SeriesLeconsChapitresExercicesEtCompositions()
        {
            CalnoNiaServices vloServices = Outils.Services;
            // serie : creation, modification, combos selon le type d'examen et le niveau
            string vlsSerie = Serie(Outils.Unique("Serie"));
            Outils.Reussi(vloServices.pvgMajSeries(Outils.Un(new clsSeries
            { clsObjetEnvoi = Outils.Op("1"), id_serie = vlsSerie, libelle = "Serie D", top_seconde = "O", top_premiere = "O", top_terminale = "N", top_actif = "O" })).clsResultat);
            clsSeries vloSerie = vloServices.pvgListeSeries(Outils.Parametres(vlsSerie)).Single();
            // The serie was created as "N", "O", "O" for seconde, premiere and terminale. After
            // the modification, seconde reads "O", terminale "N", and the label is replaced.
            Assert.Equal(new[] { "Serie D", "O", "N" }, new[] { vloSerie.libelle, vloSerie.top_seconde, vloSerie.top_terminale });
            string vlsNiveau = Niveau(Outils.Unique("Niveau"));
            string vlsLibelleType = Outils.Unique("Type");
            string vlsType = TypeExamen(vlsLibelleType);
            string vlsExamen = Examen(vlsType, vlsNiveau, vlsSerie);
            // A second examen with a new type, niveau and serie gives both filters below a row
            // they must leave out.
            Examen(TypeExamen(Outils.Unique("Type")), Niveau(Outils.Unique("Niveau")), Serie(Outils.Unique("Serie")));
            Assert.Equal(new[] { vlsSerie }, vloServices.pvgChargerDansDataSetPourComboSelonTypeExamen(Outils.Parametres(vlsType)).Select(s => s.id_serie));
            // The same serie comes back whether the filter is the examen's type or its niveau,
            // since the only examen with either is vlsExamen.
            Assert.Equal(new[] { vlsSerie }, vloServices.pvgChargerDansDataSetPourComboSelonNiveau(Outils.Parametres(vlsNiveau)).Select(s => s.id_serie));

            // chapitre puis lecon du chapitre
            string vlsMatiere = Matiere(Outils.Unique("Matiere"));
            string vlsChapitre = Chapitre(Outils.Unique("Chapitre"), vlsNiveau, vlsMatiere);
            Assert.Contains(vloServices.pvgListeChapitresCombo(Outils.Parametres(vlsNiveau)), c => c.id_chapitre == vlsChapitre);
            Outils.Reussi(vloServices.pvgMajLecons(Outils.Un(new clsLecons { clsObjetEnvoi = Outils.Op("0"), id_chapitre = vlsChapitre, libelle = "Lecon 1", top_actif = "O" })).clsResultat);
            // The chapitre is new and has one lecon, so Single on its lecon list gives that lecon
            // and its id.
            clsLecons vloLecon = vloServices.pvgListeLecons(Outils.Parametres("", vlsChapitre)).Single();
            Outils.Reussi(vloServices.pvgMajLecons(Outils.Un(new clsLecons { clsObjetEnvoi = Outils.Op("1"), id_lecon = vloLecon.id_lecon, id_chapitre = vlsChapitre, libelle = "Lecon 2", top_actif = "O" })).clsResultat);
            Assert.Equal("Lecon 2", vloServices.pvgListeLeconsCombo(Outils.Parametres(vlsChapitre)).Single().libelle);
            Outils.Reussi(vloServices.pvgMajLecons(Outils.Un(new clsLecons { clsObjetEnvoi = Outils.Op("2"), id_lecon = vloLecon.id_lecon })).clsResultat);
            Outils.Reussi(vloServices.pvgMajChapitres(Outils.Un(new clsChapitres { clsObjetEnvoi = Outils.Op("2"), id_chapitre = vlsChapitre })).clsResultat);
            // The lecon is deleted before its chapitre. Both lookups then give the single GNE0280
            // result instead of a row.
            Assert.Equal("GNE0280", vloServices.pvgListeLecons(Outils.Parametres("", vlsChapitre)).Single().clsResultat.SL_CODEMESSAGE);
            Assert.Equal("GNE0280", vloServices.pvgListeChapitres(Outils.Parametres(vlsChapitre)).Single().clsResultat.SL_CODEMESSAGE);

            // exercice d'un sujet : la liste y joint le sujet et le type de son examen
            string vlsSujet = Sujet(vlsExamen, vlsNiveau, vlsMatiere, "60", "20");
            string vlsTitre = Outils.Unique("Exercice");
            Outils.Reussi(vloServices.pvgMajExercices(Outils.Un(new clsExercices { clsObjetEnvoi = Outils.Op("0"), id_sujet = vlsSujet, titre_exercice = vlsTitre, created_at = Outils.Aujourdhui })).clsResultat);
            clsExercices vloExercice = vloServices.pvgListeExercices(Outils.Parametres("", vlsSujet)).Single(x => x.titre_exercice == vlsTitre);
            // The exercice row carries values from its sujet's examen: the examen id and its
            // type's label. created_at comes back equal to Outils.Aujourdhui, so the date is
            // returned in the format it was sent.
            Assert.Equal(new[] { Outils.Aujourdhui, vlsExamen, vlsLibelleType }, new[] { vloExercice.created_at, vloExercice.id_examen, vloExercice.libelle_typeexamen });
            Assert.Contains(vloServices.pvgListeExercicesCombo(Outils.Parametres(vlsSujet)), x => x.id_exercice == vloExercice.id_exercice);
            // The deletion sends created_at along with the id. The list for the sujet must then no
            // longer hold the exercice.
            Outils.Reussi(vloServices.pvgMajExercices(Outils.Un(new clsExercices { clsObjetEnvoi = Outils.Op("2"), id_exercice = vloExercice.id_exercice, created_at = Outils.Aujourdhui })).clsResultat);
            Assert.DoesNotContain(vloServices.pvgListeExercices(Outils.Parametres("", vlsSujet)), x => x.id_exercice == vloExercice.id_exercice);

            // composition : creation, modification, suppression
            string vlsMention = Outils.Unique("Mention");
            // One object serves for creation, modification and deletion. Only the operation code,
            // the id and note_sur_20 change between calls.
            clsComposition vloComposition = new clsComposition
            {
                clsObjetEnvoi = Outils.Op("0"), id_sujet_eleve = "1", date_debut = Outils.Aujourdhui, date_fin = Outils.Aujourdhui, date_fin_compo = Outils.Aujourdhui,
                note_obtenue = "12", note_sur_20 = "12", mention = vlsMention, temps_mis = "45", top_compo = "O", top_resultat = "N"
            };
            Outils.Reussi(vloServices.pvgMajComposition(Outils.Un(vloComposition)).clsResultat);
            // Composition ids are not returned by pvgMajComposition, so the row is found in the
            // full list by the mention just sent.
            clsComposition vloLue = vloServices.pvgListeComposition(Outils.Parametres("")).Single(c => c.mention == vlsMention);
            Assert.Equal(new[] { "12", Outils.Aujourdhui, "45" }, new[] { vloLue.note_sur_20, vloLue.date_debut, vloLue.temps_mis });
            vloComposition.clsObjetEnvoi = Outils.Op("1");
            vloComposition.id_composition = vloLue.id_composition;
            vloComposition.note_sur_20 = "15";
            Outils.Reussi(vloServices.pvgMajComposition(Outils.Un(vloComposition)).clsResultat);
            // The modification resent every field with note_sur_20 changed from 12 to 15, and the
            // row read by its id shows 15.
            Assert.Equal("15", vloServices.pvgListeComposition(Outils.Parametres(vloLue.id_composition)).Single().note_sur_20);
            vloComposition.clsObjetEnvoi = Outils.Op("2");
            Outils.Reussi(vloServices.pvgMajComposition(Outils.Un(vloComposition)).clsResultat);
            Assert.Equal("GNE0280", vloServices.pvgListeComposition(Outils.Parametres(vloLue.id_composition)).Single().clsResultat.SL_CODEMESSAGE);
        }

        [Fact]
        public void LesMatieresDUnNiveauSontCellesDeSesChapitresEtDeSesEpreuves()
        {
            CalnoNiaServices vloServices = Outils.Services;
            // Two niveaux and two matieres, each pair tied together, let the checks below show
            // that the other pair is left out.
            string vlsNiveau = Niveau(Outils.Unique("Niveau")), vlsAutreNiveau = Niveau(Outils.Unique("Niveau"));
            string vlsMatiere = Matiere(Outils.Unique("Matiere")), vlsAutreMatiere = Matiere(Outils.Unique("Matiere"));
            string vlsType = TypeExamen(Outils.Unique("Type")), vlsSerie = Serie(Outils.Unique("Serie"));

            // combo : les matieres qui ont un chapitre du niveau
            Chapitre(Outils.Unique("Chapitre"), vlsNiveau, vlsMatiere);
            Chapitre(Outils.Unique("Chapitre"), vlsAutreNiveau, vlsAutreMatiere);
            Assert.Equal(new[] { vlsMatiere }, vloServices.pvgChargerDansDataSetPourComboMatiereSelonNiveau(Outils.Parametres(vlsNiveau)).Select(m => m.id_matiere));

            // liste : les matieres des epreuves des examens du niveau, avec l'auteur, la duree et les points (format fr-FR)
            string vlsExamen = Examen(vlsType, vlsNiveau, vlsSerie);
            // The duree "1.5" is sent with a point. It is read back with a comma.
            Sujet(vlsExamen, vlsNiveau, vlsMatiere, "1.5", "20");
            Sujet(Examen(vlsType, vlsAutreNiveau, vlsSerie), vlsAutreNiveau, vlsAutreMatiere, "2", "10");
            List<clsMatieres> vloMatieres = vloServices.pvgListeMatiereSelonNiveau(Outils.Parametres("", vlsNiveau));
            clsMatieres vloMatiere = Assert.Single(vloMatieres);
            // The list by niveau gives only vlsMatiere, from the sujet of the examen at vlsNiveau.
            // Traced: duree "1.5" comes back as "1,5", points "20" stay "20", and the author is
            // the "7" fixed by the Sujet helper.
            Assert.Equal(new[] { vlsMatiere, "7", "1,5", "20" }, new[] { vloMatiere.id_matiere, vloMatiere.id_utilisateur, vloMatiere.Ep_Duree, vloMatiere.EPpoints });
            // With the examen id as the first parameter and no niveau, the list gives the matiere
            // of that examen's one sujet.
            Assert.Equal(vlsMatiere, vloServices.pvgListeMatiereSelonNiveau(Outils.Parametres(vlsExamen)).Single().id_matiere);
        }
    }
}
