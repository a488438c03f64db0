using System;
using System.Runtime.InteropServices;

namespace SeamlessIE
{
    public class VersionInfo
    {
        /*These declarations need to be there.*/
        [DllImport("version.dll")]

        public static extern bool GetFileVersionInfo(string sFileName, int handle, int size, byte[] infoBuffer);
        [DllImport("version.dll")]

        public static extern int GetFileVersionInfoSize(string sFileName, out int handle);
        [DllImport("version.dll")]

        public static extern bool VerQueryValue(byte[] pBlock, string pSubBlock, out IntPtr pValue, out uint len);

        public static string GetVersion(string filename)
        {
            try
            {
                /*Notice that this declaration for GetFileVersionInfoSize and GetFileVersionInfo are different from what is shown on MSDN.*/
                int handle = 0;
                /*GetFileVersionInfoSize fills 'handle' with 0, and returns the size of the buffer required in order to  use the GetFileVersionInfo, and VerQueryValue functions.*/
                int size = GetFileVersionInfoSize(filename, out handle);
                if (size == 0)
                {
                    return null;
                }
                /*Now that we have the size, we can create a byte array of said size.*/
                byte[] bytebuffer = new byte[size];

                /*Notice that we are using same variables as passed above from GetFileVersionInfoSize.*/
                if (!GetFileVersionInfo(filename, handle, size, bytebuffer))
                {
                    return null;
                }
                    
                IntPtr pvalue;
                uint len = 0;
                /*I am keeping the same structure as MSDN, but you don't have to.*/
                if (!VerQueryValue(bytebuffer, "\\VarFileInfo\\Translation", out pvalue, out len))
                {
                    return null;
                }

                /*You need to marshal the different WORDS appropriately, so they can be used for your header calls: \\StringFileInfo\\1200\\ProductVersion*/
                int langid = Marshal.ReadInt16(pvalue);
                // The code page sits at byte offset 2, right after the language value.
                int charset = Marshal.ReadInt16(pvalue, 2);

                /*This will give the same result as how we read the Language Identifier, and CharSet. All we are doing is taking the two WORDS read above, and putting them into hexadecimal value.*/
                var path = string.Format("\\StringFileInfo\\{0:X4}{1:X4}\\ProductVersion", langid, charset);

                IntPtr resPtr;
                if (!VerQueryValue(bytebuffer, path, out resPtr, out len))
                {
                    return null;
                }

                // The returned pointer points into bytebuffer, so the string is copied out while
                // the buffer is still alive.
                return Marshal.PtrToStringAnsi(resPtr);
            }
            catch (Exception)
            {
                return null;
            }
        }
    }
}
