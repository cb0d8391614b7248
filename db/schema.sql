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

-- quiz

CREATE TABLE test (
    ts_codetest serial PRIMARY KEY,
    id_niveau integer,
    id_matiere integer,
    id_serie integer,
    id_utilisateur integer,
    ts_libelletest text,
    ts_points text,
    ts_statuttest text,
    ts_descriptiontest text,
    ts_datepublication timestamp,
    ts_ordreaffichage integer,
    ts_prix numeric,
    ts_nbrequestin numeric,
    ts_duree numeric
);

CREATE TABLE testquestion (
    tq_codequestion serial PRIMARY KEY,
    ts_codetest integer,
    tq_libellequestion text,
    tq_codequestionprincipale integer,
    tq_points numeric,
    id_typequestion integer,
    tq_datepublication timestamp,
    tq_ordreaffichage integer
);

CREATE TABLE testquestionreponse (
    rt_codereponsetest serial PRIMARY KEY,
    ts_codetest integer,
    tq_codequestion integer,
    rt_libellereponsetest text,
    rt_statut text,
    rt_points numeric
);

CREATE TABLE testeleve (
    id_test_eleve serial PRIMARY KEY,
    ts_codetest integer,
    id_utilisateur integer,
    te_datesaisie timestamp,
    te_datecloture timestamp
);

CREATE TABLE testquestionreponseeleve (
    re_codereponseeleve serial PRIMARY KEY,
    id_test_eleve integer,
    ts_codetest integer,
    tq_codequestion integer,
    rt_codereponsetest integer,
    re_points numeric,
    id_utilisateur integer,
    re_statut text
);
