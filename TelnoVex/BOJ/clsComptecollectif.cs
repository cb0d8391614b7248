/*
 * Holds a collective account's code, label and number, attached to one établissement through
 * ET_CODEETABLISSEMENT.
 */
namespace TelnoVex.BOJ
{
    public class clsComptecollectif
    {
        public string CL_CODECOMPTECOLLECTIF { get; set; }
        public string ET_CODEETABLISSEMENT { get; set; }
        public string CL_LIBELLECOMPTECOLLECTIF { get; set; }
        public string CL_NUMEROCOMPTECOLLECTIF { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
