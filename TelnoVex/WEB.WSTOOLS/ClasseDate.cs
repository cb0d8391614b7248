using System;
using System.Globalization;

namespace WEB.WSTOOLS.clsDate
{
    public static class ClasseDate
    {
        /// <summary>Met une date lue en base au format jj/mm/aaaa ; renvoie "" pour une valeur vide.</summary>
        public static string pvgFormaterDate(string vppDate)
        {
            DateTime vloDate;
            if (string.IsNullOrEmpty(vppDate)) return "";
            if (DateTime.TryParse(vppDate, CultureInfo.CurrentCulture, DateTimeStyles.None, out vloDate)
                || DateTime.TryParse(vppDate, CultureInfo.InvariantCulture, DateTimeStyles.None, out vloDate))
                return vloDate.ToString("dd/MM/yyyy");
            return vppDate;
        }

        /// <summary>Date jj/mm/aaaa d'une demande, ou null si elle n'est pas donnee.</summary>
        public static object pvgLireDate(string vppDate)
        {
            if (string.IsNullOrEmpty(vppDate)) return null;
            return DateTime.Parse(vppDate, new CultureInfo("fr-FR"));
        }
    }
}
