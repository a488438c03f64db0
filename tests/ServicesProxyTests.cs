/*
 * Integration tests for the services proxy and the IE module. They cover licence status, caching
 * of the user ID, checking sentences through the corrections cache and parsing of notification
 * JSON. They also cover adding words to the dictionary and reporting a disabled product. Tests
 * that drive the module run inside Gui.Run and wait for asynchronous service replies.
 */
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using SeamlessIE.ginger;
using Xunit;

namespace SeamlessIE.Tests
{
    public class ServicesProxyTests
    {
        /// <summary>
        /// Returns a fresh proxy whose instances are already created, and fails the test at once if
        /// it did not initialize.
        /// </summary>
        static ServicesProxy Connected()
        {
            ServicesProxy proxy = new ServicesProxy();
            proxy.CreateInstances();
            Assert.True(proxy.IsProxyInitialized());
            return proxy;
        }

        [Fact]
        public void RefusedLicenceReadsAsExpiredAndCountsAsTrial()
        {
            ServicesProxy proxy = Connected();
            // With true passed in, a refused licence reads as expired, which IsLicenseGood reports
            // as bad and IsLicenseTrial as trial.
            Assert.Equal(ServicesProxy.LicenseStatus.expired, proxy.GetLicenseStatus(true));
            Assert.False(proxy.IsLicenseGood());
            Assert.True(proxy.IsLicenseTrial());
        }

        [Fact]
        public void UserIdIsCreatedOnceThenServedFromTheCache()
        {
            ServicesProxy proxy = Connected();
            string user = proxy.GetGingerUser();
            string served;
            // The user management service is asked directly to confirm that it holds the same ID
            // the proxy returned.
            new DalviLin.GUserManagement().GetGingerUser(false, out served);
            Assert.StartsWith("user-", user);
            Assert.Equal(served, user);

            // After Cleanup the proxy is no longer initialized but still returns the same ID, so
            // that value comes from the proxy's cache, not a new call.
            proxy.Cleanup();
            Assert.False(proxy.IsProxyInitialized());
            Assert.Equal(user, proxy.GetGingerUser());
        }

        [Fact]
        public void CheckedSentenceIsCachedBySpellerAndThenAnsweredAtOnce()
        {
            Gui.Run(() =>
            {
                IEModule module = new IEModule();
                module.Connect(null, 11);
                string text = "Thsi sentence has one mistake.";
                TextCorrection answer = Host.Check(module, text);

                ginger.Correction mistake = answer.Corrections.Single();
                // The indices are inclusive: "Thsi" spans 0 to 3, which is four characters.
                Assert.Equal(0, mistake.MistakeTextFromIndex);
                Assert.Equal(3, mistake.MistakeTextToIndex);
                Assert.Equal("Thsi", mistake.MistakeText);
                Assert.Contains("This", mistake.Suggestions.Select(s => s.Text));
                Assert.True(mistake.MistakeWordInfos.Single().CanAddToPersonalDictionary);
                // Host.Check leaves this exact answer object in CorrectionsCache, keyed by the
                // sentence text.
                Assert.Same(answer, CorrectionsCache.GetValue(text));

                TextCorrection cached = null;
                // A second check of the same text must call back with the cached instance rather
                // than a new reply.
                module.Speller.SpellCheck(text, false, correction => cached = correction);
                Assert.Same(answer, cached);
                module.Disconnect();
            });
        }
    
        [Fact]
        public void ReplyWithoutSuggestionsIsDroppedAndNullMistakeEntryLeavesItsSlotNull()
        {
            ServicesProxy proxy = new ServicesProxy();
            List<TextCorrection> delivered = new List<TextCorrection>();
            proxy.GTT_callback = (sentence, reply) => delivered.Add(reply);
            // The handler is private, so reflection reaches it and feeds it raw JSON without a
            // running service.
            MethodInfo notify = typeof(ServicesProxy).GetMethod("oCorrectionServicesClass_OnNotifyTextGingered", BindingFlags.Instance | BindingFlags.NonPublic);

            // A result with no Suggestions and an empty Mistakes list produces no callback at all.
            notify.Invoke(proxy, new object[] { "key", "Thsi is it.", "{'LightGingerTheUserTextResult':[{'From':0,'To':3,'Mistakes':[]}]}" });
            Assert.Empty(delivered);

            // A null entry in Mistakes keeps its place, so the correction gets two word infos and
            // the first one is null.
            notify.Invoke(proxy, new object[] { "key", "Thsi is it.",
                "{'LightGingerTheUserTextResult':[{'From':0,'To':3,'Suggestions':[{'Text':'This'}],'Mistakes':[null,{'CanAddToDict':true,'From':0,'To':3}]}]}" });
            ginger.Correction correction = delivered.Single().Corrections.Single();
            Assert.Equal("Thsi", correction.MistakeText);
            Assert.Equal(2, correction.MistakeWordInfos.Length);
            Assert.Null(correction.MistakeWordInfos[0]);
            Assert.True(correction.MistakeWordInfos[1].CanAddToPersonalDictionary);
        }

        [Fact]
        public void AddToDictionaryMakesTheServiceAcceptTheWordAndDropsCachedSentences()
        {
            Gui.Run(() =>
            {
                IEModule module = new IEModule();
                module.Connect(null, 11);
                string text = "Zorblat came by.";
                TextCorrection answer = Host.Check(module, text);
                Assert.Equal("Zorblat", answer.Corrections.Single().MistakeText);

                module.Speller.AddToDictionary("Zorblat");

                // Adding the word removes the cached answer for this sentence.
                Assert.Null(CorrectionsCache.GetValue(text));
                Interop.DalviLin.GCorrectionServices service;
                // The service is asked directly, bypassing the module, to show that the dictionary
                // change reached it.
                new DalviLin.GCorrectionServicesFactory().GetCorrectionServices(out service);
                string reply = null;
                service.OnNotifyTextGingered += (key, sentence, json) => reply = json;
                service.GingerTheText("test", text, text, 0, false);
                Gui.WaitFor(() => reply != null);
                // An empty result array means the service no longer flags "Zorblat".
                Assert.Empty(Newtonsoft.Json.Linq.JObject.Parse(reply)["LightGingerTheUserTextResult"]);
                module.Disconnect();
            });
        }

        [Fact]
        public void DisabledProductIsReportedAndLoggedByTheProxy()
        {
            ServicesProxy proxy = Connected();
            try
            {
                // Host.Logged collects the Main log messages written while DisableProduct runs;
                // the "${message}" layout keeps only the message text.
                IList<string> main_log = Host.Logged("Main", "${message}", () => new DalviLin.ServicesController().DisableProduct(true));
                bool disabled;
                proxy.IsProductDisabled(out disabled);
                Assert.True(disabled);
                Assert.Contains("OnBeforeShutdownEventHandlerEvent OffTrue.", main_log);
            }
            finally
            {
                // Re-enabling in the finally block keeps a failed assertion from leaving the
                // product disabled.
                new DalviLin.ServicesController().DisableProduct(false);
                proxy.Cleanup();
            }
        }
    }
}
