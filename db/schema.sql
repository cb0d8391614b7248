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

-- reports
CREATE TABLE etat (
    et_index serial PRIMARY KEY,
    et_nomgroupe text,
    et_nometat text,
    et_libelleetat text,
    et_afficher text,
    et_dossier text,
    ts_codetypeschemacomptable text,
    et_typeetat text,
    od_apercu text,
    et_affichercolnometatportraire text
);

CREATE TABLE fichierbulletin (
    fb_code serial PRIMARY KEY,
    id_examen integer,
    ts_codetest integer,
    fb_nom text
);
