/*
 * Declares the COM types used to reach the correction services. Coclass interfaces carry CoClass
 * attributes so that C# can create ServicesController and the others with new. The dual interfaces
 * have no managed bodies, and the COM runtime dispatches their calls. IDispatch source interfaces
 * are what the server calls back, and hidden _Event interfaces expose those callbacks as .NET
 * events. ComEventInterface ties each source interface to an event provider class, so adding a
 * handler to an _Event event runs that provider's add accessor. The requests return void, and
 * their outcomes arrive later on the events, whose delegates carry the same parameters as the
 * matching source methods.
 */
namespace Interop.DalviLin
{
    using System;
    using System.Runtime.CompilerServices;
    using System.Runtime.InteropServices;

    /// <summary>
    /// CoClass lets new GCorrectionServicesFactory() create GCorrectionServicesFactoryClass. The
    /// interface adds no members beyond IGCorrectionServicesFactory.
    /// </summary>
    [ComImport]
    [Guid("5715B9F3-0755-44F7-BC8A-FF65BE491C98")]
    [CoClass(typeof(GCorrectionServicesFactoryClass))]
    public interface GCorrectionServicesFactory : IGCorrectionServicesFactory
    {
    }

    /// <summary>
    /// Joins the user-management methods with its events interface. That events interface declares
    /// no events, so there is nothing to subscribe to through this type.
    /// </summary>
    [ComImport]
    [Guid("EF7F83E0-DD35-44DF-A7B3-DEECE92F67F0")]
    [CoClass(typeof(GUserManagementClass))]
    public interface GUserManagement : IGUserManagement, _IGUserManagementEvents_Event
    {
    }

    /// <summary>
    /// An object cast to this type exposes both the controller methods and the seven controller
    /// events. ServicesProxy.CreateInstances casts a ProgID-created object to it and hooks
    /// OnDisableProduct.
    /// </summary>
    [ComImport]
    [Guid("3CF81C1C-36DD-4825-B1DA-B49378F119FD")]
    [CoClass(typeof(ServicesControllerClass))]
    public interface ServicesController : IServicesController, _IServicesControllerEvents_Event
    {
    }

    /// <summary>
    /// Handed out by GCorrectionServicesFactory.GetCorrectionServices; there is no creatable class.
    /// </summary>
    [ComImport]
    [Guid("2C4F466B-0E77-4039-9D2C-2158F03CD477")]
    public interface GCorrectionServices : IGCorrectionServices, _IGCorrectionServicesEvents_Event
    {
    }

    /// <summary>
    /// Shares its GUID with GCorrectionServices, so both names describe one COM interface. FDual
    /// means the methods can be called through the vtable or by DispId. InternalCall with Runtime
    /// marks each method as carried out by the runtime's COM call path.
    /// </summary>
    [ComImport]
    [Guid("2C4F466B-0E77-4039-9D2C-2158F03CD477")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IGCorrectionServices
    {
        /// <summary>
        /// The reply comes later through _IGCorrectionServicesEvents.OnNotifyTextGingered, with
        /// bstrKey as its first argument.
        /// </summary>
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void GingerTheText([MarshalAs(UnmanagedType.BStr), In] string bstrAppName, [MarshalAs(UnmanagedType.BStr), In] string bstrKey, [MarshalAs(UnmanagedType.BStr), In] string bstrText, [In] short nCorrectionType, [In] bool bApply);
        /// <summary>
        /// Each DispId is the member number used for late-bound IDispatch calls. Changing one
        /// routes a late-bound call to a different server method.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void AddToDictionary([MarshalAs(UnmanagedType.BStr), In] string bstrWord);
    }

    /// <summary>
    /// Reporting calls with no return value. All take the application name first, and most take a
    /// token, the sentence and a from/to index pair typed ushort, which limits each index to 0
    /// through 65535.
    /// </summary>
    [ComImport]
    [Guid("134CD054-DA41-4813-BD9C-C373BF8B5BAC")]
    [TypeLibType(TypeLibTypeFlags.FDual | TypeLibTypeFlags.FNonExtensible | TypeLibTypeFlags.FDispatchable)]
    public interface IGTrackingManager
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ReportSelectSuggestion2([MarshalAs(UnmanagedType.BStr), In] string bstrAppName, [MarshalAs(UnmanagedType.BStr), In] string bstrToken, [In] ushort nSuggestionIndex, [MarshalAs(UnmanagedType.BStr), In] string bstrSuggestion, [MarshalAs(UnmanagedType.BStr), In] string bstrSentence, [In] ushort nTokenFromIndex, [In] ushort nTokenToIndex, [MarshalAs(UnmanagedType.BStr), In] string bstrConfidence, [MarshalAs(UnmanagedType.BStr), In] string bstrCorrectionType);
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ReportContextMenuOpened([MarshalAs(UnmanagedType.BStr), In] string bstrAppName, [MarshalAs(UnmanagedType.BStr), In] string bstrToken, [MarshalAs(UnmanagedType.BStr), In] string bstrSentence, [In] ushort nTokenFromIndex, [In] ushort nTokenToIndex, [MarshalAs(UnmanagedType.BStr), In] string bstrCorrectionType);
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ReportIgnoreCorrection2([MarshalAs(UnmanagedType.BStr), In] string bstrAppName, [MarshalAs(UnmanagedType.BStr), In] string bstrToken, [MarshalAs(UnmanagedType.BStr), In] string bstrSentence, [In] ushort nTokenFromIndex, [In] ushort nTokenToIndex, [MarshalAs(UnmanagedType.BStr), In] string bstrCorrectionType);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ReportAddToDictionary2([MarshalAs(UnmanagedType.BStr), In] string bstrAppName, [MarshalAs(UnmanagedType.BStr), In] string bstrToken, [MarshalAs(UnmanagedType.BStr), In] string bstrSentence, [In] ushort nTokenFromIndex, [In] ushort nTokenToIndex);
        /// <summary>
        /// nResponseTime is an unsigned 32-bit value, and nCorrectionType is a short, the same type
        /// GingerTheText takes for its correction type.
        /// </summary>
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ReportGingerTheTextResponseTime3([MarshalAs(UnmanagedType.BStr), In] string bstrAppName, [MarshalAs(UnmanagedType.BStr), In] string bstrSentence, [In] uint nResponseTime, [In] short nCorrectionType);
        [DispId(6)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        void ReportEmailWithSignature([MarshalAs(UnmanagedType.BStr), In] string bstrAppName, [MarshalAs(UnmanagedType.BStr), In] string bstrOperation, [MarshalAs(UnmanagedType.BStr), In] string bstrSignatureID, [MarshalAs(UnmanagedType.BStr), In] string bstrTimeSent);
    }

    /// <summary>
    /// InterfaceIsIDispatch means the server reaches these handlers by DispId through
    /// IDispatch::Invoke, so the DispIds below, not the member order, pick the handler.
    /// </summary>
    [ComImport]
    [Guid("5680AAB9-0217-409E-AD2F-4FBD93DD6045")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IGCorrectionServicesEvents
    {
        [DispId(1)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig]
        void OnNotifyTextGingered([MarshalAs(UnmanagedType.BStr), In] string bstrOriginalText, [MarshalAs(UnmanagedType.BStr), In] string bstrTextBeforeApply, [MarshalAs(UnmanagedType.BStr), In] string bstrTextAfterApply);
        /// <summary>
        /// There are two failure callbacks. This one carries only the original text, while
        /// OnNotifyGingerTheTextFailed2 also carries a word, an int index and the text before
        /// apply.
        /// </summary>
        [DispId(2)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig]
        void OnNotifyGingerTheTextFailed([MarshalAs(UnmanagedType.BStr), In] string bstrOriginalText);
        /// <summary>
        /// A spelling check answers either with this success event and a bool, or with
        /// OnNotifyIsSpelledCorrectlyFailed and a ushort reason code.
        /// </summary>
        [DispId(3)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig]
        void OnNotifyIsSpelledCorrectlySucceeded([MarshalAs(UnmanagedType.BStr), In] string bstrText, [In] bool bSpelledCorrectly);
        [DispId(4)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig]
        void OnNotifyIsSpelledCorrectlyFailed([MarshalAs(UnmanagedType.BStr), In] string bstrText, [In] ushort nReasonType);
        [DispId(5)]
        [MethodImpl(MethodImplOptions.InternalCall, MethodCodeType=MethodCodeType.Runtime)]
        [PreserveSig]
        void OnNotifyGingerTheTextFailed2([MarshalAs(UnmanagedType.BStr), In] string bstrText, [MarshalAs(UnmanagedType.BStr), In] string bstrRelevantWord, [In] int dwIndex, [MarshalAs(UnmanagedType.BStr), In] string bstrTextBeforeApply);
    }

    /// <summary>
    /// An empty source interface: the server defines no callbacks here for user-management clients
    /// to receive.
    /// </summary>
    [ComImport]
    [Guid("278CF9DE-34C9-4C62-8994-BD98FA9D4479")]
    [TypeLibType(TypeLibTypeFlags.FDispatchable)]
    [InterfaceType(ComInterfaceType.InterfaceIsIDispatch)]
    public interface _IGUserManagementEvents
    {
    }

    /// <summary>
    /// The runtime routes add and remove on these events to
    /// _IGCorrectionServicesEvents_EventProvider, whose explicit accessors forward to its add_ and
    /// remove_ methods.
    /// </summary>
    [ComEventInterface(typeof(_IGCorrectionServicesEvents), typeof(_IGCorrectionServicesEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IGCorrectionServicesEvents_Event
    {
        event _IGCorrectionServicesEvents_OnNotifyTextGingeredEventHandler OnNotifyTextGingered;
        event _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailedEventHandler OnNotifyGingerTheTextFailed;
        event _IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlySucceededEventHandler OnNotifyIsSpelledCorrectlySucceeded;
        event _IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlyFailedEventHandler OnNotifyIsSpelledCorrectlyFailed;
        event _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailed2EventHandler OnNotifyGingerTheTextFailed2;
    }

    [ComEventInterface(typeof(_IGUserManagementEvents), typeof(_IGUserManagementEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IGUserManagementEvents_Event
    {
    }

    /// <summary>
    /// Seven events, each matched by an explicit accessor in
    /// _IServicesControllerEvents_EventProvider.
    /// </summary>
    [ComEventInterface(typeof(_IServicesControllerEvents), typeof(_IServicesControllerEvents_EventProvider))]
    [TypeLibType(TypeLibTypeFlags.FHidden)]
    [ComVisible(false)]
    public interface _IServicesControllerEvents_Event
    {
        event _IServicesControllerEvents_OnLicenseStatusChangedEventHandler OnLicenseStatusChanged;
        event _IServicesControllerEvents_OnDisableProductEventHandler OnDisableProduct;
        event _IServicesControllerEvents_OnBeforeShutdownEventHandler OnBeforeShutdown;
        event _IServicesControllerEvents_OnNotifyMessageEventHandler OnNotifyMessage;
        event _IServicesControllerEvents_OnNotifyAddToDictionaryEventHandler OnNotifyAddToDictionary;
        event _IServicesControllerEvents_OnNotifyResetDictionaryEventHandler OnNotifyResetDictionary;
        event _IServicesControllerEvents_OnNotifyResetLanguageEventHandler OnNotifyResetLanguage;
    }

    /// <summary>
    /// Each delegate mirrors its source method's parameters in order and type, so a handler
    /// receives the same values the server passed to the sink.
    /// </summary>
    [ComVisible(false)]
    public delegate void _IGCorrectionServicesEvents_OnNotifyTextGingeredEventHandler([In] string bstrOriginalText, [In] string bstrTextBeforeApply, [In] string bstrTextAfterApply);

    [ComVisible(false)]
    public delegate void _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailedEventHandler([In] string bstrOriginalText);

    [ComVisible(false)]
    public delegate void _IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlySucceededEventHandler([In] string bstrText, [In] bool bSpelledCorrectly);

    [ComVisible(false)]
    public delegate void _IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlyFailedEventHandler([In] string bstrText, [In] ushort nReasonType);

    [ComVisible(false)]
    public delegate void _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailed2EventHandler([In] string bstrText, [In] string bstrRelevantWord, [In] int dwIndex, [In] string bstrTextBeforeApply);

    [ComVisible(false)]
    public delegate void _IServicesControllerEvents_OnNotifyMessageEventHandler([In] string bstrMessage, [In] string bstrMessageType);

    [ComVisible(false)]
    public delegate void _IServicesControllerEvents_OnNotifyAddToDictionaryEventHandler([In] string bstrWord, [In] int gErr, [In] string bstrErrorInfo);
}
