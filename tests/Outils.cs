using System;
using System.Collections.Generic;
using TelnoVex.DTO.Common;
using TelnoVex.WCF;
using Xunit;
using Envoi = TelnoVex.DTO.Common.Envoi;

namespace TelnoVex.Tests
{
    /// <summary>Appels des services tels qu'un client les fait : une liste d'objets et un type d'operation.</summary>
    public static class Outils
    {
        public static CalnoNiaServices Services => new CalnoNiaServices();

        public static Envoi.clsObjetEnvoi Op(string vppTypeOperation) => new Envoi.clsObjetEnvoi { TYPEOPERATION = vppTypeOperation };

        /// <summary>La reponse dit que l'operation a reussi ; sinon le test echoue avec le message du service.</summary>
        public static void Reussi(clsResultat vppResultat) => Assert.True(vppResultat.SL_RESULTAT == "TRUE", vppResultat.SL_MESSAGE);

        public static List<T> Un<T>(T vppObjet) => new List<T> { vppObjet };

        public static List<clsObjetEnvoiListe> Parametres(params string[] vppParametres) =>
            Un(new clsObjetEnvoiListe { clsObjetEnvoi = Op("0"), OE_PARAM = vppParametres });

        /// <summary>Libelle unique, pour retrouver dans une liste la ligne qu'un test vient d'ecrire.</summary>
        public static string Unique(string vppPrefixe) => vppPrefixe + " " + Guid.NewGuid().ToString("N").Substring(0, 10);

        public static string Aujourdhui => DateTime.Today.ToString("dd/MM/yyyy");
    }
}
