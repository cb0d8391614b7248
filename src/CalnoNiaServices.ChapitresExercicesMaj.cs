/*
 * Exposes service operations that save and list chapters and save exercises. Each one turns a
 * request batch into calls on the clsChapitresWSBLL or clsExercicesWSBLL layer and turns the
 * outcomes into clsResultat entries. Every operation first copies the OE_D and OE_X application
 * settings into the shared clsDonnee member and sets the current thread to the fr-FR culture. It
 * then checks every item before any data access, and only then opens a transaction on clsDonnee,
 * calls the layer once per item and ends the transaction in a finally block. Exceptions never
 * reach the caller; they become entries with SL_RESULTAT "FALSE" and the exception message.
 */
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSBLL;
using TelnoVex.WSTOOLS;
using CrystalDecisions.CrystalReports.Engine;
using CrystalDecisions.ReportSource;
using CrystalDecisions.Shared;
using System;
using System.Collections.Generic;
using System.Configuration;
using System.Data;
using System.Globalization;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        #region CHAPITRES

        /// <summary>
        /// Validates and saves a batch of chapters in one transaction and answers with a single
        /// status entry. Validation covers the whole batch first and returns at the first missing
        /// field, so one bad item means nothing is written. The required fields depend on
        /// TYPEOPERATION: "1" and "2" need id_chapitre, while "0" and "1" need libelle, id_niveau,
        /// id_matiere and top_actif. For example, an item with TYPEOPERATION "2" and only
        /// id_chapitre set passes, while "1" needs all five fields.
        /// </summary>
        public clsChapitres pvgMajChapitres(List<clsChapitres> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();

            // These settings are copied into clsDonnee below, before any transaction starts. The
            // envelopes built per item later do not carry them.
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];




            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsChapitres> clsChapitresListe = new List<clsChapitres>();

            // The culture is set on the current thread, so it stays in effect for the rest of this
            // call and after the method returns on that thread.
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;

            // First pass: items are checked in order, and the method returns at the first failure
            // before any transaction is opened. The error entry has SL_CODEMESSAGE "GNE0001" and a
            // message naming the missing field. For example, a null clsObjetEnvoi yields "Saisie
            // obligatoire !!! clsObjetEnvoi".
            foreach (clsChapitres clsChapitres in Objets)
            {
                // This null check has to come first because every later check reads
                // clsObjetEnvoi.TYPEOPERATION, which would throw on a null envelope.
                if ((clsChapitres.clsObjetEnvoi == null))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    // The list is still empty at this point, so index 0 is the entry just added.
                    return clsChapitresListe[0];
                }
                if ((string.IsNullOrEmpty(clsChapitres.clsObjetEnvoi.TYPEOPERATION)))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    return clsChapitresListe[0];
                }
                // id_chapitre is required only for "1" and "2"; a "0" item may leave it empty. A
                // TYPEOPERATION outside "0", "1" and "2" passes all of the field checks.
                if ((string.IsNullOrEmpty(clsChapitres.id_chapitre) && (clsChapitres.clsObjetEnvoi.TYPEOPERATION == "1" || clsChapitres.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_chapitre";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    return clsChapitresListe[0];

                }
                // The remaining four checks apply only to "0" and "1". A "2" item therefore needs
                // nothing beyond clsObjetEnvoi, TYPEOPERATION and id_chapitre.
                if ((string.IsNullOrEmpty(clsChapitres.libelle) && (clsChapitres.clsObjetEnvoi.TYPEOPERATION == "0" || clsChapitres.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! libelle";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    return clsChapitresListe[0];
                }
                if ((string.IsNullOrEmpty(clsChapitres.id_niveau) && (clsChapitres.clsObjetEnvoi.TYPEOPERATION == "0" || clsChapitres.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_niveau";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    return clsChapitresListe[0];
                }
                if ((string.IsNullOrEmpty(clsChapitres.id_matiere) && (clsChapitres.clsObjetEnvoi.TYPEOPERATION == "0" || clsChapitres.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_matiere";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    return clsChapitresListe[0];
                }
                if ((string.IsNullOrEmpty(clsChapitres.top_actif) && (clsChapitres.clsObjetEnvoi.TYPEOPERATION == "0" || clsChapitres.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! top_actif";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    return clsChapitresListe[0];
                }
            }

            try
            {
                // Second pass: every item shares the transaction opened here. An exception on a
                // later item therefore also undoes the writes of earlier items once the finally
                // block ends the transaction.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsChapitres clsChapitres in Objets)
                {


                    // A fresh envelope and layer object are made for each item, and the envelope
                    // is left empty. The item's TYPEOPERATION reaches the layer on the mapped
                    // chapter object instead.
                    clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsChapitresWSBLL clsChapitresWSBLL = new clsChapitresWSBLL();
                    // The request DTO is copied field by field into the TelnoVex.BOJ chapter type
                    // that pvgMiseajour takes.
                    TelnoVex.BOJ.clsChapitres clsObjetChapitres = new TelnoVex.BOJ.clsChapitres();

                    clsObjetChapitres.id_chapitre = clsChapitres.id_chapitre;
                    clsObjetChapitres.id_niveau = clsChapitres.id_niveau;
                    clsObjetChapitres.libelle = clsChapitres.libelle;
                    clsObjetChapitres.id_niveau = clsChapitres.id_niveau;
                    clsObjetChapitres.id_matiere = clsChapitres.id_matiere;
                    clsObjetChapitres.top_actif = clsChapitres.top_actif;

                    clsObjetChapitres.TYPEOPERATION = clsChapitres.clsObjetEnvoi.TYPEOPERATION;

                    // clsObjetRetour is one object reused for all items, so after the loop its
                    // OR_BOOLEEN holds the value from the last item processed.
                    clsObjetRetour.SetValue(true, clsChapitresWSBLL.pvgMiseajour(clsDonnee, clsObjetChapitres, clsObjetEnvoi), "Opération effectuée avec succès !!!");




                    // A success entry is added only when OR_BOOLEEN is true. Otherwise the item
                    // adds nothing and the loop moves on to the next one.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        clsChapitres clsChapitres_Ok = new clsChapitres();
                        clsChapitres_Ok.clsResultat = new clsResultat();
                        clsChapitres_Ok.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsChapitres_Ok.clsResultat.SL_RESULTAT = "TRUE";
                        clsChapitres_Ok.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        clsChapitresListe.Add(clsChapitres_Ok);
                    }

                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // An exception ends the loop, and success entries from earlier items stay in the
                // list. This entry has no SL_CODEMESSAGE, only the exception text. For example,
                // with three chapters where the second throws, the list holds one success and this
                // error; the transaction is rolled back and this error is returned.
                clsChapitres clsChapitres_Erreur = new clsChapitres();
                clsChapitres_Erreur.clsResultat = new clsResultat();
                clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                clsChapitres_Erreur.clsResultat.SL_MESSAGE = ex.Message;
                clsChapitresListe.Add(clsChapitres_Erreur);
            }
            catch (System.Exception ex)
            {
                // Exceptions other than SqlException are turned into the same kind of error entry,
                // so every failure reaches the caller as data rather than a fault.
                clsChapitres clsChapitres_Erreur = new clsChapitres();
                clsChapitres_Erreur.clsResultat = new clsResultat();
                clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                clsChapitres_Erreur.clsResultat.SL_MESSAGE = ex.Message;
                clsChapitresListe.Add(clsChapitres_Erreur);
            }
            finally
            {
                // The transaction is rolled back when the last SetValue result is false or when any
                // item of the batch added an error entry; otherwise it is committed.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || clsChapitresListe.Exists(x => x.clsResultat.SL_RESULTAT == "FALSE"));
            }

            // The first error entry is returned when there is one, otherwise the first success
            // entry; an empty batch is answered as missing input.
            return clsChapitresListe.Find(x => x.clsResultat.SL_RESULTAT == "FALSE") ?? (clsChapitresListe.Count > 0 ? clsChapitresListe[0] : new clsChapitres { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } });
        }


        /// <summary>
        /// Loads chapters for each request item and returns every row, plus status entries, in one
        /// flat list. Each clsObjetEnvoiListe supplies its OE_PARAM to one pvgChargerDansDataSet
        /// call. Only the envelope and TYPEOPERATION are checked beforehand, and the first failure
        /// returns a list holding that single error. The caller has to read SL_RESULTAT on each
        /// entry, because data rows and "GNE0280" no-result entries can be mixed in the same list.
        /// </summary>
        public List<clsChapitres> pvgListeChapitres(List<clsObjetEnvoiListe> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsChapitres> clsChapitresListe = new List<clsChapitres>();

            // Values converted with ToString below are formatted in this culture. For example, a
            // decimal column holding 1.5 comes back as "1,5".
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;

            // These checks only require the envelope and TYPEOPERATION to be present; the value of
            // TYPEOPERATION is not used further in this method.
            foreach (clsObjetEnvoiListe MsgListe in Objets)
            {
                if ((MsgListe.clsObjetEnvoi == null))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    return clsChapitresListe;
                }
                if ((string.IsNullOrEmpty(MsgListe.clsObjetEnvoi.TYPEOPERATION)))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    return clsChapitresListe;
                }
            }

            try
            {
                // Reads also run inside a transaction on clsDonnee. The finally block passes
                // !OR_BOOLEEN from the last layer call to end it.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
                {


                    // Only OE_PARAM is copied into the fresh envelope, so each item's query is
                    // driven by whatever its OE_PARAM holds.
                    clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsChapitresWSBLL clsChapitresWSBLL = new clsChapitresWSBLL();
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;





                    clsObjetRetour.SetValue(true, clsChapitresWSBLL.pvgChargerDansDataSet(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");




                    // Entries for all items are appended to the same list. For example, two items
                    // where the first matches three rows and the second none give three success
                    // entries followed by one "GNE0280" entry.
                    if ((clsObjetRetour.OR_BOOLEEN == true))
                    {
                        // Only the first table of the returned DataSet is read; any further tables
                        // are ignored.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow OR_DATAROW in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsChapitres clsChapitres_Ok = new clsChapitres();
                                clsChapitres_Ok.clsResultat = new clsResultat();
                                // ToString turns a database null into an empty string, so a null
                                // column comes back as "" rather than null.
                                clsChapitres_Ok.id_chapitre = OR_DATAROW["id_chapitre"].ToString();
                                clsChapitres_Ok.id_niveau = OR_DATAROW["id_niveau"].ToString();
                                clsChapitres_Ok.libelle = OR_DATAROW["libelle"].ToString();
                                clsChapitres_Ok.id_niveau = OR_DATAROW["id_niveau"].ToString();
                                clsChapitres_Ok.id_matiere = OR_DATAROW["id_matiere"].ToString();
                                clsChapitres_Ok.top_actif = OR_DATAROW["top_actif"].ToString();

                                clsChapitres_Ok.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsChapitres_Ok.clsResultat.SL_RESULTAT = "TRUE";
                                clsChapitres_Ok.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                clsChapitresListe.Add(clsChapitres_Ok);
                            }
                        }
                        else
                        {
                            clsChapitres clsChapitres_Erreur = new clsChapitres();
                            clsChapitres_Erreur.clsResultat = new clsResultat();
                            clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            clsChapitresListe.Add(clsChapitres_Erreur);
                        }
                    }

                    else
                    {
                        // A false OR_BOOLEEN produces the same "GNE0280" entry as an empty result,
                        // so the two cases look identical to the caller.
                        clsChapitres clsChapitres_Erreur = new clsChapitres();
                        clsChapitres_Erreur.clsResultat = new clsResultat();
                        clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        clsChapitresListe.Add(clsChapitres_Erreur);
                    }





                }



            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // An exception ends the loop. Entries already built for earlier items stay in the
                // returned list, followed by this error, which has no SL_CODEMESSAGE.
                clsChapitres clsChapitres_Erreur = new clsChapitres();
                clsChapitres_Erreur.clsResultat = new clsResultat();
                clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                clsChapitres_Erreur.clsResultat.SL_MESSAGE = ex.Message;
                clsChapitresListe.Add(clsChapitres_Erreur);
            }
            catch (System.Exception ex)
            {
                clsChapitres clsChapitres_Erreur = new clsChapitres();
                clsChapitres_Erreur.clsResultat = new clsResultat();
                clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                clsChapitres_Erreur.clsResultat.SL_MESSAGE = ex.Message;
                clsChapitresListe.Add(clsChapitres_Erreur);
            }
            finally
            {
                // Only the last call's OR_BOOLEEN sets this argument. The error entries already in
                // the list do not affect it.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            return clsChapitresListe;
        }


        /// <summary>
        /// Works like pvgListeChapitres but calls pvgChargerDansDataSetPourCombo. Each entry is
        /// filled with only id_chapitre and libelle, and the other chapter fields stay unset.
        /// </summary>
        public List<clsChapitres> pvgListeChapitresCombo(List<clsObjetEnvoiListe> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();

          
            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsChapitres> clsChapitresListe = new List<clsChapitres>();

            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;

            foreach (clsObjetEnvoiListe MsgListe in Objets)
            {
                if ((MsgListe.clsObjetEnvoi == null))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    return clsChapitresListe;
                }
                if ((string.IsNullOrEmpty(MsgListe.clsObjetEnvoi.TYPEOPERATION)))
                {
                    clsChapitres clsChapitres_Erreur = new clsChapitres();
                    clsChapitres_Erreur.clsResultat = new clsResultat();
                    clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsChapitresListe.Add(clsChapitres_Erreur);

                    return clsChapitresListe;
                }
            }

            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe clsObjetEnvoiListe in Objets)
                {


                    // As in the full listing, each item gets a fresh envelope that holds only its
                    // OE_PARAM.
                    clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsChapitresWSBLL clsChapitresWSBLL = new clsChapitresWSBLL();
                    clsObjetEnvoi.OE_PARAM = clsObjetEnvoiListe.OE_PARAM;





                    clsObjetRetour.SetValue(true, clsChapitresWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");




                    if ((clsObjetRetour.OR_BOOLEEN == true))
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow OR_DATAROW in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsChapitres clsChapitres_Ok = new clsChapitres();
                                clsChapitres_Ok.clsResultat = new clsResultat();
                                // Only these two columns are read, so the combo result needs no
                                // other chapter columns.
                                clsChapitres_Ok.id_chapitre = OR_DATAROW["id_chapitre"].ToString();
                                clsChapitres_Ok.libelle = OR_DATAROW["libelle"].ToString();
                                clsChapitres_Ok.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsChapitres_Ok.clsResultat.SL_RESULTAT = "TRUE";
                                clsChapitres_Ok.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                                clsChapitresListe.Add(clsChapitres_Ok);
                            }
                        }
                        else
                        {
                            clsChapitres clsChapitres_Erreur = new clsChapitres();
                            clsChapitres_Erreur.clsResultat = new clsResultat();
                            clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                            clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                            clsChapitresListe.Add(clsChapitres_Erreur);
                        }
                    }

                    else
                    {
                        // A false OR_BOOLEEN gets the same "GNE0280" entry as a result with no
                        // rows.
                        clsChapitres clsChapitres_Erreur = new clsChapitres();
                        clsChapitres_Erreur.clsResultat = new clsResultat();
                        clsChapitres_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                        clsChapitres_Erreur.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";

                        clsChapitresListe.Add(clsChapitres_Erreur);
                    }





                }



            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                clsChapitres clsChapitres_Erreur = new clsChapitres();
                clsChapitres_Erreur.clsResultat = new clsResultat();
                clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                clsChapitres_Erreur.clsResultat.SL_MESSAGE = ex.Message;
                clsChapitresListe.Add(clsChapitres_Erreur);
            }
            catch (System.Exception ex)
            {
                clsChapitres clsChapitres_Erreur = new clsChapitres();
                clsChapitres_Erreur.clsResultat = new clsResultat();
                clsChapitres_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                clsChapitres_Erreur.clsResultat.SL_MESSAGE = ex.Message;
                clsChapitresListe.Add(clsChapitres_Erreur);
            }
            finally
            {
                // As in the full listing, only the last call's OR_BOOLEEN decides how the
                // transaction ends.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }

            return clsChapitresListe;
        }
     
      
        #endregion

        #region EXERCICES

        /// <summary>
        /// Validates and saves a batch of exercises in one transaction, using the same two-pass
        /// pattern as pvgMajChapitres. id_exercice is required for TYPEOPERATION "1" and "2";
        /// id_sujet, titre_exercice and created_at are required for "0" and "1". The single entry
        /// returned is chosen by the rule at the end of the method.
        /// </summary>
        public clsExercices pvgMajExercices(List<clsExercices> Objets)
        {
            TelnoVex.BOJ.clsObjetRetour clsObjetRetour = new TelnoVex.BOJ.clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];




            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsExercices> clsExercicesListe= new List<clsExercices>();

            // DateTime.Parse below uses the current culture, so this fr-FR setting decides how
            // created_at is read: a numeric date is read with the day first.
            CultureInfo cultureInfo = new CultureInfo("fr-FR");
            System.Threading.Thread.CurrentThread.CurrentCulture = cultureInfo;

            // First pass over all exercises; the first missing field returns its "GNE0001" error
            // before any transaction is opened.
            foreach (clsExercices clsExercices in Objets)
            {
                if ((clsExercices.clsObjetEnvoi == null))
                {
                    clsExercices clsExercices_Erreur = new clsExercices();
                    clsExercices_Erreur.clsResultat = new clsResultat();
                    clsExercices_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsExercices_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsExercices_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";

                    clsExercicesListe.Add(clsExercices_Erreur);

                    // Nothing else is in the list yet, so index 0 is the entry just added.
                    return clsExercicesListe[0];
                }
                if ((string.IsNullOrEmpty(clsExercices.clsObjetEnvoi.TYPEOPERATION)))
                {
                    clsExercices clsExercices_Erreur = new clsExercices();
                    clsExercices_Erreur.clsResultat = new clsResultat();
                    clsExercices_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsExercices_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsExercices_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";

                    clsExercicesListe.Add(clsExercices_Erreur);

                    return clsExercicesListe[0];
                }
                // As with chapters, a TYPEOPERATION outside "0", "1" and "2" passes every field
                // check.
                if ((string.IsNullOrEmpty(clsExercices.id_exercice) && (clsExercices.clsObjetEnvoi.TYPEOPERATION == "1" || clsExercices.clsObjetEnvoi.TYPEOPERATION == "2")))
                {
                    clsExercices clsExercices_Erreur = new clsExercices();
                    clsExercices_Erreur.clsResultat = new clsResultat();
                    clsExercices_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsExercices_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsExercices_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_exercice";

                    clsExercicesListe.Add(clsExercices_Erreur);

                    return clsExercicesListe[0];

                }
                // id_sujet and titre_exercice are required only for "0" and "1", so a "2" item can
                // send just id_exercice.
                if ((string.IsNullOrEmpty(clsExercices.id_sujet) && (clsExercices.clsObjetEnvoi.TYPEOPERATION == "0" || clsExercices.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsExercices clsExercices_Erreur = new clsExercices();
                    clsExercices_Erreur.clsResultat = new clsResultat();
                    clsExercices_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsExercices_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsExercices_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_sujet";

                    clsExercicesListe.Add(clsExercices_Erreur);

                    return clsExercicesListe[0];
                }
                if ((string.IsNullOrEmpty(clsExercices.titre_exercice) && (clsExercices.clsObjetEnvoi.TYPEOPERATION == "0" || clsExercices.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsExercices clsExercices_Erreur = new clsExercices();
                    clsExercices_Erreur.clsResultat = new clsResultat();
                    clsExercices_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsExercices_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsExercices_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! titre_exercice";

                    clsExercicesListe.Add(clsExercices_Erreur);

                    return clsExercicesListe[0];
                }
                // created_at is required for operations "0" and "1"; during saving it is converted
                // only when present, so a "2" request may omit it.
                if ((string.IsNullOrEmpty(clsExercices.created_at) && (clsExercices.clsObjetEnvoi.TYPEOPERATION == "0" || clsExercices.clsObjetEnvoi.TYPEOPERATION == "1")))
                {
                    clsExercices clsExercices_Erreur = new clsExercices();
                    clsExercices_Erreur.clsResultat = new clsResultat();
                    clsExercices_Erreur.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsExercices_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                    clsExercices_Erreur.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! created_at";

                    clsExercicesListe.Add(clsExercices_Erreur);

                    return clsExercicesListe[0];
                }
              
            }

            try
            {
                // All exercises share one transaction, and the finally block ends it, rolling it
                // back when any item failed.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsExercices clsExercices in Objets)
                {


                    // Each exercise gets its own envelope and layer object, and the envelope is
                    // left empty. TYPEOPERATION reaches the layer on the mapped exercise.
                    clsObjetEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsExercicesWSBLL clsExercicesWSBLL = new clsExercicesWSBLL();
                    TelnoVex.BOJ.clsExercices clsObjetExercices = new TelnoVex.BOJ.clsExercices();

                    clsObjetExercices.id_exercice = clsExercices.id_exercice ;
                    clsObjetExercices.titre_exercice = clsExercices.titre_exercice;
                    clsObjetExercices.id_sujet = clsExercices.id_sujet;
                    clsObjetExercices.titre_exercice = clsExercices.titre_exercice;
                    // DateTime.Parse throws a FormatException on text it cannot read in fr-FR.
                    // That exception lands in the general catch below, ends the loop and adds an
                    // error entry, which forces a rollback. For example, created_at "not a date"
                    // on the second item leaves one success entry plus the error, and the error is
                    // returned.
                    if (!string.IsNullOrEmpty(clsExercices.created_at))
                        clsObjetExercices.created_at = DateTime.Parse( clsExercices.created_at);
                    

                    clsObjetExercices.TYPEOPERATION = clsExercices.clsObjetEnvoi.TYPEOPERATION;

                    // clsObjetRetour is shared by all items, so after the loop its OR_BOOLEEN is
                    // the value from the last item processed.
                    clsObjetRetour.SetValue(true, clsExercicesWSBLL.pvgMiseajour(clsDonnee, clsObjetExercices, clsObjetEnvoi), "Opération effectuée avec succès !!!");




                    // An item whose OR_BOOLEEN is false adds no entry and does not stop the loop.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        clsExercices clsExercices_Ok = new clsExercices();
                        clsExercices_Ok.clsResultat = new clsResultat();
                        clsExercices_Ok.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsExercices_Ok.clsResultat.SL_RESULTAT = "TRUE";
                        clsExercices_Ok.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";

                        clsExercicesListe.Add(clsExercices_Ok);
                    }

                  

                }
            }
            catch (System.Data.SqlClient.SqlException ex)
            {
                // Both catch clauses build an error entry with the message but no SL_CODEMESSAGE.
                // That entry is what makes the Exists check in the finally block true.
                clsExercices clsExercices_Erreur = new clsExercices();
                clsExercices_Erreur.clsResultat = new clsResultat();
                clsExercices_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                clsExercices_Erreur.clsResultat.SL_MESSAGE = ex.Message;
                clsExercicesListe.Add(clsExercices_Erreur);
            }
            catch (System.Exception ex)
            {
                clsExercices clsExercices_Erreur = new clsExercices();
                clsExercices_Erreur.clsResultat = new clsResultat();
                clsExercices_Erreur.clsResultat.SL_RESULTAT = "FALSE";
                clsExercices_Erreur.clsResultat.SL_MESSAGE = ex.Message;
                clsExercicesListe.Add(clsExercices_Erreur);
            }
            finally
            {
                // Same decision as for chapters: an error entry from either catch clause is enough
                // to end the transaction with a rollback.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || clsExercicesListe.Exists(x => x.clsResultat.SL_RESULTAT == "FALSE"));
            }

            // The same rule applies here: the first error entry is returned when there is one,
            // otherwise the first success entry; an empty batch is answered as missing input.
            return clsExercicesListe.Find(x => x.clsResultat.SL_RESULTAT == "FALSE") ?? (clsExercicesListe.Count > 0 ? clsExercicesListe[0] : new clsExercices { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } });
        }

       

        #endregion

    }
}
