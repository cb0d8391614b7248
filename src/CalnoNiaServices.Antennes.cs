/*
 * Provides three service operations over antenna records: one validates and saves a batch, one
 * returns full records, and one returns code and label pairs for a combo. Each operation first
 * copies the OE_D and OE_X application settings onto the class's clsDonnee member and switches the
 * thread culture to fr-FR. It then checks every input item before touching the data layer, so one
 * bad item ends the call with a single error entry and no transaction is started. A batch that
 * passes runs inside one clsDonnee transaction, opened by pvgDemarrerTransaction and ended in a
 * finally block by pvgTerminerTransaction, while clsAntenneWSBLL does the actual read or write for
 * each item. Results come back as clsAntenne objects whose clsResultat carries a code, a TRUE or
 * FALSE flag and a message.
 */
using System;
using System.Data;
using System.Configuration;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Globalization;
using System.Threading;
//------------------------------------//
using TelnoVex.DTO.Common;
using TelnoVex.BOJ;
using TelnoVex.WSTOOLS;
using TelnoVex.WSBLL;
using clsAntenne = TelnoVex.DTO.clsAntenne;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
   {
        /// <summary>
        /// Publique Fonction : Enregistre le contenu dans une table
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public clsAntenne pvgMajAntenne(List<clsAntenne> Objets)
        {
            // Holds the outcome of each clsAntenneWSBLL call. One instance is reused for every
            // item, so after the write loop it reflects only the last call. The finally block
            // reads it to build the argument for pvgTerminerTransaction.
            clsObjetRetour objclsResultatRetour = new clsObjetRetour();
            // The configuration values are placed on this first instance only so they can be
            // copied onto clsDonnee. The write loop later replaces it with a fresh instance for
            // each item, and that instance no longer carries them.
            TelnoVex.BOJ.clsObjetEnvoi objclsResultatEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();

            objclsResultatEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objclsResultatEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // clsDonnee is a class member, not a local, and it is what every business call below
            // receives. Each operation shown here therefore sets these two values again on entry
            // instead of relying on an earlier call.
            clsDonnee.vogCleCryptage = objclsResultatEnvoi.OE_D;

            clsDonnee.vogUtilisateur = objclsResultatEnvoi.OE_X;
           
            // Collects the result entries. A validation failure returns its first element at once.
            // The write loop appends one success entry per item whose call succeeds, plus at most
            // one error entry from a catch block.
            List<clsAntenne> lstclsDTOAntenne = new List<clsAntenne>();

            CultureInfo culture = new CultureInfo("fr-FR");
            // With fr-FR on the current thread, DateTime.Parse in the write loop reads the day
            // before the month. The setting stays on the thread after this method returns.
            Thread.CurrentThread.CurrentCulture = culture;

            // The whole batch is validated before any write, and the first item that breaks a rule
            // ends the call. For example, a batch of five items with a bad fourth item writes
            // nothing. The rules depend on TYPEOPERATION: "1" and "2" require AN_CODEANTENNE, "0"
            // and "1" require every descriptive field and both dates, and any other non-empty
            // value passes once the first two checks succeed.
            foreach (clsAntenne Objet in Objets)
            {
                // A null clsObjetEnvoi is checked first because every later rule reads
                // TYPEOPERATION from it.
                if (Objet.clsObjetEnvoi == null)
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
                else if (String.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
                else if (String.IsNullOrEmpty(Objet.AN_CODEANTENNE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "1" || Objet.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CODEANTENNE";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
                else if (String.IsNullOrEmpty(Objet.ET_CODEETABLISSEMENT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! ET_CODEETABLISSEMENT";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
                else if (String.IsNullOrEmpty(Objet.AN_LIBELLEANTENNE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_LIBELLEANTENNE";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
                else if (String.IsNullOrEmpty(Objet.AN_CONTACT) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_CONTACT";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
                else if (String.IsNullOrEmpty(Objet.AN_EMAIL) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_EMAIL";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
                else if (String.IsNullOrEmpty(Objet.AN_MOTDEPASSEEMAIL) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_MOTDEPASSEEMAIL";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
                else if (String.IsNullOrEmpty(Objet.AN_ADRESSEGEOGRAPHIQUE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_ADRESSEGEOGRAPHIQUE";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
                else if (String.IsNullOrEmpty(Objet.AN_DATECREATION) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_DATECREATION";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
                else if (String.IsNullOrEmpty(Objet.AN_DATESAISIE) && (Objet.clsObjetEnvoi.TYPEOPERATION == "0" || Objet.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! AN_DATESAISIE";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne[0];
                }
            }

            try
            {
                // The transaction opens only after the whole batch has passed validation. Every
                // item written in the loop below shares it, and the finally block ends it whether
                // the loop finishes or an exception escapes.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsAntenne Objet in Objets)                {

                    // Each item gets a new envoi object and a new clsAntenneWSBLL, so neither
                    // carries anything from the previous item's call.
                    objclsResultatEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsAntenneWSBLL objclsAntenneWSBLL = new clsAntenneWSBLL();

                    // Maps the transport DTO onto the BOJ record that pvgMiseajour receives.
                    // AG_CODEAGENT is copied even though validation never requires it.
                    BOJ.clsAntenne objDTOAntenne = new BOJ.clsAntenne();
                    objDTOAntenne.AN_CODEANTENNE = Objet.AN_CODEANTENNE;
                    objDTOAntenne.AG_CODEAGENT = Objet.AG_CODEAGENT;
                    objDTOAntenne.ET_CODEETABLISSEMENT = Objet.ET_CODEETABLISSEMENT;
                    objDTOAntenne.AN_LIBELLEANTENNE = Objet.AN_LIBELLEANTENNE;
                    objDTOAntenne.AN_CONTACT = Objet.AN_CONTACT;
                    objDTOAntenne.AN_EMAIL = Objet.AN_EMAIL;
                    objDTOAntenne.AN_MOTDEPASSEEMAIL = Objet.AN_MOTDEPASSEEMAIL;
                    objDTOAntenne.AN_ADRESSEGEOGRAPHIQUE = Objet.AN_ADRESSEGEOGRAPHIQUE;
                    // Dates are parsed only when present, which lets code "2" items leave them
                    // out. Under fr-FR, text written month first with a day above 12 fails to
                    // parse, and the FormatException is handled by the general catch.
                    if (!String.IsNullOrEmpty(Objet.AN_DATECREATION))
                        objDTOAntenne.AN_DATECREATION = DateTime.Parse(Objet.AN_DATECREATION);
                    if (!String.IsNullOrEmpty(Objet.AN_DATESAISIE))
                        objDTOAntenne.AN_DATESAISIE = DateTime.Parse(Objet.AN_DATESAISIE);

                    // The item's TYPEOPERATION travels on the BOJ record passed to pvgMiseajour.
                    // The fresh envoi object passed alongside it is left unset.
                    objDTOAntenne.TYPEOPERATION = Objet.clsObjetEnvoi.TYPEOPERATION;
                    // The pvgMiseajour result goes through SetValue into the shared
                    // objclsResultatRetour. Its OR_BOOLEEN then decides whether this item gets a
                    // success entry.
                    objclsResultatRetour.SetValue(true, objclsAntenneWSBLL.pvgMiseajour(clsDonnee, objDTOAntenne, objclsResultatEnvoi), "Opération effectuée avec succès !!!");

                    // When OR_BOOLEEN is false, no entry is added for the item and the loop goes
                    // on to the next one. For example, with two items where the first succeeds and
                    // the second does not, the list holds one success entry, yet the finally block
                    // passes true because the last OR_BOOLEEN was false.
                    if (objclsResultatRetour.OR_BOOLEEN)
                    {
                        clsAntenne objDTOAntenneRetour = new clsAntenne();
                        objDTOAntenneRetour.clsResultat = new DTO.Common.clsResultat();
                        objDTOAntenneRetour.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        objDTOAntenneRetour.clsResultat.SL_RESULTAT = "TRUE";
                        objDTOAntenneRetour.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        lstclsDTOAntenne.Add(objDTOAntenneRetour);
                    }
                }
            }
            catch (SqlException exc)
            {
                clsAntenne objDTOAntenne = new clsAntenne();
                objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                objDTOAntenne.clsResultat.SL_MESSAGE = exc.Message;
                lstclsDTOAntenne.Add(objDTOAntenne);
            }
            catch (Exception exc)
            {
                clsAntenne objDTOAntenne = new clsAntenne();
                objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                objDTOAntenne.clsResultat.SL_MESSAGE = exc.Message;
                lstclsDTOAntenne.Add(objDTOAntenne);
            }
            finally
            {
                // The argument is true when the last business call left OR_BOOLEEN false, or when
                // any entry is FALSE, which is always the case after a catch block ran. Every
                // entry is created with a clsResultat, so the Exists lambda never dereferences a
                // null.
                clsDonnee.pvgTerminerTransaction(!objclsResultatRetour.OR_BOOLEEN || lstclsDTOAntenne.Exists(x => x.clsResultat.SL_RESULTAT == "FALSE"));
            }
            // Only the last entry reaches the caller. Three successful items return the third
            // success entry; a failure on the second item returns the catch entry appended after
            // the first success. An empty Objets list runs neither loop, adds nothing and returns
            // the fallback GNE0001 entry.
            return lstclsDTOAntenne.Count > 0 ? lstclsDTOAntenne[lstclsDTOAntenne.Count - 1] : new clsAntenne { clsResultat = new DTO.Common.clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Publique Fonction : Renvoi la liste contenu dans une table
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsAntenne> pvgListeAntenne(List<clsObjetEnvoiListe> Objets)
        {
            // Reused across request items, so the finally block sees only the OR_BOOLEEN of the
            // last pvgChargerDansDataSet call.
            clsObjetRetour objclsResultatRetour = new clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi objclsResultatEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();

            objclsResultatEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objclsResultatEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objclsResultatEnvoi.OE_D;

            clsDonnee.vogUtilisateur = objclsResultatEnvoi.OE_X;

            // Unlike the save operation, the whole list is returned, with the rows from every
            // request item concatenated in request order.
            List<clsAntenne> lstclsDTOAntenne = new List<clsAntenne>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

             // Only the envelope is validated: each request needs a clsObjetEnvoi with a non-empty
             // TYPEOPERATION, whose value the read then does not use. The first failure returns a
             // one-entry list.
             foreach (clsObjetEnvoiListe Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne;
                }
                else if(String.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne;
                }
            }

            try
            {
                // A transaction is opened even for these reads. The finally block ends it however
                // the loop exits.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe Objet in Objets)
                {

                    objclsResultatEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsAntenneWSBLL objclsAntenneWSBLL = new clsAntenneWSBLL();
                    // OE_PARAM is the only request value handed to the business layer, copied onto
                    // a fresh envoi object for each request item.
                    objclsResultatEnvoi.OE_PARAM = Objet.OE_PARAM;

                    objclsResultatRetour.SetValue(true, objclsAntenneWSBLL.pvgChargerDansDataSet(clsDonnee, objclsResultatEnvoi), "Opération effectuée avec succès !!!");
                    if (objclsResultatRetour.OR_BOOLEEN)
                    {
                        // Tables[0] is read directly. Each row becomes one TRUE entry, and a
                        // request with no rows adds a single GNE0280 entry instead. For example,
                        // two requests returning two rows and none give three entries, the last of
                        // them FALSE.
                        if (objclsResultatRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oRow in objclsResultatRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsAntenne objDTOAntenne = new clsAntenne();
                                objDTOAntenne.clsResultat = new DTO.Common.clsResultat();

                                // Column values are converted with ToString, so a DBNull column
                                // becomes an empty string rather than null.
                                objDTOAntenne.AN_CODEANTENNE = oRow["AN_CODEANTENNE"].ToString();
                                objDTOAntenne.AG_CODEAGENT = oRow["AG_CODEAGENT"].ToString();
                                objDTOAntenne.ET_CODEETABLISSEMENT = oRow["ET_CODEETABLISSEMENT"].ToString();
                                objDTOAntenne.AN_LIBELLEANTENNE = oRow["AN_LIBELLEANTENNE"].ToString();
                                objDTOAntenne.AN_CONTACT = oRow["AN_CONTACT"].ToString();
                                objDTOAntenne.AN_EMAIL = oRow["AN_EMAIL"].ToString();
                                objDTOAntenne.AN_ADRESSEGEOGRAPHIQUE = oRow["AN_ADRESSEGEOGRAPHIQUE"].ToString();
                                // The date columns are passed as text to pvgFormaterDate, and
                                // whatever string it returns is stored. AN_MOTDEPASSEEMAIL is not
                                // among the columns copied into the DTO.
                                objDTOAntenne.AN_DATECREATION = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(oRow["AN_DATECREATION"].ToString());
                                objDTOAntenne.AN_DATESAISIE = WEB.WSTOOLS.clsDate.ClasseDate.pvgFormaterDate(oRow["AN_DATESAISIE"].ToString());

                                objDTOAntenne.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objDTOAntenne.clsResultat.SL_RESULTAT = "TRUE";
                                objDTOAntenne.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstclsDTOAntenne.Add(objDTOAntenne);
                            }
                        }
                        else
                        {
                            clsAntenne objDTOAntenne = new clsAntenne();
                            objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                            objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                            objDTOAntenne.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstclsDTOAntenne.Add(objDTOAntenne);
                        }
                    }
                    else
                    {
                        // A call whose OR_BOOLEEN is false produces the same GNE0280 entry as an
                        // empty result set.
                        clsAntenne objDTOAntenne = new clsAntenne();
                        objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                        objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                        objDTOAntenne.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstclsDTOAntenne.Add(objDTOAntenne);
                    }
                }
            }
            catch (SqlException exc)
            {
                // An exception adds one FALSE entry after any rows already collected and skips the
                // remaining request items.
                clsAntenne objDTOAntenne = new clsAntenne();
                objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                objDTOAntenne.clsResultat.SL_MESSAGE = exc.Message;
                lstclsDTOAntenne.Add(objDTOAntenne);
            }
            catch (Exception exc)
            {
                clsAntenne objDTOAntenne = new clsAntenne();
                objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                objDTOAntenne.clsResultat.SL_MESSAGE = exc.Message;
                lstclsDTOAntenne.Add(objDTOAntenne);
            }
            finally
            {
                // Here the argument depends only on the last OR_BOOLEEN; catch entries do not
                // change it, unlike in pvgMajAntenne.
                clsDonnee.pvgTerminerTransaction(!objclsResultatRetour.OR_BOOLEEN);
            }
            // Success rows and FALSE entries can be mixed in this list, so each entry's
            // clsResultat has to be read. An empty Objets list returns an empty list.
            return lstclsDTOAntenne;
        }

        /// <summary>
        /// Publique Fonction : Renvoi la liste contenu dans une table pour un combo
        /// </summary>
        /// <param name="Objets"></param>
        /// <returns></returns>
        public List<clsAntenne> pvgListeAntenneCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour objclsResultatRetour = new clsObjetRetour();
            TelnoVex.BOJ.clsObjetEnvoi objclsResultatEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();

            objclsResultatEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            objclsResultatEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objclsResultatEnvoi.OE_D;

            clsDonnee.vogUtilisateur = objclsResultatEnvoi.OE_X;

            List<clsAntenne> lstclsDTOAntenne = new List<clsAntenne>();

            CultureInfo culture = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = culture;

            // Same envelope check as pvgListeAntenne, and the first failure again returns a
            // one-entry list.
            foreach (clsObjetEnvoiListe Objet in Objets)
            {
                if (Objet.clsObjetEnvoi == null)
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne;
                }
                else if (String.IsNullOrEmpty(Objet.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsAntenne objDTOAntenne = new clsAntenne();
                    objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                    objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                    objDTOAntenne.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    lstclsDTOAntenne.Add(objDTOAntenne);
                    return lstclsDTOAntenne;
                }
            }

            try
            {
                // As in the full listing, the read runs inside a transaction that the finally
                // block always ends.
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe Objet in Objets)
                {

                    objclsResultatEnvoi = new TelnoVex.BOJ.clsObjetEnvoi();
                    clsAntenneWSBLL objclsAntenneWSBLL = new clsAntenneWSBLL();
                    // OE_PARAM is again the only request value sent on.
                    objclsResultatEnvoi.OE_PARAM = Objet.OE_PARAM;

                    // The combo variant calls pvgChargerDansDataSetPourCombo and reads only two
                    // columns from each row.
                    objclsResultatRetour.SetValue(true, objclsAntenneWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, objclsResultatEnvoi), "Opération effectuée avec succès !!!");
                    if (objclsResultatRetour.OR_BOOLEEN)
                    {
                        if (objclsResultatRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {
                            foreach (DataRow oRow in objclsResultatRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsAntenne objDTOAntenne = new clsAntenne();
                                objDTOAntenne.clsResultat = new DTO.Common.clsResultat();

                                // Only AN_CODEANTENNE and AN_LIBELLEANTENNE are filled in; the
                                // other DTO fields stay at their defaults.
                                objDTOAntenne.AN_CODEANTENNE = oRow["AN_CODEANTENNE"].ToString();
                                objDTOAntenne.AN_LIBELLEANTENNE = oRow["AN_LIBELLEANTENNE"].ToString();


                                objDTOAntenne.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                objDTOAntenne.clsResultat.SL_RESULTAT = "TRUE";
                                objDTOAntenne.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                lstclsDTOAntenne.Add(objDTOAntenne);
                            }
                        }
                        else
                        {
                            // A request with no rows adds one GNE0280 entry among any rows from
                            // other requests.
                            clsAntenne objDTOAntenne = new clsAntenne();
                            objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                            objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                            objDTOAntenne.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            lstclsDTOAntenne.Add(objDTOAntenne);
                        }
                    }
                    else
                    {
                        clsAntenne objDTOAntenne = new clsAntenne();
                        objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                        objDTOAntenne.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                        objDTOAntenne.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        lstclsDTOAntenne.Add(objDTOAntenne);
                    }
                }
            }
            catch (SqlException exc)
            {
                // As above, an exception adds one FALSE entry and ends the loop.
                clsAntenne objDTOAntenne = new clsAntenne();
                objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                objDTOAntenne.clsResultat.SL_MESSAGE = exc.Message;
                lstclsDTOAntenne.Add(objDTOAntenne);
            }
            catch (Exception exc)
            {
                clsAntenne objDTOAntenne = new clsAntenne();
                objDTOAntenne.clsResultat = new DTO.Common.clsResultat();
                objDTOAntenne.clsResultat.SL_RESULTAT = "FALSE";
                objDTOAntenne.clsResultat.SL_MESSAGE = exc.Message;
                lstclsDTOAntenne.Add(objDTOAntenne);
            }
            finally
            {
                // The argument reflects only the last request's OR_BOOLEEN.
                clsDonnee.pvgTerminerTransaction(!objclsResultatRetour.OR_BOOLEEN);
            }
            // Returns every collected entry in request order.
            return lstclsDTOAntenne;
        }



    }
}
