/*
 * Lets a text input element serve as an editable region. The element must be an input text
 * element, or the cast gives null and the call throws.
 */
namespace SeamlessIE
{
    class EditableInput : EditableBase
    {
        public EditableInput(myhtml.IHTMLElement element, IEModule iemodule)
            : base(element, iemodule)
        {
        }

        public override myhtml.IHTMLTxtRange CreateTextRange()
        {
            return (element as myhtml.IHTMLInputTextElement).createTextRange();
        }
    }
}
