namespace TelnoVex.BOJ
{
    /// <summary>
    ///   Objet transmis a la couche metier : cle de cryptage, utilisateur et parametres d'une lecture.
    /// </summary>
    public class clsObjetEnvoi
    {
        public string OE_D { get; set; }
        public string OE_X { get; set; }
        public string[] OE_PARAM { get; set; }

        /// <summary>Parametre vppIndex de OE_PARAM, ou null s'il n'a pas ete transmis.</summary>
        public string pvgParametre(int vppIndex)
        {
            return OE_PARAM != null && OE_PARAM.Length > vppIndex ? OE_PARAM[vppIndex] : null;
        }
    }
}
