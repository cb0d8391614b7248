using System.Data;

namespace TelnoVex.BOJ
{
    /// <summary>
    ///   Retour d'une methode de la couche metier : un booleen de reussite, et un DataSet ou une chaine.
    /// </summary>
    public class clsObjetRetour
    {
        public bool OR_BOOLEEN { get; set; }
        public DataSet OR_DATASET { get; set; }
        public string OR_STRING { get; set; }
        public string OR_MESSAGE { get; set; }

        public void SetValue(bool vppBooleen, DataSet vppDataSet, string vppMessage)
        {
            OR_BOOLEEN = vppBooleen;
            OR_DATASET = vppDataSet;
            OR_MESSAGE = vppMessage;
        }

        public void SetValue(bool vppBooleen, string vppChaine, string vppMessage)
        {
            OR_BOOLEEN = vppBooleen;
            OR_STRING = vppChaine;
            OR_MESSAGE = vppMessage;
        }
    }
}
