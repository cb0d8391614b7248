/*
 * Lookup entry pairing a gender code with its label.
 */
namespace TelnoVex.BOJ
{
    public class clsGenre
    {
        public string CodeGenre { get; set; }
        public string LibelleGenre { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
