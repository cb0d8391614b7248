/*
 * Handles the subject records of the service: one method checks and writes a batch of subjects,
 * and two methods read subject lists into DTOs. Every method copies the OE_D and OE_X app settings
 * into the shared clsDonnee object and sets the thread culture to fr-FR before doing anything
 * else. Every method checks its whole input list before it opens a transaction. It then loops over
 * the items, calling a new clsSujetsWSBLL for each one. The finally block ends the transaction
 * with a flag that is true when the run failed.
 */
using System;
using System.Collections.Generic;
using System.Web;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using System.Data;
using TelnoVex.WSBLL;
using System.Globalization;
using System.Threading;
using System.ServiceModel;
using Newtonsoft.Json;
using System.ServiceModel.Web;
using System.Configuration;
using System.Linq.Expressions;
using TelnoVex.WSTOOLS;
using clsSujets = TelnoVex.DTO.clsSujets;
using Common = TelnoVex.DTO.Common;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        #region Getion de la table Sujets

        /// <summary>
        /// Checks every item for its operation code and required fields, then calls pvgMiseajour
        /// for each item inside one transaction. Only one clsSujets goes back to the caller: the
        /// first entry of ListeRetour, whether that is a check failure, a caught exception or the
        /// first success.
        /// </summary>
        public clsSujets pvgMajSujets(List<clsSujets> Objets)
        {
            // A single objR serves every item in the loop below, so the finally block only sees
            // the OR_BOOLEEN of the last pvgMiseajour call.
            clsObjetRetour objR = new clsObjetRetour();
            clsObjetEnvoi objE = new clsObjetEnvoi();
            List<clsSujets> ListeRetour = new List<clsSujets>();

            // The configured values go into clsDonnee, which all three methods share. This happens
            // on every call, before any transaction starts.
            objE.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            objE.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objE.OE_D;
            clsDonnee.vogUtilisateur = objE.OE_X;

            // The thread culture set here stays on the thread after the method returns. It makes
            // the later int.Parse and DateTime.Parse calls read input the fr-FR way: comma
            // decimals, and dates with the day first.
            CultureInfo myCIntl = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = myCIntl;
            // The first loop only checks input. Any failing item returns at once, before
            // pvgDemarrerTransaction runs, so a bad item anywhere in the batch means no item is
            // written.
            foreach (var item in Objets)
            {
                // An item with no envelope ends the call with GNE0001. The items after it are not
                // examined.
                if (item.clsObjetEnvoi == null)
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // An empty or null TYPEOPERATION is rejected for every item. Any non-empty code
                // passes here, including codes other than "0", "1" and "2", and those codes face
                // no field checks below.
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // id_sujet is required only for codes "1" and "2". For code "0", an empty id_sujet
                // passes.
                if (string.IsNullOrEmpty(item.id_sujet) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_sujet";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // From here on, each field is required for codes "0" and "1" and ignored for code
                // "2". This check tests id_utilisateur only, although its message names two more
                // fields.
                if (string.IsNullOrEmpty(item.id_utilisateur) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur ou top_secondaire ou top_superieur";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // Each check below has the same shape: an empty field with code "0" or "1" returns
                // GNE0001 with the field name appended to the message. The checks run in a fixed
                // order, so only the first missing field is reported.
                if (string.IsNullOrEmpty(item.id_typesujet) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_typesujet";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.titre) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! titre";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.description) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! description";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.texte_sujet) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! texte_sujet";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.id_niveau) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_niveau";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.id_serie) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_serie";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.id_matiere) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_matiere";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // duree is checked for presence only here. It is passed on as a string, unparsed.
                if (string.IsNullOrEmpty(item.duree) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! duree";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // point_total only has to be non-empty at this point. A value such as "12,5"
                // passes this check, but it fails int.Parse in the write loop, where the generic
                // catch turns it into a FALSE result.
                if (string.IsNullOrEmpty(item.point_total) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! point_total";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                // date_mel and created_at must be non-empty for codes "0" and "1". Whether they
                // parse is only found out inside the try block, and a bad string fails the whole
                // batch there.
                if (string.IsNullOrEmpty(item.date_mel) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! date_mel";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.top_actif) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(item.created_at) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";
                    ListeRetour.Add(Retour);
                    return ListeRetour[0];
                }
            }

            // Set by either catch block. It makes the finally flag true even when the last
            // pvgMiseajour call succeeded.
            bool vlbEchec = false;
            try
            {
                // The transaction opens only after every item has passed the checks, so all items
                // of the batch are written under this one transaction.
                clsDonnee.pvgDemarrerTransaction();

                foreach (var item in Objets)
                {
                    // objE is replaced for each item. The configuration values assigned to the
                    // first envelope are not copied into this one; they reach the data layer only
                    // through clsDonnee.
                    objE = new clsObjetEnvoi();

                    clsSujetsWSBLL MonObjetWSBLL = new clsSujetsWSBLL();
                    // les elements de comparaison et controle de saisi

                    TelnoVex.BOJ.clsSujets clstb = new TelnoVex.BOJ.clsSujets();
                    // les elements passé en parametre

                    clstb.id_sujet = item.id_sujet;
                    // Fields are copied from the DTO to the BOJ object as they are. The ones that
                    // need conversion follow: point_total, date_mel and created_at are converted
                    // only when present.
                    clstb.id_utilisateur = item.id_utilisateur;
                    clstb.id_typesujet = item.id_typesujet;
                    clstb.id_examen = item.id_examen;
                    clstb.description = item.description;
                    clstb.titre = item.titre;
                    clstb.texte_sujet = item.texte_sujet;
                    clstb.id_niveau = item.id_niveau;
                    clstb.id_serie = item.id_serie;
                    clstb.id_matiere = item.id_matiere;
                    clstb.id_chapitre = item.id_chapitre;
                    clstb.id_lecon = item.id_lecon;
                    clstb.duree = item.duree;
                    // point_total is normalised through int: " 012 " becomes "12". A decimal or
                    // non-numeric value throws FormatException, which the generic catch records.
                    if (!string.IsNullOrEmpty(item.point_total))
                        clstb.point_total = int.Parse(item.point_total).ToString();
                    // Under fr-FR a dd/MM/yyyy string is read with the day first. A string that
                    // does not parse throws inside the try block.
                    if (!string.IsNullOrEmpty(item.date_mel))
                        clstb.date_mel = DateTime.Parse(item.date_mel);
                    clstb.top_actif = item.top_actif;
                    if (!string.IsNullOrEmpty(item.created_at))
                        clstb.created_at = DateTime.Parse(item.created_at);
                    if (!string.IsNullOrEmpty(item.SU_PUBLICATION) || item.clsObjetEnvoi.TYPEOPERATION != "2")
                        clstb.SU_PUBLICATION = DateTime.Parse(item.SU_PUBLICATION);
                    if (!string.IsNullOrEmpty(item.SU_CLOTURE) || item.clsObjetEnvoi.TYPEOPERATION != "2")
                        clstb.SU_CLOTURE = DateTime.Parse(item.SU_CLOTURE);
                    clstb.su_media = item.su_media;
                    clstb.su_media = item.su_media;
                    // The operation code travels with the record into pvgMiseajour, together with
                    // the fields copied above.
                    clstb.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;
                    clstb.Re_Coefficient = item.Re_Coefficient;

                    // pvgMiseajour gets the shared clsDonnee, the filled record and the per-item
                    // envelope. Its outcome is read back through objR.OR_BOOLEEN on the next line.
                    objR.SetValue(true, MonObjetWSBLL.pvgMiseajour(clsDonnee, clstb, objE), "Opération effectuée avec succès !!!");
                    // A successful item adds a SUCCESS entry. A failed one adds nothing, and the
                    // loop goes on to the next item. For three successful items the list holds
                    // three identical entries, and only the first is returned.
                    if (objR.OR_BOOLEEN)
                    {
                        clsSujets Retour = new clsSujets();
                        Retour.clsResultat = new Common.clsResultat();

                        Retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        Retour.clsResultat.SL_RESULTAT = "TRUE";
                        Retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        ListeRetour.Add(Retour);
                    }
                }
            }
            catch (System.Data.SqlClient.SqlException EX)
            {
                // A SqlException stops the loop at the failing item. No SL_CODEMESSAGE is set for
                // it, only the result flag and the exception text.
                clsSujets Retour = new clsSujets();
                Retour.clsResultat = new Common.clsResultat();

                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = EX.Message;
                vlbEchec = true;
                // The error is inserted at index 0 rather than appended, so it is what the caller
                // receives even after earlier items succeeded. With two successes and then a
                // failure, the list is error, success, success.
                ListeRetour.Insert(0, Retour);
            }
            catch (Exception EX)
            {
                // Any other exception, such as a FormatException from the parsing above, is
                // handled in the same way as the SQL case.
                clsSujets Retour = new clsSujets();
                Retour.clsResultat = new Common.clsResultat();

                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = EX.Message;
                vlbEchec = true;
                ListeRetour.Insert(0, Retour);

            }
            finally
            {
                // The flag is true when the last pvgMiseajour call reported false or when either
                // catch ran. It is false only when the last call succeeded and nothing threw.
                clsDonnee.pvgTerminerTransaction(!objR.OR_BOOLEEN || vlbEchec);
            }

            // An empty input list passes the checks and opens and ends a transaction with no
            // writes, leaving ListeRetour empty. That case returns this GNE0001 fallback instead
            // of indexing into the empty list.
            return ListeRetour.Count > 0 ? ListeRetour[0] : new clsSujets { clsResultat = new Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        /// <summary>
        /// Runs the pvgChargerDansDataSet query once per envelope, using that envelope's OE_PARAM.
        /// The rows of every query are appended to one list, in input order. Each query with no
        /// rows adds one GNE0280 entry in the place where its rows would have gone.
        /// </summary>
        public List<clsSujets> pvgListeSujets(List<Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objR = new clsObjetRetour();
            clsObjetEnvoi objE = new clsObjetEnvoi();
            List<clsSujets> ListeRetour = new List<clsSujets>();

            objE.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            objE.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objE.OE_D;
            clsDonnee.vogUtilisateur = objE.OE_X;


            CultureInfo myCIntl = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = myCIntl;

            // This check has the same first-failure rule as the write method. It tests only the
            // envelope and TYPEOPERATION; the value of TYPEOPERATION is not used afterwards.
            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListeRetour.Add(Retour);
                    return ListeRetour;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListeRetour.Add(Retour);
                    return ListeRetour;
                }
            }
            try
            {
                // The reads are wrapped in a transaction that opens and ends in the same way as
                // for the writes.
                clsDonnee.pvgDemarrerTransaction();


                foreach (var item in Objets)
                {
                    objE = new clsObjetEnvoi();

                    clsSujetsWSBLL MonObjetWSBLL = new clsSujetsWSBLL();

                    // Only OE_PARAM is carried from the request into the new envelope handed to
                    // the business layer.
                    objE.OE_PARAM = item.OE_PARAM;


                    // objR is reused for every query. OR_DATASET is read only when OR_BOOLEEN is
                    // true.
                    objR.SetValue(true, MonObjetWSBLL.pvgChargerDansDataSet(clsDonnee, objE), "Opération effectuée avec succès !!!");
                    if (objR.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read, so the result must
                        // contain at least one table.
                        if (objR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each column is read by name. If a column is missing, dRow throws
                            // ArgumentException, which the generic catch adds as a FALSE entry
                            // after any rows already collected.
                            foreach (DataRow dRow in objR.OR_DATASET.Tables[0].Rows)
                            {
                                clsSujets Retour = new clsSujets();
                                Retour.clsResultat = new Common.clsResultat();
                                Retour.id_typeexamen = dRow["id_typeexamen"].ToString();
                                Retour.id_sujet = dRow["id_sujet"].ToString();
                                Retour.id_utilisateur = dRow["id_utilisateur"].ToString();
                                Retour.id_typesujet = dRow["id_typesujet"].ToString();
                                Retour.id_examen = dRow["id_examen"].ToString();
                                Retour.description = dRow["description"].ToString();
                                Retour.titre = dRow["titre"].ToString();
                                Retour.texte_sujet = dRow["texte_sujet"].ToString();
                                Retour.id_niveau = dRow["id_niveau"].ToString();
                                Retour.id_serie = dRow["id_serie"].ToString();
                                Retour.id_matiere = dRow["id_matiere"].ToString();
                                Retour.id_chapitre = dRow["id_chapitre"].ToString();
                                Retour.id_lecon = dRow["id_lecon"].ToString();

                                Retour.duree = dRow["duree"].ToString();
                                // The dot is turned into a comma so that double.Parse under fr-FR
                                // reads the value: "90.00" becomes "90,00", which parses as 90 and
                                // is written back as "90". An empty value becomes "0".
                                Retour.duree = Retour.duree.Replace(".", ",");
                                if (Retour.duree != "")
                                    Retour.duree = double.Parse(Retour.duree).ToString();
                                else
                                    Retour.duree = "0";

                                // duree is divided by 60 before it is returned: 90 gives 1.5,
                                // which fr-FR writes as "1,5", and "0" stays "0".
                                // pvgListeSujetsCompos does not perform this division.
                                Retour.duree = (double.Parse(Retour.duree) / 60).ToString();

                                // point_total gets the same dot-to-comma parse: "20.50" becomes
                                // "20,5". Unlike duree, an empty value stays empty here.
                                Retour.point_total = dRow["point_total"].ToString();
                                Retour.point_total = Retour.point_total.Replace(".", ",");
                                if (Retour.point_total != "")
                                    Retour.point_total = double.Parse(Retour.point_total).ToString();

                                Retour.date_mel = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dRow["date_mel"].ToString());
                                Retour.top_actif = dRow["top_actif"].ToString();
                                Retour.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dRow["created_at"].ToString());
                                Retour.id_typeexamen = dRow["id_typeexamen"].ToString();
                                Retour.libelleMatiere = dRow["libelleMatiere"].ToString();

                                Retour.media = dRow["su_media"].ToString();

                                // The URL_ROOT_DOSSIER_SUJET prefix is added only when a file name
                                // is present, so an empty media value stays empty instead of
                                // becoming a bare root. If the setting is absent, the C#
                                // concatenation of null leaves the file name unchanged.
                                if (Retour.media != "")
                                    Retour.media = System.Configuration.ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_SUJET"] + Retour.media;

                                // The correction file gets its own root setting,
                                // URL_ROOT_DOSSIER_SUJETCORRECTION, under the same non-empty rule.
                                Retour.su_mediaCorrection = dRow["su_mediaCorrection"].ToString();
                                if (Retour.su_mediaCorrection != "")
                                    Retour.su_mediaCorrection = System.Configuration.ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_SUJETCORRECTION"] + Retour.su_mediaCorrection;

                                // Re_Coefficient is normalised like point_total: "2.0" becomes
                                // "2,0", parses as 2 and is returned as "2". An empty value stays
                                // empty.
                                Retour.Re_Coefficient = dRow["Re_Coefficient"].ToString();
                                Retour.Re_Coefficient = Retour.Re_Coefficient.Replace(".", ",");
                                if (Retour.Re_Coefficient != "")
                                    Retour.Re_Coefficient = double.Parse(Retour.Re_Coefficient).ToString();

                                Retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Retour.clsResultat.SL_RESULTAT = "TRUE";
                                Retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListeRetour.Add(Retour);
                            }
                        }
                        else
                        {
                            // A query that succeeds but returns no rows adds a single GNE0280
                            // marker. With several envelopes, these markers sit among the data
                            // entries of the other queries.
                            clsSujets Retour = new clsSujets();
                            Retour.clsResultat = new Common.clsResultat();

                            Retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Retour.clsResultat.SL_RESULTAT = "FALSE";
                            Retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListeRetour.Add(Retour);
                        }
                    }
                    else
                    {
                        // A call whose OR_BOOLEEN is false gets the same GNE0280 marker as an
                        // empty result, so the caller cannot tell the two cases apart.
                        clsSujets Retour = new clsSujets();
                        Retour.clsResultat = new Common.clsResultat();

                        Retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Retour.clsResultat.SL_RESULTAT = "FALSE";
                        Retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListeRetour.Add(Retour);
                    }



                }

            }
            catch (System.Data.SqlClient.SqlException EX)
            {
                clsSujets Retour = new clsSujets();
                Retour.clsResultat = new Common.clsResultat();

                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = EX.Message;
                // Here the error is appended, not inserted at 0, so it follows any rows already
                // collected from earlier envelopes.
                ListeRetour.Add(Retour);

            }
            catch (Exception EX)
            {
                clsSujets Retour = new clsSujets();
                Retour.clsResultat = new Common.clsResultat();

                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = EX.Message;
                ListeRetour.Add(Retour);

            }
            finally
            {
                // The flag depends only on the last objR.OR_BOOLEEN, because the catch blocks here
                // set no separate failure flag.
                clsDonnee.pvgTerminerTransaction(!objR.OR_BOOLEEN);

            }
            // The list always holds at least one entry when Objets has items: either data rows,
            // GNE0280 markers or an error.
            return ListeRetour;

        }
        /// <summary>
        /// Follows the same flow as pvgListeSujets but calls pvgChargerDansDataSetSujetsCompos.
        /// Each entry carries the subject columns together with question columns: id_question,
        /// libelle, type_question, media and titreEXAMEN.
        /// </summary>
        public List<clsSujets> pvgListeSujetsCompos(List<Common.clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objR = new clsObjetRetour();
            clsObjetEnvoi objE = new clsObjetEnvoi();
            List<clsSujets> ListeRetour = new List<clsSujets>();

            objE.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            objE.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objE.OE_D;
            clsDonnee.vogUtilisateur = objE.OE_X;


            CultureInfo myCIntl = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = myCIntl;

            foreach (var item in Objets)
            {
                if (item.clsObjetEnvoi == null)
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListeRetour.Add(Retour);
                    return ListeRetour;
                }
                if (string.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSujets Retour = new clsSujets();
                    Retour.clsResultat = new Common.clsResultat();

                    Retour.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    Retour.clsResultat.SL_RESULTAT = "FALSE";
                    Retour.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListeRetour.Add(Retour);
                    return ListeRetour;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();


                foreach (var item in Objets)
                {
                    objE = new clsObjetEnvoi();

                    clsSujetsWSBLL MonObjetWSBLL = new clsSujetsWSBLL();

                    objE.OE_PARAM = item.OE_PARAM;


                    objR.SetValue(true, MonObjetWSBLL.pvgChargerDansDataSetSujetsCompos(clsDonnee, objE), "Opération effectuée avec succès !!!");
                    if (objR.OR_BOOLEEN)
                    {
                        if (objR.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dRow in objR.OR_DATASET.Tables[0].Rows)
                            {
                                clsSujets Retour = new clsSujets();
                                Retour.clsResultat = new Common.clsResultat();
                                Retour.id_sujet = dRow["id_sujet"].ToString();
                                Retour.id_utilisateur = dRow["id_utilisateur"].ToString();
                                Retour.id_typesujet = dRow["id_typesujet"].ToString();
                                Retour.id_examen = dRow["id_examen"].ToString();
                                Retour.description = dRow["description"].ToString();
                                Retour.titre = dRow["titre"].ToString();
                                Retour.texte_sujet = dRow["texte_sujet"].ToString();
                                Retour.id_niveau = dRow["id_niveau"].ToString();
                                Retour.id_serie = dRow["id_serie"].ToString();
                                Retour.id_matiere = dRow["id_matiere"].ToString();
                                Retour.id_chapitre = dRow["id_chapitre"].ToString();
                                Retour.id_lecon = dRow["id_lecon"].ToString();
                                // Unlike pvgListeSujets, duree is returned here without the
                                // division by 60, and an empty value stays "" rather than "0".
                                // "90.00" comes back as "90".
                                Retour.duree = dRow["duree"].ToString();
                                Retour.duree = Retour.duree.Replace(".", ",");
                                if (Retour.duree != "")
                                    Retour.duree = double.Parse(Retour.duree).ToString();

                                Retour.point_total = dRow["point_total"].ToString();
                                Retour.point_total = Retour.point_total.Replace(".", ",");
                                if (Retour.point_total != "")
                                    Retour.point_total = double.Parse(Retour.point_total).ToString();

                                Retour.date_mel = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dRow["date_mel"].ToString());
                                Retour.top_actif = dRow["top_actif"].ToString();
                                Retour.created_at = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(dRow["created_at"].ToString());
                                Retour.id_typeexamen = dRow["id_typeexamen"].ToString();
                                Retour.libelleMatiere = dRow["libelleMatiere"].ToString();

                                // These question fields come from the same row as the subject
                                // fields, so one entry holds both.
                                Retour.id_question = dRow["id_question"].ToString();
                                Retour.libelle = dRow["libelle"].ToString();
                                Retour.type_question = dRow["type_question"].ToString();
                                Retour.media = dRow["media"].ToString();
                                Retour.titreEXAMEN = dRow["titreEXAMEN"].ToString();
                                // This method prefixes the media column with
                                // URL_ROOT_DOSSIER_MEDIA, not the subject folder setting, and only
                                // when the value is non-empty.
                                if (Retour.media != "")
                                    Retour.media = System.Configuration.ConfigurationManager.AppSettings["URL_ROOT_DOSSIER_MEDIA"] + Retour.media;

                                Retour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                Retour.clsResultat.SL_RESULTAT = "TRUE";
                                Retour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListeRetour.Add(Retour);
                            }
                        }
                        else
                        {
                            clsSujets Retour = new clsSujets();
                            Retour.clsResultat = new Common.clsResultat();

                            Retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            Retour.clsResultat.SL_RESULTAT = "FALSE";
                            Retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListeRetour.Add(Retour);
                        }
                    }
                    else
                    {
                        clsSujets Retour = new clsSujets();
                        Retour.clsResultat = new Common.clsResultat();

                        Retour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        Retour.clsResultat.SL_RESULTAT = "FALSE";
                        Retour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListeRetour.Add(Retour);
                    }



                }

            }
            catch (System.Data.SqlClient.SqlException EX)
            {
                // A caught exception is appended after the rows already collected, with no
                // SL_CODEMESSAGE set.
                clsSujets Retour = new clsSujets();
                Retour.clsResultat = new Common.clsResultat();

                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = EX.Message;
                ListeRetour.Add(Retour);

            }
            catch (Exception EX)
            {
                clsSujets Retour = new clsSujets();
                Retour.clsResultat = new Common.clsResultat();

                Retour.clsResultat.SL_RESULTAT = "FALSE";
                Retour.clsResultat.SL_MESSAGE = EX.Message;
                ListeRetour.Add(Retour);

            }
            finally
            {
                // As in pvgListeSujets, the flag reflects only the last query's OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!objR.OR_BOOLEEN);

            }
            // Results come back in envelope order, with one entry per row or one marker per empty
            // or failed query.
            return ListeRetour;

        }


        #endregion



    }
}
