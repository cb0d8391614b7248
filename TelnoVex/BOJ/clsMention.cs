/*
 * Pairs an integer note with a mention label and a top_actif flag string.
 */
namespace TelnoVex.BOJ
{
    public class clsMention
    {
        public string id_mention { get; set; }
        public int note { get; set; }
        public string libelle { get; set; }
        public string top_actif { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
