/*
 * Finishes the COM event providers for the correction-services, user-management and
 * services-controller source interfaces. Each explicit event implementation forwards add and
 * remove to the provider's own add_ and remove_ methods, so a handler attached through an _Event
 * interface goes through the same sink bookkeeping. Teardown uses the state those methods share:
 * the connection point and the list of sink helpers, each holding the cookie its sink was advised
 * under. That state is guarded by a lock on the provider object itself.
 */
namespace Interop.DalviLin
{
	using System;
	using System.Collections;
	using System.Runtime.InteropServices;
	using System.Threading;

	internal sealed partial class _IGCorrectionServicesEvents_EventProvider
	{
		/// <summary>
		/// Each event here uses the same two-call forwarding, so a handler added through
		/// _IGCorrectionServicesEvents_Event is detached only by the matching remove_ call on this
		/// provider.
		/// </summary>
		event _IGCorrectionServicesEvents_OnNotifyTextGingeredEventHandler _IGCorrectionServicesEvents_Event.OnNotifyTextGingered
		{
			add { add_OnNotifyTextGingered(value); }
			remove { remove_OnNotifyTextGingered(value); }
		}

		event _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailedEventHandler _IGCorrectionServicesEvents_Event.OnNotifyGingerTheTextFailed
		{
			add { add_OnNotifyGingerTheTextFailed(value); }
			remove { remove_OnNotifyGingerTheTextFailed(value); }
		}

		event _IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlySucceededEventHandler _IGCorrectionServicesEvents_Event.OnNotifyIsSpelledCorrectlySucceeded
		{
			add { add_OnNotifyIsSpelledCorrectlySucceeded(value); }
			remove { remove_OnNotifyIsSpelledCorrectlySucceeded(value); }
		}

		event _IGCorrectionServicesEvents_OnNotifyIsSpelledCorrectlyFailedEventHandler _IGCorrectionServicesEvents_Event.OnNotifyIsSpelledCorrectlyFailed
		{
			add { add_OnNotifyIsSpelledCorrectlyFailed(value); }
			remove { remove_OnNotifyIsSpelledCorrectlyFailed(value); }
		}

		event _IGCorrectionServicesEvents_OnNotifyGingerTheTextFailed2EventHandler _IGCorrectionServicesEvents_Event.OnNotifyGingerTheTextFailed2
		{
			add { add_OnNotifyGingerTheTextFailed2(value); }
			remove { remove_OnNotifyGingerTheTextFailed2(value); }
		}

		/// <summary>
		/// Unadvises every sink and releases the connection point, as the remove methods do for
		/// the last one.
		/// </summary>
		private void Dispose(bool disposing)
		{
			// Locking on this serializes teardown with any other code that locks the provider, so
			// the sink list is not changed while it is being walked.
			lock (this)
			{
				// A null connection point means nothing is connected or teardown has already run;
				// the fields nulled at the end send a second call out here.
				if (null == m_ConnectionPoint)
					return;
				// Every sink is unadvised by its cookie before the connection point is released,
				// because Unadvise needs the connection point to still be live.
				foreach (_IGCorrectionServicesEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				// Releasing the wrapper and then clearing both fields leaves the provider as if
				// nothing had ever been advised.
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}

	internal sealed partial class _IGUserManagementEvents_EventProvider
	{
		/// <summary>
		/// Same teardown as the correction-services provider: unadvise each helper's cookie,
		/// release the connection point, then null both fields so a repeat call returns early.
		/// </summary>
		private void Dispose(bool disposing)
		{
			lock (this)
			{
				if (null == m_ConnectionPoint)
					return;
				foreach (_IGUserManagementEvents_SinkHelper sinkHelper in m_aEventSinkHelpers)
					m_ConnectionPoint.Unadvise(sinkHelper.m_dwCookie);
				Marshal.ReleaseComObject(m_ConnectionPoint);
				m_ConnectionPoint = null;
				m_aEventSinkHelpers = null;
			}
		}
	}

	internal sealed partial class _IServicesControllerEvents_EventProvider
	{
		event _IServicesControllerEvents_OnLicenseStatusChangedEventHandler _IServicesControllerEvents_Event.OnLicenseStatusChanged
		{
			add { add_OnLicenseStatusChanged(value); }
			remove { remove_OnLicenseStatusChanged(value); }
		}

		event _IServicesControllerEvents_OnDisableProductEventHandler _IServicesControllerEvents_Event.OnDisableProduct
		{
			add { add_OnDisableProduct(value); }
			remove { remove_OnDisableProduct(value); }
		}

		event _IServicesControllerEvents_OnBeforeShutdownEventHandler _IServicesControllerEvents_Event.OnBeforeShutdown
		{
			add { add_OnBeforeShutdown(value); }
			remove { remove_OnBeforeShutdown(value); }
		}

		event _IServicesControllerEvents_OnNotifyMessageEventHandler _IServicesControllerEvents_Event.OnNotifyMessage
		{
			add { add_OnNotifyMessage(value); }
			remove { remove_OnNotifyMessage(value); }
		}

		event _IServicesControllerEvents_OnNotifyAddToDictionaryEventHandler _IServicesControllerEvents_Event.OnNotifyAddToDictionary
		{
			add { add_OnNotifyAddToDictionary(value); }
			remove { remove_OnNotifyAddToDictionary(value); }
		}

		event _IServicesControllerEvents_OnNotifyResetDictionaryEventHandler _IServicesControllerEvents_Event.OnNotifyResetDictionary
		{
			add { add_OnNotifyResetDictionary(value); }
			remove { remove_OnNotifyResetDictionary(value); }
		}

		event _IServicesControllerEvents_OnNotifyResetLanguageEventHandler _IServicesControllerEvents_Event.OnNotifyResetLanguage
		{
			add { add_OnNotifyResetLanguage(value); }
			remove { remove_OnNotifyResetLanguage(value); }
		}

		/// <summary>
		/// Dispose runs this through reflection: every sink is unadvised and the connection point
		/// released.
		/// </summary>
		~_IServicesControllerEvents_EventProvider()
		{
			// Monitor.Enter paired with Monitor.Exit in finally is the explicit form of lock
			// (this), so the lock is freed even when teardown throws.
			Monitor.Enter(this);
			// Any exception from Unadvise or the release is swallowed, because an exception
			// escaping a finalizer ends the process.
			try
			{
				// Only a provider that still holds a connection point has sinks to unadvise; once
				// the fields are nulled, a later run does nothing.
				if (m_ConnectionPoint != null)
				{
					foreach (_IServicesControllerEvents_SinkHelper helper in m_aEventSinkHelpers)
					{
						m_ConnectionPoint.Unadvise(helper.m_dwCookie);
					}
					Marshal.ReleaseComObject(m_ConnectionPoint);
					m_ConnectionPoint = null;
					m_aEventSinkHelpers = null;
				}
			}
			catch (Exception)
			{
			}
			finally
			{
				Monitor.Exit(this);
			}
		}
	}
}
