/*
 * Holds an account's code, label and number. CL_CODECOMPTECOLLECTIF links it to a
 * clsComptecollectif record.
 */
namespace TelnoVex.BOJ
{
    public class clsCompte
    {
        public string CO_CODECOMPTE { get; set; }
        public string CL_CODECOMPTECOLLECTIF { get; set; }
        public string CO_LIBELLECOMPTE { get; set; }
        public string CO_NUMEROCOMPTE { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
