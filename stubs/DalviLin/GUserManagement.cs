// Stands in for the local correction service (a COM server that can't be had here): its user
// management. The user id and the dictionary language are kept for the process.
using System;
using System.Runtime.InteropServices;
using Interop.DalviLin;

namespace DalviLin
{
    [ComVisible(true)]
    [ProgId("DalviLin.GUserManagement")]
    public class GUserManagement : Interop.DalviLin.GUserManagement
    {
        static string user_id;
        static string language = "US";

        public void Init()
        {
        }

        public void GetGingerUser(bool bCreateIfNotExist, out string userID)
        {
            lock (typeof(GUserManagement))
            {
                if (user_id == null && bCreateIfNotExist)
                    user_id = "user-" + Guid.NewGuid().ToString("N");
                userID = user_id ?? "";
            }
        }

        public void GetDictionaryLang(out string bstrLang)
        {
            bstrLang = language;
        }

        public void SetDictionaryLang(string bstrLang)
        {
            language = bstrLang;
        }
    }
}
