/*
 * Connects .NET event subscriptions to a COM connection point. Each add_ accessor creates a sink
 * helper, registers it with the connection point through Advise, stores the returned cookie and
 * the caller's delegate in it, and keeps it in a list. Each remove_ accessor finds the first
 * helper that holds an equal delegate for its event, unregisters it with Unadvise and drops it.
 * The connection point is looked up lazily from the container passed to the constructor, and it is
 * released when the last helper is removed. All accessors share the list and the connection point
 * under a lock on this instance.
 */
#pragma warning disable CS0108
#pragma warning disable CS0114
namespace Interop.DalviLin
{
    using System;
    using System.Collections;
    using System.Reflection;
    using System.Runtime.InteropServices;
    using System.Runtime.InteropServices.ComTypes;
    using System.Runtime.CompilerServices;
    using System.Threading;


    internal sealed partial class _IServicesControllerEvents_EventProvider : _IServicesControllerEvents_Event, IDisposable
    {
        /// <summary>
        /// Subscribes one delegate by creating a dedicated sink helper and connection for it, so
        /// two subscriptions of the same delegate produce two helpers and need two removals.
        /// </summary>
        public void add_OnLicenseStatusChanged(_IServicesControllerEvents_OnLicenseStatusChangedEventHandler pDelegate)
        {
            // Every add and remove accessor locks this same instance, so the helper list and the
            // connection point are never changed by two subscriptions at once.
            Monitor.Enter(this);
            try
            {
                // A null connection point means either that nothing has subscribed yet or that the
                // last subscriber was removed; Init then rebuilds both the connection point and an
                // empty helper list.
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _IServicesControllerEvents_SinkHelper sinkHelper = new _IServicesControllerEvents_SinkHelper();
                int cookie = 0;
                // Advise runs before the helper is stored, so if it throws, the list is left
                // unchanged and the lock is still released by the finally block.
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnLicenseStatusChangedDelegate = pDelegate;
                // The list keeps the helper, and with it the cookie, so a later remove can find it
                // by delegate and pass the cookie to Unadvise.
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes only the first helper whose delegate for this event equals the argument; helpers
        /// for other events keep a null field here and are skipped. If nothing has subscribed, the
        /// list is null and the call does nothing.
        /// </summary>
        public void remove_OnLicenseStatusChanged(_IServicesControllerEvents_OnLicenseStatusChangedEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    // count is read before any removal, so later it still reflects the list size
                    // as it was when the call began.
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IServicesControllerEvents_SinkHelper helper = (_IServicesControllerEvents_SinkHelper) m_aEventSinkHelpers[i];
                            // Delegate equality compares target and method, so a newly built
                            // delegate for the same handler still matches the stored one.
                            if ((helper.m_OnLicenseStatusChangedDelegate != null) && helper.m_OnLicenseStatusChangedDelegate.Equals(pDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                // The cookie saved at Advise time identifies exactly this helper's
                                // connection to the COM source.
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                // Example: with three helpers and a match at index 1, count is 3,
                                // so only that helper goes and the connection point stays. With
                                // one helper, count is 1, so the connection point is released and
                                // both fields become null, which makes the next add call Init
                                // again.
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            // Reaching the end of the captured count without a match leaves every
                            // field unchanged.
                            if (i >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Same subscription steps as the license-status accessor; only the helper field that
        /// receives the delegate differs.
        /// </summary>
        public void add_OnDisableProduct(_IServicesControllerEvents_OnDisableProductEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _IServicesControllerEvents_SinkHelper sinkHelper = new _IServicesControllerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnDisableProductDelegate = pDelegate;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Searches only the disable-product field of each helper, so a delegate subscribed to a
        /// different event is never removed here.
        /// </summary>
        public void remove_OnDisableProduct(_IServicesControllerEvents_OnDisableProductEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IServicesControllerEvents_SinkHelper helper = (_IServicesControllerEvents_SinkHelper) m_aEventSinkHelpers[i];
                            if ((helper.m_OnDisableProductDelegate != null) && helper.m_OnDisableProductDelegate.Equals(pDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes through its own helper and Advise call, in the same way as the other add
        /// accessors.
        /// </summary>
        public void add_OnBeforeShutdown(_IServicesControllerEvents_OnBeforeShutdownEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _IServicesControllerEvents_SinkHelper sinkHelper = new _IServicesControllerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnBeforeShutdownDelegate = pDelegate;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Follows the same search, unadvise and last-helper release steps, keyed on the
        /// before-shutdown field.
        /// </summary>
        public void remove_OnBeforeShutdown(_IServicesControllerEvents_OnBeforeShutdownEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IServicesControllerEvents_SinkHelper helper = (_IServicesControllerEvents_SinkHelper) m_aEventSinkHelpers[i];
                            if ((helper.m_OnBeforeShutdownDelegate != null) && helper.m_OnBeforeShutdownDelegate.Equals(pDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Adds a separately advised helper that carries the notify-message delegate.
        /// </summary>
        public void add_OnNotifyMessage(_IServicesControllerEvents_OnNotifyMessageEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _IServicesControllerEvents_SinkHelper sinkHelper = new _IServicesControllerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnNotifyMessageDelegate = pDelegate;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Releases the shared connection point if this was the only helper left, whichever event
        /// the remaining helpers served.
        /// </summary>
        public void remove_OnNotifyMessage(_IServicesControllerEvents_OnNotifyMessageEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IServicesControllerEvents_SinkHelper helper = (_IServicesControllerEvents_SinkHelper) m_aEventSinkHelpers[i];
                            if ((helper.m_OnNotifyMessageDelegate != null) && helper.m_OnNotifyMessageDelegate.Equals(pDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Sets only the add-to-dictionary field on the new helper before storing it.
        /// </summary>
        public void add_OnNotifyAddToDictionary(_IServicesControllerEvents_OnNotifyAddToDictionaryEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _IServicesControllerEvents_SinkHelper sinkHelper = new _IServicesControllerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnNotifyAddToDictionaryDelegate = pDelegate;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Matches on the add-to-dictionary field and removes the first equal entry only.
        /// </summary>
        public void remove_OnNotifyAddToDictionary(_IServicesControllerEvents_OnNotifyAddToDictionaryEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IServicesControllerEvents_SinkHelper helper = (_IServicesControllerEvents_SinkHelper) m_aEventSinkHelpers[i];
                            if ((helper.m_OnNotifyAddToDictionaryDelegate != null) && helper.m_OnNotifyAddToDictionaryDelegate.Equals(pDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Uses the same lazy Init check, so subscribing here first also creates the connection
        /// point for every other event.
        /// </summary>
        public void add_OnNotifyResetDictionary(_IServicesControllerEvents_OnNotifyResetDictionaryEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _IServicesControllerEvents_SinkHelper sinkHelper = new _IServicesControllerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnNotifyResetDictionaryDelegate = pDelegate;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Removes one reset-dictionary subscription and unadvises its cookie.
        /// </summary>
        public void remove_OnNotifyResetDictionary(_IServicesControllerEvents_OnNotifyResetDictionaryEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IServicesControllerEvents_SinkHelper helper = (_IServicesControllerEvents_SinkHelper) m_aEventSinkHelpers[i];
                            if ((helper.m_OnNotifyResetDictionaryDelegate != null) && helper.m_OnNotifyResetDictionaryDelegate.Equals(pDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Subscribes the reset-language delegate with its own cookie.
        /// </summary>
        public void add_OnNotifyResetLanguage(_IServicesControllerEvents_OnNotifyResetLanguageEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_ConnectionPoint == null)
                {
                    Init();
                }
                _IServicesControllerEvents_SinkHelper sinkHelper = new _IServicesControllerEvents_SinkHelper();
                int cookie = 0;
                m_ConnectionPoint.Advise(sinkHelper, out cookie);
                sinkHelper.m_dwCookie = cookie;
                sinkHelper.m_OnNotifyResetLanguageDelegate = pDelegate;
                m_aEventSinkHelpers.Add(sinkHelper);
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Takes the same steps as the other remove accessors, using the reset-language field as
        /// the match key.
        /// </summary>
        public void remove_OnNotifyResetLanguage(_IServicesControllerEvents_OnNotifyResetLanguageEventHandler pDelegate)
        {
            Monitor.Enter(this);
            try
            {
                if (m_aEventSinkHelpers != null)
                {
                    int count = m_aEventSinkHelpers.Count;
                    int i = 0;
                    if (0 < count)
                    {
                        while (true)
                        {
                            _IServicesControllerEvents_SinkHelper helper = (_IServicesControllerEvents_SinkHelper) m_aEventSinkHelpers[i];
                            if ((helper.m_OnNotifyResetLanguageDelegate != null) && helper.m_OnNotifyResetLanguageDelegate.Equals(pDelegate))
                            {
                                m_aEventSinkHelpers.RemoveAt(i);
                                m_ConnectionPoint.Unadvise(helper.m_dwCookie);
                                if (count <= 1)
                                {
                                    Marshal.ReleaseComObject(m_ConnectionPoint);
                                    m_ConnectionPoint = null;
                                    m_aEventSinkHelpers = null;
                                }
                                break;
                            }
                            i++;
                            if (i >= count)
                            {
                                break;
                            }
                        }
                    }
                }
            }
            finally
            {
                Monitor.Exit(this);
            }
        }
        /// <summary>
        /// Casts the container at construction, so an object that is not an
        /// IConnectionPointContainer fails here and not at the first subscription.
        /// </summary>
        public _IServicesControllerEvents_EventProvider(object container)
        {
            m_ConnectionPointContainer = (IConnectionPointContainer) container;
        }
        public void Dispose()
        {
            // Calls Finalize through reflection, which dispatches to this type's finalizer if one
            // overrides it, then suppresses the later finalizer run so that cleanup does not
            // happen twice.
            typeof(object).GetMethod("Finalize", BindingFlags.Instance | BindingFlags.NonPublic).Invoke(this, null);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Looks up the connection point by the interface identifier built below and starts a new,
        /// empty helper list; the add accessors call it while holding the lock.
        /// </summary>
        private void Init()
        {
            IConnectionPoint tmp = null;
            // The byte array forms the interface identifier that FindConnectionPoint uses to
            // select the connection point.
            Guid g = new Guid(new byte[] { 74, 200, 182, 0xbc, 110, 0xf1, 180, 0x43, 0xa4, 0x1c, 0x21, 0xea, 0x5e, 0x31, 0x55, 0x44 });
            this.m_ConnectionPointContainer.FindConnectionPoint(ref g, out tmp);
            this.m_ConnectionPoint = (IConnectionPoint) tmp;
            // The list is created together with the connection point, so the two are either both
            // set or both null.
            this.m_aEventSinkHelpers = new ArrayList();
        }

        
        /// <summary>
        /// Supplied by the constructor and kept for the instance's lifetime, so the connection
        /// point can be looked up again after a release.
        /// </summary>
        private IConnectionPointContainer m_ConnectionPointContainer;
        /// <summary>
        /// Holds one sink helper per active subscription in the order added; it is null whenever
        /// there is no connection point.
        /// </summary>
        private ArrayList m_aEventSinkHelpers;
        /// <summary>
        /// Shared by the helpers of every event type; it is released only when the list holds a
        /// single helper at the time of a matching remove.
        /// </summary>
        private IConnectionPoint m_ConnectionPoint;
    }
}

#pragma warning restore CS0108
#pragma warning restore CS0114
