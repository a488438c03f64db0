/*
 * Drives the generated event provider for the correction service's events against a hand-made
 * connection point. Adding handlers must advise one sink per handler, each sink keeping the cookie
 * it was given, and raising must reach the handlers in the order they were added. Removing a
 * handler must unadvise only that handler's cookie, so the other handler keeps receiving events.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.InteropServices.ComTypes;
using Interop.DalviLin;
using Xunit;

namespace SeamlessIE.Tests
{
    public class InteropDalviLinTests
    {
        /// <summary>
        /// A connection-point container with one connection point, recording advises and unadvises.
        /// </summary>
        class ConnectionPoint : IConnectionPointContainer, IConnectionPoint
        {
            public Guid Requested;
            public Dictionary<int, object> Sinks = new Dictionary<int, object>();
            public List<int> Unadvised = new List<int>();
            /// <summary>
            /// Advise pre-increments, so the cookies handed out are 41, 42 and so on; distinct
            /// values let the test match each sink's stored cookie to its dictionary key.
            /// </summary>
            int next_cookie = 40;

            /// <summary>
            /// Records the interface id the provider asks for and returns itself, so every Advise
            /// lands in this one object.
            /// </summary>
            public void FindConnectionPoint(ref Guid riid, out IConnectionPoint ppCP) { Requested = riid; ppCP = this; }
            public void Advise(object pUnkSink, out int pdwCookie) { pdwCookie = ++next_cookie; Sinks[pdwCookie] = pUnkSink; }
            public void Unadvise(int dwCookie) { Unadvised.Add(dwCookie); Sinks.Remove(dwCookie); }
            /// <summary>
            /// These members throw NotSupportedException, so the test fails if the provider reaches
            /// any of them.
            /// </summary>
            public void EnumConnectionPoints(out IEnumConnectionPoints ppEnum) { throw new NotSupportedException(); }
            public void GetConnectionInterface(out Guid pIID) { throw new NotSupportedException(); }
            public void GetConnectionPointContainer(out IConnectionPointContainer ppCPC) { throw new NotSupportedException(); }
            public void EnumConnections(out IEnumConnections ppEnum) { throw new NotSupportedException(); }

            public void Raise(string reply)
            {
                // The sinks are copied first, so a handler that unadvises during the raise cannot
                // change the dictionary while it is being enumerated.
                foreach (object sink in Sinks.Values.ToList())
                    ((_IGCorrectionServicesEvents)sink).OnNotifyTextGingered("key", "text", reply);
            }
        }

        [Fact]
        public void CorrectionEventsProviderAdvisesOneSinkPerHandlerAndUnadvisesOnlyTheRemovedOne()
        {
            ConnectionPoint point = new ConnectionPoint();
            _IGCorrectionServicesEvents_Event provider = new _IGCorrectionServicesEvents_EventProvider(point);
            List<string> calls = new List<string>();
            _IGCorrectionServicesEvents_OnNotifyTextGingeredEventHandler first = (key, text, reply) => calls.Add("first " + reply);
            _IGCorrectionServicesEvents_OnNotifyTextGingeredEventHandler second = (key, text, reply) => calls.Add("second " + reply);

            provider.OnNotifyTextGingered += first;
            provider.OnNotifyTextGingered += second;

            Assert.Equal(new Guid("5680AAB9-0217-409E-AD2F-4FBD93DD6045"), point.Requested);
            Assert.Equal(2, point.Sinks.Count);
            foreach (KeyValuePair<int, object> sink in point.Sinks)
                Assert.Equal(sink.Key, ((_IGCorrectionServicesEvents_SinkHelper)sink.Value).m_dwCookie);
            point.Raise("one");
            Assert.Equal(new[] { "first one", "second one" }, calls);

            // The cookie is looked up before removal by matching the sink's delegate to the first
            // handler, so the next check can prove that exactly that cookie, and not the second
            // one, was unadvised.
            int first_cookie = point.Sinks.First(sink => ((_IGCorrectionServicesEvents_SinkHelper)sink.Value).m_OnNotifyTextGingeredDelegate == first).Key;
            provider.OnNotifyTextGingered -= first;

            // A single entry shows the provider unadvised one sink rather than tearing down every
            // connection.
            Assert.Equal(new[] { first_cookie }, point.Unadvised);
            calls.Clear();
            point.Raise("two");
            Assert.Equal(new[] { "second two" }, calls);
        }
    }
}
