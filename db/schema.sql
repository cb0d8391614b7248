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

-- exams

CREATE TABLE sessionexamen (
    se_codessission serial PRIMARY KEY,
    se_actif text,
    se_libellessession text
);

CREATE TABLE examen (
    id_examen serial PRIMARY KEY,
    id_utilisateur integer,
    se_codessission integer,
    id_pays integer,
    id_typeexamen integer,
    description text,
    titre text,
    date_debut timestamp,
    id_niveau integer,
    id_serie integer,
    date_fin timestamp,
    montant numeric,
    duree numeric,
    point_total numeric,
    top_actif text,
    created_at timestamp
);

-- Inscription d'un eleve a un examen ; moyenne, total_points et rang sont calcules par la generation du bulletin.
CREATE TABLE examen_eleve (
    id_examen_eleve serial PRIMARY KEY,
    id_examen integer,
    id_utilisateur integer,
    top_compo text,
    created_at timestamp,
    total_points numeric,
    moyenne numeric,
    rang integer
);

CREATE TABLE sujets (
    id_sujet serial PRIMARY KEY,
    id_utilisateur integer,
    id_typesujet integer,
    id_examen integer,
    description text,
    titre text,
    texte_sujet text,
    id_niveau integer,
    id_serie integer,
    id_matiere integer,
    id_chapitre integer,
    id_lecon integer,
    duree numeric,
    point_total numeric,
    date_mel timestamp,
    top_actif text,
    created_at timestamp,
    su_publication timestamp,
    su_cloture timestamp,
    su_media text,
    su_mediacorrection text,
    re_coefficient numeric
);

CREATE TABLE sujets_eleves (
    id_sujet_eleve serial PRIMARY KEY,
    id_sujet integer,
    id_utilisateur integer,
    top_compo text,
    created_at timestamp
);

CREATE TABLE achat_sujets (
    id_achat serial PRIMARY KEY,
    id_sujet integer,
    id_utilisateur integer,
    montant numeric,
    pourcentage numeric,
    quantite integer,
    created_at timestamp
);

CREATE TABLE sujetsreponse (
    re_idreponse serial PRIMARY KEY,
    id_sujet integer,
    id_utilisateur integer,
    re_media text,
    re_mediacorrection text,
    id_utilisateurcorrecteur integer,
    re_date timestamp,
    re_note numeric,
    id_mention integer
);

CREATE TABLE typequestion (
    id_typequestion serial PRIMARY KEY,
    libelle_typequestion text
);

CREATE TABLE questions (
    id_question serial PRIMARY KEY,
    id_sous_exercice integer,
    id_exercice integer,
    id_sujet integer,
    libelle text,
    type_question integer,
    proposition_reponse text,
    redaction_texte text,
    redaction_texte_html text,
    reponse_attendue text,
    explications text,
    points numeric,
    created_at timestamp
);

CREATE TABLE questions_reponses (
    id_qr serial PRIMARY KEY,
    id_composition integer,
    id_utilisateur integer,
    id_question integer,
    points_obtenus numeric,
    libelle_reponse text,
    qr_doc text,
    re_codestatut text
);

CREATE TABLE questionspropositionreponse (
    pr_index serial PRIMARY KEY,
    id_question integer,
    pr_proposition_reponse text,
    pr_statut text,
    pr_numeroordre integer
);

-- Choix d'un eleve parmi les propositions d'une question, pour une reponse (id_qr).
CREATE TABLE questionspropositionreponseeleve (
    id_qr integer,
    pr_index integer,
    re_statut text,
    id_utilisateur integer,
    id_question integer,
    PRIMARY KEY (id_qr, pr_index)
);
