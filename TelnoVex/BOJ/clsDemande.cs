/*
 * Records a user's request: its date, its type (id_type_demande, matching clsType_demande) and the
 * free text libelle_demande.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsDemande
    {
        public string id_demande { get; set; }
        public DateTime date_demande { get; set; }
        public string id_utilisateur { get; set; }
        public string id_type_demande { get; set; }
        public string libelle_demande { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
