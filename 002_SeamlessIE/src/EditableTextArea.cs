/*
 * Lets a textarea serve as an editable region. The element must be a textarea element, or the cast
 * gives null and the call throws.
 */
namespace SeamlessIE
{
    class EditableTextArea : EditableBase
    {
        public EditableTextArea(myhtml.IHTMLElement element, IEModule iemodule)
            : base(element, iemodule)
        {
        }

        public override myhtml.IHTMLTxtRange CreateTextRange()
        {
            return (element as myhtml.IHTMLTextAreaElement).createTextRange();
        }
    }
}
