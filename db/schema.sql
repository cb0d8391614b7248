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

-- money
CREATE TABLE montant (
    id_montant serial PRIMARY KEY,
    libelle_montant text,
    top_recharge integer,
    top_transfert integer,
    top_actif integer
);

CREATE TABLE type_mouvement (
    id_type_mouvement serial PRIMARY KEY,
    libelle_type_mouvement text,
    abreviation_type_mouvement text
);

CREATE TABLE type_mouvement_detail (
    id_type_mouvement_detail serial PRIMARY KEY,
    id_type_mouvement integer,
    libelle_type_mouvement_detail text,
    abreviation_type_mouvement_detail text
);

CREATE TABLE mouvement (
    id_mouvement serial PRIMARY KEY,
    id_type_mouvement integer,
    libelle_mouvement text,
    id_utilisateur integer,
    id_utilisateurcredit integer,
    id_utilisateurdebit integer,
    id_examen integer,
    montant_debit_mouvement numeric,
    montant_credit_mouvement numeric,
    id_cinetrans integer
);

CREATE TABLE celpay (
    id_celpay serial PRIMARY KEY,
    solde numeric,
    id_utilisateur integer,
    created_at timestamp,
    updated_at timestamp
);

CREATE TABLE celpay_transactions (
    id_transaction serial PRIMARY KEY,
    id_utilisateur_expediteur integer,
    id_utilisateur_beneficiaire integer,
    montant numeric,
    created_at timestamp
);

CREATE TABLE cinetpay (
    id_cinetpay serial PRIMARY KEY,
    id_pays integer,
    apikey text,
    currency text,
    site_id text,
    customer_country text,
    customer_state text,
    customer_zip_code text
);

CREATE TABLE cinetpay_transactions (
    id_cinetrans serial PRIMARY KEY,
    id_cinetpay integer,
    id_utilisateur integer,
    montant numeric,
    transaction_id text,
    payment_token text,
    payment_url text,
    statuss text,
    code text,
    messagess text,
    payment_method text,
    operator_id text,
    api_response_id text,
    cel_phone_num text,
    id_type_mouvement integer,
    id_typeexamen integer,
    id_serie integer,
    id_matiere integer,
    id_examen integer,
    ts_codetest text,
    created_at timestamp
);

CREATE TABLE cinetpay_success (
    id_cinsuc serial PRIMARY KEY,
    id_cinetrans integer,
    id_utilisateur integer,
    id_transaction text,
    montant numeric,
    moyen_paiement text,
    id_operateur text,
    date_paiement timestamp,
    created_at timestamp
);
