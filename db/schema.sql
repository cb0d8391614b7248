-- Schema of the TelnoVex database (PostgreSQL). Column names are the names the services read.

CREATE TABLE etablissement (
    et_codeetablissement serial PRIMARY KEY,
    et_libelleetablissement text,
    et_contact text,
    et_email text,
    et_motdepasseemail text,
    et_adressegeographique text,
    et_datecreation timestamp,
    et_datesaisie timestamp
);

-- curri

CREATE TABLE enseignement (
    id_enseignement serial PRIMARY KEY,
    libelle text,
    top_actif text,
    statut text
);

CREATE TABLE niveaux (
    id_niveau serial PRIMARY KEY,
    id_enseignement integer,
    libelle text,
    top_actif text,
    abreviation text
);

CREATE TABLE experiences (
    id_experience serial PRIMARY KEY,
    libelle text,
    top_actif text
);

CREATE TABLE matieres (
    id_matiere serial PRIMARY KEY,
    libelle text,
    top_primaire text,
    top_secondaire text,
    top_superieur text,
    top_actif text
);

CREATE TABLE pays (
    id_pays serial PRIMARY KEY,
    code_pays text,
    nom_pays text,
    top_actif text,
    code_iso text,
    devise_monetaire text
);

CREATE TABLE villes (
    id_ville serial PRIMARY KEY,
    id_pays integer,
    nom_ville text,
    top_actif integer
);

CREATE TABLE series (
    id_serie serial PRIMARY KEY,
    libelle text,
    top_seconde text,
    top_premiere text,
    top_terminale text,
    top_actif text
);

CREATE TABLE chapitres (
    id_chapitre serial PRIMARY KEY,
    id_niveau integer,
    id_matiere integer,
    libelle text,
    top_actif text
);

CREATE TABLE lecons (
    id_lecon serial PRIMARY KEY,
    id_chapitre integer,
    libelle text,
    top_actif text
);

CREATE TABLE exercices (
    id_exercice serial PRIMARY KEY,
    titre_exercice text,
    id_sujet integer,
    created_at timestamp,
    ex_media text
);

CREATE TABLE composition (
    id_composition serial PRIMARY KEY,
    id_sujet_eleve integer,
    date_debut timestamp,
    date_fin timestamp,
    date_fin_compo timestamp,
    note_obtenue text,
    note_sur_20 text,
    mention text,
    temps_mis text,
    top_compo text,
    top_resultat text
);

CREATE TABLE type_examen (
    id_typeexamen serial PRIMARY KEY,
    libelle_typeexamen text,
    montant text,
    pourcentage text,
    top_actif text
);

CREATE TABLE type_sujet (
    id_typesujet serial PRIMARY KEY,
    libelle text,
    montant text,
    pourcentage text,
    top_actif text
);
