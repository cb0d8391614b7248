/*
 * Reads account balances from the database and drives a CinetPay money-transfer API over HTTPS.
 * pvgChargerDansDataSetSoldeCompte first checks every input item, then runs one database
 * transaction around a balance query per item and returns only the first result built. The HTTP
 * methods all build their URL from the CINETPAY_TRANSFERT_URL app setting, send form-encoded data,
 * and turn the JSON reply into a DTO. pvgSendMoney calls them in a fixed order: balance check,
 * then contact registration, then the transfer itself. Apart from
 * pvgChargerDansDataSetSoldeCompte, failures are caught inside each method and come back as an
 * empty list, a null, or nothing.
 */
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSTOOLS;
using System.Web;
using TelnoVex.WSBLL;
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using Newtonsoft.Json;
using System.Net;
using System.Threading;
using System.Configuration;
using System.Globalization;
using System.IO;
using clsMouvement = TelnoVex.DTO.clsMouvement;
using clsCinetpay = TelnoVex.DTO.clsCinetpay;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {

        /// <summary>
        /// Only one clsMouvement is returned even though many items may be processed, because the
        /// caller gets lstDTO[0].
        /// </summary>
        public clsMouvement pvgChargerDansDataSetSoldeCompte(List<clsMouvement> Objets) 
        {
            clsObjetRetour objetRetour = new clsObjetRetour();
            clsObjetEnvoi objetEnvoi = new clsObjetEnvoi();
            // The key and user settings are copied into clsDonnee before any database call, since
            // the transaction and query below run through it.
            objetEnvoi.OE_D = System.Configuration.ConfigurationManager.AppSettings["OE_D"];
            objetEnvoi.OE_X = System.Configuration.ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = objetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = objetEnvoi.OE_X;
            List<clsMouvement> lstDTO = new List<clsMouvement>();
            CultureInfo culture = new CultureInfo("fr-FR");
            // Sets the culture to fr-FR for the rest of this thread, so the ToString and
            // double.Parse pair in the loop below agree on the comma decimal separator. For
            // example, a balance of 1234.5 becomes "1234,5" and parses back to 1234.5.
            Thread.CurrentThread.CurrentCulture = culture;
            // All items are checked before the transaction starts. The first item that fails
            // returns its error at once, and lstDTO is still empty at that point, so index 0 is
            // that error.
            foreach (var Item in Objets)
            {
                if (Item.clsObjetEnvoi == null) { clsMouvement clsMouvement = new clsMouvement(); clsMouvement.clsResultat = new clsResultat(); clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsMouvement.clsResultat.SL_RESULTAT = "FALSE"; clsMouvement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi"; lstDTO.Add(clsMouvement); return lstDTO[0]; } 
                if (string.IsNullOrEmpty(Item.clsObjetEnvoi.TYPEOPERATION)) { clsMouvement clsMouvement = new clsMouvement(); clsMouvement.clsResultat = new clsResultat(); clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsMouvement.clsResultat.SL_RESULTAT = "FALSE"; clsMouvement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION"; lstDTO.Add(clsMouvement); return lstDTO[0]; }
                if (string.IsNullOrEmpty(Item.id_utilisateur)) { clsMouvement clsMouvement = new clsMouvement(); clsMouvement.clsResultat = new clsResultat(); clsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0001"; clsMouvement.clsResultat.SL_RESULTAT = "FALSE"; clsMouvement.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! id_utilisateur"; lstDTO.Add(clsMouvement); return lstDTO[0]; }
            }
            try
            {
                // The transaction is opened only after validation passes, and it is closed in the
                // finally block whatever happens.
                clsDonnee.pvgDemarrerTransaction();
                int i = 0;
                foreach (clsMouvement clsmouvement in Objets)
                {
                    objetEnvoi = new clsObjetEnvoi();
                    WSBLL.clsMouvementWSBLL methodes = new WSBLL.clsMouvementWSBLL();
                    BOJ.clsMouvement clsActiviteDAL = new BOJ.clsMouvement();
                    // The query parameters are, in order, the user id and the operation type.
                    objetEnvoi.OE_PARAM = new string[] { clsmouvement.id_utilisateur, clsmouvement.clsObjetEnvoi.TYPEOPERATION };
                    objetRetour.SetValue(true, methodes.pvgChargerDansDataSetSoldeCompte(clsDonnee, objetEnvoi), "Opération effectuée avec succès !!!");
                    if (!objetRetour.OR_BOOLEEN) { continue; }
                    // Each row of the first table adds one success entry. Only the first entry
                    // ever reaches the caller, so with several rows only the first SOLDE is
                    // returned.
                    if (objetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                    {
                        foreach (DataRow dr in objetRetour.OR_DATASET.Tables[0].Rows)
                        {
                            clsMouvement ClsMouvement = new clsMouvement();
                            ClsMouvement.clsResultat = new clsResultat();
                            ClsMouvement.SOLDE = double.Parse(dr["SOLDE"].ToString()).ToString();
                            ClsMouvement.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                            ClsMouvement.clsResultat.SL_RESULTAT = "TRUE";
                            ClsMouvement.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                            lstDTO.Add(ClsMouvement);
                        }
                    }
                    else { clsMouvement ClsMouvement = new clsMouvement(); ClsMouvement.clsResultat = new clsResultat(); ClsMouvement.clsResultat.SL_CODEMESSAGE = "GNE0280"; ClsMouvement.clsResultat.SL_RESULTAT = "FALSE"; ClsMouvement.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!"; lstDTO.Add(ClsMouvement); }
                }
            }
            catch (SqlException sqlException)
            {
                clsMouvement ClsMouvement = new clsMouvement();
                ClsMouvement.clsResultat = new clsResultat();
                ClsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                ClsMouvement.clsResultat.SL_MESSAGE = sqlException.Message;
                // The error is inserted at index 0 rather than appended, so it is returned ahead
                // of any balances already collected. For example, if item 1 succeeds and item 2
                // throws, the caller receives the exception message.
                lstDTO.Insert(0, ClsMouvement);
            }
            catch (Exception exception)
            {
                clsMouvement ClsMouvement = new clsMouvement();
                ClsMouvement.clsResultat = new clsResultat();
                ClsMouvement.clsResultat.SL_RESULTAT = "FALSE";
                ClsMouvement.clsResultat.SL_MESSAGE = exception.Message;
                lstDTO.Insert(0, ClsMouvement);
            }
            finally
            {
                // Passes the negation of the last OR_BOOLEEN held in objetRetour. After a
                // SetValue(true, ...) this is false.
                clsDonnee.pvgTerminerTransaction(!objetRetour.OR_BOOLEEN);
            }
            // When Objets is empty, neither loop adds anything and this "Objets" error is returned
            // instead.
            return lstDTO.Count > 0 ? lstDTO[0] : new clsMouvement { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }

        /// <summary>
        /// Logs in to the transfer API with an API key and password. On success the list holds the
        /// deserialized reply; on any exception it comes back empty, and the message is only kept
        /// in a local variable.
        /// </summary>
        public List<clsCinetpay> pvgDemendetoken(clsCinetpaytoken clsCinetpaytoken)
        {
            clsCinetpay clsbodyresponse = new clsCinetpay();
            List<clsCinetpay> lstclsbodyresponse = new List<clsCinetpay>();
            try
            {
                HttpWebRequest request = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["CINETPAY_TRANSFERT_URL"] + "/v1/auth/login?lang=fr");
                StringBuilder dataRequest = new StringBuilder();
                // Both credentials are URL-encoded because they travel as form fields in the body.
                dataRequest.Append("apikey=" + WebUtility.UrlEncode(clsCinetpaytoken.Apikey) + "&");
                dataRequest.Append("password=" + WebUtility.UrlEncode(clsCinetpaytoken.Password) + "&");
                request.Method = "POST";
                request.ContentType = "application/x-www-form-urlencoded";
                request.ContentLength = dataRequest.Length;
                // ServicePointManager is process-wide, so this forces TLS 1.2 for every later
                // request in the process, not only this one. Each HTTP method here sets it again
                // before connecting.
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (StreamWriter writer = new StreamWriter(request.GetRequestStream()))
                {
                    writer.Write(dataRequest);
                }
                HttpWebResponse responses = (HttpWebResponse)request.GetResponse();
                StreamReader readers = new StreamReader(responses.GetResponseStream());
                string responseBodys = readers.ReadToEnd();
                clsbodyresponse = JsonConvert.DeserializeObject<clsCinetpay>(responseBodys);
                lstclsbodyresponse.Add(clsbodyresponse);
            }
            catch (Exception ex)
            {
               var err = ex.Message;
            }
            return lstclsbodyresponse;
        }

        /// <summary>
        /// Registers contacts with the API, using the token from clsDataTokens. Like the login
        /// call, it returns one deserialized reply, or an empty list if anything throws.
        /// </summary>
        public List<clsDataContact> pvgAddContact(List<clsCinetpayContact> listclsCinetpayContact, clsDataToken clsDataTokens)
        {
            clsDataContact clscontact = new clsDataContact();
            List<clsDataContact> lstclscontact = new List<clsDataContact>();
            try
            {
                var Token = clsDataTokens.token;
                // The token is placed in the query string as is, without URL encoding.
                var httpWebRequet = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["CINETPAY_TRANSFERT_URL"] + "/v1/transfer/contact?token=" + Token + "&lang=fr");
                var dataRequest = new StringBuilder();
                var JsonMgt = JsonConvert.SerializeObject(listclsCinetpayContact);
                // The whole contact list goes as a single form field named data, holding
                // URL-encoded JSON.
                dataRequest.Append("data=" + WebUtility.UrlEncode(JsonMgt));
                httpWebRequet.Method = "POST";
                httpWebRequet.ContentType = "application/x-www-form-urlencoded";
                httpWebRequet.ContentLength = dataRequest.Length;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (StreamWriter writer = new StreamWriter(httpWebRequet.GetRequestStream()))
                {
                    writer.Write(dataRequest);
                }
                HttpWebResponse responses = (HttpWebResponse)httpWebRequet.GetResponse();
                StreamReader readers = new StreamReader(responses.GetResponseStream());
                var responseBodys = readers.ReadToEnd();
                string str = responseBodys;
                // Collapses doubled brackets so a reply such as [[{...}]] becomes [{...}] before
                // it is read into clsDataContact. The replacement applies anywhere in the body,
                // not only at its ends.
                str = responseBodys.Replace("[[", "[");
                str = str.Replace("]]", "]");
                clscontact = JsonConvert.DeserializeObject<clsDataContact>(str);
                lstclscontact.Add(clscontact);
            }
            catch (Exception ex)
            {
                var err = ex.Message;
            }
            return lstclscontact;
        }

        /// <summary>
        /// Unlike the other API calls, this one returns a single object and sets it to null on any
        /// failure. pvgSendMoney relies on that null to detect a failed balance check.
        /// </summary>
        public clsSoldecompteTransfertCinetpay pvgSOLDE_COMPTE_TRANSFERT_CINET_PAY(string token)
        {
            clsSoldecompteTransfertCinetpay clscloturer = new clsSoldecompteTransfertCinetpay();
            List<clsSoldecompteTransfertCinetpay> lstclscloturer = new List<clsSoldecompteTransfertCinetpay>();
            try
            {
                // A GET with no request body; the token again goes in the query string.
                var httpWebRequet = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["CINETPAY_TRANSFERT_URL"] + "/v1/transfer/check/balance?token=" + token + "&lang=fr");
                httpWebRequet.Method = "GET";
                httpWebRequet.ContentType = "application/x-www-form-urlencoded";
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                HttpWebResponse responses = (HttpWebResponse)httpWebRequet.GetResponse();
                StreamReader readers = new StreamReader(responses.GetResponseStream());
                var responseBodys = readers.ReadToEnd();
                string str = responseBodys;
                str = responseBodys.Replace("[[", "[");
                str = str.Replace("]]", "]");
                clscloturer = JsonConvert.DeserializeObject<clsSoldecompteTransfertCinetpay>(str);
            }
            catch (Exception ex)
            {
                var err = ex.Message;
                clscloturer = null;
            }
            return clscloturer;
        }

        /// <summary>
        /// Sends money to the listed contacts through the send/contact endpoint. The request,
        /// bracket clean-up and error handling follow the same steps as pvgAddContact.
        /// </summary>
        public List<clsDataTransferts> pvgAddTransfert(List<clsCinetpayMoneyContac> ListclsCinetpayMoneyContac, clsDataToken clsDataTokens)
        {
            clsDataTransferts clstransferts = new clsDataTransferts();
            List<clsDataTransferts> lstclstransferts = new List<clsDataTransferts>();
            try
            {
                var Token = clsDataTokens.token;
                var httpWebRequet = (HttpWebRequest)WebRequest.Create(ConfigurationManager.AppSettings["CINETPAY_TRANSFERT_URL"] + "/v1/transfer/money/send/contact?token=" + Token + "&lang=fr");
                var dataRequest = new StringBuilder();
                var JsonMgt = JsonConvert.SerializeObject(ListclsCinetpayMoneyContac);
                dataRequest.Append("data=" + WebUtility.UrlEncode(JsonMgt));
                httpWebRequet.Method = "POST";
                httpWebRequet.ContentType = "application/x-www-form-urlencoded";
                httpWebRequet.ContentLength = dataRequest.Length;
                ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12;
                using (StreamWriter writer = new StreamWriter(httpWebRequet.GetRequestStream()))
                {
                    writer.Write(dataRequest);
                }
                HttpWebResponse responses = (HttpWebResponse)httpWebRequet.GetResponse();
                StreamReader readers = new StreamReader(responses.GetResponseStream());
                var responseBodys = readers.ReadToEnd();
                string str = responseBodys;
                str = responseBodys.Replace("[[", "[");
                str = str.Replace("]]", "]");
                clstransferts = JsonConvert.DeserializeObject<clsDataTransferts>(str);
                lstclstransferts.Add(clstransferts);
            }
            catch (Exception ex)
            {
                var err = ex.Message;
            }
            return lstclstransferts;
        }

        /// <summary>
        /// Checks the balance, registers the first item's contact, then sends the transfer. The
        /// method is void, so its outcome is not reported to the caller.
        /// </summary>
        public void pvgSendMoney(List<clsCinetpayMoneyContac> ListclsCinetpayMoneyContac, clsDataToken clsDataTokens)
        {
            var messageReponses = new List<clsDataTransferts>();
            string email = "";
            // The default "225" is always replaced by the first item's prefix before it is used.
            string prefix = "225";
            string phone = "";
            string name = "";
            string surname = "";
            try
            {
                clsSoldecompteTransfertCinetpay solde = new clsSoldecompteTransfertCinetpay();
                solde = pvgSOLDE_COMPTE_TRANSFERT_CINET_PAY(clsDataTokens.token);
                if(solde == null) { throw new Exception("Echec du service de vérification du solde du compte de transfert (00) !!!"); }
                // The available balance is read with a dot separator, turned into a comma, and
                // parsed under fr-FR. For example, "15000.50" becomes "15000,50", which gives
                // 15000.5.
                var availables = solde.data.available.Replace(".", ",");
                // Only the first item's amount is compared, and it is parsed with the thread's
                // current culture. For example, an amount of "20000" against 15000.5 available
                // throws the insufficient-balance message.
                if(double.Parse(ListclsCinetpayMoneyContac[0].amount) > double.Parse(availables, CultureInfo.GetCultureInfo("fr-FR"))) { throw new Exception("Le solde du compte de transfert est insuffisant (00) !!!"); }
                List<clsCinetpay> reponses = new List<clsCinetpay>();
                clsCinetpaytoken clscinetpay = new clsCinetpaytoken();
                List<clsDataContact> listtdatacontact = new List<clsDataContact>();
                List<clsCinetpayContact> ListclsCinetpayContact = new List<clsCinetpayContact>();
                prefix = ListclsCinetpayMoneyContac[0].prefix;
                phone = ListclsCinetpayMoneyContac[0].phone;
                // Only prefix and phone come from the input. Email, name and surname are sent as
                // empty strings.
                clsCinetpayContact clsCinetpayContac = new clsCinetpayContact();
                clsCinetpayContac.email = email;
                clsCinetpayContac.prefix = prefix;
                clsCinetpayContac.phone = phone;
                clsCinetpayContac.name = name;
                clsCinetpayContac.surname = surname;
                ListclsCinetpayContact.Add(clsCinetpayContac);
                // The contact must be registered before the transfer below, which sends money to a
                // contact.
                listtdatacontact = pvgAddContact(ListclsCinetpayContact, clsDataTokens);
                messageReponses = pvgAddTransfert(ListclsCinetpayMoneyContac, clsDataTokens);
                // An empty list means pvgAddTransfert caught an exception, since it adds an entry
                // only after a reply has been read.
                if(messageReponses.Count == 0) { throw new Exception("Le service de l'opérateur mobile money n'est pas disponible (00) !!!"); }
                // The transfer counts as successful only when message is exactly
                // "OPERATION_SUCCES". Any other value, including null, throws.
                if (messageReponses[0].message == "OPERATION_SUCCES")
                {
                }
                else
                {
                    throw new Exception("Le service de l'opérateur mobile money n'est pas disponible (00) !!!");
                }
            }
            catch (Exception ex)
            {
                // Every exception ends here, including the ones thrown above, and the method
                // returns normally either way.
                string err = ex.Message;
            }

        }
    }
}
