/*
 * Declares COM interop types through which managed code reaches a correction services object and a
 * user management object; the runtime forwards each call to the registered COM component named by
 * the Guid, so these declarations hold no managed logic.
 */
namespace Interop.DalviLin
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The Guid must match the identifier the component registers, or casting a COM object to this
    /// interface fails at runtime.
    /// </summary>
    [Guid("5715B9F3-0755-44F7-BC8A-FF65BE491C98")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    [ComImport]
    public interface IGCorrectionServicesFactory
    {
        /// <summary>
        /// The returned interface pointer arrives wrapped in a runtime callable wrapper.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        void GetCorrectionServices([MarshalAs(UnmanagedType.Interface)] out GCorrectionServices ppCorrectionServices);
    }

    /// <summary>
    /// The null-separated, double-null-terminated string names the event source interface that
    /// managed handlers attach to.
    /// </summary>
    [ComSourceInterfaces("Interop.DalviLin._IGUserManagementEvents\0\0")]
    [TypeLibType(TypeLibTypeFlags.FCanCreate)]
    [ComImport]
    [Guid("A53E6563-7A6F-4894-84A1-A1E81F283395")]
    [ClassInterface(ClassInterfaceType.None)]
    public class GUserManagementClass : IGUserManagement, GUserManagement, _IGUserManagementEvents_Event
    {
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(1)]
        public virtual extern void GetGingerUser([In] bool bCreateIfNotExist, [MarshalAs(UnmanagedType.BStr)] out string userID);
        /// <summary>
        /// The DispId values must match the component's dispatch identifiers, since late-bound
        /// callers invoke members by these numbers.
        /// </summary>
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(2)]
        public virtual extern void Init();
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(3)]
        public virtual extern void GetDictionaryLang([MarshalAs(UnmanagedType.BStr)] out string bstrLang);
        [MethodImpl(MethodImplOptions.InternalCall)]
        [DispId(4)]
        public virtual extern void SetDictionaryLang([MarshalAs(UnmanagedType.BStr), In] string bstrLang);
    }
}
