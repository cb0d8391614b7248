/*
 * Provides three service operations on city records: one writes a batch of cities, and two read
 * city rows, either as a full listing or as an id and name listing. Each operation takes the same
 * path. It copies the OE_D and OE_X settings onto the request envelope and onto clsDonnee, sets
 * the thread culture to fr-FR, and checks every input item before touching the data layer. It then
 * starts a transaction on clsDonnee, calls one clsVillesWSBLL method per item, and turns the
 * results into clsVilles DTOs that carry a clsResultat status. Any transaction that is started is
 * ended in a finally block, with an argument computed from the shared objRetour flag.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using System.Collections.Generic;
using System.Configuration;
using TelnoVex.WSBLL;
using System;
using TelnoVex.WSTOOLS;
using System.Globalization;
using System.Threading;
using System.Data.SqlClient;
using clsVilles = TelnoVex.DTO.clsVilles;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Mise à jour des ville
        /// </summary>
        /// <param name="Objets">Liste des objets DTO@Objet</param>
        /// <returns>clsVilles</returns>
        public clsVilles pvgMajVille(List<clsVilles> Objets)
        {
            // objRetour lives for the whole call, and its OR_BOOLEEN decides the argument passed
            // when the transaction ends, so it must not be recreated inside the loop.
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            // The settings go onto clsDonnee as well as the envelope because clsDonnee is the
            // object later handed to the business layer and to both transaction calls, so these
            // assignments must come before pvgDemarrerTransaction.
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;

            // Collects the status entries; only the entry at index 0 is ever returned by this
            // method.
            List<clsVilles> ListeRetour = new List<clsVilles>();
            // The thread culture governs every culture-sensitive conversion that runs later on
            // this thread, including the int.Parse of top_actif in the write loop.
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // This first pass checks every item before any data access. The first failing check
            // returns a single FALSE entry with code GNE0001 and the field name in its message, so
            // a batch with one bad item writes nothing. Objets must not be null, because a null
            // list makes this foreach throw outside any try block.
            foreach (clsVilles clsObjTemp in Objets)
            {
                // The envelope is checked first because every later check reads
                // clsObjetEnvoi.TYPEOPERATION.
                if (clsObjTemp.clsObjetEnvoi == null)
                {
                    clsVilles clsObjRetourErreur = new clsVilles();
                    clsObjRetourErreur.clsResultat = new clsResultat();
                    clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjRetourErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListeRetour.Add(clsObjRetourErreur);
                    // At this point ListeRetour holds only this entry, so index 0 is the error
                    // just added.
                    return ListeRetour[0];
                }
                // An empty TYPEOPERATION is rejected because every field rule below is keyed on
                // its value.
                if (string.IsNullOrEmpty(clsObjTemp.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsVilles clsObjRetourErreur = new clsVilles();
                    clsObjRetourErreur.clsResultat = new clsResultat();
                    clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjRetourErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListeRetour.Add(clsObjRetourErreur);
                    return ListeRetour[0];
                }
                // The required fields depend on TYPEOPERATION. "1" and "2" need id_ville, while
                // "0" and "1" need id_pays, nom_ville and top_actif. For example, "2" with only
                // id_ville set passes all checks, and "0" with an empty id_ville passes this check
                // but fails at id_pays if that is empty. Any other code string skips all field
                // checks.
                if (string.IsNullOrEmpty(clsObjTemp.id_ville) && (clsObjTemp.clsObjetEnvoi.TYPEOPERATION == "1" || clsObjTemp.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsVilles clsObjRetourErreur = new clsVilles();
                    clsObjRetourErreur.clsResultat = new clsResultat();
                    clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjRetourErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_ville";
                    ListeRetour.Add(clsObjRetourErreur);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(clsObjTemp.id_pays) && (clsObjTemp.clsObjetEnvoi.TYPEOPERATION == "0" || clsObjTemp.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsVilles clsObjRetourErreur = new clsVilles();
                    clsObjRetourErreur.clsResultat = new clsResultat();
                    clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjRetourErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_pays ou top_secondaire ou top_superieur";
                    ListeRetour.Add(clsObjRetourErreur);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(clsObjTemp.nom_ville) && (clsObjTemp.clsObjetEnvoi.TYPEOPERATION == "0" || clsObjTemp.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsVilles clsObjRetourErreur = new clsVilles();
                    clsObjRetourErreur.clsResultat = new clsResultat();
                    clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjRetourErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! nom_ville";
                    ListeRetour.Add(clsObjRetourErreur);
                    return ListeRetour[0];
                }
                if (string.IsNullOrEmpty(clsObjTemp.top_actif) && (clsObjTemp.clsObjetEnvoi.TYPEOPERATION == "0" || clsObjTemp.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsVilles clsObjRetourErreur = new clsVilles();
                    clsObjRetourErreur.clsResultat = new clsResultat();
                    clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjRetourErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    ListeRetour.Add(clsObjRetourErreur);
                    return ListeRetour[0];
                }
                
            }

            // This second pass is reached only after every item has passed validation, and it
            // writes the cities in list order inside the one transaction.
            try
            {
                //Démarrage de la transaction
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsVilles clsObjTemp in Objets)
                {
                    // A fresh envelope is made for each city, so the envelope passed to
                    // pvgMiseajour does not carry the OE_D and OE_X values set at the top;
                    // clsDonnee still holds them.
                    objEnvoi = new clsObjetEnvoi();
                    // A new business-layer service is created for each city. Only clsDonnee and
                    // objRetour carry state from one city to the next.
                    clsVillesWSBLL clsService = new clsVillesWSBLL();


                    // Maps the wire DTO onto the business object of the same name in
                    // TelnoVex.BOJ. The using alias makes a bare clsVilles refer to the DTO.
                    TelnoVex.BOJ.clsVilles clsObj = new TelnoVex.BOJ.clsVilles();
                    // The identifiers and the name are copied as strings with no trimming or
                    // conversion. A delete ("2") may arrive with empty id_pays and nom_ville, and
                    // those are copied as they are.
                    clsObj.id_ville = clsObjTemp.id_ville;
                    clsObj.id_pays = clsObjTemp.id_pays;
                    clsObj.nom_ville = clsObjTemp.nom_ville;
                    // int.Parse runs under the fr-FR culture set above. A value such as "1"
                    // becomes 1, while "oui" throws and ends up as a FALSE entry from the general
                    // catch. An empty value, which a delete may send, is not parsed.
                    if (!string.IsNullOrEmpty(clsObjTemp.top_actif)) clsObj.top_actif = int.Parse(clsObjTemp.top_actif);

                    // The operation code is copied onto the business object, not onto the fresh
                    // envelope.
                    clsObj.TYPEOPERATION = clsObjTemp.clsObjetEnvoi.TYPEOPERATION;
                    // The result is stored in the one objRetour shared by the whole loop, so the
                    // flag passed at the end of the transaction reflects only the last city
                    // processed. If an exception is thrown, the catch blocks set OR_BOOLEEN to
                    // false, so the whole batch is rolled back.
                    objRetour.SetValue(true, clsService.pvgMiseajour(clsDonnee, clsObj, objEnvoi), "Opération effectuée avec succès !!!");
                    // A SUCCESS entry is added for each city whose call leaves OR_BOOLEEN true.
                    // When the flag is false, no entry is added and the loop goes on to the next
                    // city.
                    if (objRetour.OR_BOOLEEN)
                    {
                        clsVilles clsObjRetourErreur = new clsVilles();
                        clsObjRetourErreur.clsResultat = new clsResultat();
                        clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsObjRetourErreur.clsResultat.SL_RESULTAT = "TRUE";
                        clsObjRetourErreur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        ListeRetour.Add(clsObjRetourErreur);
                    }
                }
                
            }
            catch (SqlException ex)
            {
                // A database error is reported with the server's message text and no
                // SL_CODEMESSAGE. Clearing OR_BOOLEEN here is what makes the finally block pass
                // true to pvgTerminerTransaction.
                clsVilles clsObjRetourErreur = new clsVilles();
                clsObjRetourErreur.clsResultat = new clsResultat();
                clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsObjRetourErreur.clsResultat.SL_MESSAGE = ex.Message;
                ListeRetour.Insert(0, clsObjRetourErreur);
                objRetour.OR_BOOLEEN = false;
            }
            catch (Exception ex)
            {
                // Any other exception is handled the same way as a database error. Examples are a
                // FormatException when int.Parse meets a non-numeric top_actif, or an
                // OverflowException for a value beyond int range such as "3000000000".
                clsVilles clsObjRetourErreur = new clsVilles();
                clsObjRetourErreur.clsResultat = new clsResultat();
                clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsObjRetourErreur.clsResultat.SL_MESSAGE = ex.Message;
                ListeRetour.Insert(0, clsObjRetourErreur);
                objRetour.OR_BOOLEEN = false;
            }
            finally
            {
                //Fin de la transaction
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            // Only the first entry is returned, even though one SUCCESS entry is added per city.
            // If an exception follows earlier successes, the error entry is put ahead of them,
            // so the caller receives the error.
            return ListeRetour.Count > 0 ? ListeRetour[0] : new clsVilles { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Retourne la liste des ville
        /// </summary>
        /// <param name="Objets">Liste des objets DTO@Objet</param>
        /// <returns>List<clsVilles /></returns>
        public List<clsVilles> pvgListeVille(List<clsObjetEnvoiListe> Objets)
        {
            // The setup matches pvgMajVille: objRetour spans the whole call, and its final flag
            // decides the argument passed when the transaction ends.
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;

            // Unlike pvgMajVille, the whole list is returned, with one entry per row or per
            // failure.
            List<clsVilles> ListeRetour = new List<clsVilles>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // Validation here checks only that the envelope is present and TYPEOPERATION is
            // non-empty; this method does not otherwise use the TYPEOPERATION value. A failure
            // returns a list holding just that one error, before any transaction starts.
            foreach (clsObjetEnvoiListe clsObjTemp in Objets)
            {
                if (clsObjTemp.clsObjetEnvoi == null)
                {
                    clsVilles clsObjRetourErreur = new clsVilles();
                    clsObjRetourErreur.clsResultat = new clsResultat();
                    clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjRetourErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListeRetour.Add(clsObjRetourErreur);
                    return ListeRetour;
                }
                if (string.IsNullOrEmpty(clsObjTemp.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsVilles clsObjRetourErreur = new clsVilles();
                    clsObjRetourErreur.clsResultat = new clsResultat();
                    clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjRetourErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListeRetour.Add(clsObjRetourErreur);
                    return ListeRetour;
                }
            }

            // The reads run inside a transaction just like the writes. Each request item triggers
            // its own load, and its results are appended in order, so the returned list joins the
            // rows for all items one after another.
            try
            {
                //Démarrage de la transaction
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjTemp in Objets)
                {
                    // OE_PARAM is the only value taken from the request item; together with
                    // clsDonnee it is all the loader receives.
                    objEnvoi = new clsObjetEnvoi();
                    clsVillesWSBLL clsService = new clsVillesWSBLL();
                    //=====Lancement du microservice de chargement
                    objEnvoi.OE_PARAM = clsObjTemp.OE_PARAM;
                    // The loader's result is read back through objRetour.OR_DATASET, and only its
                    // first table is used.
                    objRetour.SetValue(true, clsService.pvgChargerDansDataSet(clsDonnee, objEnvoi), "Opération effectuée avec succès !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        // Example: with two request items, where the first matches three rows and
                        // the second matches none, the list gets three SUCCESS entries followed by
                        // one GNE0280 entry. Callers therefore need to check each entry's
                        // clsResultat, not just the first.
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            // Each row becomes one DTO. ToString turns a DBNull column into an
                            // empty string, so a null database value arrives as "" and not as
                            // null.
                            foreach (System.Data.DataRow dr in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsVilles clsObjRetourErreur = new clsVilles();
                                clsObjRetourErreur.clsResultat = new clsResultat();
                                clsObjRetourErreur.id_ville = dr["id_ville"].ToString();
                                clsObjRetourErreur.id_pays = dr["id_pays"].ToString();
                                clsObjRetourErreur.nom_ville = dr["nom_ville"].ToString();
                                // top_actif comes back as text; for example, a stored 1 becomes
                                // "1", the same string form pvgMajVille accepts and parses.
                                clsObjRetourErreur.top_actif = dr["top_actif"].ToString();

                                clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsObjRetourErreur.clsResultat.SL_RESULTAT = "TRUE";
                                clsObjRetourErreur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListeRetour.Add(clsObjRetourErreur);
                            }
                        }
                        else
                        {
                            // An empty first table yields one GNE0280 entry for that request item,
                            // and the loop moves on to the next item.
                            clsVilles clsObjRetourErreur = new clsVilles();
                            clsObjRetourErreur.clsResultat = new clsResultat();
                            clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsObjRetourErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListeRetour.Add(clsObjRetourErreur);
                        }

                    }
                    else
                    {
                        // A false flag is reported with the same GNE0280 code and message as an
                        // empty table, so the caller cannot tell the two cases apart.
                        clsVilles clsObjRetourErreur = new clsVilles();
                        clsObjRetourErreur.clsResultat = new clsResultat();
                        clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsObjRetourErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListeRetour.Add(clsObjRetourErreur);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Errors here are appended after any rows already collected, so the error entry
                // can come last, not first as in pvgMajVille.
                clsVilles clsObjRetourErreur = new clsVilles();
                clsObjRetourErreur.clsResultat = new clsResultat();
                clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsObjRetourErreur.clsResultat.SL_MESSAGE = ex.Message;
                ListeRetour.Add(clsObjRetourErreur);
            }
            catch (Exception ex)
            {
                // This catches, among others, a column name missing from dr[...], a dataset with
                // no tables, or a null OR_DATASET; each ends the loop and adds one FALSE entry
                // with the exception message.
                clsVilles clsObjRetourErreur = new clsVilles();
                clsObjRetourErreur.clsResultat = new clsResultat();
                clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsObjRetourErreur.clsResultat.SL_MESSAGE = ex.Message;
                ListeRetour.Add(clsObjRetourErreur);
            }
            finally
            {
                //Fin de la transaction
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            // The list is empty only when Objets is empty. Otherwise each item adds at least one
            // entry, and an exception adds one.
            return ListeRetour;
        }


        /// <summary>
        /// Retourne la liste des ville pour combox
        /// </summary>
        /// <param name="Objets">Liste des objets DTO@Objet</param>
        /// <returns>List<clsVilles /></returns>
        public List<clsVilles> pvgListeVilleCombo(List<clsObjetEnvoiListe> Objets)
        {
            // This mirrors pvgListeVille step by step. It differs only in calling
            // pvgChargerDansDataSetPourCombo and in filling just id_ville and nom_ville.
            clsObjetRetour objRetour = new clsObjetRetour();
            clsObjetEnvoi objEnvoi = new clsObjetEnvoi();
            objEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objEnvoi.OE_X;

            List<clsVilles> ListeRetour = new List<clsVilles>();
            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // These are the same envelope and TYPEOPERATION checks as the other list operation,
            // done before any transaction starts.
            foreach (clsObjetEnvoiListe clsObjTemp in Objets)
            {
                if (clsObjTemp.clsObjetEnvoi == null)
                {
                    clsVilles clsObjRetourErreur = new clsVilles();
                    clsObjRetourErreur.clsResultat = new clsResultat();
                    clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjRetourErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    ListeRetour.Add(clsObjRetourErreur);
                    return ListeRetour;
                }
                if (string.IsNullOrEmpty(clsObjTemp.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsVilles clsObjRetourErreur = new clsVilles();
                    clsObjRetourErreur.clsResultat = new clsResultat();
                    clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsObjRetourErreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    ListeRetour.Add(clsObjRetourErreur);
                    return ListeRetour;
                }
            }

            try
            {
                //Démarrage de la transaction
                clsDonnee.pvgDemarrerTransaction();
                // Each request item is loaded on its own, and its rows are appended in order, as
                // in pvgListeVille.
                foreach (clsObjetEnvoiListe clsObjTemp in Objets)
                {
                    objEnvoi = new clsObjetEnvoi();
                    clsVillesWSBLL clsService = new clsVillesWSBLL();
                    //=====Lancement du microservice de chargement
                    objEnvoi.OE_PARAM = clsObjTemp.OE_PARAM;
                    // The first table from the combo loader must have id_ville and nom_ville
                    // columns; a missing column throws inside the row loop and ends in the general
                    // catch.
                    objRetour.SetValue(true, clsService.pvgChargerDansDataSetPourCombo(clsDonnee, objEnvoi), "Opération effectuée avec succès !!!");
                    if (objRetour.OR_BOOLEEN)
                    {
                        if (objRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            foreach (System.Data.DataRow dr in objRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsVilles clsObjRetourErreur = new clsVilles();
                                clsObjRetourErreur.clsResultat = new clsResultat();

                                // id_pays and top_actif are not assigned on these entries, so
                                // consumers get only the identifier and the name.
                                clsObjRetourErreur.id_ville = dr["id_ville"].ToString();
                                clsObjRetourErreur.nom_ville = dr["nom_ville"].ToString();

                                clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsObjRetourErreur.clsResultat.SL_RESULTAT = "TRUE";
                                clsObjRetourErreur.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                ListeRetour.Add(clsObjRetourErreur);
                            }
                        }
                        else
                        {
                            // An empty result yields one GNE0280 entry for that request item, the
                            // same entry a false flag produces below.
                            clsVilles clsObjRetourErreur = new clsVilles();
                            clsObjRetourErreur.clsResultat = new clsResultat();
                            clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsObjRetourErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            ListeRetour.Add(clsObjRetourErreur);
                        }

                    }
                    else
                    {
                        clsVilles clsObjRetourErreur = new clsVilles();
                        clsObjRetourErreur.clsResultat = new clsResultat();
                        clsObjRetourErreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsObjRetourErreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        ListeRetour.Add(clsObjRetourErreur);
                    }
                }
            }
            catch (SqlException ex)
            {
                // Exception handling matches pvgListeVille: the error text is appended after any
                // rows collected so far.
                clsVilles clsObjRetourErreur = new clsVilles();
                clsObjRetourErreur.clsResultat = new clsResultat();
                clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsObjRetourErreur.clsResultat.SL_MESSAGE = ex.Message;
                ListeRetour.Add(clsObjRetourErreur);
            }
            catch (Exception ex)
            {
                clsVilles clsObjRetourErreur = new clsVilles();
                clsObjRetourErreur.clsResultat = new clsResultat();
                clsObjRetourErreur.clsResultat.SL_RESULTAT = "FALSE";
                clsObjRetourErreur.clsResultat.SL_MESSAGE = ex.Message;
                ListeRetour.Add(clsObjRetourErreur);
            }
            finally
            {
                //Fin de la transaction
                clsDonnee.pvgTerminerTransaction(!objRetour.OR_BOOLEEN);
            }
            // As in pvgListeVille, each request item adds at least one entry, so an empty list
            // means Objets was empty.
            return ListeRetour;
        }
    }
}
