using System.Web;

namespace TelnoVex.WCF
{
    /// <summary>
    ///   Fichier et champs du formulaire multipart/form-data recus par les operations pvgUPloadFile* :
    ///   remplis par clsLectureFormulaire avant l'appel de l'operation.
    ///   Chaque champ est la liste des valeurs du champ de meme nom, ou null s'il n'a pas ete envoye.
    /// </summary>
    public static class clsDeclaration
    {
        public static HttpPostedFileBase DOCUMENT_FICHIER;
        public static string[] NomRe_media;
        public static string[] id_qr;
        public static string[] Re_Idreponse;
        public static string[] id_sujet;
        public static string[] id_utilisateur;
        public static string[] id_utilisateurCorrecteur;
        public static string[] Re_date;
        public static string[] Re_Note;
        public static string[] id_mention;
    }
}
