using System.Runtime.InteropServices;

namespace SeamlessIE.myhtml
{
    // Markup services: pointers into the document tree that stay in place while text around them
    // is edited, and containers that report edits through a change sink.

    public enum _POINTER_GRAVITY
    {
        POINTER_GRAVITY_Left = 0,
        POINTER_GRAVITY_Right = 1,
    }

    [ComImport, Guid("3050F4A0-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMarkupServices
    {
        void CreateMarkupPointer(out IMarkupPointer ppPointer);
        void MovePointersToRange(IHTMLTxtRange pIRange, IMarkupPointer pPointerStart, IMarkupPointer pPointerFinish);
        void MoveRangeToPointers(IMarkupPointer pPointerStart, IMarkupPointer pPointerFinish, IHTMLTxtRange pIRange);
    }

    [ComImport, Guid("3050F49F-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMarkupPointer
    {
        void SetGravity(_POINTER_GRAVITY Gravity);
        void GetContainer(out IMarkupContainer ppContainer);
        void MoveToPointer(IMarkupPointer pPointer);
        // The comparisons write 1 for true and 0 for false.
        void IsLeftOfOrEqualTo(IMarkupPointer pPointerThat, out int pfResult);
        void IsRightOfOrEqualTo(IMarkupPointer pPointerThat, out int pfResult);
        void IsEqualTo(IMarkupPointer pPointerThat, out int pfAreEqual);
    }

    [ComImport, Guid("3050F5F9-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMarkupContainer
    {
    }

    [ComImport, Guid("3050F648-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IMarkupContainer2 : IMarkupContainer
    {
        // The sink's Notify runs after edits in the container; the cookie unregisters it.
        void RegisterForDirtyRange(IHTMLChangeSink pChangeSink, out uint pdwCookie);
        void UnRegisterForDirtyRange(uint dwCookie);
    }

    [ComImport, Guid("3050F64A-98B5-11CF-BB82-00AA00BDCE0B"),
        InterfaceType(ComInterfaceType.InterfaceIsIUnknown)]
    public interface IHTMLChangeSink
    {
        void Notify();
    }
}
