/*
 * Holds an antenne's codes, label, contact details and dates. AN_CODEANTENNE, AG_CODEAGENT and
 * ET_CODEETABLISSEMENT tie it to an agent and an établissement record.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsAntenne
    {
        public string AN_CODEANTENNE { get; set; }
        public string AG_CODEAGENT { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string AN_LIBELLEANTENNE { get; set; }
        public string AN_CONTACT { get; set; }
        public string AN_EMAIL { get; set; }
        public string AN_MOTDEPASSEEMAIL { get; set; }
        public string AN_ADRESSEGEOGRAPHIQUE { get; set; }
        /// <summary>
        /// Both dates are non-nullable, so an unset value reads as DateTime.MinValue rather than
        /// null.
        /// </summary>
        public DateTime AN_DATECREATION { get; set; }
        public DateTime AN_DATESAISIE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
