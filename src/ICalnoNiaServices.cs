/*
 * Declares the WCF REST contract that an implementing service class exposes as JSON-over-HTTP
 * endpoints for many DTO types. Every operation is a POST whose route repeats its method name,
 * with JSON in and out and wrapped bodies. Wrapping means a request body is an object with an
 * Objets member holding an array, and a response is an object with a single member named after the
 * operation plus Result. Many entity types get a group of three operations: one takes a list of
 * that type and returns one instance, and two take a list of clsObjetEnvoiListe and return a list
 * of that type. The interface holds no state and requires no call order. The WebInvoke settings
 * only take effect on an endpoint built on the web HTTP model, such as WebHttpBinding with
 * WebHttpBehavior, or WebServiceHost.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.ServiceModel.Activation;
using System.ServiceModel.Web;
using TelnoVex.WSBLL;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using System.ServiceModel.Description;
using TelnoVex.WSTOOLS;

namespace TelnoVex.WCF
{
    /// <summary>
    /// No Name or Namespace is set, so the contract takes the interface name and the default WCF
    /// namespace, and renaming the interface changes metadata and generated proxies. WCF also
    /// requires every operation name in a contract to be unique. Adding an overload of any method
    /// below without a distinct OperationContract Name makes opening the host fail.
    /// </summary>
    [ServiceContract]
    public interface ICalnoNiaServices
    {


        /// <summary>
        /// With the wrapped body style, the request must look like {"Objets":[{...},{...}]}. The
        /// member name comes from the C# parameter name, so renaming Objets breaks every existing
        /// JSON client even though the code still compiles. The reply is
        /// {"pvgMajEtablissementResult":{...}}, a single clsEtablissement however many items were
        /// posted.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajEtablissement",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsEtablissement pvgMajEtablissement(List<clsEtablissement> Objets);


        /// <summary>
        /// The route string is relative to the endpoint address, so it is reached by appending
        /// /pvgListeEtablissement to the service base. The input is a list of clsObjetEnvoiListe,
        /// not of clsEtablissement. Which members of that shared request type act as criteria is
        /// decided by the implementing class, not by this contract.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeEtablissement",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEtablissement> pvgListeEtablissement(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This has the same parameter and return types as pvgListeEtablissement. Only the route
        /// and the wrapper member pvgListeEtablissementComboResult tell the two apart, so clients
        /// select the behaviour purely by URL.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeEtablissementCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEtablissement> pvgListeEtablissementCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation posts a list of clsAntenne and gets back one clsAntenne. A client that
        /// needs an outcome per posted item cannot read it from this signature, because only one
        /// object is returned for the whole array.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajAntenne",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsAntenne pvgMajAntenne(List<clsAntenne> Objets);


        /// <summary>
        /// Because Method is POST, a GET on this route matches the template but not the verb, so
        /// the WCF web HTTP dispatcher answers with 405 rather than invoking the method.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeAntenne",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAntenne> pvgListeAntenne(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This operation reuses clsObjetEnvoiListe and returns clsAntenne items under the route
        /// pvgListeAntenneCombo. The JSON reply wraps the array as
        /// {"pvgListeAntenneComboResult":[...]}.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeAntenneCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAntenne> pvgListeAntenneCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsExercice and returns a single clsExercice. Note that
        /// clsExercice and clsExercices, declared further down, are distinct DTO types with
        /// separate route groups; their routes differ by one letter.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajExercice",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsExercice pvgMajExercice(List<clsExercice> Objets);


        /// <summary>
        /// This operation returns a list of clsExercice. The list is a JSON array inside the
        /// wrapper, and it can be empty, so clients should not assume a first element exists.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExercice",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExercice> pvgListeExercice(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the second list route for clsExercice. It shares request and response types with
        /// pvgListeExercice, so any change to clsExercice serialization affects both routes at
        /// once.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExerciceCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExercice> pvgListeExerciceCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// The DTO is spelled clsJourneetravail while the route spells JourneeTravail. The route
        /// string, not the type name, is what clients call.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajJourneeTravail",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsJourneetravail pvgMajJourneeTravail(List<clsJourneetravail> Objets);


        /// <summary>
        /// This is a list operation for clsJourneetravail that uses the common clsObjetEnvoiListe
        /// request array.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeJourneeTravail",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsJourneetravail> pvgListeJourneeTravail(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This returns clsJourneetravail items like pvgListeJourneeTravail but under its own route
        /// and result member name.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeJourneeTravailCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsJourneetravail> pvgListeJourneeTravailCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation posts a list of clsComptecollectif and returns one clsComptecollectif,
        /// wrapped as {"pvgMajCompteCollectifResult":{...}}.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCompteCollectif",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsComptecollectif pvgMajCompteCollectif(List<clsComptecollectif> Objets);


        /// <summary>
        /// This is a list operation over clsComptecollectif that uses the common clsObjetEnvoiListe
        /// request body.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompteCollectif",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsComptecollectif> pvgListeCompteCollectif(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This returns clsComptecollectif items under the Combo route. Its signature is identical
        /// to pvgListeCompteCollectif.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompteCollectifCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsComptecollectif> pvgListeCompteCollectifCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes clsCompte items and returns one clsCompte. It is separate from the
        /// clsComptecollectif group above, which uses a different DTO.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCompte",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCompte pvgMajCompte(List<clsCompte> Objets);


        /// <summary>
        /// This is the first of three list routes returning clsCompte, and all three take the same
        /// clsObjetEnvoiListe array.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompte",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompte> pvgListeCompte(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the second clsCompte list route. Only its URL distinguishes it from
        /// pvgListeCompte and pvgListeCompteComboSelonNatureTiers.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompteCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompte> pvgListeCompteCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This is the third clsCompte list route, with the same types as the two before it. The
        /// request shape gives no hint of which clsObjetEnvoiListe members it reads; that lives in
        /// the implementation.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompteComboSelonNatureTiers",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCompte> pvgListeCompteComboSelonNatureTiers(List<clsObjetEnvoiListe> Objets);



        /// <summary>
        /// This operation has no Maj or Liste partner for clsServices in this contract. It is the
        /// only operation here that returns clsServices.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeServiceCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsServices> pvgListeServiceCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes and returns clsType_piece. The underscore is part of the DTO type
        /// name, while the route is written Typepiece without it.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTypepiece",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsType_piece pvgMajTypepiece(List<clsType_piece> Objets);


        /// <summary>
        /// This is a list operation returning clsType_piece, posted as {"Objets":[...]}.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypepiece",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_piece> pvgListeTypepiece(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo counterpart for clsType_piece, with the same types as
        /// pvgListeTypepiece.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypepieceCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_piece> pvgListeTypepieceCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsExperiences and returns a single clsExperiences,
        /// following the same wrapped JSON shape as the other Maj routes.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajExperiences",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsExperiences pvgMajExperiences(List<clsExperiences> Objets);


        /// <summary>
        /// This is a list route returning clsExperiences, with its reply under
        /// pvgListeExperiencesResult.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExperiences",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExperiences> pvgListeExperiences(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo list route for clsExperiences.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExperiencesCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExperiences> pvgListeExperiencesCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsEnseignement and returns one. It is separate from
        /// clsEnseignants further down, which is another DTO.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajEnseignement",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsEnseignement pvgMajEnseignement(List<clsEnseignement> Objets);


        /// <summary>
        /// This is a list route returning clsEnseignement items.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeEnseignement",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEnseignement> pvgListeEnseignement(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route for clsEnseignement, with the same types as
        /// pvgListeEnseignement.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeEnseignementCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEnseignement> pvgListeEnseignementCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// The route and method say Niveau in the singular while the DTO is clsNiveaux. Clients
        /// post to pvgMajNiveau with a clsNiveaux array.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajNiveau",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsNiveaux pvgMajNiveau(List<clsNiveaux> Objets);


        /// <summary>
        /// This is a list route returning clsNiveaux, reached at pvgListeNiveau.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeNiveau",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsNiveaux> pvgListeNiveau(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsNiveaux.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeNiveauCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsNiveaux> pvgListeNiveauCombo(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is a fourth operation returning clsNiveaux, with the same clsObjetEnvoiListe input
        /// as the other three. The attribute puts ResponseFormat and BodyStyle on one line, but the
        /// values are the same as everywhere else, so the wire shape does not change.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetPourComboNiveauSelonTypeExamen",
           ResponseFormat = WebMessageFormat.Json,BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsNiveaux> pvgChargerDansDataSetPourComboNiveauSelonTypeExamen(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This operation takes a list of clsMatieres and returns one clsMatieres under the
        /// singular route pvgMajMatiere.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajMatiere",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsMatieres pvgMajMatiere(List<clsMatieres> Objets);


        /// <summary>
        /// This is a list route returning clsMatieres.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeMatiere",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMatieres> pvgListeMatiere(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is another clsMatieres list route with an identical signature. Its reply member is
        /// pvgListeMatiereSelonNiveauResult.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeMatiereSelonNiveau",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMatieres> pvgListeMatiereSelonNiveau(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route for clsMatieres.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeMatiereCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMatieres> pvgListeMatiereCombo(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This also returns clsMatieres from a clsObjetEnvoiListe array. It is one of five routes
        /// in this contract with that exact signature, so only the URL separates their behaviour.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetPourComboMatiereSelonNiveau",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMatieres> pvgChargerDansDataSetPourComboMatiereSelonNiveau(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the fifth clsMatieres list route, reached at pvgListeMatiereLV2Combo.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeMatiereLV2Combo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMatieres> pvgListeMatiereLV2Combo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// The DTO for this group is clsPays1. That name is what the serializer uses for type
        /// metadata, while the route stays pvgMajPays.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajPays",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPays1 pvgMajPays(List<clsPays1> Objets);


        /// <summary>
        /// This is a list route returning clsPays1. A reply looks like
        /// {"pvgListePaysResult":[{...}]}.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePays",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPays1> pvgListePays(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route for clsPays1, with the same types as pvgListePays.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePaysCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPays1> pvgListePaysCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsVilles and returns one clsVilles under the singular
        /// route pvgMajVille.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajVille",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsVilles pvgMajVille(List<clsVilles> Objets);


        /// <summary>
        /// This is a list route returning clsVilles.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeVille",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsVilles> pvgListeVille(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsVilles.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeVilleCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsVilles> pvgListeVilleCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsUtilisateurs and returns one. The same DTO is returned
        /// by the two login routes below, so changing its members changes all of those replies.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajUtilisateurs",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsUtilisateurs pvgMajUtilisateurs(List<clsUtilisateurs> Objets);


        /// <summary>
        /// This is a list route returning clsUtilisateurs.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeUtilisateurs",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsUtilisateurs> pvgListeUtilisateurs(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsUtilisateurs.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeUtilisateursCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsUtilisateurs> pvgListeUtilisateursCombo(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This returns a list of clsUtilisateurs rather than one object, so callers get an array
        /// under pvgLoginResult and must handle it being empty. The credentials travel inside the
        /// clsObjetEnvoiListe items of the Objets array.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgLogin",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsUtilisateurs> pvgLogin(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This has the same types as pvgLogin but its own route. Both take the shared list request
        /// and reply with a clsUtilisateurs array.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgLoginID",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsUtilisateurs> pvgLoginID(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsParents and returns one clsParents.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajParents",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsParents pvgMajParents(List<clsParents> Objets);


        /// <summary>
        /// This is a list route returning clsParents.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeParents",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParents> pvgListeParents(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsParents.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeParentsCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsParents> pvgListeParentsCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsEleves and returns a single clsEleves, wrapped under
        /// pvgMajElevesResult.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajEleves",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsEleves pvgMajEleves(List<clsEleves> Objets);


        /// <summary>
        /// This is the first of three clsEleves list routes, and all of them share the
        /// clsObjetEnvoiListe input.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeEleves",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEleves> pvgListeEleves(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is another clsEleves list route with the same signature as pvgListeEleves, reached
        /// at pvgListeElevesSelonParent.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeElevesSelonParent",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEleves> pvgListeElevesSelonParent(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsEleves.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeElevesCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEleves> pvgListeElevesCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This is the first of three routes that take a clsElevesInscription list and return one
        /// clsElevesInscription. Their signatures are identical, so which one a client posts to is
        /// the only thing that selects the behaviour.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajElevesInscription",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsElevesInscription pvgMajElevesInscription(List<clsElevesInscription> Objets);

        /// <summary>
        /// This is the second clsElevesInscription route. Its indentation differs from its
        /// neighbours, but the attribute values and wire shape are the same.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajElevesInscriptionSansCreationCompte",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsElevesInscription pvgMajElevesInscriptionSansCreationCompte(List<clsElevesInscription> Objets);

        /// <summary>
        /// This is the third route with the clsElevesInscription signature, reached at
        /// pvgMajElevesInscriptionTestSansCreationCompte.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajElevesInscriptionTestSansCreationCompte",
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsElevesInscription pvgMajElevesInscriptionTestSansCreationCompte(List<clsElevesInscription> Objets);

        /// <summary>
        /// This is the only operation here returning clsDecompte, as an array built from the usual
        /// clsObjetEnvoiListe request.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetDecompte",
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsDecompte> pvgChargerDansDataSetDecompte(List<clsObjetEnvoiListe> Objets);



        /// <summary>
        /// This operation takes a list of clsEnseignants and returns one. This DTO is distinct from
        /// clsEnseignement.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajEnseignants",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsEnseignants pvgMajEnseignants(List<clsEnseignants> Objets);


        /// <summary>
        /// This is a list route returning clsEnseignants.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeEnseignants",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEnseignants> pvgListeEnseignants(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsEnseignants.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeEnseignantsCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsEnseignants> pvgListeEnseignantsCombo(List<clsObjetEnvoiListe> Objets);




        /// <summary>
        /// This operation takes and returns clsType_sujet; the route drops the underscore and
        /// writes TypeSujet.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTypeSujet",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsType_sujet pvgMajTypeSujet(List<clsType_sujet> Objets);


        /// <summary>
        /// This is a list route returning clsType_sujet.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeSujet",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_sujet> pvgListeTypeSujet(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsType_sujet.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeSujetCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_sujet> pvgListeTypeSujetCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsType_examen and returns one clsType_examen.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTypeExamen",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsType_examen pvgMajTypeExamen(List<clsType_examen> Objets);


        /// <summary>
        /// This is a list route returning clsType_examen.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeExamen",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_examen> pvgListeTypeExamen(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsType_examen.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeExamenCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_examen> pvgListeTypeExamenCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsSeries and returns one clsSeries.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajSeries",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSeries pvgMajSeries(List<clsSeries> Objets);


        /// <summary>
        /// This is the first of four clsSeries list routes, all taking clsObjetEnvoiListe.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSeries",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSeries> pvgListeSeries(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsSeries.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSeriesCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSeries> pvgListeSeriesCombo(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is another clsSeries list route, at pvgChargerDansDataSetPourComboSelonTypeExamen.
        /// Its name is close to pvgChargerDansDataSetPourComboNiveauSelonTypeExamen, which returns
        /// clsNiveaux instead, so a client that swaps the two URLs gets a different JSON shape
        /// back.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetPourComboSelonTypeExamen",
           ResponseFormat = WebMessageFormat.Json,BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSeries> pvgChargerDansDataSetPourComboSelonTypeExamen(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the fourth clsSeries list route, with the same signature as the other three.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetPourComboSelonNiveau",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSeries> pvgChargerDansDataSetPourComboSelonNiveau(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsLecons and returns one clsLecons.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajLecons",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsLecons pvgMajLecons(List<clsLecons> Objets);


        /// <summary>
        /// This is a list route returning clsLecons.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeLecons",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsLecons> pvgListeLecons(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsLecons.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeLeconsCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsLecons> pvgListeLeconsCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsChapitres and returns one clsChapitres.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajChapitres",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsChapitres pvgMajChapitres(List<clsChapitres> Objets);


        /// <summary>
        /// This is a list route returning clsChapitres.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeChapitres",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsChapitres> pvgListeChapitres(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsChapitres.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeChapitresCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsChapitres> pvgListeChapitresCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This uses clsExercices, with a trailing s, which is a different DTO from the clsExercice
        /// group. Its route is pvgMajExercices, also one letter away from pvgMajExercice.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajExercices",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsExercices pvgMajExercices(List<clsExercices> Objets);


        /// <summary>
        /// This is a list route returning clsExercices. Posting to pvgListeExercice instead returns
        /// clsExercice objects with whatever members that other type has.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExercices",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExercices> pvgListeExercices(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsExercices.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExercicesCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExercices> pvgListeExercicesCombo(List<clsObjetEnvoiListe> Objets);



        /// <summary>
        /// This operation takes a list of clsComposition and returns one clsComposition.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajComposition",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsComposition pvgMajComposition(List<clsComposition> Objets);


        /// <summary>
        /// This is a list route returning clsComposition.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeComposition",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsComposition> pvgListeComposition(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsComposition.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCompositionCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsComposition> pvgListeCompositionCombo(List<clsObjetEnvoiListe> Objets);



        /// <summary>
        /// This operation takes a list of clsSujets and returns one. clsSujets is also the return
        /// type of two parameterless upload routes further down, so its members shape those replies
        /// as well.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajSujets",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSujets pvgMajSujets(List<clsSujets> Objets);


        /// <summary>
        /// This is the first of five list routes returning clsSujets, all with the
        /// clsObjetEnvoiListe input.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSujets",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSujets> pvgListeSujets(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This is another clsSujets list route, with a reply under pvgListeSujetsComposResult.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSujetsCompos",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSujets> pvgListeSujetsCompos(List<clsObjetEnvoiListe> Objets);



        /// <summary>
        /// This returns clsSujets from the shared request type under the route
        /// pvgChargerDansDataSetEpreuve.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetEpreuve",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSujets> pvgChargerDansDataSetEpreuve(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This has the same types as pvgChargerDansDataSetEpreuve; only the route
        /// pvgChargerDansDataSetEpreuveACorriger differs.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetEpreuveACorriger",
      ResponseFormat = WebMessageFormat.Json,
      BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSujets> pvgChargerDansDataSetEpreuveACorriger(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsSujets.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSujetsCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSujets> pvgListeSujetsCombo(List<clsObjetEnvoiListe> Objets);





        /// <summary>
        /// This operation takes a list of clsSessionexamen and returns one clsSessionexamen.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajSessionexamen",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSessionexamen pvgMajSessionexamen(List<clsSessionexamen> Objets);


        /// <summary>
        /// This is a list route returning clsSessionexamen.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSessionexamen",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSessionexamen> pvgListeSessionexamen(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsSessionexamen.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSessionexamenCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSessionexamen> pvgListeSessionexamenCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsExamen and returns one. pvgMajGenererBulletin below
        /// has the exact same signature.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajExamen",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsExamen pvgMajExamen(List<clsExamen> Objets);


        /// <summary>
        /// This is the first of three clsExamen list routes.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExamen",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExamen> pvgListeExamen(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is another clsExamen list route with the same types as pvgListeExamen; the
        /// attribute is written on two lines but carries the same values.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExamenEncours",
         ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExamen> pvgListeExamenEncours(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This is the Combo route returning clsExamen.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExamenCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExamen> pvgListeExamenCombo(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This takes and returns clsExamen just as pvgMajExamen does. The two differ only in route
        /// and result member name, pvgMajGenererBulletinResult, so clients must not post to one
        /// expecting the other.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajGenererBulletin",
           ResponseFormat = WebMessageFormat.Json, BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsExamen pvgMajGenererBulletin(List<clsExamen> Objets);


        /// <summary>
        /// This operation takes a list of clsExamen_eleve and returns one clsExamen_eleve.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajExamenEleve",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsExamen_eleve pvgMajExamenEleve(List<clsExamen_eleve> Objets);


        /// <summary>
        /// This is a list route returning clsExamen_eleve.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExamenEleve",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExamen_eleve> pvgListeExamenEleve(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsExamen_eleve.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeExamenEleveCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsExamen_eleve> pvgListeExamenEleveCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsSujets_eleves and returns one clsSujets_eleves.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajSujetsEleves",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSujets_eleves pvgMajSujetsEleves(List<clsSujets_eleves> Objets);


        /// <summary>
        /// This is a list route returning clsSujets_eleves.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSujetsEleves",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSujets_eleves> pvgListeSujetsEleves(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsSujets_eleves.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSujetsElevesCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSujets_eleves> pvgListeSujetsElevesCombo(List<clsObjetEnvoiListe> Objets);



        /// <summary>
        /// This operation takes a list of clsQuestions and returns one clsQuestions.
        /// pvgMajQuestionstEMP shares this signature.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajQuestions",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsQuestions pvgMajQuestions(List<clsQuestions> Objets);

        /// <summary>
        /// The route keeps the mixed casing of the method name, so clients must post to
        /// pvgMajQuestionstEMP as written. It uses the same clsQuestions types as pvgMajQuestions.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajQuestionstEMP",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsQuestions pvgMajQuestionstEMP(List<clsQuestions> Objets);


        /// <summary>
        /// This is the first of four clsQuestions list routes, all taking clsObjetEnvoiListe.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeQuestions",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsQuestions> pvgListeQuestions(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is a clsQuestions list route reached at pvgListeQuestionsCompos.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeQuestionsCompos",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsQuestions> pvgListeQuestionsCompos(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is a clsQuestions list route reached at pvgListeQuestionsUnitaire. Even though the
        /// name reads as singular, it still returns a JSON array.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeQuestionsUnitaire",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsQuestions> pvgListeQuestionsUnitaire(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsQuestions.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeQuestionsCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsQuestions> pvgListeQuestionsCombo(List<clsObjetEnvoiListe> Objets);




        /// <summary>
        /// This operation takes a list of clsAchat_sujets and returns one clsAchat_sujets.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajAchatSujets",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsAchat_sujets pvgMajAchatSujets(List<clsAchat_sujets> Objets);


        /// <summary>
        /// This is a list route returning clsAchat_sujets.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeAchatSujets",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAchat_sujets> pvgListeAchatSujets(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsAchat_sujets.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeAchatSujetsCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAchat_sujets> pvgListeAchatSujetsCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsAdministrateurs and returns one clsAdministrateurs.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajAdministrateurs",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsAdministrateurs pvgMajAdministrateurs(List<clsAdministrateurs> Objets);


        /// <summary>
        /// This is a list route returning clsAdministrateurs.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeAdministrateurs",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAdministrateurs> pvgListeAdministrateurs(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsAdministrateurs.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeAdministrateursCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsAdministrateurs> pvgListeAdministrateursCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This returns an array of clsTableaudeBords built from the shared request type.
        /// pvgChargerDansDataSetTableauDeBordEnseignant returns the same DTO, so both replies
        /// change together if clsTableaudeBords changes.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetTableauDeBordAdmine",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTableaudeBords> pvgChargerDansDataSetTableauDeBordAdmine(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This has the same types as the route above, under
        /// pvgChargerDansDataSetTableauDeBordEnseignant.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetTableauDeBordEnseignant",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTableaudeBords> pvgChargerDansDataSetTableauDeBordEnseignant(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This operation takes a list of clsCelpay and returns one clsCelpay.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCelpay",
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCelpay pvgMajCelpay(List<clsCelpay> Objets);


        /// <summary>
        /// This is a list route returning clsCelpay.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCelpay",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCelpay> pvgListeCelpay(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsCelpay.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCelpayCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCelpay> pvgListeCelpayCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsCelpay_transactions and returns one. The DTO is
        /// separate from clsCinetpay_transactions further down, even though the routes look alike.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCelpayTransactions",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCelpay_transactions pvgMajCelpayTransactions(List<clsCelpay_transactions> Objets);


        /// <summary>
        /// This is a list route returning clsCelpay_transactions.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCelpayTransactions",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCelpay_transactions> pvgListeCelpayTransactions(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsCelpay_transactions.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCelpayTransactionsCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCelpay_transactions> pvgListeCelpayTransactionsCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsCinetpay and returns one clsCinetpay.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCinetpay",
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCinetpay pvgMajCinetpay(List<clsCinetpay> Objets);


        /// <summary>
        /// This is a list route returning clsCinetpay.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpay",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay> pvgListeCinetpay(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsCinetpay.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpayCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay> pvgListeCinetpayCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsCinetpay_success and returns one clsCinetpay_success.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCinetpaySuccess",
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCinetpay_success pvgMajCinetpaySuccess(List<clsCinetpay_success> Objets);


        /// <summary>
        /// This is a list route returning clsCinetpay_success.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpaySuccess",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay_success> pvgListeCinetpaySuccess(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsCinetpay_success.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpaySuccessCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay_success> pvgListeCinetpaySuccessCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsCinetpay_transactions and returns one
        /// clsCinetpay_transactions.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajCinetpayTransactions",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsCinetpay_transactions pvgMajCinetpayTransactions(List<clsCinetpay_transactions> Objets);


        /// <summary>
        /// This is a list route returning clsCinetpay_transactions.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpayTransactions",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay_transactions> pvgListeCinetpayTransactions(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsCinetpay_transactions.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeCinetpayTransactionsCombo",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCinetpay_transactions> pvgListeCinetpayTransactionsCombo(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the only operation returning clsCandidats, as an array under
        /// pvgChargerDansDataSetListCandidatsResult.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetListCandidats",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsCandidats> pvgChargerDansDataSetListCandidats(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsDemande and returns one clsDemande.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajDemande",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsDemande pvgMajDemande(List<clsDemande> Objets);


        /// <summary>
        /// This is a list route returning clsDemande.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeDemande",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsDemande> pvgListeDemande(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsDemande.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeDemandeCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsDemande> pvgListeDemandeCombo(List<clsObjetEnvoiListe> Objets);



        /// <summary>
        /// This operation takes a list of clsType_demande and returns one clsType_demande.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTypeDemande",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsType_demande pvgMajTypeDemande(List<clsType_demande> Objets);


        /// <summary>
        /// This is a list route returning clsType_demande.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeDemande",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_demande> pvgListeTypeDemande(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsType_demande.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeDemandeCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_demande> pvgListeTypeDemandeCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsDiplomes and returns one clsDiplomes.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajDiplomes",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsDiplomes pvgMajDiplomes(List<clsDiplomes> Objets);


        /// <summary>
        /// This is a list route returning clsDiplomes.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeDiplomes",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsDiplomes> pvgListeDiplomes(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsDiplomes.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeDiplomesCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsDiplomes> pvgListeDiplomesCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsMention and returns one clsMention.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajMention",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsMention pvgMajMention(List<clsMention> Objets);


        /// <summary>
        /// This is a list route returning clsMention.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeMention",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMention> pvgListeMention(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsMention.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeMentionCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMention> pvgListeMentionCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsMontant and returns one clsMontant.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajMontant",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsMontant pvgMajMontant(List<clsMontant> Objets);


        /// <summary>
        /// This is a list route returning clsMontant.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeMontant",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMontant> pvgListeMontant(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsMontant.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeMontantCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsMontant> pvgListeMontantCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsType_mouvement and returns one. The detail type below
        /// has its own group.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTypeMouvement",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsType_mouvement pvgMajTypeMouvement(List<clsType_mouvement> Objets);


        /// <summary>
        /// This is a list route returning clsType_mouvement.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeMouvement",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_mouvement> pvgListeTypeMouvement(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsType_mouvement.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeMouvementCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_mouvement> pvgListeTypeMouvementCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsType_mouvement_detail and returns one
        /// clsType_mouvement_detail.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTypeMouvementDetail",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsType_mouvement_detail pvgMajTypeMouvementDetail(List<clsType_mouvement_detail> Objets);


        /// <summary>
        /// This is a list route returning clsType_mouvement_detail.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeMouvementDetail",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_mouvement_detail> pvgListeTypeMouvementDetail(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsType_mouvement_detail.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeMouvementDetailCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsType_mouvement_detail> pvgListeTypeMouvementDetailCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsTemoignage and returns one clsTemoignage.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTemoignage",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsTemoignage pvgMajTemoignage(List<clsTemoignage> Objets);


        /// <summary>
        /// This is a list route returning clsTemoignage.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTemoignage",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTemoignage> pvgListeTemoignage(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsTemoignage.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTemoignageCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTemoignage> pvgListeTemoignageCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsSuggestion and returns one clsSuggestion.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajSuggestion",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSuggestion pvgMajSuggestion(List<clsSuggestion> Objets);


        /// <summary>
        /// This is a list route returning clsSuggestion.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSuggestion",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSuggestion> pvgListeSuggestion(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsSuggestion.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSuggestionCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSuggestion> pvgListeSuggestionCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsNotification and returns one clsNotification.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajNotification",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsNotification pvgMajNotification(List<clsNotification> Objets);


        /// <summary>
        /// This is a list route returning clsNotification.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeNotification",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsNotification> pvgListeNotification(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsNotification.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeNotificationCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsNotification> pvgListeNotificationCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsPanier and returns one clsPanier.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajPanier",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsPanier pvgMajPanier(List<clsPanier> Objets);


        /// <summary>
        /// This is a list route returning clsPanier.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePanier",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPanier> pvgListePanier(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsPanier.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePanierCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsPanier> pvgListePanierCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsStatutparent and returns one clsStatutparent.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajStatutParent",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsStatutparent pvgMajStatutParent(List<clsStatutparent> Objets);


        /// <summary>
        /// This is a list route returning clsStatutparent.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeStatutParent",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsStatutparent> pvgListeStatutParent(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsStatutparent.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeStatutParentCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsStatutparent> pvgListeStatutParentCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsGenre and returns one clsGenre.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajGenre",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsGenre pvgMajGenre(List<clsGenre> Objets);


        /// <summary>
        /// This is a list route returning clsGenre.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeGenre",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsGenre> pvgListeGenre(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsGenre.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeGenreCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsGenre> pvgListeGenreCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This is the only operation returning clsTypequestion; this contract has no Maj or plain
        /// Liste route for that type.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeQuestionCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTypequestion> pvgListeTypeQuestionCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This is the only operation returning clsTypeutilisateur, as an array from the shared
        /// request type.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTypeUtilisateurCombo",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTypeutilisateur> pvgListeTypeUtilisateurCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsQuestionspropositionreponse and returns one. The route
        /// name PropositionReponse is shorter than the DTO name.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajPropositionReponse",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsQuestionspropositionreponse pvgMajPropositionReponse(List<clsQuestionspropositionreponse> Objets);


        /// <summary>
        /// This is a list route returning clsQuestionspropositionreponse.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePropositionReponse",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsQuestionspropositionreponse> pvgListePropositionReponse(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsQuestionspropositionreponse.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListePropositionReponseCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsQuestionspropositionreponse> pvgListePropositionReponseCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsQuestions_reponses and returns one. The same DTO is
        /// also returned by the parameterless pvgUPloadFile3.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajReponse",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsQuestions_reponses pvgMajReponse(List<clsQuestions_reponses> Objets);


        /// <summary>
        /// This is a list route returning clsQuestions_reponses.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeReponse",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsQuestions_reponses> pvgListeReponse(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsQuestions_reponses.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeReponseCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsQuestions_reponses> pvgListeReponseCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsQuestions_reponsesDetail, a different DTO from
        /// clsQuestions_reponses, and returns one.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajReponseAvecDetail",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsQuestions_reponsesDetail pvgMajReponseAvecDetail(List<clsQuestions_reponsesDetail> Objets);


        /// <summary>
        /// This operation declares no parameters, so the wrapped JSON formatter binds nothing from
        /// the request body to arguments, even though RequestFormat says Json. Adding a parameter
        /// later would make the request shape part of the contract, and existing callers would then
        /// need an Objets-style member. The reply is one clsQuestions_reponses.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgUPloadFile3",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsQuestions_reponses pvgUPloadFile3();

        /// <summary>
        /// This is also parameterless, like pvgUPloadFile3, and returns one clsSujets wrapped under
        /// pvgUPloadFileDocResult.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgUPloadFileDoc",
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSujets pvgUPloadFileDoc();


        /// <summary>
        /// This is parameterless and returns clsSujets like pvgUPloadFileDoc. The route is spelled
        /// DoCorrection exactly as the method name.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgUPloadFileDoCorrection",
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSujets pvgUPloadFileDoCorrection();


        /// <summary>
        /// This operation takes a list of clsQuestionspropositionreponseeleve and returns one. The
        /// route calls it ReponseDetail, while pvgMajReponseAvecDetail above uses a different DTO.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajReponseDetail",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsQuestionspropositionreponseeleve pvgMajReponseDetail(List<clsQuestionspropositionreponseeleve> Objets);


        /// <summary>
        /// This is a list route returning clsQuestionspropositionreponseeleve.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeReponseDetail",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsQuestionspropositionreponseeleve> pvgListeReponseDetail(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsQuestionspropositionreponseeleve.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeReponseDetailCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsQuestionspropositionreponseeleve> pvgListeReponseDetailCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsSujetsreponse and returns one. The two parameterless
        /// upload routes below return the same type.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajSujetReponse",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSujetsreponse pvgMajSujetReponse(List<clsSujetsreponse> Objets);


        /// <summary>
        /// This is a list route returning clsSujetsreponse.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSujetReponse",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSujetsreponse> pvgListeSujetReponse(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsSujetsreponse.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeSujetReponseCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsSujetsreponse> pvgListeSujetReponseCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation is parameterless, so no request body data reaches it through binding, and
        /// it returns one clsSujetsreponse.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgUPloadFileSujetReponseDoc",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSujetsreponse pvgUPloadFileSujetReponseDoc();

        /// <summary>
        /// This has the same parameterless shape and return type as pvgUPloadFileSujetReponseDoc;
        /// only the route differs.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgUPloadFileSujetReponseCorrectionDoc",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsSujetsreponse pvgUPloadFileSujetReponseCorrectionDoc();


        /// <summary>
        /// This route has no Maj or Liste prefix. It takes a list of clsMouvement and returns one
        /// clsMouvement under pvgMouvementResult.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMouvement",
         ResponseFormat = WebMessageFormat.Json,
         BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsMouvement pvgMouvement(List<clsMouvement> Objets);


        /// <summary>
        /// Unlike the other ChargerDansDataSet routes, this one takes a list of clsMouvement rather
        /// than clsObjetEnvoiListe, and it returns a single clsMouvement instead of a list. So the
        /// items in its Objets array are deserialized with clsMouvement members.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetSoldeCompte",
         ResponseFormat = WebMessageFormat.Json,BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsMouvement pvgChargerDansDataSetSoldeCompte(List<clsMouvement> Objets);

        /// <summary>
        /// This operation takes a list of clsTest and returns one clsTest. clsTesteleve,
        /// clsTestquestion and their relatives have their own groups below.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTest",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsTest pvgMajTest(List<clsTest> Objets);


        /// <summary>
        /// This is a list route returning clsTest.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTest",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTest> pvgListeTest(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This returns clsTest items even though its route reads TestEleveCompo. The clsTesteleve
        /// type is served by pvgListeTestEleve instead.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTestEleveCompo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTest> pvgListeTestEleveCompo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This is the Combo route returning clsTest.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTestCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTest> pvgListeTestCombo(List<clsObjetEnvoiListe> Objets);



        /// <summary>
        /// This operation takes a list of clsTesteleve and returns one clsTesteleve.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTestEleve",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsTesteleve pvgMajTestEleve(List<clsTesteleve> Objets);


        /// <summary>
        /// This is a list route returning clsTesteleve.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTestEleve",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTesteleve> pvgListeTestEleve(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is the Combo route returning clsTesteleve.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTestEleveCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTesteleve> pvgListeTestEleveCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsTestquestion and returns one.
        /// pvgMajTestQuestionAvecOptionReponse has the identical signature.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTestQuestion",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsTestquestion pvgMajTestQuestion(List<clsTestquestion> Objets);

        /// <summary>
        /// This has the same types as pvgMajTestQuestion; only the route and the result member name
        /// pvgMajTestQuestionAvecOptionReponseResult differ.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTestQuestionAvecOptionReponse",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsTestquestion pvgMajTestQuestionAvecOptionReponse(List<clsTestquestion> Objets);


        /// <summary>
        /// This is the first of five list routes returning clsTestquestion, all taking
        /// clsObjetEnvoiListe.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTestQuestion",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTestquestion> pvgListeTestQuestion(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is a clsTestquestion list route reached at pvgListeTestQuestionAvecReponse.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTestQuestionAvecReponse",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTestquestion> pvgListeTestQuestionAvecReponse(List<clsObjetEnvoiListe> Objets);

        /// <summary>
        /// This is a clsTestquestion list route whose BodyStyle line is indented differently from
        /// its neighbours; the value is still Wrapped.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTestQuestionAvecReponsePourCompos",
           ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTestquestion> pvgListeTestQuestionAvecReponsePourCompos(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This is the Combo route returning clsTestquestion.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTestQuestionCombo",
           ResponseFormat = WebMessageFormat.Json,
           BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTestquestion> pvgListeTestQuestionCombo(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This is the fifth clsTestquestion list route, reached at
        /// pvgChargerDansDataSetPourComboQuestionPrincipale.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgChargerDansDataSetPourComboQuestionPrincipale",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTestquestion> pvgChargerDansDataSetPourComboQuestionPrincipale(List<clsObjetEnvoiListe> Objets);



        /// <summary>
        /// This operation takes a list of clsTestquestionreponse and returns one
        /// clsTestquestionreponse.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTestQuestionReponse",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsTestquestionreponse pvgMajTestQuestionReponse(List<clsTestquestionreponse> Objets);


        /// <summary>
        /// This returns clsTestquestionreponse items even though its route starts with
        /// pvgListeTestQuestion, so its reply differs in shape from the clsTestquestion routes
        /// above.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgListeTestQuestionAvecPropositionReponseListe",
          ResponseFormat = WebMessageFormat.Json,
          BodyStyle = WebMessageBodyStyle.Wrapped)]
        List<clsTestquestionreponse> pvgListeTestQuestionAvecPropositionReponseListe(List<clsObjetEnvoiListe> Objets);


        /// <summary>
        /// This operation takes a list of clsTestquestionreponseeleve and returns one. It is the
        /// last operation in the contract, and any new operation added after it must keep a unique
        /// name and a unique route.
        /// </summary>
        [OperationContract, WebInvoke(Method = "POST", RequestFormat = WebMessageFormat.Json, UriTemplate = "pvgMajTestQuestionReponseEleve",
            ResponseFormat = WebMessageFormat.Json,
            BodyStyle = WebMessageBodyStyle.Wrapped)]
        clsTestquestionreponseeleve pvgMajTestQuestionReponseEleve(List<clsTestquestionreponseeleve> Objets);


    }
}
