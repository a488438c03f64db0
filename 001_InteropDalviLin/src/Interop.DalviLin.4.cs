/*
 * Declares managed bindings to a registered COM object and the dispatch event interface it raises.
 * Creating ServicesControllerClass makes the runtime create the COM object with the class's GUID.
 * Each extern method call is forwarded by the runtime to that object, and strings cross as BSTRs.
 * Subscribing to one of its events makes the runtime attach a sink for _IServicesControllerEvents
 * to the object. When the object calls that sink by dispatch ID, the matching delegate is invoked
 * with the same parameters.
 */
namespace Interop.DalviLin
{
    using System.Runtime.InteropServices;
    
    
    /// <summary>
    /// Because of ComImport and this GUID, using new on this class asks COM for the matching
    /// registered class instead of building a managed object, and that fails if nothing is
    /// registered under this GUID. ClassInterfaceType.None means no class interface is generated,
    /// so COM sees only the interfaces listed on the class. The doubled null ends the list of
    /// source interfaces that the runtime uses to attach event sinks.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("36F6DA77-CED0-4166-9E94-F86338062139")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FCanCreate)]
    [System.Runtime.InteropServices.ClassInterfaceAttribute(System.Runtime.InteropServices.ClassInterfaceType.None)]
    [System.Runtime.InteropServices.ComSourceInterfacesAttribute("Interop.DalviLin._IServicesControllerEvents\0\0")]
    public class ServicesControllerClass : IServicesController, ServicesController, _IServicesControllerEvents_Event
    {
        
        /// <summary>
        /// The managed string is marshaled as a BSTR that lives only for the call. No PreserveSig
        /// is set on these methods, so a failing HRESULT from the object surfaces as an exception
        /// instead of a return value.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ReportGinger([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrReport);
        
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void Shutdown();
        
        /// <summary>
        /// Both arguments are passed in as separate BSTRs. These are the same two string parameters
        /// that OnNotifyMessage carries on the event interface.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ShowTrayMessage([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMessage, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMessageType);
        
        /// <summary>
        /// The result comes back through the out parameter, not a return value, because the native
        /// method's return slot holds the HRESULT.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void IsCorrectionServerOnline(out bool varResult);
        
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ValidateConnectionState();
        
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void FlushLog();
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void ReportErrors();

        /// <summary>
        /// The flag is passed by value with no marshaling attribute, so the interop layer's default
        /// bool conversion applies.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(8)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void LicenseEvaluate(bool bForceShowLicenseStatus);
        
        /// <summary>
        /// One call returns four values: one input flag goes in, and two flags and two day counts
        /// come back as out parameters. None of the out values is meaningful if the call throws.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(9)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetLicenseStatus([System.Runtime.InteropServices.InAttribute()] bool bRefreshCash, out bool bValid, out bool bIsTrial, out int DaysLeftToExpiry, out int LicenseDurationInDays);
        
        /// <summary>
        /// The BSTR the object returns is copied into a managed string, and the marshaler then
        /// frees the native copy.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(10)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetBuyURL([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrBuyURL);
        
        /// <summary>
        /// The state set here is read back through IsProductDisabled. The event interface also
        /// carries an OnDisableProduct event with the same bool parameter.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(11)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void DisableProduct([System.Runtime.InteropServices.InAttribute()] bool varDisable);
        
        [System.Runtime.InteropServices.DispIdAttribute(12)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void IsProductDisabled(out bool pvarDisable);
        
        /// <summary>
        /// The two out strings are filled in order: first the identifier and then the signature
        /// text. Each is converted from its own BSTR.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(13)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetGingerHTMLSignature([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pvarSignatureID, [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string pBstrSignatue);
        
        [System.Runtime.InteropServices.DispIdAttribute(14)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void IsSignatureEnabled(out bool pvarEnabled);
        
        /// <summary>
        /// The topics are returned as a single string, as the parameter name suggests.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(15)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetLearningTopics([System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] out string bstrTopicsJSON);
        
        /// <summary>
        /// The value returns as a 16-bit unsigned integer, so it ranges from 0 to 65535.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(16)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        public virtual extern void GetProductType(out ushort ProductType);
        
        /// <summary>
        /// The extern events have no managed backing field. Adding a handler makes the runtime
        /// attach a sink to the COM object's connection point, and removing the last handler
        /// detaches it.
        /// </summary>
        public virtual extern event _IServicesControllerEvents_OnLicenseStatusChangedEventHandler OnLicenseStatusChanged;
        
        public virtual extern event _IServicesControllerEvents_OnDisableProductEventHandler OnDisableProduct;
        
        public virtual extern event _IServicesControllerEvents_OnBeforeShutdownEventHandler OnBeforeShutdown;
        
        public virtual extern event _IServicesControllerEvents_OnNotifyMessageEventHandler OnNotifyMessage;
        
        public virtual extern event _IServicesControllerEvents_OnNotifyAddToDictionaryEventHandler OnNotifyAddToDictionary;
        
        public virtual extern event _IServicesControllerEvents_OnNotifyResetDictionaryEventHandler OnNotifyResetDictionary;
        
        public virtual extern event _IServicesControllerEvents_OnNotifyResetLanguageEventHandler OnNotifyResetLanguage;
    }
    
    /// <summary>
    /// This is a dispatch-only interface, so the object raises events through IDispatch::Invoke
    /// using the dispatch IDs below. Those IDs have their own numbering, separate from the class
    /// methods, which is why they start again at 1. Changing an ID routes that call to a different
    /// handler.
    /// </summary>
    [System.Runtime.InteropServices.ComImportAttribute()]
    [System.Runtime.InteropServices.GuidAttribute("BCB6C84A-F16E-43B4-A41C-21EA5E315544")]
    [System.Runtime.InteropServices.TypeLibTypeAttribute(System.Runtime.InteropServices.TypeLibTypeFlags.FDispatchable)]
    [System.Runtime.InteropServices.InterfaceTypeAttribute(System.Runtime.InteropServices.ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IServicesControllerEvents
    {
        
        /// <summary>
        /// Dispatch ID 1 carries no arguments. It maps to the OnLicenseStatusChanged event on the
        /// class.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(1)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        void OnLicenseStatusChanged();
        
        /// <summary>
        /// The single bool argument is passed straight through to handlers of
        /// _IServicesControllerEvents_OnDisableProductEventHandler.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(2)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        void OnDisableProduct([System.Runtime.InteropServices.InAttribute()] bool varDisable);
        
        [System.Runtime.InteropServices.DispIdAttribute(3)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        void OnBeforeShutdown();
        
        /// <summary>
        /// The message and its type arrive as two BSTR arguments in this order. This mirrors the
        /// parameter order of ShowTrayMessage.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(4)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        void OnNotifyMessage([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMessage, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrMessageType);
        
        /// <summary>
        /// Three arguments arrive in this order: the word, an integer code named gErr, and a BSTR
        /// with error information.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(5)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        void OnNotifyAddToDictionary([System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrWord, [System.Runtime.InteropServices.InAttribute()] int gErr, [System.Runtime.InteropServices.InAttribute()] [System.Runtime.InteropServices.MarshalAsAttribute(System.Runtime.InteropServices.UnmanagedType.BStr)] string bstrErrorInfo);
        
        /// <summary>
        /// Dispatch IDs 6 and 7 carry no arguments. They map to OnNotifyResetDictionary and
        /// OnNotifyResetLanguage.
        /// </summary>
        [System.Runtime.InteropServices.DispIdAttribute(6)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        void OnNotifyResetDictionary();
        
        [System.Runtime.InteropServices.DispIdAttribute(7)]
        [System.Runtime.CompilerServices.MethodImplAttribute(System.Runtime.CompilerServices.MethodImplOptions.InternalCall)]
        [System.Runtime.InteropServices.PreserveSigAttribute()]
        void OnNotifyResetLanguage();
    }
    
    /// <summary>
    /// ComVisible(false) keeps these delegates out of anything exported to COM, because only the
    /// managed side uses them. Each one's parameters must match its event method, or the sink
    /// cannot forward the call.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IServicesControllerEvents_OnBeforeShutdownEventHandler();
    
    /// <summary>
    /// Takes the same single bool as OnDisableProduct at dispatch ID 2.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IServicesControllerEvents_OnDisableProductEventHandler([System.Runtime.InteropServices.InAttribute()] bool varDisable);

    /// <summary>
    /// Has no parameters, to match dispatch ID 1 on the event interface.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IServicesControllerEvents_OnLicenseStatusChangedEventHandler();
    
    /// <summary>
    /// Has no parameters, like its event method at dispatch ID 6.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IServicesControllerEvents_OnNotifyResetDictionaryEventHandler();
    
    /// <summary>
    /// Has no parameters, to match OnNotifyResetLanguage at dispatch ID 7.
    /// </summary>
    [System.Runtime.InteropServices.ComVisible(false)]
    public delegate void _IServicesControllerEvents_OnNotifyResetLanguageEventHandler();
}
