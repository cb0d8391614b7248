/*
 * Exposes three service operations over student test answers, built from records that each pair a
 * student answer code with a test, a question, a test answer, a user, points and a status. Each
 * operation follows the same order. It reads the OE_D and OE_X settings into clsDonnee, switches
 * the thread culture to fr-FR, checks every input item, opens a transaction, calls the WSBLL layer
 * for each item and closes the transaction in a finally block. The update operation returns one
 * result object. The two list operations return one object per data row, or one error object, each
 * carrying a clsResultat status.
 */
using TelnoVex.WCF.Controllers;
using TelnoVex.WSTOOLS;
using TelnoVex.DTO;
using System;
using System.Collections.Generic;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using Microsoft.SqlServer.Server;
using System.Data;
using System.Data.SqlClient;
using TelnoVex.WCF.Utilities;
using System.Configuration;
using System.Globalization;
using System.Threading;
using System.Runtime.CompilerServices;
using clsObjetRetour = TelnoVex.BOJ.clsObjetRetour;
using clsObjetEnvoi = TelnoVex.BOJ.clsObjetEnvoi;

namespace TelnoVex.WCF
{
  public partial class CalnoNiaServices : ICalnoNiaServices
  {
    private clsDonnee _clsDonnee = new clsDonnee();
    private LogController Logger = new LogController();

    #region clsTestquestionreponseeleve
    /// <summary>
    /// Writes a batch of records through WSBLL.pvgMiseajour inside one transaction and returns a
    /// single object whose clsResultat reports the outcome. Validation stops at the first bad item.
    /// The reply is the first entry of ListObjet, so an error inserted at index 0 takes precedence
    /// over success entries. An empty list gives a "Saisie obligatoire !!! Objets" result.
    /// </summary>
    public clsTestquestionreponseeleve pvgMajTestQuestionReponseEleve(List<clsTestquestionreponseeleve> Objets)
    {
      clsObjetRetour lclsObjetRetour = new clsObjetRetour();
      clsObjetEnvoi LclsObjetEnvoi = new clsObjetEnvoi();
      // Every public method here copies these two application settings into clsDonnee before any
      // data-layer call. Each BLL call receives a fresh clsObjetEnvoi, so these values reach the
      // BLL only through clsDonnee.
      LclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
      LclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

      clsDonnee.vogCleCryptage = (LclsObjetEnvoi.OE_D);
      clsDonnee.vogUtilisateur = (LclsObjetEnvoi.OE_X);

      List<clsTestquestionreponseeleve> ListObjet = new List<clsTestquestionreponseeleve>();

      // The fr-FR culture governs Decimal.Parse on re_points and how decimals are turned into
      // strings when rows are read back. For example, "12,5" parses to 12.5m.
      CultureInfo ci = new CultureInfo("fr-FR");
      Thread.CurrentThread.CurrentCulture = ci;

      // All items are checked before the transaction starts, so one invalid item makes the method
      // return GNE0001 without any BLL call for the other items.
      foreach (var item in Objets)
      {
        // The TYPEOPERATION checks below dereference clsObjetEnvoi, so the null case has to be
        // tested first.
        if (item.clsObjetEnvoi == null)
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
          ListObjet.Add(OObjet);
          return ListObjet[0];
        }
        else if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
          ListObjet.Add(OObjet);
          return ListObjet[0];
        }

        // re_codeReponseEleve is required only when TYPEOPERATION is "1" or "2". For "0" it may be
        // empty and is passed through as is.
        if (String.IsNullOrEmpty(item.re_codeReponseEleve) && (item.clsObjetEnvoi.TYPEOPERATION == "1" || item.clsObjetEnvoi.TYPEOPERATION == "2"))
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! re_codeReponseEleve";
          ListObjet.Add(OObjet);
          return ListObjet[0];
        }
        // The checks from here down, on ts_codeTest, tq_codequestion, rt_codeReponseTest,
        // id_utilisateur, re_points and re_statut, apply only to TYPEOPERATION "0" or "1". Any
        // other non-empty value skips them. id_test_eleve is never checked.
        if (String.IsNullOrEmpty(item.ts_codeTest) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ts_codeTest ou top_secondaire ou top_superieur";
          ListObjet.Add(OObjet);
          return ListObjet[0];
        }
        if (String.IsNullOrEmpty(item.tq_codequestion) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! tq_codequestion";
          ListObjet.Add(OObjet);
          return ListObjet[0];
        }
        if (String.IsNullOrEmpty(item.rt_codeReponseTest) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! rt_codeReponseTest";
          ListObjet.Add(OObjet);
          return ListObjet[0];
        }
        if (String.IsNullOrEmpty(item.id_utilisateur) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur";
          ListObjet.Add(OObjet);
          return ListObjet[0];
        }
        if (String.IsNullOrEmpty(item.re_points) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! re_points";
          ListObjet.Add(OObjet);
          return ListObjet[0];
        }
        if (String.IsNullOrEmpty(item.re_statut) && (item.clsObjetEnvoi.TYPEOPERATION == "0" || item.clsObjetEnvoi.TYPEOPERATION == "1"))
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! re_statut";
          ListObjet.Add(OObjet);
          return ListObjet[0];
        }
      }

      // Set by either catch block so that the finally block reports failure even when the last BLL
      // result was true.
      bool vlbEchec = false;
      try
      {
        // One transaction covers every item in the batch. It is closed once in the finally block,
        // after the last item or after the first exception.
        clsDonnee.pvgDemarrerTransaction();

        foreach (var item in Objets)
        {
          // A new clsObjetEnvoi replaces the one holding OE_D and OE_X. Only the BOJ object and
          // clsDonnee carry the item's data into the BLL.
          LclsObjetEnvoi = new clsObjetEnvoi();

          //Appel de la couche BLL
          WSBLL.clsTestquestionreponseeleveWSBLL LclsTestquestionreponseeleveWSBLL = new WSBLL.clsTestquestionreponseeleveWSBLL();

          //Création d'une instance de l'objet qu'on va envoyer au WSBLL
          BOJ.clsTestquestionreponseeleve Objet = new BOJ.clsTestquestionreponseeleve();

          //Composition de l'objet avec les paramètre recupéré depuis l'interface
          Objet.re_codeReponseEleve =  item.re_codeReponseEleve;
          Objet.ts_codeTest =  item.ts_codeTest;
          Objet.tq_codequestion =  item.tq_codequestion;
          Objet.rt_codeReponseTest =  item.rt_codeReponseTest;
          // An empty re_points can arrive only with a TYPEOPERATION other than "0" or "1", and it
          // becomes 0m. A value that fr-FR cannot parse throws a FormatException, which the
          // general catch turns into a FALSE result.
          Objet.re_points = String.IsNullOrEmpty(item.re_points) ? 0m : Decimal.Parse(item.re_points);
          Objet.id_utilisateur = item.id_utilisateur;
          Objet.re_statut = item.re_statut;

          // Copied straight through without validation, unlike the other fields.
          Objet.id_test_eleve = item.id_test_eleve;

          // The BLL receives the raw TYPEOPERATION string and chooses the operation from it.
          Objet.TYPEOPERATION = item.clsObjetEnvoi.TYPEOPERATION;

          //Appel de la méthode Modifier, Inserer, ou supprimer du WSBLL qui repond oui ou non. 
          lclsObjetRetour.SetValue(true, LclsTestquestionreponseeleveWSBLL.pvgMiseajour(clsDonnee, Objet, LclsObjetEnvoi), "Opération effectuée avec succès !!!");

          // OR_BOOLEEN is the value set from pvgMiseajour's return. A false result adds no entry
          // here, but it makes the finally block pass true to pvgTerminerTransaction.
          if (lclsObjetRetour.OR_BOOLEEN)
          {

            clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
            OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
            OObjet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
            OObjet.clsResultat.SL_RESULTAT = "TRUE";
            OObjet.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
            ListObjet.Add(OObjet);
          }


        }

      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        vlbEchec = true;
        clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
        OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
        OObjet.clsResultat.SL_RESULTAT = "FALSE";
        OObjet.clsResultat.SL_MESSAGE = ex.Message;
        // Inserting at index 0 makes this error the object returned at the end, ahead of any
        // success entries added for earlier items. The exception stops the loop, so later items
        // are not processed.
        ListObjet.Insert(0, OObjet);
      }
      catch (System.Exception ex)
      {
        vlbEchec = true;
        clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
        OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
        OObjet.clsResultat.SL_RESULTAT = "FALSE";
        OObjet.clsResultat.SL_MESSAGE = ex.Message;
        ListObjet.Insert(0, OObjet);
      }
      finally
      {
        // Passes true when the last BLL result was false or an exception was caught, and false
        // only when the whole batch went through. The call runs even after an early exception so
        // that the transaction opened above is always closed.
        clsDonnee.pvgTerminerTransaction(!lclsObjetRetour.OR_BOOLEEN || vlbEchec);
      }

      // If no item produced an entry, the caller receives a GNE0001 object instead of an index
      // error.
      return ListObjet.Count > 0 ? ListObjet[0] : new clsTestquestionreponseeleve { clsResultat = new TelnoVex.DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
    }

    /// <summary>
    /// Loads rows through WSBLL.pvgChargerDansDataSet for each filter object and maps every row of
    /// the first table to a result object. Unlike the update method, it returns the whole list.
    /// Entries for several filters are concatenated in input order, and a filter with no rows
    /// contributes one GNE0280 entry.
    /// </summary>
    public List<clsTestquestionreponseeleve> pvgListeTestQuestionReponseEleve(List<TelnoVex.DTO.Common.clsObjetEnvoiListe> Objets)
    {
      clsObjetRetour lclsObjetRetour = new clsObjetRetour();
      clsObjetEnvoi LclsObjetEnvoi = new clsObjetEnvoi();
      LclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
      LclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

      clsDonnee.vogCleCryptage = (LclsObjetEnvoi.OE_D);
      clsDonnee.vogUtilisateur = (LclsObjetEnvoi.OE_X);

      List<clsTestquestionreponseeleve> ListObjet = new List<clsTestquestionreponseeleve>();

      CultureInfo ci = new CultureInfo("fr-FR");
      Thread.CurrentThread.CurrentCulture = ci;

      // Only the presence of clsObjetEnvoi and a non-empty TYPEOPERATION are checked. The
      // TYPEOPERATION value itself is not used afterwards.
      foreach (var item in Objets)
      {
        if (item.clsObjetEnvoi == null)
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
          ListObjet.Add(OObjet);
          return ListObjet;
        }
        else if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
          ListObjet.Add(OObjet);
          return ListObjet;
        }


      }

      // Reads also run inside a transaction started on clsDonnee, and the finally block closes it.
      try
      {
        clsDonnee.pvgDemarrerTransaction();

        foreach (var item in Objets)
        {
          LclsObjetEnvoi = new clsObjetEnvoi();

          //Appel de la couche BLL
          WSBLL.clsTestquestionreponseeleveWSBLL LclsTestquestionreponseeleveWSBLL = new WSBLL.clsTestquestionreponseeleveWSBLL();

          // OE_PARAM is the only per-item value handed to the BLL. The filter parameters pass
          // through unchanged.
          LclsObjetEnvoi.OE_PARAM = item.OE_PARAM;

          lclsObjetRetour.SetValue(true, LclsTestquestionreponseeleveWSBLL.pvgChargerDansDataSet(clsDonnee, LclsObjetEnvoi), "Opération effectuée avec succès !!!");

          // The value set from pvgChargerDansDataSet decides whether OR_DATASET is read. A false
          // value is reported the same way as an empty table.
          if (lclsObjetRetour.OR_BOOLEEN)
          {

            // Only the first table of the dataset is read. Any other tables are ignored.
            if (lclsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
            {
              foreach (DataRow row in lclsObjetRetour.OR_DATASET.Tables[0].Rows)
              {

                clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
                OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                // ToString turns a DBNull column into an empty string, so null database values
                // come back as "" rather than null.
                OObjet.re_codeReponseEleve = row["re_codeReponseEleve"].ToString();
                OObjet.ts_codeTest = row["ts_codeTest"].ToString();
                OObjet.tq_codequestion = row["tq_codequestion"].ToString();
                OObjet.rt_codeReponseTest = row["rt_codeReponseTest"].ToString();
                // re_points is returned as text in the fr-FR culture set above, so 12.5 becomes
                // "12,5". That is the same form the update method parses.
                OObjet.re_points = row["re_points"].ToString();
                OObjet.id_utilisateur = row["id_utilisateur"].ToString();
                OObjet.re_statut = row["re_statut"].ToString();

                OObjet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                OObjet.clsResultat.SL_RESULTAT = "TRUE";
                OObjet.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                ListObjet.Add(OObjet);
              }

            }

            else
            {
              // An empty table still yields one entry, so the caller gets a GNE0280 marker rather
              // than an empty list for that filter.
              clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
              OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
              OObjet.clsResultat.SL_CODEMESSAGE = "GNE0280";
              OObjet.clsResultat.SL_RESULTAT = "FALSE";
              OObjet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
              ListObjet.Add(OObjet);
            }

          }
          else
          {
            clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
            OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
            OObjet.clsResultat.SL_CODEMESSAGE = "GNE0280";
            OObjet.clsResultat.SL_RESULTAT = "FALSE";
            OObjet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
            ListObjet.Add(OObjet);
          }


        }

      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
        OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
        OObjet.clsResultat.SL_RESULTAT = "FALSE";
        OObjet.clsResultat.SL_MESSAGE = ex.Message;
        // Errors are appended after any rows already collected, so callers must check each entry's
        // SL_RESULTAT rather than only the first one. Unlike the update method, no SL_CODEMESSAGE
        // is set here.
        ListObjet.Add(OObjet);
      }
      catch (System.Exception ex)
      {
        clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
        OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
        OObjet.clsResultat.SL_RESULTAT = "FALSE";
        OObjet.clsResultat.SL_MESSAGE = ex.Message;
        ListObjet.Add(OObjet);
      }
      finally
      {
        // Only the last BLL result decides the flag. A caught exception does not set it, because
        // this method has no vlbEchec flag.
        clsDonnee.pvgTerminerTransaction(!lclsObjetRetour.OR_BOOLEEN);
      }

      return ListObjet;
    }

    /// <summary>
    /// Works like pvgListeTestQuestionReponseEleve but calls pvgChargerDansDataSetPourCombo. Each
    /// result fills only re_codeReponseEleve and tq_codequestion; every other field keeps its
    /// default.
    /// </summary>
    public List<clsTestquestionreponseeleve> pvgListeTestQuestionReponseEleveCombo(List<TelnoVex.DTO.Common.clsObjetEnvoiListe> Objets)
    {
      clsObjetRetour lclsObjetRetour = new clsObjetRetour();
      clsObjetEnvoi LclsObjetEnvoi = new clsObjetEnvoi();
      LclsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
      LclsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];

      clsDonnee.vogCleCryptage = (LclsObjetEnvoi.OE_D);
      clsDonnee.vogUtilisateur = (LclsObjetEnvoi.OE_X);

      List<clsTestquestionreponseeleve> ListObjet = new List<clsTestquestionreponseeleve>();

      CultureInfo ci = new CultureInfo("fr-FR");
      Thread.CurrentThread.CurrentCulture = ci;

      // Uses the same two required checks as the full listing: a missing clsObjetEnvoi or an empty
      // TYPEOPERATION returns a single GNE0001 entry at once.
      foreach (var item in Objets)
      {
        if (item.clsObjetEnvoi == null)
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
          ListObjet.Add(OObjet);
          return ListObjet;
        }
        else if (String.IsNullOrEmpty(item.clsObjetEnvoi.TYPEOPERATION))
        {
          clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
          OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
          OObjet.clsResultat.SL_CODEMESSAGE = "GNE0001";
          OObjet.clsResultat.SL_RESULTAT = "FALSE";
          OObjet.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
          ListObjet.Add(OObjet);
          return ListObjet;
        }


      }

      try
      {
        clsDonnee.pvgDemarrerTransaction();

        foreach (var item in Objets)
        {
          // A new clsObjetEnvoi is built for each filter, so a value set for one item never
          // carries over to the next.
          LclsObjetEnvoi = new clsObjetEnvoi();

          //Appel de la couche BLL
          WSBLL.clsTestquestionreponseeleveWSBLL LclsTestquestionreponseeleveWSBLL = new WSBLL.clsTestquestionreponseeleveWSBLL();

          LclsObjetEnvoi.OE_PARAM = item.OE_PARAM;

          lclsObjetRetour.SetValue(true, LclsTestquestionreponseeleveWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, LclsObjetEnvoi), "Opération effectuée avec succès !!!");

          if (lclsObjetRetour.OR_BOOLEEN)
          {

            // As in the full listing, only the first table is read, and an empty table produces
            // one GNE0280 entry.
            if (lclsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
            {
              foreach (DataRow row in lclsObjetRetour.OR_DATASET.Tables[0].Rows)
              {

                clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
                OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
                // Only these two columns are read from the row, so the dataset from the combo
                // query only needs to contain them.
                OObjet.re_codeReponseEleve = row["re_codeReponseEleve"].ToString();
                OObjet.tq_codequestion = row["tq_codequestion"].ToString();

                OObjet.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                OObjet.clsResultat.SL_RESULTAT = "TRUE";
                OObjet.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                ListObjet.Add(OObjet);
              }

            }

            else
            {
              clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
              OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
              OObjet.clsResultat.SL_CODEMESSAGE = "GNE0280";
              OObjet.clsResultat.SL_RESULTAT = "FALSE";
              OObjet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
              ListObjet.Add(OObjet);
            }

          }
          else
          {
            clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
            OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
            OObjet.clsResultat.SL_CODEMESSAGE = "GNE0280";
            OObjet.clsResultat.SL_RESULTAT = "FALSE";
            OObjet.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
            ListObjet.Add(OObjet);
          }


        }

      }
      catch (System.Data.SqlClient.SqlException ex)
      {
        // The error is appended after any combo rows already built for earlier filters, and the
        // loop stops here.
        clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
        OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
        OObjet.clsResultat.SL_RESULTAT = "FALSE";
        OObjet.clsResultat.SL_MESSAGE = ex.Message;
        ListObjet.Add(OObjet);
      }
      catch (System.Exception ex)
      {
        clsTestquestionreponseeleve OObjet = new clsTestquestionreponseeleve();
        OObjet.clsResultat = new TelnoVex.DTO.Common.clsResultat();
        OObjet.clsResultat.SL_RESULTAT = "FALSE";
        OObjet.clsResultat.SL_MESSAGE = ex.Message;
        ListObjet.Add(OObjet);
      }
      finally
      {
        // The transaction closes with the flag taken from the last BLL result alone, as in the
        // full listing.
        clsDonnee.pvgTerminerTransaction(!lclsObjetRetour.OR_BOOLEEN);
      }

      // The list holds combo rows, GNE0280 markers and at most one trailing exception entry, in
      // the order they were produced.
      return ListObjet;
    }



    #endregion
  }
}
