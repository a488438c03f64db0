/*
 * Declares a COM-creatable class with a fixed CLSID that exposes no class interface; its one
 * method is bound by the runtime interop layer and hands back a GCorrectionServices interface
 * through an out parameter. The CS0108 and CS0114 member-hiding warnings are suppressed around the
 * declarations.
 */
#pragma warning disable CS0108
#pragma warning disable CS0114
namespace Interop.DalviLin
{
    using System;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.CompilerServices;


    [ComImport, TypeLibType(TypeLibTypeFlags.FCanCreate), Guid("B7FCF448-00BA-4F1D-82C6-70E9111C41E3"), ClassInterface(ClassInterfaceType.None)]
    public class GCorrectionServicesFactoryClass : IGCorrectionServicesFactory, GCorrectionServicesFactory
    {
        [MethodImpl(MethodImplOptions.InternalCall), DispId(1)]
        public virtual extern void GetCorrectionServices([MarshalAs(UnmanagedType.Interface)] out GCorrectionServices ppCorrectionServices);
    }
}

#pragma warning restore CS0108
#pragma warning restore CS0114
