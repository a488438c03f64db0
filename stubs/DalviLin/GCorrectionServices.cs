// Stands in for the local correction service (a COM server that can't be had here): the
// correction services and their factory. Words are checked with Hunspell against Debian's en_US
// dictionary (package hunspell-en-us); the reply comes later, from another thread, through
// OnNotifyTextGingered, as the service answers asynchronously.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices;
using System.Text.RegularExpressions;
using System.Threading;
using Interop.DalviLin;
using Newtonsoft.Json.Linq;
using WeCantSpell.Hunspell;

namespace DalviLin
{
    [ComVisible(true)]
    [ProgId("DalviLin.GCorrectionServicesFactory")]
    public class GCorrectionServicesFactory : Interop.DalviLin.GCorrectionServicesFactory
    {
        public void GetCorrectionServices(out Interop.DalviLin.GCorrectionServices ppCorrectionServices)
        {
            ppCorrectionServices = new GCorrectionServices();
        }
    }

    public class GCorrectionServices : Interop.DalviLin.GCorrectionServices
    {
        public const string DictionaryPath = "/usr/share/hunspell/en_US.dic";

        /// <summary>
        /// The number the add-in's reply format gives a spelling correction.
        /// </summary>
        const int SpellingType = 1;

        static readonly Lazy<WordList> dictionary = new Lazy<WordList>(() => WordList.CreateFromFiles(DictionaryPath));
        static readonly HashSet<string> personal_dictionary = new HashSet<string>();
        static readonly Regex word = new Regex(@"[A-Za-z]+(?:'[A-Za-z]+)*");

        public event _IGCorrectionServicesEvents_OnNotifyTextGingeredEventHandler OnNotifyTextGingered;
        public event _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailedEventHandler OnNotifyGingerTheTextFailed;
        public event _IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlySucceededEventHandler OnNotifyIsSpelledCorrectlySucceeded;
        public event _IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlyFailedEventHandler OnNotifyIsSpelledCorrectlyFailed;
        public event _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailed2EventHandler OnNotifyGingerTheTextFailed2;

        public void GingerTheText(string bstrAppName, string bstrKey, string bstrText, short nCorrectionType, bool bApply)
        {
            ThreadPool.QueueUserWorkItem(delegate
            {
                string reply;
                try
                {
                    reply = Check(bstrText);
                }
                catch (Exception e)
                {
                    Console.WriteLine("[service] check failed: " + e.Message);
                    _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailedEventHandler failed = OnNotifyGingerTheTextFailed;
                    if (failed != null)
                        failed(bstrKey);
                    return;
                }
                _IGCorrectionServicesEvents_OnNotifyTextGingeredEventHandler gingered = OnNotifyTextGingered;
                if (gingered != null)
                    gingered(bstrKey, bstrText, reply);
            });
        }

        public void AddToDictionary(string bstrWord)
        {
            lock (personal_dictionary)
                personal_dictionary.Add(bstrWord);
        }

        /// <summary>
        /// The reply: one spelling correction, with Hunspell's suggestions, for each word that
        /// neither the dictionary nor the personal dictionary knows. From and To are inclusive.
        /// </summary>
        static string Check(string text)
        {
            JArray corrections = new JArray();
            foreach (Match match in word.Matches(text))
            {
                lock (personal_dictionary)
                {
                    if (personal_dictionary.Contains(match.Value))
                        continue;
                }
                if (dictionary.Value.Check(match.Value))
                    continue;
                int from = match.Index;
                int to = match.Index + match.Length - 1;
                corrections.Add(new JObject(
                    new JProperty("Confidence", 1),
                    new JProperty("From", from),
                    new JProperty("To", to),
                    new JProperty("Type", SpellingType),
                    new JProperty("ShouldReplace", false),
                    new JProperty("Suggestions", new JArray(dictionary.Value.Suggest(match.Value).Select(suggestion =>
                        new JObject(new JProperty("Text", suggestion), new JProperty("Definition", ""), new JProperty("Example", ""))))),
                    new JProperty("Mistakes", new JArray(new JObject(
                        new JProperty("CanAddToDict", true), new JProperty("From", from), new JProperty("To", to))))));
            }
            return new JObject(new JProperty("LightGingerTheUserTextResult", corrections)).ToString();
        }
    }
}
