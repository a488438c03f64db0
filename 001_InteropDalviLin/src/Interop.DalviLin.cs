/*
 * Bridges COM connection-point events to .NET delegates for three event interfaces. Each sink
 * helper implements an event interface. When COM calls one of its methods, it passes the arguments
 * to the matching delegate field if that field is set, and drops the call otherwise. An event
 * provider wraps a source cast to IConnectionPointContainer. The first add_ call looks up the
 * connection point and creates the sink list; every add_ then builds a new sink holding one
 * handler, advises it and keeps the returned cookie. A remove_ call unadvises the first sink
 * holding that handler, and when it was the only sink it releases the connection point so the next
 * add_ starts over.
 */
namespace Interop.DalviLin
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;

	/// <summary>
	/// Wrapper object for event "_IGCorrectionServicesEvents"
	/// </summary>
	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _IGCorrectionServicesEvents_SinkHelper : _IGCorrectionServicesEvents
	{
		/// <summary>
		/// Handler for this callback. A sink built by an add_ method gets just one of its five
		/// delegate fields set, so the other callbacks on that sink do nothing.
		/// </summary>
		public _IGCorrectionServicesEvents_OnNotifyTextGingeredEventHandler m_OnNotifyTextGingeredDelegate = null ;

		/// <summary>
		/// Called through the connection point; hands the three strings to the handler unchanged,
		/// or drops the event when this sink has no handler for it.
		/// </summary>
		public void OnNotifyTextGingered(string bstrOriginalText, string bstrTextBeforeApply, string bstrTextAfterApply)
		{
            if ((this.m_OnNotifyTextGingeredDelegate != null))
            {
                this.m_OnNotifyTextGingeredDelegate(bstrOriginalText, bstrTextBeforeApply, bstrTextAfterApply);
            }
		}

		public _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailedEventHandler m_OnNotifyGingerTheTextFailedDelegate = null ;

		public void OnNotifyGingerTheTextFailed(string bstrOriginalText)
		{
            if ((this.m_OnNotifyGingerTheTextFailedDelegate != null))
            {
                this.m_OnNotifyGingerTheTextFailedDelegate(bstrOriginalText);
            }
		}

		public _IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlySucceededEventHandler m_OnNotifyIsSpelledCorrectlySucceededDelegate = null ;

		public void OnNotifyIsSpelledCorrectlySucceeded(string bstrText, bool bSpelledCorrectly)
		{
            if ((this.m_OnNotifyIsSpelledCorrectlySucceededDelegate != null))
            {
                this.m_OnNotifyIsSpelledCorrectlySucceededDelegate(bstrText, bSpelledCorrectly);
            }
		}

		public _IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlyFailedEventHandler m_OnNotifyIsSpelledCorrectlyFailedDelegate = null ;

		/// <summary>
		/// nReasonType arrives as an unsigned 16-bit value and is passed on as is; this sink gives
		/// it no meaning.
		/// </summary>
		public void OnNotifyIsSpelledCorrectlyFailed(string bstrText, ushort nReasonType)
		{
            if ((this.m_OnNotifyIsSpelledCorrectlyFailedDelegate != null))
            {
                this.m_OnNotifyIsSpelledCorrectlyFailedDelegate(bstrText, nReasonType);
            }
		}

		public _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailed2EventHandler m_OnNotifyGingerTheTextFailed2Delegate = null ;

		/// <summary>
		/// Forwards all four arguments in their original order, including the integer dwIndex,
		/// without inspecting them.
		/// </summary>
		public void OnNotifyGingerTheTextFailed2(string bstrText, string bstrRelevantWord, int dwIndex, string bstrTextBeforeApply)
		{
            if ((this.m_OnNotifyGingerTheTextFailed2Delegate != null))
            {
                this.m_OnNotifyGingerTheTextFailed2Delegate(bstrText, bstrRelevantWord, dwIndex, bstrTextBeforeApply);
            }
		}

		/// <summary>
		/// Internal, so sinks are created inside this assembly, as the providers' add_ methods do.
		/// A new sink starts with cookie zero and no handlers; the provider fills both in after
		/// Advise returns.
		/// </summary>
		internal _IGCorrectionServicesEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnNotifyTextGingeredDelegate = null;
			m_OnNotifyGingerTheTextFailedDelegate = null;
			m_OnNotifyIsSpelledCorrectlySucceededDelegate = null;
			m_OnNotifyIsSpelledCorrectlyFailedDelegate = null;
			m_OnNotifyGingerTheTextFailed2Delegate = null;
		}

		/// <summary>
		/// Cookie returned by IConnectionPoint.Advise for this sink; remove_ passes it to Unadvise
		/// to detach exactly this subscription.
		/// </summary>
		public int m_dwCookie;

	}

	/// <summary>
	/// Provider object for events from sourceInterface _IGCorrectionServicesEvents
	/// </summary>
	internal sealed partial class _IGCorrectionServicesEvents_EventProvider : _IGCorrectionServicesEvents_Event, IDisposable
	{
		/// <summary>
		/// ConnectionPointCookie based approach
		/// </summary>
		public _IGCorrectionServicesEvents_EventProvider(Object source)
		{
			// The cast throws InvalidCastException when source is not a connection point
			// container; the source is not asked for anything else until the first add_ runs Init.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)source;
		}

		/// <summary>
		/// Called by add_ methods whenever m_ConnectionPoint is null, which is both before first
		/// use and after the last sink was removed, so each call also starts a fresh empty list.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			// Interface ID of the event interface this provider subscribes to; FindConnectionPoint
			// uses it to pick the matching connection point on the container.
			System.Guid guid = new System.Guid(0x5680AAB9,0x0217,0x409E,0xAD,0x2F,0x4F,0xBD,0x93,0xDD,0x60,0x45);
			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out tmp);
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp;
			// The list is created only here, so m_aEventSinkHelpers is null before the first add_
			// and again after the last remove_.
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
  
		/// <summary>
		/// Each call makes its own sink and its own Advise, so adding the same delegate twice gives
		/// two sinks, two cookies and two invocations per event.
		/// </summary>
		public void add_OnNotifyTextGingered(_IGCorrectionServicesEvents_OnNotifyTextGingeredEventHandler handler)
		{
			lock (this)
			{
				if (null == m_ConnectionPoint)
					Init();
				Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper sinkHelper = new Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper();
				int cookie = 0;
				// Advise runs before the cookie, handler and list entry are stored; if it throws,
				// the sink is dropped and the list is left unchanged.
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				// The handler is assigned after Advise. An event that arrives in between finds the
				// field null and is dropped.
				sinkHelper.m_OnNotifyTextGingeredDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Detaches only the first sink whose TextGingered delegate equals handler. A handler added
		/// twice needs two calls, and a handler never added changes nothing.
		/// </summary>
		public void remove_OnNotifyTextGingered(_IGCorrectionServicesEvents_OnNotifyTextGingeredEventHandler handler)
		{
			lock (this)
			{
				// A null list means nothing is subscribed, so there is nothing to unadvise.
				if (null == m_aEventSinkHelpers)
					return;
				// clean up event sink
				int aCount = m_aEventSinkHelpers.Count;
				// aCount is read before removal. Because the loop breaks right after RemoveAt, the
				// shrinking list is never indexed past its end.
				for (int i = 0; i < aCount; i++)
				{
					Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper rcw = (Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper)m_aEventSinkHelpers[i];
					// Sinks made for other events have this field null and are skipped. Delegate
					// equality compares target and method, so a newly built delegate for the same
					// method still matches.
					if ((null != rcw.m_OnNotifyTextGingeredDelegate) && (rcw.m_OnNotifyTextGingeredDelegate.Equals(handler)))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(rcw.m_dwCookie);
						// aCount of 1 means the removed sink was the only one. For example, with
						// two handlers added, the first remove sees 2 and keeps the connection,
						// and the second sees 1 and releases it.
						if (aCount == 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}
  
		/// <summary>
		/// Same steps as add_OnNotifyTextGingered. All add_ methods share one list and one
		/// connection point, so sinks for different events sit side by side in it.
		/// </summary>
		public void add_OnNotifyGingerTheTextFailed(_IGCorrectionServicesEvents_OnNotifyGingerTheTextFailedEventHandler handler)
		{
			lock (this)
			{
				if (null == m_ConnectionPoint)
					Init();
				Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper sinkHelper = new Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OnNotifyGingerTheTextFailedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Matches only sinks whose GingerTheTextFailed field is set. Releasing the connection
		/// point still depends on the total count of sinks across all events.
		/// </summary>
		public void remove_OnNotifyGingerTheTextFailed(_IGCorrectionServicesEvents_OnNotifyGingerTheTextFailedEventHandler handler)
		{
			lock (this)
			{
				if (null == m_aEventSinkHelpers)
					return;
				// clean up event sink
				int aCount = m_aEventSinkHelpers.Count;
				for (int i = 0; i < aCount; i++)
				{
					Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper rcw = (Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper)m_aEventSinkHelpers[i];
					if ((null != rcw.m_OnNotifyGingerTheTextFailedDelegate) && (rcw.m_OnNotifyGingerTheTextFailedDelegate.Equals(handler)))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(rcw.m_dwCookie);
						if (aCount == 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}
  
		public void add_OnNotifyIsSpelledCorrectlySucceeded(_IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlySucceededEventHandler handler)
		{
			lock (this)
			{
				if (null == m_ConnectionPoint)
					Init();
				Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper sinkHelper = new Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OnNotifyIsSpelledCorrectlySucceededDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// Removing a success handler while handlers for other events remain leaves the connection
		/// point and list in place.
		/// </summary>
		public void remove_OnNotifyIsSpelledCorrectlySucceeded(_IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlySucceededEventHandler handler)
		{
			lock (this)
			{
				if (null == m_aEventSinkHelpers)
					return;
				// clean up event sink
				int aCount = m_aEventSinkHelpers.Count;
				for (int i = 0; i < aCount; i++)
				{
					Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper rcw = (Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper)m_aEventSinkHelpers[i];
					if ((null != rcw.m_OnNotifyIsSpelledCorrectlySucceededDelegate) && (rcw.m_OnNotifyIsSpelledCorrectlySucceededDelegate.Equals(handler)))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(rcw.m_dwCookie);
						if (aCount == 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}
  
		/// <summary>
		/// The new sink's only set field is the failure delegate, so it forwards failure calls and
		/// ignores every other callback.
		/// </summary>
		public void add_OnNotifyIsSpelledCorrectlyFailed(_IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlyFailedEventHandler handler)
		{
			lock (this)
			{
				if (null == m_ConnectionPoint)
					Init();
				Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper sinkHelper = new Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OnNotifyIsSpelledCorrectlyFailedDelegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		public void remove_OnNotifyIsSpelledCorrectlyFailed(_IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlyFailedEventHandler handler)
		{
			lock (this)
			{
				if (null == m_aEventSinkHelpers)
					return;
				// clean up event sink
				int aCount = m_aEventSinkHelpers.Count;
				for (int i = 0; i < aCount; i++)
				{
					Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper rcw = (Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper)m_aEventSinkHelpers[i];
					if ((null != rcw.m_OnNotifyIsSpelledCorrectlyFailedDelegate) && (rcw.m_OnNotifyIsSpelledCorrectlyFailedDelegate.Equals(handler)))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(rcw.m_dwCookie);
						if (aCount == 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}
  
		public void add_OnNotifyGingerTheTextFailed2(_IGCorrectionServicesEvents_OnNotifyGingerTheTextFailed2EventHandler handler)
		{
			lock (this)
			{
				if (null == m_ConnectionPoint)
					Init();
				Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper sinkHelper = new Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper();
				int cookie = 0;
				m_ConnectionPoint.Advise(sinkHelper, out cookie);
				sinkHelper.m_dwCookie = cookie;
				sinkHelper.m_OnNotifyGingerTheTextFailed2Delegate = handler;
				m_aEventSinkHelpers.Add(sinkHelper);
			}
		}

		/// <summary>
		/// After the last sink is released, m_aEventSinkHelpers is null, so a later remove_ returns
		/// at the null check until an add_ rebuilds state through Init.
		/// </summary>
		public void remove_OnNotifyGingerTheTextFailed2(_IGCorrectionServicesEvents_OnNotifyGingerTheTextFailed2EventHandler handler)
		{
			lock (this)
			{
				if (null == m_aEventSinkHelpers)
					return;
				// clean up event sink
				int aCount = m_aEventSinkHelpers.Count;
				for (int i = 0; i < aCount; i++)
				{
					Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper rcw = (Interop.DalviLin._IGCorrectionServicesEvents_SinkHelper)m_aEventSinkHelpers[i];
					if ((null != rcw.m_OnNotifyGingerTheTextFailed2Delegate) && (rcw.m_OnNotifyGingerTheTextFailed2Delegate.Equals(handler)))
					{
						m_aEventSinkHelpers.RemoveAt(i);
						m_ConnectionPoint.Unadvise(rcw.m_dwCookie);
						if (aCount == 1)
						{
							System.Runtime.InteropServices.Marshal.ReleaseComObject(m_ConnectionPoint);
							m_ConnectionPoint = null;
							m_aEventSinkHelpers = null;
						}
						break;
					}
				}
			}
		}
  

  
		/// <summary>
		/// Hands cleanup to the Dispose(bool) overload, then tells the garbage collector not to run
		/// a finalizer for this object.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}


		/// <summary>
		/// Set by the constructor and used only by Init; remove_ releases the connection point but
		/// not this container.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Holds every advised sink, for any event, in the order added. Its count decides when
		/// remove_ releases the connection point.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		/// <summary>
		/// add_ methods test this field to decide whether Init is needed, while remove_ methods
		/// test the list instead.
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
	}

	/// <summary>
	/// Wrapper object for event "_IGUserManagementEvents"
	/// </summary>
	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _IGUserManagementEvents_SinkHelper : _IGUserManagementEvents
	{
		#region Local Methods

		/// <summary>
		/// To be run when the class is initialized
		/// </summary>
		internal _IGUserManagementEvents_SinkHelper()
		{
			// Only the cookie needs setting because this class declares no delegate fields.
			m_dwCookie = 0;
		}
		#endregion

		#region Local Members

		/// <summary>
		/// Event cookie
		/// </summary>
		public int m_dwCookie;

		#endregion
	}

	/// <summary>
	/// Provider object for events from sourceInterface _IGUserManagementEvents
	/// </summary>
	internal sealed partial class _IGUserManagementEvents_EventProvider : _IGUserManagementEvents_Event, IDisposable
	{
		#region Local Members

		/// <summary>
		/// Fields holding the connection point state
		/// </summary>
		private System.Runtime.InteropServices.ComTypes.IConnectionPointContainer m_ConnectionPointContainer;
		/// <summary>
		/// Same roles as in the correction-services provider: both stay null until Init runs.
		/// </summary>
		private System.Collections.ArrayList m_aEventSinkHelpers;
		private System.Runtime.InteropServices.ComTypes.IConnectionPoint m_ConnectionPoint;
		#endregion

		#region Local Methods
		/// <summary>
		/// ConnectionPointCookie based approach
		/// </summary>
		public _IGUserManagementEvents_EventProvider(Object source)
		{
			// Keeps only the container reference; the connection point lookup waits for Init.
			m_ConnectionPointContainer = (System.Runtime.InteropServices.ComTypes.IConnectionPointContainer)source;
		}

		/// <summary>
		/// Looks up the connection point for this provider's interface ID and starts an empty sink
		/// list, in the same order as the correction-services Init.
		/// </summary>
		private void Init()
		{
			System.Runtime.InteropServices.ComTypes.IConnectionPoint tmp = null;
			// Interface ID of the user-management event interface; it differs from the one the
			// correction-services provider asks for.
			System.Guid guid = new System.Guid(0x278CF9DE,0x34C9,0x4C62,0x89,0x94,0xBD,0x98,0xFA,0x9D,0x44,0x79);
			m_ConnectionPointContainer.FindConnectionPoint(ref guid, out tmp);
			m_ConnectionPoint = (System.Runtime.InteropServices.ComTypes.IConnectionPoint)tmp;
			m_aEventSinkHelpers = new System.Collections.ArrayList();
		}
  

  
		/// <summary>
		/// Same disposal sequence as the other provider: the bool overload first, then
		/// SuppressFinalize.
		/// </summary>
		public void Dispose()
		{
			Dispose(true);
			System.GC.SuppressFinalize(this);
		}

		#endregion
	}

	/// <summary>
	/// Wrapper object for event "_IServicesControllerEvents"
	/// </summary>
	[System.Runtime.InteropServices.TypeLibType(System.Runtime.InteropServices.TypeLibTypeFlags.FHidden)]
	[System.Runtime.InteropServices.ClassInterface(System.Runtime.InteropServices.ClassInterfaceType.None)]
	public sealed class _IServicesControllerEvents_SinkHelper : _IServicesControllerEvents
	{
		/// <summary>
		/// Each of the seven callbacks below invokes only its own field, and only when that field
		/// is non-null.
		/// </summary>
		public _IServicesControllerEvents_OnLicenseStatusChangedEventHandler m_OnLicenseStatusChangedDelegate = null ;

		public void OnLicenseStatusChanged()
		{
            if ((this.m_OnLicenseStatusChangedDelegate != null))
            {
                this.m_OnLicenseStatusChangedDelegate();
            }
		}

		public _IServicesControllerEvents_OnDisableProductEventHandler m_OnDisableProductDelegate = null ;

		/// <summary>
		/// bOn is forwarded unchanged; the sink attaches no meaning to true or false.
		/// </summary>
		public void OnDisableProduct(bool bOn)
		{
            if ((this.m_OnDisableProductDelegate != null))
            {
                this.m_OnDisableProductDelegate(bOn);
            }
		}

		public _IServicesControllerEvents_OnBeforeShutdownEventHandler m_OnBeforeShutdownDelegate = null ;

		public void OnBeforeShutdown()
		{
            if ((this.m_OnBeforeShutdownDelegate != null))
            {
                this.m_OnBeforeShutdownDelegate();
            }
		}

		public _IServicesControllerEvents_OnNotifyMessageEventHandler m_OnNotifyMessageDelegate = null ;

		public void OnNotifyMessage(string bstrTitle, string bstrMessage)
		{
            if ((this.m_OnNotifyMessageDelegate != null))
            {
                this.m_OnNotifyMessageDelegate(bstrTitle, bstrMessage);
            }
		}

		public _IServicesControllerEvents_OnNotifyAddToDictionaryEventHandler m_OnNotifyAddToDictionaryDelegate = null ;

		/// <summary>
		/// dwAction is an integer code passed through with the dictionary name and string; its
		/// values are not checked here.
		/// </summary>
		public void OnNotifyAddToDictionary(string bstrDictionaryName, int dwAction, string wszString)
		{
            if ((this.m_OnNotifyAddToDictionaryDelegate != null))
            {
                this.m_OnNotifyAddToDictionaryDelegate(bstrDictionaryName, dwAction, wszString);
            }
		}

		public _IServicesControllerEvents_OnNotifyResetDictionaryEventHandler m_OnNotifyResetDictionaryDelegate = null ;

		public void OnNotifyResetDictionary()
		{
            if ((this.m_OnNotifyResetDictionaryDelegate != null))
            {
                this.m_OnNotifyResetDictionaryDelegate();
            }
		}

		public _IServicesControllerEvents_OnNotifyResetLanguageEventHandler m_OnNotifyResetLanguageDelegate = null ;

		public void OnNotifyResetLanguage()
		{
            if ((this.m_OnNotifyResetLanguageDelegate != null))
            {
                this.m_OnNotifyResetLanguageDelegate();
            }
		}

		/// <summary>
		/// Resets the cookie and all seven handlers, so a new sink reacts to no event until a
		/// handler is assigned.
		/// </summary>
		internal _IServicesControllerEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnLicenseStatusChangedDelegate = null;
			m_OnDisableProductDelegate = null;
			m_OnBeforeShutdownDelegate = null;
			m_OnNotifyMessageDelegate = null;
			m_OnNotifyAddToDictionaryDelegate = null;
			m_OnNotifyResetDictionaryDelegate = null;
			m_OnNotifyResetLanguageDelegate = null;
		}

		/// <summary>
		/// Cookie from Advise for this sink, kept so the subscription can later be ended with
		/// Unadvise.
		/// </summary>
		public int m_dwCookie;

	}



}
