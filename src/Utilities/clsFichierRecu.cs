using System.Web;

namespace TelnoVex.WCF.Utilities
{
    /// <summary>Fichier recu dans un formulaire multipart/form-data, enregistre dans le dossier des documents.</summary>
    public class clsFichierRecu : HttpPostedFileBase
    {
        private readonly string _nomFichier;

        public clsFichierRecu(string vppNomFichier)
        {
            _nomFichier = vppNomFichier;
        }

        public override string FileName => _nomFichier;
    }
}
