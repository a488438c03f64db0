namespace SeamlessIE
{
    /// <summary>
    /// Called with the corrections of one sentence, or null after a connection failure.
    /// </summary>
    delegate void SpellCheckCallback(ginger.TextCorrection correction);

    /// <summary>
    /// Called when the correction service has answered for a sentence.
    /// </summary>
    public delegate void GingerTheTextDone(string sentence, ginger.TextCorrection correction);
}
