/*
 * Lets the first service accept file uploads. As content-type mapper, it hands WCF any body that
 * is neither JSON nor XML as raw bytes. As message inspector, installed by its own endpoint
 * behaviour, it parses multipart bodies before the operation runs. The file part is written to
 * disk and recorded in clsDeclaration.DOCUMENT_FICHIER, and named text fields are copied into
 * static clsDeclaration arrays.
 */
using System;
using System.Collections.Generic;
using System.Configuration;
using System.IO;
using System.Net.Http;
using System.ServiceModel;
using System.ServiceModel.Channels;
using System.ServiceModel.Description;
using System.ServiceModel.Dispatcher;

namespace TelnoVex.WCF.Utilities
{
    /// <summary>
    ///   Lit les requetes multipart/form-data avant l'appel de l'operation : enregistre le fichier
    ///   dans le dossier DOSSIER_DOCUMENTS de App.config et remplit clsDeclaration avec les champs.
    ///   Les autres requetes passent telles quelles.
    /// </summary>
    public class clsLectureFormulaire : WebContentTypeMapper, IDispatchMessageInspector, IEndpointBehavior
    {
        public override WebContentFormat GetMessageFormatForContentType(string contentType)
        {
            // Matching is a substring test: "application/json; charset=utf-8" gives Json,
            // "text/xml" gives Xml, and "multipart/form-data; boundary=..." or a missing header
            // gives Raw.
            if (contentType != null && contentType.Contains("json")) return WebContentFormat.Json;
            if (contentType != null && contentType.Contains("xml")) return WebContentFormat.Xml;
            return WebContentFormat.Raw;
        }

        public object AfterReceiveRequest(ref Message request, IClientChannel channel, InstanceContext instanceContext)
        {
            HttpRequestMessageProperty vloEntete = (HttpRequestMessageProperty)request.Properties[HttpRequestMessageProperty.Name];
            string vlsType = vloEntete.Headers["Content-Type"];
            // The prefix test is case-sensitive. A non-multipart request returns here untouched,
            // so clsDeclaration keeps whatever the previous multipart request left in it.
            if (vlsType == null || !vlsType.StartsWith("multipart/form-data")) return null;

            // Corps brut de la requete (message Raw de WCF)
            Stream vloCorps = (Stream)request.GetType().GetProperty("Stream").GetValue(request);
            StreamContent vloContenu = new StreamContent(vloCorps);
            // The header must be copied with its boundary, because ReadAsMultipartAsync uses the
            // boundary to split the parts.
            vloContenu.Headers.TryAddWithoutValidation("Content-Type", vlsType);

            Dictionary<string, List<string>> vloChamps = new Dictionary<string, List<string>>();
            // Cleared first so that a multipart request without a file does not keep the file of
            // an earlier request.
            clsDeclaration.DOCUMENT_FICHIER = null;
            foreach (HttpContent vloPartie in vloContenu.ReadAsMultipartAsync().Result.Contents)
            {
                string vlsNom = vloPartie.Headers.ContentDisposition.Name.Trim('"');
                string vlsFichier = vloPartie.Headers.ContentDisposition.FileName;
                if (vlsFichier != null)
                {
                    // Path.GetFileName drops any directory part. "docs/mon devoir.pdf" becomes
                    // "mon devoir.pdf", which is the name kept in DOCUMENT_FICHIER, while the file
                    // is saved as "mondevoir.pdf". A later part or request with the same name
                    // overwrites the saved file, and when there are several file parts the last
                    // one is recorded.
                    vlsFichier = Path.GetFileName(vlsFichier.Trim('"'));
                    string vlsDossier = ConfigurationManager.AppSettings["DOSSIER_DOCUMENTS"];
                    Directory.CreateDirectory(vlsDossier);
                    File.WriteAllBytes(Path.Combine(vlsDossier, vlsFichier.Replace(" ", "")), vloPartie.ReadAsByteArrayAsync().Result);
                    clsDeclaration.DOCUMENT_FICHIER = new clsFichierRecu(vlsFichier);
                    continue;
                }
                // Repeated field names are gathered in arrival order, so two id_qr parts give a
                // two-element array.
                if (!vloChamps.ContainsKey(vlsNom)) vloChamps[vlsNom] = new List<string>();
                vloChamps[vlsNom].Add(vloPartie.ReadAsStringAsync().Result);
            }

            // A field missing from the form sets its property to null, not to an empty array.
            clsDeclaration.NomRe_media = Valeurs(vloChamps, "NomRe_media");
            clsDeclaration.id_qr = Valeurs(vloChamps, "id_qr");
            clsDeclaration.Re_Idreponse = Valeurs(vloChamps, "Re_Idreponse");
            clsDeclaration.id_sujet = Valeurs(vloChamps, "id_sujet");
            clsDeclaration.id_utilisateur = Valeurs(vloChamps, "id_utilisateur");
            clsDeclaration.id_utilisateurCorrecteur = Valeurs(vloChamps, "id_utilisateurCorrecteur");
            clsDeclaration.Re_date = Valeurs(vloChamps, "Re_date");
            clsDeclaration.Re_Note = Valeurs(vloChamps, "Re_Note");
            clsDeclaration.id_mention = Valeurs(vloChamps, "id_mention");
            return null;
        }

        private static string[] Valeurs(Dictionary<string, List<string>> vppChamps, string vppNom)
        {
            return vppChamps.ContainsKey(vppNom) ? vppChamps[vppNom].ToArray() : null;
        }

        public void BeforeSendReply(ref Message reply, object correlationState) { }

        public void AddBindingParameters(ServiceEndpoint endpoint, BindingParameterCollection bindingParameters) { }

        public void ApplyClientBehavior(ServiceEndpoint endpoint, ClientRuntime clientRuntime) { }

        /// <summary>
        /// Adding this instance to the dispatcher's inspectors is what makes AfterReceiveRequest
        /// run for every request on the endpoint.
        /// </summary>
        public void ApplyDispatchBehavior(ServiceEndpoint endpoint, EndpointDispatcher endpointDispatcher)
        {
            endpointDispatcher.DispatchRuntime.MessageInspectors.Add(this);
        }

        public void Validate(ServiceEndpoint endpoint) { }
    }
}
