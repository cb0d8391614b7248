/*
 * Declares the report operations of the second web service as a WCF contract. Each is exposed as a
 * JSON POST whose path is the operation name. Every operation takes a list of DTO objects and
 * returns a list of the same type, except the first, which takes clsObjetEnvoiListe items and
 * returns clsEtat items. The DTO type groups the operations: clsEditionEtatComptabilite,
 * clsEditionEtatCaisse and clsEditionEtatBulletin each serve several, while
 * clsEditionEtatEtablissement and clsEditionEtatArticlePrestation serve one each.
 */
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Web;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;

namespace TelnoVex.WCF
{
    /// <summary>
    /// Contract of the report service: every operation is a JSON POST at the relative path given in
    /// its UriTemplate (http://HOST:PORT/CalnoNiaEditionServices.svc/&lt;operation&gt;), with a wrapped body:
    /// the request is {"Objets":[...]} and the reply {"&lt;operation&gt;Result":[...]}.
    /// Each edition operation renders the report Etats/&lt;ET_DOSSIER&gt;/&lt;ET_NOMETAT&gt; and returns the
    /// address of the file produced in URL_ETAT.
    /// </summary>
    [ServiceContract]
    public interface ICalnoNiaEditionServices
    {
        /// <summary>
        /// With the wrapped body style, the JSON key must equal the parameter name Objets, so
        /// renaming that parameter changes what clients have to send. Only POST is mapped, so other
        /// verbs on this path are refused.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetListeEtat",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEtat> pvgChargerDansDataSetListeEtat(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This operation and the next three share the clsEditionEtatComptabilite DTO, so a field
        /// added to it appears in the request and the reply of all four.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatJournal",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatJournal(List<clsEditionEtatComptabilite> Objets);

        /// <summary>
        /// These operations are served by the edition host in Program.pvgOuvrirServices, which
        /// keeps the default binding. A request body over the default WebHttpBinding limit of 65536
        /// bytes is therefore rejected.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatResultat",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatResultat(List<clsEditionEtatComptabilite> Objets);

        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatPlancomptable",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatPlancomptable(List<clsEditionEtatComptabilite> Objets);

        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatPlancomptableCompteCollectif",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatComptabilite> pvgInsertIntoDatasetEtatPlancomptableCompteCollectif(List<clsEditionEtatComptabilite> Objets);

        /// <summary>
        /// Seven operations exchange clsEditionEtatCaisse lists: this one,
        /// pvgInsertIntoDatasetEtatFacture, and the five from pvgInsertIntoDatasetEtatAutres to
        /// pvgChargerDansDataSetSituationStock. The shape of that DTO fixes their JSON in both
        /// directions.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatFichedeSuivi",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatFichedeSuivi(List<clsEditionEtatCaisse> Objets);

        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatFacture",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatFacture(List<clsEditionEtatCaisse> Objets);

        /// <summary>
        /// This operation and the next two, up to pvgInsertIntoDatasetEtatReleve, exchange
        /// clsEditionEtatBulletin lists.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatBulletin",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatBulletin> pvgInsertIntoDatasetEtatBulletin(List<clsEditionEtatBulletin> Objets);

        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatResultatTest",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatBulletin> pvgInsertIntoDatasetEtatResultatTest(List<clsEditionEtatBulletin> Objets);

        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatReleve",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatBulletin> pvgInsertIntoDatasetEtatReleve(List<clsEditionEtatBulletin> Objets);

        /// <summary>
        /// Operation names become URL paths and WCF refuses duplicate operation names in a
        /// contract, so each operation here needs a distinct name.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatAutres",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatAutres(List<clsEditionEtatCaisse> Objets);

        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatGuideRepartition",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatGuideRepartition(List<clsEditionEtatCaisse> Objets);

        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatAvancementDesTraveaux",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatCaisse> pvgInsertIntoDatasetEtatAvancementDesTraveaux(List<clsEditionEtatCaisse> Objets);

        /// <summary>
        /// The UriTemplate is the method name as spelled, so clients must call this exact path.
        /// Renaming the method alone leaves the URL unchanged.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetFacturatipnListe",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatCaisse> pvgChargerDansDataSetFacturatipnListe(List<clsEditionEtatCaisse> Objets);

        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetSituationStock",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatCaisse> pvgChargerDansDataSetSituationStock(List<clsEditionEtatCaisse> Objets);

        /// <summary>
        /// These last two operations each have their own DTO, so changing one of them affects only
        /// that operation's JSON.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatEtablissement",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatEtablissement> pvgInsertIntoDatasetEtatEtablissement(List<clsEditionEtatEtablissement> Objets);

        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgInsertIntoDatasetEtatArticlePrestation",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEditionEtatArticlePrestation> pvgInsertIntoDatasetEtatArticlePrestation(List<clsEditionEtatArticlePrestation> Objets);
    }
}
