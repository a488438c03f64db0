/*
 * Declares a second COM dual interface, imported by its GUID, whose four calls the runtime
 * forwards to the unmanaged component; values cross as BSTRs and come back through out parameters.
 */
namespace Interop.DalviLin
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    [ComImport]
    [Guid("EF7F83E0-DD35-44DF-A7B3-DEECE92F67F0")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IGUserManagement
    {
        /// <summary>
        /// bCreateIfNotExist is passed in, and the identifier string is returned through userID as
        /// a BSTR.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetGingerUser([In] bool bCreateIfNotExist, [MarshalAs(UnmanagedType.BStr)] out string userID);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(2)]
        void Init();
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetDictionaryLang([MarshalAs(UnmanagedType.BStr)] out string bstrLang);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void SetDictionaryLang([MarshalAs(UnmanagedType.BStr), In] string bstrLang);
    }
}
