/*
 * Keeps two markup pointers placed at a text range's ends, so a span can be tracked through edits
 * and tested against positions. The constructor positions both pointers. Callers then use
 * ContainsPointer, IsEmpty or MoveRangeToPointers, and must call Cleanup to release the pointers.
 */
using System;

using SeamlessIE.myhtml;


namespace SeamlessIE
{
    class PtrRange
    {
        protected IMarkupServices markup_services;
        protected bool left_anchor;

        public IMarkupPointer pstart;
        public IMarkupPointer pend;

        public PtrRange(IMarkupServices markup_services, IHTMLTxtRange text_range) : this(markup_services, text_range, false)
        {
        }

        public PtrRange(IMarkupServices markup_services, IHTMLTxtRange text_range, bool left_anchor)
        {
            this.markup_services = markup_services;
            markup_services.CreateMarkupPointer(out pstart);
            markup_services.CreateMarkupPointer(out pend);

            markup_services.MovePointersToRange(text_range, pstart, pend);
            // Right gravity keeps pend after text inserted at the end, so such text falls inside.
            // pstart gets left gravity only when left_anchor is set, so by default text inserted
            // at the start falls outside the range.
            pend.SetGravity(_POINTER_GRAVITY.POINTER_GRAVITY_Right);

            this.left_anchor = left_anchor;
            pstart.SetGravity(left_anchor ? _POINTER_GRAVITY.POINTER_GRAVITY_Left : _POINTER_GRAVITY.POINTER_GRAVITY_Right);
        }

        public void Cleanup()
        {
            Utils.Release(pstart);
            Utils.Release(pend);
        }

        public void MoveRangeToPointers(myhtml.IHTMLTxtRange text_range)
        {
            markup_services.MoveRangeToPointers(pstart, pend, text_range);
        }

        public bool IsEmpty()
        {
            int res;
            pstart.IsEqualTo(pend, out res);
            return res == 1;
        }

        // Returns: True iff left <= ptr <= right.
        public bool ContainsPointer(IMarkupPointer ptr)
        {
            // Both ends are inclusive. A null pointer, or any exception thrown by the comparisons,
            // yields false.
            if (ptr == null)
            {
                return false;
            }
            try
            {
                int res;
                pstart.IsLeftOfOrEqualTo(ptr, out res);
                if (res == 0)
                {
                    return false;
                }
                pend.IsRightOfOrEqualTo(ptr, out res);
                if (res == 0)
                {
                    return false;
                }
            }
            catch (Exception e)
            {
                return false;
            }

            return true;
        }
    }
}
