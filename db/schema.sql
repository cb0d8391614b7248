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
