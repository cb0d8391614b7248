/*
 * An exam session with a code, a label and an active flag se_actif, all held as strings.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsSessionexamen
    {
        public string se_codessission { get; set; }
        public string se_actif { get; set; }
        public string se_libellessession { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
