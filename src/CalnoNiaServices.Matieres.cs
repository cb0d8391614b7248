/*
 * Handles matière records: one method writes a batch of records and four methods read lists of
 * records through different business-layer queries. Every method takes the same path: it copies
 * the OE_D and OE_X application settings onto the shared clsDonnee object, switches the current
 * thread to fr-FR, and validates all request items before touching the database. It then opens a
 * transaction on clsDonnee, calls clsMatieresWSBLL once per item and ends the transaction in a
 * finally block. Successes and failures both come back as clsMatieres objects whose clsResultat
 * holds a message code, a TRUE/FALSE string and a message, so callers inspect clsResultat instead
 * of catching exceptions. The alias at the top makes plain clsMatieres mean the DTO type, and the
 * write path names the BOJ type in full when it hands data to the business layer.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Configuration;
using System.Data.SqlClient;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Globalization;
using System.Threading;
using TelnoVex.WCF;
using TelnoVex.DTO;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using System.Data;
using System.Security.Claims;
using clsMatieres = TelnoVex.DTO.clsMatieres;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        #region Matieres

        /// <summary>
        /// Validates every item, then writes them all inside one transaction and returns a single
        /// clsMatieres status. The item's TYPEOPERATION decides which fields are required: "1" and
        /// "2" need id_matiere, while "0" and "1" need libelle, top_actif and at least one of the
        /// three top_ flags. For example, an item with TYPEOPERATION "2" and only id_matiere
        /// passes, while "0" with libelle and top_actif but no flag fails. Any other TYPEOPERATION
        /// value only has to be non-empty here.
        /// </summary>
        public clsMatieres pvgMajMatiere(List<clsMatieres> Objets)
        {
            // déclaration de l'objet de retour
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();

            // déclaration de l'objet de recupération des param de cryptage
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            // These two settings are read on every call and copied onto clsDonnee below; the
            // per-item send objects created later are new instances and do not carry them.
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            // clsDonnee is a member of the service class, so these assignments change state that
            // the transaction calls and the business-layer calls below receive.
            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            // Collects validation failures, per-item successes and caught errors; the end of the
            // method decides which entry is returned.
            List<clsMatieres> vlpListMatieres = new List<clsMatieres>();

            CultureInfo culture = new CultureInfo("fr-FR");
            // The culture is set on the thread itself, so it stays in force after the method
            // returns, for whatever that thread runs next.
            Thread.CurrentThread.CurrentCulture = culture;
            // vérification des entrée

            foreach (clsMatieres clsObjet in Objets)
            {
                // Validation stops at the first failing item and returns before any transaction is
                // started, so a batch with one bad item writes nothing, even for the valid items
                // ahead of it.
                if (clsObjet.clsObjetEnvoi == null)
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    // SL_RESULTAT is the string "FALSE", not a boolean; every status in this file
                    // uses the strings TRUE and FALSE.
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vlpListMatieres.Add(clsMatieresTmp);
                    // The list is still empty at this point, so index 0 is the entry just added.
                    return vlpListMatieres[0];
                } 
                // TYPEOPERATION is read from the nested clsObjetEnvoi, which is why the null check
                // above has to come first.
                if (String.IsNullOrEmpty(clsObjet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres[0];
                }
                // An empty id_matiere is accepted for TYPEOPERATION "0", because this rule only
                // fires for "1" and "2".
                if ((String.IsNullOrEmpty(clsObjet.id_matiere)) && ((clsObjet.clsObjetEnvoi.TYPEOPERATION == "1") || (clsObjet.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_matiere";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres[0];
                }
                // The three flags are checked together, and one non-empty flag is enough:
                // top_secondaire set with the other two empty passes.
                if ((String.IsNullOrEmpty(clsObjet.top_primaire)) && (String.IsNullOrEmpty(clsObjet.top_secondaire)) && (String.IsNullOrEmpty(clsObjet.top_superieur)) && ((clsObjet.clsObjetEnvoi.TYPEOPERATION == "0") || (clsObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_primaire ou top_secondaire ou top_superieur";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres[0];
                }
                if ((String.IsNullOrEmpty(clsObjet.libelle)) && ((clsObjet.clsObjetEnvoi.TYPEOPERATION == "0") || (clsObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres[0];
                }
                // Only emptiness is tested here; any non-empty text passes on to the business
                // layer unchanged, whatever its value.
                if ((String.IsNullOrEmpty(clsObjet.top_actif)) && ((clsObjet.clsObjetEnvoi.TYPEOPERATION == "0") || (clsObjet.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres[0];
                }
            }

            // Set to true only after the whole loop completes, so an exception from any item
            // leaves it false and the finally block sees an unfinished batch.
            bool vlpLotTermine = false;
            try
            {
                // One transaction spans all items, so the outcome applies to the batch as a whole
                // and not item by item.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsMatieres clsObjet_Temp in Objets)
                {
                    // declaration des object envoi
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    // A fresh business-layer object and BOJ record are created for each item; the
                    // BOJ type is named in full because the alias at the top maps clsMatieres to
                    // the DTO type.
                    clsMatieresWSBLL clsMatieresWSBLL = new clsMatieresWSBLL();
                    TelnoVex.BOJ.clsMatieres clsMatieresDtoTmp = new TelnoVex.BOJ.clsMatieres();
                    clsMatieresDtoTmp.id_matiere = clsObjet_Temp.id_matiere;
                    clsMatieresDtoTmp.top_primaire = clsObjet_Temp.top_primaire;
                    clsMatieresDtoTmp.libelle = clsObjet_Temp.libelle;
                    clsMatieresDtoTmp.top_actif = clsObjet_Temp.top_actif;
                    clsMatieresDtoTmp.top_secondaire = clsObjet_Temp.top_secondaire;
                    clsMatieresDtoTmp.top_superieur = clsObjet_Temp.top_superieur;
                    // TYPEOPERATION travels on the BOJ record itself, not on the send object
                    // passed next to it.
                    clsMatieresDtoTmp.TYPEOPERATION = clsObjet_Temp.clsObjetEnvoi.TYPEOPERATION;
                    
                    // SetValue receives the business-layer result, and the code then reads
                    // OR_BOOLEEN to decide whether this item produces a success entry.
                    vlpObjetRetour.SetValue(true, clsMatieresWSBLL.pvgMiseajour(clsDonnee, clsMatieresDtoTmp, vlpObjetEnvoi), "Opération effectuée avec succès !!!");

                    // When OR_BOOLEEN is false, no entry is added and the loop moves on to the
                    // next item. A later item can set it back, so with item A false and then item
                    // B true, the finally block still passes false, the same as for a fully
                    // successful batch.
                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        // declaration de l'object de retour
                        clsMatieres clsMatieresDtoRetour = new clsMatieres();
                        clsMatieresDtoRetour.clsResultat = new clsResultat();
                        // SUCCESS with TRUE is the pair that every success entry in this file
                        // carries.
                        clsMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsMatieresDtoRetour.clsResultat.SL_RESULTAT = "TRUE";
                        clsMatieresDtoRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        // One success entry is added per item. Only the last is returned, so a
                        // batch of three successful items still reports once.
                        vlpListMatieres.Add(clsMatieresDtoRetour); 
                    }        
                }
                // With an empty Objets, validation and the loop do nothing, this flag becomes true
                // and the list stays empty, so the fallback GNE0001 "Objets" entry is returned.
                // The same fallback comes back when a single item ends with OR_BOOLEEN false.
                vlpLotTermine = true;
            }
            catch (SqlException e)
            {
                // SL_CODEMESSAGE is left unset on error entries, unlike validation failures, which
                // carry GNE0001; only SL_RESULTAT and SL_MESSAGE tell the caller what happened.
                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = e.Message;
                vlpListMatieres.Add(vlpMatieresDtoRetour);
            }
            catch (Exception e)
            {
                // SqlException has to be caught before this general clause, because C# rejects a
                // catch that an earlier, more general clause already covers; both clauses build
                // the same entry from the exception message.
                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = e.Message;
                vlpListMatieres.Add(vlpMatieresDtoRetour);
            }
            finally
            {
                // The transaction is rolled back when the loop did not finish or when the last
                // recorded OR_BOOLEEN is false.
                clsDonnee.pvgTerminerTransaction(!vlpLotTermine || !vlpObjetRetour.OR_BOOLEEN);
            }
            // Only the last entry is returned: the error entry from a catch block if there is
            // one, otherwise the success entry of the last item.
            return vlpListMatieres.Count > 0 ? vlpListMatieres[vlpListMatieres.Count - 1] : new clsMatieres { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Runs one query per request entry and returns the rows from all entries as clsMatieres
        /// objects holding the six stored fields. Each entry adds either one object per row or one
        /// GNE0280 entry. For two entries where the first yields 3 rows and the second none, the
        /// result holds 4 objects: 3 SUCCESS and 1 GNE0280. A caught exception appends one FALSE
        /// entry and stops the remaining entries, while earlier results stay in the list.
        /// </summary>
        public List<clsMatieres> pvgListeMatiere(List<clsObjetEnvoiListe> Objets)
        {
            // déclaration de l'objet de retour
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();

            // déclaration de l'objet de recupération des param de cryptage
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            // Same configuration copy as in the write method; it runs before the transaction is
            // opened on clsDonnee.
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            // Unlike the write method, this method returns the whole list, so callers receive
            // every row and every per-entry status.
            List<clsMatieres> vlpListMatieres = new List<clsMatieres>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // vérification des entrées
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                // Only the presence of clsObjetEnvoi and a non-empty TYPEOPERATION are checked;
                // the TYPEOPERATION value itself is not used anywhere else in this method.
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vlpListMatieres.Add(clsMatieresTmp);
                    // The returned list holds just this one failure entry, and no query has run
                    // yet.
                    return vlpListMatieres;
                }
                if (String.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres;
                }
            }

            try
            {
                // A transaction is opened even though the method only reads, and the finally block
                // ends it on every path out of the try.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiListe_Temp in Objets)
                {//j'ai obliger le typeoperation donc si il faut pas lui passer un type operation lui passe pas l'objet entier
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    clsMatieresWSBLL clsMatieresWSBLL = new clsMatieresWSBLL();

                    // Only OE_PARAM is forwarded, and it is taken from the list entry itself, not
                    // from its nested clsObjetEnvoi.
                    vlpObjetEnvoi.OE_PARAM = clsObjetEnvoiListe_Temp.OE_PARAM;
                    
                    // The OR_BOOLEEN and OR_DATASET read below come from this call, so each
                    // request entry is judged only on its own query.
                    vlpObjetRetour.SetValue(true, clsMatieresWSBLL.pvgChargerDansDataSet(clsDonnee, vlpObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table of the returned DataSet is read; an empty table
                        // yields a single GNE0280 entry instead of rows.
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            // Each row becomes its own object with its own clsResultat, so every
                            // row carries its own SUCCESS status.
                            foreach (DataRow vlpRow in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                // declaration de l'object de retour
                                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                                // Indexing a DataRow by a column name it lacks throws
                                // ArgumentException, which the general catch turns into an error
                                // entry; a DBNull value becomes an empty string through ToString.
                                vlpMatieresDtoRetour.id_matiere = vlpRow["id_matiere"].ToString();
                                vlpMatieresDtoRetour.top_primaire = vlpRow["top_primaire"].ToString();
                                vlpMatieresDtoRetour.libelle = vlpRow["libelle"].ToString();
                                vlpMatieresDtoRetour.top_actif = vlpRow["top_actif"].ToString();
                                vlpMatieresDtoRetour.top_secondaire = vlpRow["top_secondaire"].ToString();
                                vlpMatieresDtoRetour.top_superieur = vlpRow["top_superieur"].ToString();

                                vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "TRUE";
                                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vlpListMatieres.Add(vlpMatieresDtoRetour);
                            }
                        }
                        else
                        {// declaration de l'object de retour
                            clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                            vlpMatieresDtoRetour.clsResultat = new clsResultat();
                            // GNE0280 with FALSE marks an entry that returned no rows. The else
                            // branch below uses the same entry when OR_BOOLEEN is false, so
                            // callers cannot tell those two cases apart.
                            vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                            vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vlpListMatieres.Add(vlpMatieresDtoRetour);
                        }
                    }
                    else
                    {    // declaration de l'object de retour
                        clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                        vlpMatieresDtoRetour.clsResultat = new clsResultat();
                        vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                        vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vlpListMatieres.Add(vlpMatieresDtoRetour);
                    }
                }
                }
            catch (SqlException e)
            {
                // Rows already added for earlier entries stay in the list ahead of this error
                // entry.
                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = e.Message;
                vlpListMatieres.Add(vlpMatieresDtoRetour);
            }
            catch (Exception e)
            {
                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = e.Message;
                vlpListMatieres.Add(vlpMatieresDtoRetour);
            }
            finally
            {
                // The rollback flag follows the last completed SetValue.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            // An empty Objets gives an empty list, because neither loop adds anything; any
            // non-empty request yields at least one entry.
            return vlpListMatieres;
        }

        /// <summary>
        /// Follows the same flow as pvgListeMatiere but queries
        /// pvgChargerDansDataSetMatiereSelonExamen and also returns id_utilisateur, Ep_Duree and
        /// EPpoints. The two numeric columns are parsed under the fr-FR culture set below, so they
        /// must exist and hold values that this culture can parse.
        /// </summary>
        public List<clsMatieres> pvgListeMatiereSelonNiveau(List<clsObjetEnvoiListe> Objets)
        {
            // déclaration de l'objet de retour
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();

            // déclaration de l'objet de recupération des param de cryptage
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            List<clsMatieres> vlpListMatieres = new List<clsMatieres>();

            CultureInfo culture = new CultureInfo("fr-FR");
            // This must come before the row mapping, because the Double.Parse and ToString calls
            // for Ep_Duree and EPpoints use the thread culture, whose decimal separator is a
            // comma.
            Thread.CurrentThread.CurrentCulture = culture;

            // vérification des entrées
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                // Every entry is checked before the transaction starts, so one bad entry stops all
                // the others from being queried.
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres;
                }
                if (String.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiListe_Temp in Objets)
                {
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    clsMatieresWSBLL clsMatieresWSBLL = new clsMatieresWSBLL();

                    vlpObjetEnvoi.OE_PARAM = clsObjetEnvoiListe_Temp.OE_PARAM;

                    // The business method called here is the only difference in the query path
                    // from pvgListeMatiere.
                    vlpObjetRetour.SetValue(true, clsMatieresWSBLL.pvgChargerDansDataSetMatiereSelonExamen(clsDonnee, vlpObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vlpRow in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                // declaration de l'object de retour
                                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                                vlpMatieresDtoRetour.id_matiere = vlpRow["id_matiere"].ToString();
                                vlpMatieresDtoRetour.top_primaire = vlpRow["top_primaire"].ToString();
                                vlpMatieresDtoRetour.libelle = vlpRow["libelle"].ToString();
                                vlpMatieresDtoRetour.top_actif = vlpRow["top_actif"].ToString();
                                vlpMatieresDtoRetour.top_secondaire = vlpRow["top_secondaire"].ToString();
                                vlpMatieresDtoRetour.top_superieur = vlpRow["top_superieur"].ToString();
                                // id_utilisateur is copied like the text columns; a DBNull value
                                // becomes an empty string.
                                vlpMatieresDtoRetour.id_utilisateur = vlpRow["id_utilisateur"].ToString();
                                // The value is turned into text under fr-FR, parsed back and
                                // formatted again, so a stored 1.50 comes out as "1,5". A DBNull
                                // value gives an empty string, Double.Parse throws
                                // FormatException, and the general catch appends an error entry;
                                // later rows and later request entries are not processed.
                                vlpMatieresDtoRetour.Ep_Duree = Double.Parse(vlpRow["Ep_Duree"].ToString()).ToString();
                                // Same round trip as Ep_Duree; if it fails, the current row is not
                                // added, because Add runs only after every field is set.
                                vlpMatieresDtoRetour.EPpoints = Double.Parse(vlpRow["EPpoints"].ToString()).ToString();

                                vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "TRUE";
                                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vlpListMatieres.Add(vlpMatieresDtoRetour);
                            }
                        }
                        else
                        {// declaration de l'object de retour
                            clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                            vlpMatieresDtoRetour.clsResultat = new clsResultat();
                            vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                            vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vlpListMatieres.Add(vlpMatieresDtoRetour);
                        }
                    }
                    else
                    {    // declaration de l'object de retour
                        clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                        vlpMatieresDtoRetour.clsResultat = new clsResultat();
                        vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                        vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vlpListMatieres.Add(vlpMatieresDtoRetour);
                    }
                }
            }
            catch (SqlException e)
            {
                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = e.Message;
                vlpListMatieres.Add(vlpMatieresDtoRetour);
            }
            catch (Exception e)
            {
                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = e.Message;
                vlpListMatieres.Add(vlpMatieresDtoRetour);
            }
            finally
            {
                // If an exception is thrown before the first SetValue, this flag comes from the
                // clsObjetRetour built at the top of the method, not from any query.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            return vlpListMatieres;
        }

        /// <summary>
        /// Returns only id_matiere and libelle for each row from pvgChargerDansDataSetPourCombo,
        /// with the same validation, transaction and per-entry status rules as pvgListeMatiere.
        /// Other columns in the DataSet are ignored, because fields are read by name.
        /// </summary>
        public List<clsMatieres> pvgListeMatiereCombo(List<clsObjetEnvoiListe> Objets)
        {
            // déclaration de l'objet de retour
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();

            // déclaration de l'objet de recupération des param de cryptage
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            List<clsMatieres> vlpListMatieres = new List<clsMatieres>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // vérification des entrées
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                // A missing clsObjetEnvoi on any entry ends the call with one GNE0001 entry before
                // any query runs.
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres;
                }
                if (String.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiListe_Temp in Objets)
                {
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    clsMatieresWSBLL clsMatieresWSBLL = new clsMatieresWSBLL();

                    vlpObjetEnvoi.OE_PARAM = clsObjetEnvoiListe_Temp.OE_PARAM;

                    // Each entry's OE_PARAM drives its own query, so results come back grouped in
                    // request order.
                    vlpObjetRetour.SetValue(true, clsMatieresWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, vlpObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vlpRow in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                // declaration de l'object de retour
                                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                                // These two columns are the only ones the result table must
                                // contain; a missing one ends the call through the general catch.
                                vlpMatieresDtoRetour.id_matiere = vlpRow["id_matiere"].ToString();
                                vlpMatieresDtoRetour.libelle = vlpRow["libelle"].ToString();

                                vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "TRUE";
                                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vlpListMatieres.Add(vlpMatieresDtoRetour);
                            }
                        }
                        else
                        {// declaration de l'object de retour
                            clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                            vlpMatieresDtoRetour.clsResultat = new clsResultat();
                            vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                            vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vlpListMatieres.Add(vlpMatieresDtoRetour);
                        }
                    }
                    else
                    {    // declaration de l'object de retour
                        clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                        vlpMatieresDtoRetour.clsResultat = new clsResultat();
                        vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                        vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vlpListMatieres.Add(vlpMatieresDtoRetour);
                    }
                }
            }
            catch (SqlException e)
            {
                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = e.Message;
                vlpListMatieres.Add(vlpMatieresDtoRetour);
            }
            catch (Exception e)
            {
                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = e.Message;
                vlpListMatieres.Add(vlpMatieresDtoRetour);
            }
            finally
            {
                // This runs after either catch clause, so the transaction is ended whether the
                // loop completed or threw.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            return vlpListMatieres;
        }

        /// <summary>
        /// Uses the same two-column mapping as pvgListeMatiereCombo, but the rows come from
        /// pvgChargerDansDataSetPourComboSelonNiveau. Request checks, GNE0280 entries and error
        /// entries behave as in the other list methods.
        /// </summary>
        public List<clsMatieres> pvgChargerDansDataSetPourComboMatiereSelonNiveau(List<clsObjetEnvoiListe> Objets)
        {
            // déclaration de l'objet de retour
            clsObjetRetour vlpObjetRetour = new clsObjetRetour();

            // déclaration de l'objet de recupération des param de cryptage
            clsObjetEnvoi vlpObjetEnvoi = new clsObjetEnvoi();
            vlpObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            vlpObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = vlpObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = vlpObjetEnvoi.OE_X;

            List<clsMatieres> vlpListMatieres = new List<clsMatieres>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // vérification des entrées
            foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
            {
                // Every entry is checked before the transaction starts, so a bad third entry stops
                // the first two from being queried.
                if (clsObjetEnvoiListe.clsObjetEnvoi == null)
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres;
                }
                if (String.IsNullOrEmpty(clsObjetEnvoiListe.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsMatieres clsMatieresTmp = new clsMatieres();
                    clsMatieresTmp.clsResultat = new clsResultat();
                    clsMatieresTmp.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsMatieresTmp.clsResultat.SL_RESULTAT = "FALSE";
                    clsMatieresTmp.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    vlpListMatieres.Add(clsMatieresTmp);
                    return vlpListMatieres;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiListe_Temp in Objets)
                {
                    vlpObjetEnvoi = new clsObjetEnvoi();
                    clsMatieresWSBLL clsMatieresWSBLL = new clsMatieresWSBLL();

                    vlpObjetEnvoi.OE_PARAM = clsObjetEnvoiListe_Temp.OE_PARAM;

                    // Each request entry's OE_PARAM is passed separately, so two entries produce
                    // two queries and two groups of results.
                    vlpObjetRetour.SetValue(true, clsMatieresWSBLL.pvgChargerDansDataSetPourComboSelonNiveau(clsDonnee, vlpObjetEnvoi), "Opération effectuée avec succès !!!");

                    if (vlpObjetRetour.OR_BOOLEEN)
                    {
                        if (vlpObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow vlpRow in vlpObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                // declaration de l'object de retour
                                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                                // Rows with DBNull in either column still produce an entry, with
                                // an empty string in that field.
                                vlpMatieresDtoRetour.id_matiere = vlpRow["id_matiere"].ToString();
                                vlpMatieresDtoRetour.libelle = vlpRow["libelle"].ToString();

                                vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "TRUE";
                                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                vlpListMatieres.Add(vlpMatieresDtoRetour);
                            }
                        }
                        else
                        {// declaration de l'object de retour
                            clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                            vlpMatieresDtoRetour.clsResultat = new clsResultat();
                            vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                            vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            vlpListMatieres.Add(vlpMatieresDtoRetour);
                        }
                    }
                    else
                    {    // declaration de l'object de retour
                        clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                        vlpMatieresDtoRetour.clsResultat = new clsResultat();
                        vlpMatieresDtoRetour.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                        vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        vlpListMatieres.Add(vlpMatieresDtoRetour);
                    }
                }
            }
            catch (SqlException e)
            {
                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = e.Message;
                vlpListMatieres.Add(vlpMatieresDtoRetour);
            }
            catch (Exception e)
            {
                clsMatieres vlpMatieresDtoRetour = new clsMatieres();
                vlpMatieresDtoRetour.clsResultat = new clsResultat();
                vlpMatieresDtoRetour.clsResultat.SL_RESULTAT = "FALSE";
                vlpMatieresDtoRetour.clsResultat.SL_MESSAGE = e.Message;
                vlpListMatieres.Add(vlpMatieresDtoRetour);
            }
            finally
            {
                // The argument depends only on the OR_BOOLEEN left by the last SetValue that ran,
                // not on whether earlier entries found rows.
                clsDonnee.pvgTerminerTransaction(!vlpObjetRetour.OR_BOOLEEN);
            }
            // The list follows request order, then row order within each table, with any error
            // entry last.
            return vlpListMatieres;
        }

        #endregion




    }



}
