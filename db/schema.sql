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

-- base

CREATE TABLE antenne (
    an_codeantenne serial PRIMARY KEY,
    ag_codeagent text,
    et_codeetablissement integer,
    an_libelleantenne text,
    an_contact text,
    an_email text,
    an_motdepasseemail text,
    an_adressegeographique text,
    an_datecreation timestamp,
    an_datesaisie timestamp
);

CREATE TABLE exercice (
    an_codeantenne integer,
    ex_exercice text,
    ag_codeagent text,
    jt_datejourneetravail timestamp,
    ex_datedebut timestamp,
    ex_datefin timestamp,
    ex_descexercice text,
    ex_datedebutbilan timestamp,
    ex_datefinbilan timestamp,
    ex_etatexercice text,
    ex_doubleexercice text,
    ex_datesaisie timestamp,
    PRIMARY KEY (an_codeantenne, ex_exercice)
);

CREATE TABLE journeetravail (
    an_codeantenne integer,
    jt_datejourneetravail timestamp,
    jt_statut text,
    ag_codeagent text,
    PRIMARY KEY (an_codeantenne, jt_datejourneetravail)
);

CREATE TABLE comptecollectif (
    cl_codecomptecollectif serial PRIMARY KEY,
    et_codeetablissement integer,
    cl_libellecomptecollectif text,
    cl_numerocomptecollectif text
);

CREATE TABLE compte (
    co_codecompte serial PRIMARY KEY,
    cl_codecomptecollectif integer,
    co_libellecompte text,
    co_numerocompte text
);

CREATE TABLE services (
    se_codeservice serial PRIMARY KEY,
    se_libelle text
);

CREATE TABLE type_piece (
    id_typepiece serial PRIMARY KEY,
    libelle text,
    top_actif text
);

CREATE TABLE diplomes (
    id_diplome serial PRIMARY KEY,
    id_utilisateur integer,
    annee_obtention text,
    intitule_diplome text,
    fichier_diplome text,
    created_at timestamp
);

CREATE TABLE demande (
    id_demande serial PRIMARY KEY,
    date_demande timestamp,
    id_utilisateur integer,
    id_type_demande integer,
    libelle_demande text
);

CREATE TABLE type_demande (
    id_type_demande serial PRIMARY KEY,
    libelle_type_demande text
);

CREATE TABLE mention (
    id_mention serial PRIMARY KEY,
    note integer,
    libelle text,
    top_actif text
);

CREATE TABLE temoignage (
    id_temoignage serial PRIMARY KEY,
    date_temoignage timestamp,
    id_utilisateur integer,
    libelle_temoignage text
);

CREATE TABLE suggestion (
    id_suggestion serial PRIMARY KEY,
    date_suggestion timestamp,
    id_utilisateur integer,
    libelle_suggestion text
);

CREATE TABLE notification (
    id_notification serial PRIMARY KEY,
    id_utilisateur_sender integer,
    id_utilisateur_recever integer,
    message_notification text,
    date_notification timestamp
);

CREATE TABLE panier (
    id_panier serial PRIMARY KEY,
    id_utilisateur integer,
    id_sujet integer,
    quantite integer,
    top_panier integer,
    created_at timestamp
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

-- Les etats que le service d'edition produit : groupe, modele (Etats/<dossier>/<nom>), libelle.
INSERT INTO etat (et_nomgroupe, et_nometat, et_libelleetat, et_afficher, et_dossier, et_typeetat, od_apercu, et_affichercolnometatportraire) VALUES
    ('COMPTABILITE', 'Journal.rpt', 'Journal des mouvements', 'O', 'Comptabilite', 'ETAT', 'O', 'O'),
    ('COMPTABILITE', 'Resultat.rpt', 'Resultat de la periode', 'O', 'Comptabilite', 'ETAT', 'O', 'O'),
    ('COMPTABILITE', 'PlanComptable.rpt', 'Plan comptable', 'O', 'Comptabilite', 'ETAT', 'O', 'O'),
    ('COMPTABILITE', 'PlanComptableCompteCollectif.rpt', 'Plan des comptes collectifs', 'O', 'Comptabilite', 'ETAT', 'O', 'O'),
    ('CAISSE', 'Facture.rpt', 'Recu de paiement', 'O', 'Caisse', 'ETAT', 'O', 'O'),
    ('CAISSE', 'Releve.rpt', 'Releve de compte', 'O', 'Caisse', 'ETAT', 'O', 'O'),
    ('EXAMEN', 'Bulletin.rpt', 'Bulletin de notes', 'O', 'Examen', 'ETAT', 'O', 'O'),
    ('EXAMEN', 'ResultatTest.rpt', 'Resultat d''un test', 'O', 'Examen', 'ETAT', 'O', 'O'),
    ('ETABLISSEMENT', 'Etablissements.rpt', 'Etablissements et antennes', 'O', 'Etablissement', 'ETAT', 'O', 'O'),
    ('ETABLISSEMENT', 'ArticlePrestation.rpt', 'Articles et prestations', 'O', 'Etablissement', 'ETAT', 'O', 'O');

CREATE TABLE fichierbulletin (
    fb_code serial PRIMARY KEY,
    id_examen integer,
    ts_codetest integer,
    fb_nom text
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
    id_cinetrans integer,
    created_at timestamp DEFAULT LOCALTIMESTAMP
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
