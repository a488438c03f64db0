/*
 * Makes a body element an editable region. Its text range comes from the body element, and its
 * normal text is extracted through Parser.GetNormalText.
 */
namespace SeamlessIE
{
    internal class EditableBody : EditableBase
    {
        public EditableBody(myhtml.IHTMLElement element, IEModule iemodule)
            : base(element, iemodule)
        {
        }

        public override myhtml.IHTMLTxtRange CreateTextRange()
        {
            return (element as myhtml.IHTMLBodyElement).createTextRange();
        }

        public override string GetNormalText(myhtml.IHTMLTxtRange text_range)
        {
            return Parser.GetNormalText(text_range);
        }
    }
}
