/*
 * Starts two WCF web hosts at addresses read from App.config, prints those addresses, and blocks
 * so both keep serving until the process stops. Only the first host gets a hand-built endpoint,
 * whose binding and behaviour send multipart uploads through clsLectureFormulaire.
 */
using System;
using System.Configuration;
using System.ServiceModel;
using System.ServiceModel.Description;
using System.ServiceModel.Web;
using System.Threading;
using TelnoVex.WCF.Utilities;

namespace TelnoVex.WCF
{
    /// <summary>
    ///   Heberge les services REST/JSON aux adresses donnees par App.config
    ///   (AdresseCalnoNiaServices, AdresseCalnoNiaEditionServices), jusqu'a l'arret du programme.
    /// </summary>
    public static class Program
    {
        public static WebServiceHost[] pvgOuvrirServices()
        {
            WebServiceHost vloHote = new WebServiceHost(typeof(CalnoNiaServices), new Uri(ConfigurationManager.AppSettings["AdresseCalnoNiaServices"]));
            clsLectureFormulaire vloLectureFormulaire = new clsLectureFormulaire();
            // One clsLectureFormulaire instance acts as the content-type mapper, so multipart
            // bodies arrive raw. It also acts as the endpoint behaviour, so it can parse them.
            // int.MaxValue lifts the size limit for uploads.
            WebHttpBinding vloLiaison = new WebHttpBinding { ContentTypeMapper = vloLectureFormulaire, MaxReceivedMessageSize = int.MaxValue };
            ServiceEndpoint vloPoint = vloHote.AddServiceEndpoint(typeof(ICalnoNiaServices), vloLiaison, "");
            vloPoint.Behaviors.Add(vloLectureFormulaire);
            // The behaviour must be added before Open, because endpoint behaviours are applied
            // when the host opens.
            vloHote.Open();

            // No endpoint is added here, so WebServiceHost creates its default one with the
            // standard binding and size limits.
            WebServiceHost vloHoteEditions = new WebServiceHost(typeof(CalnoNiaEditionServices), new Uri(ConfigurationManager.AppSettings["AdresseCalnoNiaEditionServices"]));
            vloHoteEditions.Open();
            return new WebServiceHost[] { vloHote, vloHoteEditions };
        }

        public static void Main()
        {
            WebServiceHost[] vloHotes = pvgOuvrirServices();
            Console.WriteLine("CalnoNiaServices : " + ConfigurationManager.AppSettings["AdresseCalnoNiaServices"]);
            Console.WriteLine("CalnoNiaEditionServices : " + ConfigurationManager.AppSettings["AdresseCalnoNiaEditionServices"]);
            // Blocks forever; the hosts keep handling requests on their own threads.
            Thread.Sleep(Timeout.Infinite);
            foreach (WebServiceHost vloHote in vloHotes) vloHote.Close();
        }
    }
}
