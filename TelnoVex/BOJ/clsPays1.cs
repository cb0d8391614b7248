/*
 * A country entry with a code, name, ISO code, currency and a top_actif flag string.
 */
namespace TelnoVex.BOJ
{
    public class clsPays1
    {
        public string id_pays1 { get; set; }
        public string code_pays1 { get; set; }
        public string nom_pays1 { get; set; }
        public string top_actif { get; set; }
        public string code_iso { get; set; }
        public string devise_monetaire { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
