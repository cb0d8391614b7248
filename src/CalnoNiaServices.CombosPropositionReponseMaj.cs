/*
 * Exposes four service operations on the shared CalnoNiaServices partial class. Three of them read
 * a lookup list for combos (genres, user types, question types), and one applies a batch of
 * changes to question answer propositions. Each operation first copies the OE_D and OE_X settings
 * onto the shared clsDonnee object and switches the calling thread to the fr-FR culture. It then
 * validates every input item before touching the database. Only after that does it open a
 * transaction on clsDonnee, call a WSBLL object for each item, and close the transaction in a
 * finally block. Failures inside the transaction come back as DTOs whose clsResultat holds a code,
 * a TRUE or FALSE string and a message, rather than as exceptions.
 */
using System;
using System.Collections.Generic;
using System.Data;
using TelnoVex.WSTOOLS;
using System.Data.SqlClient;
using System.Configuration;
using System.Threading;
using System.Globalization;
using TelnoVex.DTO.Common;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        #region Genre
        #region pvgListeGenreCombo
        /// <summary>
        /// Returns one clsGenre per row loaded for each input item, or a single GNE0001 entry if
        /// any item lacks clsObjetEnvoi or TYPEOPERATION. Example: with two items, where the first
        /// load yields 3 rows and the second yields none, the result has four entries: three
        /// SUCCESS and one GNE0280. A null Objets list throws from the first foreach, which is
        /// outside the try. An empty list opens and closes a transaction and returns an empty list.
        /// </summary>
        public List<TelnoVex.DTO.clsGenre> pvgListeGenreCombo(List<clsObjetEnvoiListe> Objets)
        {
            // This object is shared by every loop iteration, so after the loop OR_BOOLEEN reflects
            // only the last load. The finally block reads it to build the argument of
            // pvgTerminerTransaction.
            BOJ.clsObjetRetour clsObjetRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi ClsObjetEnvoi = new BOJ.clsObjetEnvoi();
            ClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is instance state shared with the rest of the service class. Its key and
            // user are set here, before any transaction, and are left in place when the method
            // returns.
            clsDonnee.vogCleCryptage = ClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ClsObjetEnvoi.OE_X;

            //LES RESULTATS
            List<TelnoVex.DTO.clsGenre> Resultat = new List<TelnoVex.DTO.clsGenre>();
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            // The culture is set on the thread itself and is not restored afterwards. fr-FR number
            // and date rules therefore stay in force for later code on this thread, including the
            // ToString calls on DataRow values below.
            Thread.CurrentThread.CurrentCulture = ci;
            // verifier si les paramètre sont bien renseignés
            foreach (clsObjetEnvoiListe Obj in Objets)
            {
                // Validation covers every item before the transaction starts, so bad input returns
                // without opening one. The first failing item ends the method, and the list then
                // holds only that one error entry.
                if (Obj.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsGenre clsGenre1 = new TelnoVex.DTO.clsGenre();
                    clsGenre1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsGenre1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsGenre1.clsResultat.SL_RESULTAT = "FALSE";
                    clsGenre1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    Resultat.Add(clsGenre1);
                    return Resultat;
                }
                else if (String.IsNullOrEmpty(Obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsGenre clsGenre1 = new TelnoVex.DTO.clsGenre();
                    clsGenre1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsGenre1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsGenre1.clsResultat.SL_RESULTAT = "FALSE";
                    clsGenre1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    Resultat.Add(clsGenre1);
                    return Resultat;
                }
            }
            try
            {
                // Everything from here to the finally block runs inside the transaction. Any
                // exception is turned into a result entry, and the method still returns normally.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe Obj in Objets)
                {
                    // A fresh send object per item carries only that item's OE_PARAM to the
                    // loader. The key and user reach the loader through clsDonnee instead.
                    ClsObjetEnvoi = new BOJ.clsObjetEnvoi();
                    WSBLL.clsGenreWSBLL clsGenreBLL = new WSBLL.clsGenreWSBLL();
                    ClsObjetEnvoi.OE_PARAM = Obj.OE_PARAM;
                    // The DataSet returned by the loader is wrapped through SetValue together with
                    // a success message. OR_BOOLEEN is tested next, and OR_DATASET supplies the
                    // rows.
                    clsObjetRetour.SetValue(true, clsGenreBLL.pvgChargerDansDataSetPourCombo(this.clsDonnee, ClsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only the first table is read. A DataSet with no tables throws here, and
                        // the general catch turns that into a FALSE entry.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                TelnoVex.DTO.clsGenre clsGenre1 = new TelnoVex.DTO.clsGenre();
                                clsGenre1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                                // These column names must match the loader's result set exactly. A
                                // missing column makes the DataRow indexer throw, which the
                                // general catch also handles.
                                clsGenre1.CodeGenre = dr["CodeGenre"].ToString();
                                clsGenre1.LibelleGenre = dr["LibelleGenre"].ToString();

                                clsGenre1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsGenre1.clsResultat.SL_RESULTAT = "TRUE";
                                clsGenre1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Resultat.Add(clsGenre1);
                            }
                        }
                        else
                        {
                            // An item whose load returns no rows still adds one GNE0280 entry, so
                            // each input item leaves at least one entry in the list.
                            TelnoVex.DTO.clsGenre clsGenre1 = new TelnoVex.DTO.clsGenre();
                            clsGenre1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                                clsGenre1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                                clsGenre1.clsResultat.SL_RESULTAT = "FALSE";
                                clsGenre1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                                Resultat.Add(clsGenre1);
                        }
                    }
                    else
                    {
                        // A failed load produces the same GNE0280 code and message as an empty
                        // one, so the caller cannot tell the two cases apart from the entry.
                        TelnoVex.DTO.clsGenre clsGenre1 = new TelnoVex.DTO.clsGenre();
                        clsGenre1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                        clsGenre1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsGenre1.clsResultat.SL_RESULTAT = "FALSE";
                        clsGenre1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Resultat.Add(clsGenre1);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // Entries built in the catch blocks have no SL_CODEMESSAGE. They are appended
                // after any rows already added for earlier items, so the list can mix SUCCESS rows
                // with a trailing FALSE entry.
                TelnoVex.DTO.clsGenre clsGenre1 = new TelnoVex.DTO.clsGenre();
                clsGenre1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                clsGenre1.clsResultat.SL_RESULTAT = "FALSE";
                clsGenre1.clsResultat.SL_MESSAGE = sqlex.Message;
                Resultat.Add(clsGenre1);
            }
            catch (Exception ex)
            {
                TelnoVex.DTO.clsGenre clsGenre1 = new TelnoVex.DTO.clsGenre();
                clsGenre1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                clsGenre1.clsResultat.SL_RESULTAT = "FALSE";
                clsGenre1.clsResultat.SL_MESSAGE = ex.Message;
                Resultat.Add(clsGenre1);
            }
            finally
            {
                // The argument is true when the last recorded OR_BOOLEEN is false. After an
                // exception, OR_BOOLEEN keeps whatever the last completed SetValue stored, or its
                // initial value if no SetValue ran.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return Resultat;
        }
        #endregion
        #endregion

        #region Typeutilisateur
        #region pvgListeTypeUtilisateurCombo
        /// <summary>
        /// Same flow as the genre combo, but for user types. Each row maps Tu_codeTypeutilisateur
        /// and Tu_LibelleTypeUtilisateur into a clsTypeutilisateur entry.
        /// </summary>
        public List<TelnoVex.DTO.clsTypeutilisateur> pvgListeTypeUtilisateurCombo(List<clsObjetEnvoiListe> Objets)
        {
            BOJ.clsObjetRetour clsObjetRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi ClsObjetEnvoi = new BOJ.clsObjetEnvoi();
            ClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = ClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ClsObjetEnvoi.OE_X;

            //LES RESULTATS
            List<TelnoVex.DTO.clsTypeutilisateur> Resultat = new List<TelnoVex.DTO.clsTypeutilisateur>();
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // verifier si les paramètre sont bien renseignés
            foreach (clsObjetEnvoiListe Obj in Objets)
            {
                // The first item missing clsObjetEnvoi or TYPEOPERATION stops the method before
                // any transaction opens, and the result is a one-entry GNE0001 list.
                if (Obj.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsTypeutilisateur clsTypeutilisateur1 = new TelnoVex.DTO.clsTypeutilisateur();
                    clsTypeutilisateur1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsTypeutilisateur1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeutilisateur1.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeutilisateur1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    Resultat.Add(clsTypeutilisateur1);
                    return Resultat;
                }
                else if (String.IsNullOrEmpty(Obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsTypeutilisateur clsTypeutilisateur1 = new TelnoVex.DTO.clsTypeutilisateur();
                    clsTypeutilisateur1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsTypeutilisateur1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypeutilisateur1.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypeutilisateur1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    Resultat.Add(clsTypeutilisateur1);
                    return Resultat;
                }
            }
            try
            {
                // The transaction covers the loads of all items, so one failure ends the loop
                // early but keeps the entries built so far.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe Obj in Objets)
                {
                    ClsObjetEnvoi = new BOJ.clsObjetEnvoi();
                    WSBLL.clsTypeutilisateurWSBLL clsTypeutilisateurBLL = new WSBLL.clsTypeutilisateurWSBLL();
                    ClsObjetEnvoi.OE_PARAM = Obj.OE_PARAM;
                    // clsDonnee carries the key and user; the send object carries only the item's
                    // OE_PARAM.
                    clsObjetRetour.SetValue(true, clsTypeutilisateurBLL.pvgChargerDansDataSetPourCombo(this.clsDonnee, ClsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Zero rows, or a false OR_BOOLEEN, both lead to one GNE0280 entry for
                        // this item.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                TelnoVex.DTO.clsTypeutilisateur clsTypeutilisateur1 = new TelnoVex.DTO.clsTypeutilisateur();
                                clsTypeutilisateur1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                                // Values are converted with ToString under the fr-FR culture set
                                // above. A DBNull value becomes an empty string.
                                clsTypeutilisateur1.Tu_codeTypeutilisateur = dr["Tu_codeTypeutilisateur"].ToString();
                                clsTypeutilisateur1.Tu_LibelleTypeUtilisateur = dr["Tu_LibelleTypeUtilisateur"].ToString();
                                clsTypeutilisateur1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTypeutilisateur1.clsResultat.SL_RESULTAT = "TRUE";
                                clsTypeutilisateur1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Resultat.Add(clsTypeutilisateur1);
                            }
                        }
                        else
                        {
                            TelnoVex.DTO.clsTypeutilisateur clsTypeutilisateur1 = new TelnoVex.DTO.clsTypeutilisateur();
                            clsTypeutilisateur1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                            clsTypeutilisateur1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTypeutilisateur1.clsResultat.SL_RESULTAT = "FALSE";
                            clsTypeutilisateur1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Resultat.Add(clsTypeutilisateur1);
                        }
                    }
                    else
                    {
                        TelnoVex.DTO.clsTypeutilisateur clsTypeutilisateur1 = new TelnoVex.DTO.clsTypeutilisateur();
                        clsTypeutilisateur1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                        clsTypeutilisateur1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTypeutilisateur1.clsResultat.SL_RESULTAT = "FALSE";
                        clsTypeutilisateur1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Resultat.Add(clsTypeutilisateur1);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // The SqlException catch comes before the general one so that database errors are
                // matched first. Both report only the exception message, with no SL_CODEMESSAGE.
                TelnoVex.DTO.clsTypeutilisateur clsTypeutilisateur1 = new TelnoVex.DTO.clsTypeutilisateur();
                clsTypeutilisateur1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                clsTypeutilisateur1.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeutilisateur1.clsResultat.SL_MESSAGE = sqlex.Message;
                Resultat.Add(clsTypeutilisateur1);
            }
            catch (Exception ex)
            {
                TelnoVex.DTO.clsTypeutilisateur clsTypeutilisateur1 = new TelnoVex.DTO.clsTypeutilisateur();
                clsTypeutilisateur1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                clsTypeutilisateur1.clsResultat.SL_RESULTAT = "FALSE";
                clsTypeutilisateur1.clsResultat.SL_MESSAGE = ex.Message;
                Resultat.Add(clsTypeutilisateur1);
            }
            finally
            {
                // The value passed here depends only on the last OR_BOOLEEN stored in the shared
                // result object.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return Resultat;
        }
        #endregion
        #endregion

        #region Typequestion
        #region pvgListeTypeQuestionCombo
        /// <summary>
        /// Same flow as the other combos, for question types. id_typequestion and
        /// libelle_typequestion are read from each row as strings.
        /// </summary>
        public List<TelnoVex.DTO.clsTypequestion> pvgListeTypeQuestionCombo(List<clsObjetEnvoiListe> Objets)
        {
            BOJ.clsObjetRetour clsObjetRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi ClsObjetEnvoi = new BOJ.clsObjetEnvoi();
            ClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = ClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ClsObjetEnvoi.OE_X;

            //LES RESULTATS
            List<TelnoVex.DTO.clsTypequestion> Resultat = new List<TelnoVex.DTO.clsTypequestion>();
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // verifier si les paramètre sont bien renseignés
            foreach (clsObjetEnvoiListe Obj in Objets)
            {
                // As in the other combos, the whole input list is checked first, and the first
                // faulty item returns a single GNE0001 entry.
                if (Obj.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsTypequestion clsTypequestion1 = new TelnoVex.DTO.clsTypequestion();
                    clsTypequestion1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsTypequestion1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypequestion1.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypequestion1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    Resultat.Add(clsTypequestion1);
                    return Resultat;
                }
                else if (String.IsNullOrEmpty(Obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsTypequestion clsTypequestion1 = new TelnoVex.DTO.clsTypequestion();
                    clsTypequestion1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsTypequestion1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsTypequestion1.clsResultat.SL_RESULTAT = "FALSE";
                    clsTypequestion1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    Resultat.Add(clsTypequestion1);
                    return Resultat;
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe Obj in Objets)
                {
                    ClsObjetEnvoi = new BOJ.clsObjetEnvoi();
                    WSBLL.clsTypequestionWSBLL clsTypequestionBLL = new WSBLL.clsTypequestionWSBLL();
                    ClsObjetEnvoi.OE_PARAM = Obj.OE_PARAM;
                    // The loader receives the shared clsDonnee and a send object holding only this
                    // item's OE_PARAM.
                    clsObjetRetour.SetValue(true, clsTypequestionBLL.pvgChargerDansDataSetPourCombo(this.clsDonnee, ClsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        // Only Tables[0] is read. If it is missing, the general catch reports the
                        // failure.
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow dr in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                TelnoVex.DTO.clsTypequestion clsTypequestion1 = new TelnoVex.DTO.clsTypequestion();
                                clsTypequestion1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                                // Both columns are read with ToString, so a DBNull id becomes an
                                // empty string rather than failing.
                                clsTypequestion1.id_typequestion = dr["id_typequestion"].ToString();
                                clsTypequestion1.libelle_typequestion = dr["libelle_typequestion"].ToString();
                                clsTypequestion1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                clsTypequestion1.clsResultat.SL_RESULTAT = "TRUE";
                                clsTypequestion1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Resultat.Add(clsTypequestion1);
                            }
                        }
                        else
                        {
                            TelnoVex.DTO.clsTypequestion clsTypequestion1 = new TelnoVex.DTO.clsTypequestion();
                            clsTypequestion1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                            clsTypequestion1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            clsTypequestion1.clsResultat.SL_RESULTAT = "FALSE";
                            clsTypequestion1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Resultat.Add(clsTypequestion1);
                        }
                    }
                    else
                    {
                        TelnoVex.DTO.clsTypequestion clsTypequestion1 = new TelnoVex.DTO.clsTypequestion();
                        clsTypequestion1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                        clsTypequestion1.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        clsTypequestion1.clsResultat.SL_RESULTAT = "FALSE";
                        clsTypequestion1.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Resultat.Add(clsTypequestion1);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // The error entry goes at the end of the list, after rows from items already
                // processed.
                TelnoVex.DTO.clsTypequestion clsTypequestion1 = new TelnoVex.DTO.clsTypequestion();
                clsTypequestion1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                clsTypequestion1.clsResultat.SL_RESULTAT = "FALSE";
                clsTypequestion1.clsResultat.SL_MESSAGE = sqlex.Message;
                Resultat.Add(clsTypequestion1);
            }
            catch (Exception ex)
            {
                TelnoVex.DTO.clsTypequestion clsTypequestion1 = new TelnoVex.DTO.clsTypequestion();
                clsTypequestion1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                clsTypequestion1.clsResultat.SL_RESULTAT = "FALSE";
                clsTypequestion1.clsResultat.SL_MESSAGE = ex.Message;
                Resultat.Add(clsTypequestion1);
            }
            finally
            {
                // The argument of pvgTerminerTransaction comes from the shared OR_BOOLEEN, which
                // reflects the last item processed.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
            }
            return Resultat;
        }
        #endregion
        #endregion

        #region Questionspropositionreponse
        #region pvgMajPropositionReponse
        /// <summary>
        /// Applies a batch of proposition changes in one transaction and returns only the first
        /// entry of the internal result list. Each item is validated against its TYPEOPERATION,
        /// copied into a BOJ object, and passed to pvgMiseajour. Before the first item's own call,
        /// an extra call with TYPEOPERATION "3" runs. An empty list passes validation, runs no
        /// update, and returns the fallback GNE0001 entry built on the last line.
        /// </summary>
        public TelnoVex.DTO.clsQuestionspropositionreponse pvgMajPropositionReponse(List<TelnoVex.DTO.clsQuestionspropositionreponse> Objets)
        {
            BOJ.clsObjetRetour clsObjetRetour = new BOJ.clsObjetRetour();
            BOJ.clsObjetEnvoi ClsObjetEnvoi = new BOJ.clsObjetEnvoi();
            ClsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            ClsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = ClsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = ClsObjetEnvoi.OE_X;

            //LES RESULTATS
            List<TelnoVex.DTO.clsQuestionspropositionreponse> Resultat = new List<TelnoVex.DTO.clsQuestionspropositionreponse>();
            System.Globalization.CultureInfo ci = new System.Globalization.CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;
            // verifier si les paramètre sont bien renseignés
            foreach (TelnoVex.DTO.clsQuestionspropositionreponse Obj in Objets)
            {
                // The checks form an else-if chain. Only the first missing field of the first
                // faulty item is reported, and the method returns that single entry.
                if (Obj.clsObjetEnvoi == null)
                {
                    TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                    clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsQuestionspropositionreponse1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "clsObjetEnvoi";
                    Resultat.Add(clsQuestionspropositionreponse1);
                    return Resultat[0];
                }
                else if (String.IsNullOrEmpty(Obj.clsObjetEnvoi.TYPEOPERATION))
                {
                    TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                    clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsQuestionspropositionreponse1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "TYPEOPERATION";
                    Resultat.Add(clsQuestionspropositionreponse1);
                    return Resultat[0];
                }
                else if (String.IsNullOrEmpty(Obj.pr_index) && (Obj.clsObjetEnvoi.TYPEOPERATION == "1" || Obj.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                    clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsQuestionspropositionreponse1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "pr_index";
                    Resultat.Add(clsQuestionspropositionreponse1);
                    return Resultat[0];
                }
                else if (String.IsNullOrEmpty(Obj.id_question) && (Obj.clsObjetEnvoi.TYPEOPERATION == "0" || Obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                    clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsQuestionspropositionreponse1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "id_question";
                    Resultat.Add(clsQuestionspropositionreponse1);
                    return Resultat[0];
                }
                else if (String.IsNullOrEmpty(Obj.pr_proposition_reponse) && (Obj.clsObjetEnvoi.TYPEOPERATION == "0" || Obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                    clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsQuestionspropositionreponse1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "pr_proposition_reponse";
                    Resultat.Add(clsQuestionspropositionreponse1);
                    return Resultat[0];
                }
                else if (String.IsNullOrEmpty(Obj.pr_numeroordre) && (Obj.clsObjetEnvoi.TYPEOPERATION == "0" || Obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                    clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsQuestionspropositionreponse1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "pr_numeroordre";
                    Resultat.Add(clsQuestionspropositionreponse1);
                    return Resultat[0];
                }
                else if (String.IsNullOrEmpty(Obj.pr_statut) && (Obj.clsObjetEnvoi.TYPEOPERATION == "0" || Obj.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                    clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                    clsQuestionspropositionreponse1.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "FALSE";
                    clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! " + "pr_statut";
                    Resultat.Add(clsQuestionspropositionreponse1);
                    return Resultat[0];
                }
            }
            // Set by either catch so that the finally argument becomes true even when the last
            // SetValue before the exception recorded success.
            bool vlbErreur = false;
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                // Tracks whether the extra TYPEOPERATION "3" call has run. It becomes 1 after the
                // first item, whatever that call returned.
                int Flag=0;
                foreach (TelnoVex.DTO.clsQuestionspropositionreponse Obj in Objets)
                {
                    ClsObjetEnvoi = new BOJ.clsObjetEnvoi();
                    WSBLL.clsQuestionspropositionreponseWSBLL clsQuestionspropositionreponseBLL = new WSBLL.clsQuestionspropositionreponseWSBLL();
                    // Each item is copied into a new BOJ object. The string fields are copied as
                    // they are; only pr_numeroordre is converted.
                    TelnoVex.BOJ.clsQuestionspropositionreponse clsQuestionspropositionreponse2 = new BOJ.clsQuestionspropositionreponse();
                    clsQuestionspropositionreponse2.pr_index = Obj.pr_index;clsQuestionspropositionreponse2.id_question = Obj.id_question;clsQuestionspropositionreponse2.pr_proposition_reponse = Obj.pr_proposition_reponse;clsQuestionspropositionreponse2.pr_statut = Obj.pr_statut;
                    // Int32.Parse uses the fr-FR culture set above, and a non-numeric value throws
                    // FormatException, which the general catch handles. When pr_numeroordre is
                    // empty, the BOJ field keeps its initial value. The checks allow an empty
                    // value for "2" and for any TYPEOPERATION other than "0" or "1".
                    if (!String.IsNullOrEmpty(Obj.pr_numeroordre)) clsQuestionspropositionreponse2.pr_numeroordre =Int32.Parse(Obj.pr_numeroordre);
                    if (Flag == 0)
                    {
                        // This extra call uses the first item's field values. When it succeeds,
                        // its entry carries OR_STRING as pr_numeroordre and is the first in
                        // Resultat, so it is what the method returns if no exception follows.
                        clsQuestionspropositionreponse2.TYPEOPERATION = "3";
                        clsObjetRetour.SetValue(true, clsQuestionspropositionreponseBLL.pvgMiseajour(this.clsDonnee, clsQuestionspropositionreponse2, ClsObjetEnvoi),
                    "Opération effectuée avec succès !!!");
                        // A failed extra call adds no entry and leaves no other trace, because the
                        // next SetValue overwrites OR_BOOLEEN.
                        if (clsObjetRetour.OR_BOOLEEN)
                        {
                            TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                            clsQuestionspropositionreponse1.pr_numeroordre = clsObjetRetour.OR_STRING;
                            clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                            clsQuestionspropositionreponse1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                            clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "TRUE";
                            clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                            Resultat.Add(clsQuestionspropositionreponse1);
                        }
                        Flag = 1;
                    }
                    // Every item, the first included, then runs its own requested operation on the
                    // same BOJ object, with TYPEOPERATION overwritten here.
                    clsQuestionspropositionreponse2.TYPEOPERATION = Obj.clsObjetEnvoi.TYPEOPERATION;
                    clsObjetRetour.SetValue(true, clsQuestionspropositionreponseBLL.pvgMiseajour(this.clsDonnee, clsQuestionspropositionreponse2, ClsObjetEnvoi),
                    "Opération effectuée avec succès !!!");
                    // A failed update adds no entry. If earlier calls succeeded, the method still
                    // returns the first success. If this was the last call, the finally argument
                    // is true.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                        // The response uses pr_numeroordre to carry OR_STRING from the update
                        // rather than the value that was sent.
                        clsQuestionspropositionreponse1.pr_numeroordre = clsObjetRetour.OR_STRING;
                        clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                        clsQuestionspropositionreponse1.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "TRUE";
                        clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        Resultat.Add(clsQuestionspropositionreponse1);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "FALSE";
                clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = sqlex.Message;
                // Inserting at index 0 makes the error the returned element. Example: with two
                // items, the first adds two success entries and the second throws. Resultat
                // becomes [error, success, success], and the caller receives the error.
                Resultat.Insert(0, clsQuestionspropositionreponse1);
                vlbErreur = true;
            }
            catch (Exception ex)
            {
                TelnoVex.DTO.clsQuestionspropositionreponse clsQuestionspropositionreponse1 = new TelnoVex.DTO.clsQuestionspropositionreponse();
                clsQuestionspropositionreponse1.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                clsQuestionspropositionreponse1.clsResultat.SL_RESULTAT = "FALSE";
                clsQuestionspropositionreponse1.clsResultat.SL_MESSAGE = ex.Message;
                // The general catch also covers FormatException from Int32.Parse and errors from
                // pvgMiseajour other than SqlException. The error is placed first for the same
                // reason as above.
                Resultat.Insert(0, clsQuestionspropositionreponse1);
                vlbErreur = true;
            }
            finally
            {
                // The transaction is rolled back when an exception was caught or when the last
                // recorded success flag is false.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN || vlbErreur);
            }
            // Resultat is empty when the input list is empty or when every pvgMiseajour call
            // reported failure without throwing. Both cases return the same GNE0001 entry naming
            // Objets.
            return Resultat.Count > 0 ? Resultat[0] : new TelnoVex.DTO.clsQuestionspropositionreponse { clsResultat = new TelnoVex.DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
        #endregion
        #endregion
    }
}
