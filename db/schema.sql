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

-- people
CREATE TABLE utilisateurs (
    id_utilisateur serial PRIMARY KEY,
    identifiant text,
    nom_prenom text,
    date_naissance timestamp,
    telephone text,
    email text,
    telephone2 text,
    id_pays text,
    id_ville text,
    quartier text,
    genre text,
    mdp text,
    top_user text,
    top_actif integer,
    created_at timestamp,
    remember_token text,
    url_photo text
);

-- Types d'utilisateur : les codes sont les valeurs de utilisateurs.top_user que les services posent
-- (2 eleve, 3 enseignant, 4 parent).
CREATE TABLE typeutilisateur (
    tu_codetypeutilisateur integer PRIMARY KEY,
    tu_libelletypeutilisateur text
);
INSERT INTO typeutilisateur (tu_codetypeutilisateur, tu_libelletypeutilisateur) VALUES
    (1, 'Administrateur'), (2, 'Elève'), (3, 'Enseignant'), (4, 'Parent');

CREATE TABLE parents (
    id_parent serial PRIMARY KEY,
    id_utilisateur_parent text,
    profession text,
    nbre_enfants integer
);

CREATE TABLE statutparent (
    code_statutparent serial PRIMARY KEY,
    libelle_statutparent text
);

CREATE TABLE genre (
    codegenre serial PRIMARY KEY,
    libellegenre text
);

CREATE TABLE eleves (
    id_eleve serial PRIMARY KEY,
    id_utilisateur_eleve text,
    id_utilisateur_parent text,
    id_enseignement text,
    id_niveau text,
    etablissement text
);

CREATE TABLE enseignants (
    id_enseignant serial PRIMARY KEY,
    id_utilisateur_enseignant text,
    id_enseignement text,
    id_matiere text,
    etablissement text,
    id_experience text,
    id_typepiece text,
    num_piece text,
    date_delivrance_piece timestamp,
    date_expiration_piece timestamp,
    fichier_piece text,
    fichier_cv text,
    top_infos_perso text,
    top_piece text,
    top_cv text,
    top_diplome text,
    top_profil text,
    top_publication text
);

CREATE TABLE administrateurs (
    id_admin serial PRIMARY KEY,
    privilèges text,
    id_utilisateur text
);
