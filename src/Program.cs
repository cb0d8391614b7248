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
    ///   Heberge les services REST/JSON a l'adresse donnee par App.config
    ///   (AdresseCalnoNiaServices), jusqu'a l'arret du programme.
    /// </summary>
    public static class Program
    {
        public static WebServiceHost pvgOuvrirServices()
        {
            WebServiceHost vloHote = new WebServiceHost(typeof(CalnoNiaServices), new Uri(ConfigurationManager.AppSettings["AdresseCalnoNiaServices"]));
            clsLectureFormulaire vloLectureFormulaire = new clsLectureFormulaire();
            WebHttpBinding vloLiaison = new WebHttpBinding { ContentTypeMapper = vloLectureFormulaire, MaxReceivedMessageSize = int.MaxValue };
            ServiceEndpoint vloPoint = vloHote.AddServiceEndpoint(typeof(ICalnoNiaServices), vloLiaison, "");
            vloPoint.Behaviors.Add(vloLectureFormulaire);
            vloHote.Open();
            return vloHote;
        }

        public static void Main()
        {
            WebServiceHost vloHote = pvgOuvrirServices();
            Console.WriteLine("CalnoNiaServices : " + ConfigurationManager.AppSettings["AdresseCalnoNiaServices"]);
            Thread.Sleep(Timeout.Infinite);
            vloHote.Close();
        }
    }
}
