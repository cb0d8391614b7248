/*
 * Returns the exam sessions for a combo box, as code and label pairs, for every request in the
 * incoming list. Two app settings are first copied onto the class's clsDonnee. Then every request
 * is checked before the database is touched. After that one transaction is opened,
 * clsSessionexamenWSBLL is asked for a DataSet per request, and all rows are flattened into a
 * single list. Each entry carries its own clsResultat, so callers judge success or failure per
 * entry and not from the list itself.
 */
using System;
using System.Collections.Generic;
using System.ServiceModel;
using System.Threading;

using System.Data;
using System.Data.SqlClient;
using System.ServiceModel.Web;
using System.Globalization;
using TelnoVex.BOJ;
using TelnoVex.DTO;
using TelnoVex.DTO.Common;
using TelnoVex.WSTOOLS;
using TelnoVex.WSBLL;
using System.Configuration;
using Newtonsoft.Json;
using clsSessionexamen = TelnoVex.DTO.clsSessionexamen;

namespace TelnoVex.WCF
{
    public partial class CalnoNiaServices : ICalnoNiaServices
    {
        /// <summary>
        /// Objets must not be null, because the first loop iterates it outside the try. An empty
        /// list skips both loops and returns an empty list, after a transaction has still been
        /// opened and closed.
        /// </summary>
        public List<clsSessionexamen> pvgListeSessionexamenCombo(List<clsObjetEnvoiListe> Objets)
        {
            clsObjetRetour clsObjetRetour = new clsObjetRetour();
            clsObjetEnvoi clsObjetEnvoi = new clsObjetEnvoi();

            clsObjetEnvoi.OE_D = ConfigurationManager.AppSettings["OE_D"];
            clsObjetEnvoi.OE_X = ConfigurationManager.AppSettings["OE_X"];
            // The data layer sees these settings only through clsDonnee. The clsObjetEnvoi built
            // here is replaced for each request inside the loop.
            clsDonnee.vogCleCryptage = clsObjetEnvoi.OE_D;
            clsDonnee.vogUtilisateur = clsObjetEnvoi.OE_X;


            List<clsSessionexamen> Liste = new List<clsSessionexamen>();

            CultureInfo ci = new CultureInfo("fr-FR");
            // The culture stays set on the current thread after the method returns, so it also
            // governs later formatting on that thread.
            Thread.CurrentThread.CurrentCulture = ci;

            // Every request is validated before the transaction opens. The first one lacking
            // clsObjetEnvoi or TYPEOPERATION ends the call with a single GNE0001 entry, and no
            // data is read.
            foreach (clsObjetEnvoiListe cle in Objets)
            {
                if (cle.clsObjetEnvoi == null)
                {
                    clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                    _clsSessionexamen.clsResultat = new clsResultat();
                    _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                    _clsSessionexamen.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! clsObjetEnvoi";
                    Liste.Add(_clsSessionexamen);
                    return Liste;
                }
                if (string.IsNullOrEmpty(cle.clsObjetEnvoi.TYPEOPERATION))
                {
                    clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                    _clsSessionexamen.clsResultat = new clsResultat();
                    _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "GNE0001";
                    _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                    _clsSessionexamen.clsResultat.SL_MESSAGE = "Saisie obligatoire !!! TYPEOPERATION";
                    Liste.Add(_clsSessionexamen);
                    return Liste;
                }

            }
            try
            {
                clsDonnee.pvgDemarrerTransaction();
                foreach (clsObjetEnvoiListe se in Objets)
                {
                    // A fresh envoi per request carries only OE_PARAM, so one request's parameters
                    // cannot reach the next call.
                    clsObjetEnvoi = new clsObjetEnvoi();
                    clsSessionexamenWSBLL clsSessionexamenWSBLL = new clsSessionexamenWSBLL();
                    clsObjetEnvoi.OE_PARAM = se.OE_PARAM;
                    
                    // The branches below read OR_BOOLEEN and OR_DATASET back from clsObjetRetour.
                    // A DataSet with no table makes Tables[0] throw, and the generic catch turns
                    // that into a FALSE entry.
                    clsObjetRetour.SetValue(true, clsSessionexamenWSBLL.pvgChargerDansDataSetPourCombo(clsDonnee, clsObjetEnvoi), "Opération effectuée avec succès !!!");
                    if (clsObjetRetour.OR_BOOLEEN)
                    {
                        if (clsObjetRetour.OR_DATASET.Tables[0].Rows.Count > 0)
                        {

                            // Rows from all requests go into the same list. For example, two
                            // requests returning 3 rows and 0 rows give 3 SUCCESS entries followed
                            // by one GNE0280 entry. A DBNull column becomes an empty string
                            // through ToString.
                            foreach (DataRow dataRow in clsObjetRetour.OR_DATASET.Tables[0].Rows)
                            {
                                clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                                _clsSessionexamen.clsResultat = new clsResultat();
                                _clsSessionexamen.se_codessission = dataRow["se_codessission"].ToString();
                                _clsSessionexamen.se_libellessession = dataRow["se_libellessession"].ToString();
                                _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "SUCCESS";
                                _clsSessionexamen.clsResultat.SL_RESULTAT = "TRUE";
                                _clsSessionexamen.clsResultat.SL_MESSAGE = "Opération effectuée avec succès !!!";
                                Liste.Add(_clsSessionexamen);
                            }
                        }
                        else
                        {
                            clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                            _clsSessionexamen.clsResultat = new clsResultat();
                            _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "GNE0280";
                            _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                            _clsSessionexamen.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                            Liste.Add(_clsSessionexamen);
                        }
                    }
                    else
                    {
                        clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                        _clsSessionexamen.clsResultat = new clsResultat();
                        _clsSessionexamen.clsResultat.SL_CODEMESSAGE = "GNE0280";
                        _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                        _clsSessionexamen.clsResultat.SL_MESSAGE = "Aucun élément trouvé !!!";
                        Liste.Add(_clsSessionexamen);
                    }
                }
            }

            catch (SqlException sqlex)
            {
                // An exception stops the remaining requests. Entries already added are kept, and
                // this FALSE entry, which has no SL_CODEMESSAGE, is appended after them.
                clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                _clsSessionexamen.clsResultat = new clsResultat();
                _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                _clsSessionexamen.clsResultat.SL_MESSAGE = sqlex.Message;
                Liste.Add(_clsSessionexamen);
            }
            catch (Exception ex)
            {
                clsSessionexamen _clsSessionexamen = new clsSessionexamen();
                _clsSessionexamen.clsResultat = new clsResultat();
                _clsSessionexamen.clsResultat.SL_RESULTAT = "FALSE";
                _clsSessionexamen.clsResultat.SL_MESSAGE = ex.Message;
                Liste.Add(_clsSessionexamen);
            }
            finally
            {
                // The argument is the negation of the flag left by the last SetValue, since
                // neither catch touches clsObjetRetour. If the failure came before any SetValue,
                // the argument depends on a new clsObjetRetour's flag.
                clsDonnee.pvgTerminerTransaction(!clsObjetRetour.OR_BOOLEEN);
                
            }
            
            return Liste;
        }

    }
}
