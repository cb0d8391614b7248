/*
 * Exposes service operations that read exam questions and subject purchases and that insert,
 * update or delete purchases. Each operation copies two configuration settings onto the shared
 * clsDonnee and switches the current thread to French culture. It then checks every input entry
 * before touching the database and stops at the first entry that fails a check. The work runs
 * inside one transaction opened by pvgDemarrerTransaction and closed in a finally block by
 * pvgTerminerTransaction. Business-layer results are turned into DTOs, and each DTO carries its
 * own clsResultat status, so one call can return success and failure items together.
 */
using System.Drawing.Printing;
using System.Runtime.Remoting;
using TelnoVex.DTO;
using System;
using TelnoVex.DTO.Common;
using System.Collections.Generic;
using TelnoVex.WSTOOLS;
using System.Data.SqlClient;
using TelnoVex.BOJ;
using TelnoVex.WSBLL;
using System.Data;
using System.Globalization;
using System.Configuration;
using System.Web;
using System.Threading;
using WEB.WSTOOLS.clsDate;
using System.IO.Compression;
using clsAchat_sujets = TelnoVex.DTO.clsAchat_sujets;
using clsQuestions = TelnoVex.DTO.clsQuestions;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Runs one business-layer query per entry in Objets and puts every returned row, as a full
        /// question DTO, into a single list. An entry that returns no rows adds one GNE0280 item,
        /// so callers must check each item's clsResultat. A null Objets makes the first foreach
        /// throw before any transaction starts, and an empty list returns an empty list.
        /// </summary>
        public List<clsQuestions> pvgListeQuestionsUnitaire(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour ObjetRetour = new clsObjetRetour();
            // Only this first instance gets the OE_D and OE_X settings; the instances built inside
            // the loop get only OE_PARAM.
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();

            // Traitement de la cle
            ObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is shared by every operation in the class, so each call writes these two
            // values again before it touches the database.
            clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;

            List<clsQuestions> Lstquestions = new List<clsQuestions>();

            // Fin

            // REMETTRE LA CULTURE A LA FRANCE
            CultureInfo info = new CultureInfo("fr-FR");
            // This must come before the points parsing and date handling below, because
            // double.Parse and ToString use the thread culture, which here has a comma as its
            // decimal separator.
            Thread.CurrentThread.CurrentCulture = info;

            // Controle des parametres obligatoires
            foreach (clsObjetEnvoiListe obj in Objets)
            {
                // Controle des parametres obligatoires
                if (obj.clsObjetEnvoi == null)
                {
                    var item = new clsQuestions();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Lstquestions.Add(item);
                    // The list returned here holds only this error item, because no query has run
                    // yet.
                    return Lstquestions;
                }

                // A null or empty TYPEOPERATION is rejected, but its value is not read again in
                // this method.
                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    var item = new clsQuestions();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Lstquestions.Add(item);
                    return Lstquestions;
                }
            }



            // Traitement 
            try
            {
                // Every entry's query runs in this one transaction, and the finally block closes
                // it whether the loop ends or throws.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objListe in Objets)
                {
                    // A fresh send object per entry keeps one entry's OE_PARAM from leaking into
                    // the next query.
                    ObjetEnvoi = new clsObjetEnvoi();

                    WSBLL.clsQuestionsWSBLL ObjBLL = new WSBLL.clsQuestionsWSBLL();

                    // OE_PARAM is the only field passed on from each entry; the entry's
                    // clsObjetEnvoi was checked above but is not forwarded.
                    ObjetEnvoi.OE_PARAM = objListe.OE_PARAM;
                    ObjetRetour.SetValue(true, ObjBLL.pvgChargerDansDataSet1(clsDonnee, ObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (ObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the DataSet is read, and any further tables are
                        // ignored.
                        if (ObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var item = new clsQuestions();
                                item.clsResultat = new clsResultat();
                                 
                                // A DBNull column gives an empty string through ToString, so a
                                // missing value arrives as "" and not as null.
                                item.id_question = dr["id_question"].ToString();
                                item.id_sous_exercice = dr["id_sous_exercice"].ToString();
                                item.id_exercice = dr["id_exercice"].ToString();
                                item.titre_exercice = dr["titre_exercice"].ToString();
                                item.id_sujet = dr["id_sujet"].ToString();
                                item.libelle = dr["libelle"].ToString();
                                item.type_question = dr["type_question"].ToString();
                                item.proposition_reponse = dr["proposition_reponse"].ToString();
                                item.redaction_texte = dr["redaction_texte"].ToString();
                                item.redaction_texte_html = dr["redaction_texte_html"].ToString();
                                item.reponse_attendue = dr["reponse_attendue"].ToString();
                                item.points = dr["points"].ToString();
                                // The dot is swapped for a comma so that parsing works under
                                // fr-FR: "2.50" becomes "2,50", parses to 2.5 and is sent back as
                                // "2,5". An empty value, which includes a DBNull column, becomes
                                // "0". Text that is still not a number after the swap throws a
                                // FormatException, which ends the loop in the generic catch.
                                if (item.points != "")
                                {
                                    item.points = item.points.Replace(".", ",");
                                    item.points = double.Parse(item.points).ToString();
                                }
                                else item.points = "0";
                                item.explications = dr["explications"].ToString();
                                item.id_examen = dr["id_examen"].ToString();
                                item.titreEXAMEN = dr["titreEXAMEN"].ToString();
                                item.libelle = dr["libelle"].ToString();
                                item.titre_exercice = dr["titre_exercice"].ToString();
                                item.titre = dr["titre"].ToString();
                                item.libelle_typequestion = dr["libelle_typequestion"].ToString();
                                item.description = dr["description"].ToString();
                                // The raw created_at text is reformatted by
                                // ClasseDate.pvgFormaterDate before it goes to the client.
                                item.created_at = ClasseDate.pvgFormaterDate(dr["created_at"].ToString());
                                item.media = dr["media"].ToString();
                                // Iframe_url is built only when media is set, by putting the
                                // URL_ROOT_DOSSIER_MEDIA setting straight in front of the stored
                                // media value with no separator added. For a row with no media the
                                // field is left unset.
                                if (item.media != "")
                                    item.Iframe_url = ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_MEDIA"] + item.media;

                                item.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                item.clsResultat.SL_RESULTAT = "TRUE";
                                item.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Lstquestions.Add(item);
                            }
                        }
                        else
                        {
                            // One status item stands for an entry whose query came back empty, so
                            // a batch of three entries where one matches nothing still shows which
                            // one failed by its position among the items.
                            var item = new clsQuestions();
                            item.clsResultat = new clsResultat();
                            item.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            item.clsResultat.SL_RESULTAT = "FALSE";
                            item.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Lstquestions.Add(item);
                        }
                    }
                    else
                    {
                        var item = new clsQuestions();
                        item.clsResultat = new clsResultat();
                        item.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        item.clsResultat.SL_RESULTAT = "FALSE";
                        item.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Lstquestions.Add(item);
                    }
                }
            }
            catch (SqlException exSQL)
            {
                // An exception stops the remaining entries. The error item goes after any rows
                // already collected, and its SL_CODEMESSAGE is not set.
                var item = new clsQuestions();
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = exSQL.Message;
                Lstquestions.Add(item);
            }
            catch (Exception ex)
            {
                var item = new clsQuestions();
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = ex.Message;
                Lstquestions.Add(item);
            }
            finally // S'exécute toujours lors de la sortie de try
            {
                // The flag passed is the negation of the last SetValue result. These catch blocks
                // do not change it, so its value here does not depend on whether an exception was
                // caught.
                clsDonnee.pvgTerminerTransaction(!ObjetRetour.OR_BOOLEEN);
            }

            // Items come back in entry order, with the rows of each entry kept in the order the
            // DataSet returned them.
            return Lstquestions;
        }

        /// <summary>
        /// Same flow as pvgListeQuestionsUnitaire, but it calls the combo query and fills only the
        /// two fields a selection list needs. Validation, transaction handling and error items
        /// follow the same rules, so a failing entry still ends the whole batch.
        /// </summary>
        public List<clsQuestions> pvgListeQuestionsCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour ObjetRetour = new clsObjetRetour();
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();

            // Traitement de la cle
            ObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;

            List<clsQuestions> Lstquestions = new List<clsQuestions>();

            // Fin

            // REMETTRE LA CULTURE A LA FRANCE
            CultureInfo info = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = info;

            // Controle des parametres obligatoires
            foreach (clsObjetEnvoiListe obj in Objets)
            {
                // Controle des parametres obligatoires
                if (obj.clsObjetEnvoi == null)
                {
                    var item = new clsQuestions();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Lstquestions.Add(item);
                    return Lstquestions;
                }

                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    var item = new clsQuestions();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Lstquestions.Add(item);
                    return Lstquestions;
                }
            }



            // Traitement 
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objListe in Objets)
                {
                    ObjetEnvoi = new clsObjetEnvoi();

                    WSBLL.clsQuestionsWSBLL ObjBLL = new WSBLL.clsQuestionsWSBLL();

                    ObjetEnvoi.OE_PARAM = objListe.OE_PARAM;
                    // pvgChargerDansDataSetPourCombo is expected to return columns named
                    // id_question and type_question, and any other columns are not read.
                    ObjetRetour.SetValue(true, ObjBLL.pvgChargerDansDataSetPourCombo(clsDonnee, ObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (ObjetRetour.OR_BOOLEEN)
                    {
                        if (ObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var item = new clsQuestions();
                                item.clsResultat = new clsResultat();
                                // Only these two fields are filled, so every other property of the
                                // DTO keeps its default value.
                                item.id_question = dr["id_question"].ToString();
                                item.type_question = dr["type_question"].ToString();

                                item.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                item.clsResultat.SL_RESULTAT = "TRUE";
                                item.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Lstquestions.Add(item);
                            }
                        }
                        else
                        {
                            var item = new clsQuestions();
                            item.clsResultat = new clsResultat();
                            item.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            item.clsResultat.SL_RESULTAT = "FALSE";
                            item.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Lstquestions.Add(item);
                        }
                    }
                    else
                    {
                        var item = new clsQuestions();
                        item.clsResultat = new clsResultat();
                        item.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        item.clsResultat.SL_RESULTAT = "FALSE";
                        item.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Lstquestions.Add(item);
                    }
                }
            }
            catch (SqlException exSQL)
            {
                var item = new clsQuestions();
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = exSQL.Message;
                Lstquestions.Add(item);
            }
            catch (Exception ex)
            {
                var item = new clsQuestions();
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = ex.Message;
                Lstquestions.Add(item);
            }
            finally // S'exécute toujours lors de la sortie de try
            {
                // The transaction is closed with the negated OR_BOOLEEN flag, as in the other list
                // operations.
                clsDonnee.pvgTerminerTransaction(!ObjetRetour.OR_BOOLEEN);
            }

            return Lstquestions;
        }

        /// <summary>
        /// Applies inserts, updates or deletes of subject purchases, one per entry, inside one
        /// transaction and returns a single result object rather than a list. The required fields
        /// depend on TYPEOPERATION: "1" needs all of them, "0" needs all but id_achat, and "2"
        /// needs only id_achat. Any other value passes with no field check and goes straight to
        /// pvgMiseajour.
        /// </summary>
        public clsAchat_sujets pvgMajAchatSujets(List<clsAchat_sujets> Objets)
        {
            clsObjetRetour ObjetRetour = new clsObjetRetour();
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();

            // Traitement de la cle
            ObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;

            // Although it is named Lstquestions, this list holds purchase DTOs and is only used to
            // pick the single object returned.
            List<clsAchat_sujets> Lstquestions = new List<clsAchat_sujets>();

            // Fin

            // REMETTRE LA CULTURE A LA FRANCE
            CultureInfo info = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = info;

            // Controle des parametres obligatoires
            foreach (clsAchat_sujets obj in Objets)
            {
                // Controle des parametres obligatoires
                if (obj.clsObjetEnvoi == null)
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Lstquestions.Add(item);
                    // Every early return gives back the error item just added, which is element 0
                    // because nothing else has been added yet.
                    return Lstquestions[0];
                }

                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Lstquestions.Add(item);
                    return Lstquestions[0];
                }

                // Controle des parametres obligatoires
                if (string.IsNullOrEmpty(obj.id_achat) && (obj.clsObjetEnvoi.TYPEOPERATION == "1" || obj.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_achat";
                    Lstquestions.Add(item);
                    return Lstquestions[0];
                }

                // The next six checks apply to types "0" and "1" only, in this fixed order, so
                // only the first missing field is reported.
                if (string.IsNullOrEmpty(obj.id_sujet) && (obj.clsObjetEnvoi.TYPEOPERATION == "0" || obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_sujet";
                    Lstquestions.Add(item);
                    return Lstquestions[0];
                }

                if (string.IsNullOrEmpty(obj.id_utilisateur) && (obj.clsObjetEnvoi.TYPEOPERATION == "0" || obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
                    Lstquestions.Add(item);
                    return Lstquestions[0];
                }

                if (string.IsNullOrEmpty(obj.montant) && (obj.clsObjetEnvoi.TYPEOPERATION == "0" || obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! montant";
                    Lstquestions.Add(item);
                    return Lstquestions[0];
                }

                if (string.IsNullOrEmpty(obj.pourcentage) && (obj.clsObjetEnvoi.TYPEOPERATION == "0" || obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! pourcentage";
                    Lstquestions.Add(item);
                    return Lstquestions[0];
                }

                if (string.IsNullOrEmpty(obj.quantite) && (obj.clsObjetEnvoi.TYPEOPERATION == "0" || obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! quantite";
                    Lstquestions.Add(item);
                    return Lstquestions[0];
                }

                // created_at is required here for types "0" and "1". Its text is parsed later, so
                // a value that is present but malformed passes this check and fails in the try
                // block instead.
                if (string.IsNullOrEmpty(obj.created_at) && (obj.clsObjetEnvoi.TYPEOPERATION == "0" || obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    Lstquestions.Add(item);
                    return Lstquestions[0];
                }
            }

            // Traitement 
            try
            {
                // pvgMiseajour for every entry shares this transaction, so the finally block
                // decides for the whole batch.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsAchat_sujets objListe in Objets)
                {
                    ObjetEnvoi = new clsObjetEnvoi();

                    WSBLL.clsAchat_sujetsWSBLL ObjBLL    = new WSBLL.clsAchat_sujetsWSBLL();
                    // The incoming DTO fields are copied into a business object, and TYPEOPERATION
                    // travels with it so that pvgMiseajour can choose the operation.
                    BOJ.clsAchat_sujets        ObjBLLBOJ = new BOJ.clsAchat_sujets();
                    ObjBLLBOJ.id_achat        = objListe.id_achat;
                    ObjBLLBOJ.id_sujet        = objListe.id_sujet;
                    ObjBLLBOJ.id_utilisateur  = objListe.id_utilisateur;
                    ObjBLLBOJ.montant         = objListe.montant;
                    ObjBLLBOJ.pourcentage     = objListe.pourcentage;
                    ObjBLLBOJ.quantite        = objListe.quantite;
                    // DateTime.Parse uses the fr-FR thread culture, so a numeric date is read day
                    // first. Text it cannot parse throws a FormatException, which the generic
                    // catch turns into an error item. An empty value leaves created_at at its
                    // default.
                    if (!string.IsNullOrEmpty(objListe.created_at)) ObjBLLBOJ.created_at      = DateTime.Parse(objListe.created_at);
                    // The business object gets the raw code string from the entry; the codes
                    // tested above are "0", "1" and "2".
                    ObjBLLBOJ.TYPEOPERATION   = objListe.clsObjetEnvoi.TYPEOPERATION;

                    // ObjetEnvoi here is the empty per-entry instance, so no OE_PARAM reaches
                    // pvgMiseajour.
                    ObjetRetour.SetValue(true, ObjBLL.pvgMiseajour(clsDonnee, ObjBLLBOJ, ObjetEnvoi), "Opération effectuée avec succès !!!");

                    // Only success adds an item, so with several entries the list can hold several
                    // success items, but just the first is returned.
                    if (ObjetRetour.OR_BOOLEEN)
                    {
                            var item = new clsAchat_sujets();
                            item.clsResultat = new clsResultat();
                            item.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                            item.clsResultat.SL_RESULTAT = "TRUE";
                            item.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                            Lstquestions.Add(item);
                    }
                }
            }
            catch (SqlException exSQL)
            {
                var item = new clsAchat_sujets();
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = exSQL.Message;
                // The error item is placed at index 0 so that it becomes the returned object even
                // when earlier entries already added success items.
                Lstquestions.Insert(0, item);
                // Setting the flag to false makes the finally block pass true to
                // pvgTerminerTransaction, unlike the list operations, which never clear the flag.
                ObjetRetour.OR_BOOLEEN = false;
            }
            catch (Exception ex)
            {
                var item = new clsAchat_sujets();
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = ex.Message;
                Lstquestions.Insert(0, item);
                ObjetRetour.OR_BOOLEEN = false;
            }
            finally // S'exécute toujours lors de la sortie de try
            {
                // The value passed is true after a caught exception and otherwise the negation of
                // the last SetValue result.
                clsDonnee.pvgTerminerTransaction(!ObjetRetour.OR_BOOLEEN);
            }

            // An empty Objets skips both loops and leaves the list empty, so a GNE0001 item naming
            // Objets is returned in place of element 0.
            return Lstquestions.Count > 0 ? Lstquestions[0] : new clsAchat_sujets { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Lists purchases with the same flow as the question lists: every entry is checked first,
        /// then each entry's OE_PARAM drives one query and every returned row becomes a DTO. An
        /// empty result adds one GNE0280 item, and an exception adds an error item after the rows
        /// already collected.
        /// </summary>
        public List<clsAchat_sujets> pvgListeAchatSujets(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour ObjetRetour = new clsObjetRetour();
            clsObjetEnvoi ObjetEnvoi = new clsObjetEnvoi();

            // Traitement de la cle
            ObjetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            ObjetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = ObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ObjetEnvoi.OE_X;

            List<clsAchat_sujets> Lstquestions = new List<clsAchat_sujets>();

            // Fin

            // REMETTRE LA CULTURE A LA FRANCE
            CultureInfo info = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = info;

            // Controle des parametres obligatoires
            foreach (clsObjetEnvoiListe obj in Objets)
            {
                // Controle des parametres obligatoires
                if (obj.clsObjetEnvoi == null)
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Lstquestions.Add(item);
                    return Lstquestions;
                }

                if (string.IsNullOrEmpty(obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    var item = new clsAchat_sujets();
                    item.clsResultat = new clsResultat();
                    item.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    item.clsResultat.SL_RESULTAT = "FALSE";
                    item.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Lstquestions.Add(item);
                    return Lstquestions;
                }
            }

            // Traitement 
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe objListe in Objets)
                {
                    ObjetEnvoi = new clsObjetEnvoi();

                    WSBLL.clsAchat_sujetsWSBLL ObjBLL = new WSBLL.clsAchat_sujetsWSBLL();

                    ObjetEnvoi.OE_PARAM = objListe.OE_PARAM;
                    // This calls pvgChargerDansDataSet, the purchase query, rather than the
                    // question queries used above.
                    ObjetRetour.SetValue(true, ObjBLL.pvgChargerDansDataSet(clsDonnee, ObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (ObjetRetour.OR_BOOLEEN)
                    {
                        if (ObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in ObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                var item = new clsAchat_sujets();
                                item.clsResultat = new clsResultat();
                                // Numeric columns such as montant are copied as text from
                                // ToString, so their format follows the fr-FR thread culture set
                                // earlier.
                                item.id_achat = dr["id_achat"].ToString();
                                item.id_sujet = dr["id_sujet"].ToString();
                                item.montant = dr["montant"].ToString();
                                item.id_utilisateur = dr["id_utilisateur"].ToString();
                                item.pourcentage = dr["pourcentage"].ToString();
                                item.quantite = dr["quantite"].ToString();
                                // created_at goes through ClasseDate.pvgFormaterDate, as in the
                                // question list, before it is returned.
                                item.created_at = ClasseDate.pvgFormaterDate(dr["created_at"].ToString());

                                item.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                item.clsResultat.SL_RESULTAT = "TRUE";
                                item.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Lstquestions.Add(item);
                            }
                        }
                        else
                        {
                            var item = new clsAchat_sujets();
                            item.clsResultat = new clsResultat();
                            item.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            item.clsResultat.SL_RESULTAT = "FALSE";
                            item.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Lstquestions.Add(item);
                        }
                    }
                    else
                    {
                        var item = new clsAchat_sujets();
                        item.clsResultat = new clsResultat();
                        item.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        item.clsResultat.SL_RESULTAT = "FALSE";
                        item.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Lstquestions.Add(item);
                    }
                }
            }
            catch (SqlException exSQL)
            {
                var item = new clsAchat_sujets();
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = exSQL.Message;
                // The SQL error text is returned to the client as SL_MESSAGE with no
                // SL_CODEMESSAGE.
                Lstquestions.Add(item);
            }
            catch (Exception ex)
            {
                var item = new clsAchat_sujets();
                item.clsResultat = new clsResultat();
                item.clsResultat.SL_RESULTAT = "FALSE";
                item.clsResultat.SL_MESSAGE = ex.Message;
                Lstquestions.Add(item);
            }
            finally // S'exécute toujours lors de la sortie de try
            {
                // The flag passed is the negated OR_BOOLEEN, and the catch blocks above leave it
                // unchanged.
                clsDonnee.pvgTerminerTransaction(!ObjetRetour.OR_BOOLEEN);
            }

            // The list may mix purchase rows, GNE0280 items and one trailing error item, so
            // callers read each clsResultat.
            return Lstquestions;
        }
    }
}
