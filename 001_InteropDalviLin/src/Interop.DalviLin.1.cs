/*
 * Declares a COM dual interface so managed code can call an unmanaged component through a
 * runtime-callable wrapper. None of the methods has a managed body, so the runtime forwards each
 * call across COM. Strings travel as BSTRs, and because every method returns void, results come
 * back through out parameters.
 */
namespace Interop.DalviLin
{
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// The GUID must match the interface ID the component exposes, because casting a COM object to
    /// this interface queries for that ID. FDual lets callers use either the vtable or IDispatch
    /// with the DispIds below.
    /// </summary>
    [ComImport]
    [Guid("3CF81C1C-36DD-4825-B1DA-B49378F119FD")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IServicesController
    {
        /// <summary>
        /// The order of the members fixes the vtable slot each call uses, so reordering or
        /// inserting members would send calls to the wrong native method even if the DispIds stay
        /// correct.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ReportGinger([MarshalAs(UnmanagedType.BStr), In] string bstrReport);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void Shutdown();
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ShowTrayMessage([MarshalAs(UnmanagedType.BStr), In] string bstrMessage, [MarshalAs(UnmanagedType.BStr), In] string bstrMessageType);
        /// <summary>
        /// The answer is written to varResult instead of being returned; under default COM
        /// interface marshaling a bool crosses as a VARIANT_BOOL.
        /// </summary>
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void IsCorrectionServerOnline(out bool varResult);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(5)]
        void ValidateConnectionState();
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void FlushLog();
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(7)]
        void ReportErrors();
        [DispId(8)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void LicenseEvaluate(bool bForceShowLicenseStatus);
        /// <summary>
        /// bRefreshCash is the only input, and the four results come back together in a single call
        /// through out parameters.
        /// </summary>
        [DispId(9)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetLicenseStatus([In] bool bRefreshCash, out bool bValid, out bool bIsTrial, out int DaysLeftToExpiry, out int LicenseDurationInDays);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(10)]
        void GetBuyURL([MarshalAs(UnmanagedType.BStr)] out string bstrBuyURL);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(11)]
        void DisableProduct([In] bool varDisable);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(12)]
        void IsProductDisabled(out bool pvarDisable);
        [DispId(13)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetGingerHTMLSignature([MarshalAs(UnmanagedType.BStr)] out string pvarSignatureID, [MarshalAs(UnmanagedType.BStr)] out string pBstrSignatue);
        [DispId(14)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void IsSignatureEnabled(out bool pvarEnabled);
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [DispId(15)]
        void GetLearningTopics([MarshalAs(UnmanagedType.BStr)] out string bstrTopicsJSON);
        /// <summary>
        /// 0x10 is 16, continuing the numbering after 15; ProductType arrives as an unsigned 16-bit
        /// value.
        /// </summary>
        [DispId(0x10)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GetProductType(out ushort ProductType);
    }
}
