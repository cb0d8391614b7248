/*
 * A user's answer to a sujet. It holds a media string, the correcting user, a date, a note as a
 * string and a mention id matching clsMention.
 */
using System;

namespace TelnoVex.BOJ
{
    public class clsSujetsreponse
    {
        public string Re_Idreponse { get; set; }
        public string id_sujet { get; set; }
        public string id_utilisateur { get; set; }
        public string Re_media { get; set; }
        public string id_utilisateurCorrecteur { get; set; }
        public DateTime Re_date { get; set; }
        public string Re_Note { get; set; }
        public string id_mention { get; set; }
        public string TYPEOPERATION { get; set; }
    }
}
