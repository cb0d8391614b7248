/*
 * Applies a batch of exam session updates in one transaction and reports a single outcome. Every
 * entry is validated first, against rules that depend on its TYPEOPERATION, and the first failing
 * entry returns a GNE0001 result before the database is touched. Valid entries are then copied one
 * by one into the business object and passed to clsSessionexamenWSBLL.pvgMiseajour, inside a
 * transaction on the class's clsDonnee. Outcomes accumulate in a list, and only the last one is
 * returned.
 */
using System;
using System.Collections.Generic;
using System.Web;
using System.Data.SqlClient;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSTOOLS;
using TelnoVex.WSBLL;
using System.Configuration;
using Newtonsoft.Json;
using System.Globalization;
using System.Threading;
using clsSessionexamen = TelnoVex.DTO.clsSessionexamen;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Objets must not be null, as the validation loop iterates it outside the try. An empty
        /// list passes validation, appends nothing, and returns the GNE0001 result naming Objets.
        /// </summary>
        public clsSessionexamen pvgMajSessionexamen(List<clsSessionexamen> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;

            List<clsSessionexamen> Liste = new List<clsSessionexamen>();

            CultureInfo ci = new CultureInfo("fr-FR");
            Thread.CurrentThread.CurrentCulture = ci;

            foreach (clsSessionexamen se in Objets)
            {
                if (se.clsObjetEnvoi == null)
                {
                    clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                    _clsSessionexamen.clsResultat = new clsResultat();
                    _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                    _clsSessionexamen.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(_clsSessionexamen);
                    // Liste is still empty here, so index 0 is the entry just added.
                    return Liste[0];
                }
                if (string.IsNullOrEmpty(se.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                    _clsSessionexamen.clsResultat = new clsResultat();
                    _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                    _clsSessionexamen.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(_clsSessionexamen);
                    return Liste[0];
                }
                // The required fields depend on TYPEOPERATION. "1" needs se_codessission, se_actif
                // and se_libellessession. "0" needs se_actif and se_libellessession. "2" needs
                // only se_codessission, and any other value needs none of the three. For example,
                // an entry with "2" and an empty se_libellessession passes.
                if (string.IsNullOrEmpty(se.se_codessission) && (se.clsObjetEnvoi.TYPEOPERATION == "1" || se.clsObjetEnvoi.TYPEOPERATION == "2"))
                {
                    clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                    _clsSessionexamen.clsResultat = new clsResultat();
                    _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                    _clsSessionexamen.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! se_codessission";
                    Liste.Add(_clsSessionexamen);
                    return Liste[0];
                }
                if (string.IsNullOrEmpty(se.se_actif) && (se.clsObjetEnvoi.TYPEOPERATION == "0" || se.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                    _clsSessionexamen.clsResultat = new clsResultat();
                    _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                    _clsSessionexamen.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! se_actif ou top_secondaire ou top_superieur";
                    Liste.Add(_clsSessionexamen);
                    return Liste[0];
                }
                if (string.IsNullOrEmpty(se.se_libellessession) && (se.clsObjetEnvoi.TYPEOPERATION == "0" || se.clsObjetEnvoi.TYPEOPERATION == "1"))
                {
                    clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                    _clsSessionexamen.clsResultat = new clsResultat();
                    _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                    _clsSessionexamen.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! se_libellessession ";
                    Liste.Add(_clsSessionexamen);
                    return Liste[0];
                }
            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();

                foreach (clsSessionexamen se in Objets)
                {
                    // The envoi passed to pvgMiseajour is new and empty; the key and user settings
                    // reach it only through clsDonnee.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsSessionexamenWSBLL clsSessionexamenWSBLL = new clsSessionexamenWSBLL();
                    // Where clsSessionexamen is written as a type below, it still means the DTO
                    // alias, because type-name lookup ignores this local of the same name.
                    TelnoVex.BOJ.clsSessionexamen clsSessionexamen = new TelnoVex.BOJ.clsSessionexamen();
                    clsSessionexamen.se_codessission = se.se_codessission;
                    clsSessionexamen.se_actif = se.se_actif;
                    clsSessionexamen.se_libellessession = se.se_libellessession;

                    // TYPEOPERATION is carried on the business object itself, not on the envoi.
                    clsSessionexamen.TYPEOPERATION = se.clsObjetEnvoi.TYPEOPERATION;

                    clsObjetRetour.SetValue(true, clsSessionexamenWSBLL.pvgMiseajour(clsDonnee, clsSessionexamen, clsObjetEnvoi), "Opération effectuée avec succès !!!");

                    // When the flag is false no entry is added, so that update leaves no result of
                    // its own.
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                        _clsSessionexamen.clsResultat = new clsResultat();
                        _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                        _clsSessionexamen.clsResultat.SL_RESULTAT = "TRUE";
                        _clsSessionexamen.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                        Liste.Add(_clsSessionexamen);
                    }
                }
            }
            catch (SqlException sqlex)
            {
                // Replacing clsObjetRetour means the finally reads the flag of this new instance,
                // not that of the update that failed. The error entry is appended last, so it is
                // the result the caller receives.
                clsObjetRetour = new clsObjetRetour();
                clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                _clsSessionexamen.clsResultat = new clsResultat();
                _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                _clsSessionexamen.clsResultat.SL_MESSAGE = sqlex.Message;
                Liste.Add(_clsSessionexamen);
            }
            catch (Exception ex)
            {
                clsObjetRetour = new clsObjetRetour();
                clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                _clsSessionexamen.clsResultat = new clsResultat();
                _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                _clsSessionexamen.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(_clsSessionexamen);
            }
            finally
            {
                // Before any exception, the argument is the negation of the last SetValue's flag.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);

            }

            // Only the last appended result is returned. For example, three successful updates
            // return the third SUCCESS entry. When nothing was appended, the GNE0001 result naming
            // Objets comes back instead.
            return Liste.Count > 0 ? Liste[Liste.Count - 1] : new clsSessionexamen { clsResultat = new clsResultat { SL_CODEMESSAGE = "GNE0001", SL_RESULTAT = "FALSE", SL_MESSAGE = "Saisie obligatoire !!! Objets" } };
        }
    }
}
