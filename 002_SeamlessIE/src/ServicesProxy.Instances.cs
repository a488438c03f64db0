/*
 * Manages the four COM service objects the proxy talks to: controller, user management, tracking
 * and correction services. CreateInstances fills in only the null fields and hooks events only on
 * objects it has just created. Cleanup unhooks those same handlers and clears the fields, so the
 * two calls can alternate without stacking duplicate subscriptions.
 */
using System;
using Microsoft.VisualBasic;

namespace SeamlessIE
{
    partial class ServicesProxy
    {
        /// <summary>
        /// Default numbering gives none the value 0 and initial_entry the value 1.
        /// </summary>
        enum correction_type { none, initial_entry }

        /// <summary>
        /// Creates by ProgID whichever service object is missing, so a scan after Cleanup connects
        /// again. A failed creation is logged and leaves the proxy uninitialized.
        /// </summary>
        public void CreateInstances()
        {
            // Both conditions must hold to skip. For example, with the controller set but no
            // correction services, only the factory branch below runs.
            if (IsProxyInitialized() && oCorrectionServicesClass != null)
                return;

            try
            {
                if (controller == null)
                {
                    controller = (Interop.DalviLin.ServicesController)Interaction.CreateObject("DalviLin.ServicesController");
                    // The subscription sits inside the null check, so each controller instance
                    // receives this handler once.
                    controller.OnDisableProduct += OnBeforeShutdownEventHandlerEvent;
                }
                if (user_mgmt == null)
                    user_mgmt = (Interop.DalviLin.IGUserManagement)Interaction.CreateObject("DalviLin.GUserManagement");
                if (tracking == null)
                    tracking = (Interop.DalviLin.IGTrackingManager)Interaction.CreateObject("DalviLin.GTrackingManager");
                if (oCorrectionServicesClass == null)
                {
                    Interop.DalviLin.IGCorrectionServicesFactory factory =
                        (Interop.DalviLin.IGCorrectionServicesFactory)Interaction.CreateObject("DalviLin.GCorrectionServicesFactory");
                    // The factory is a local; only the correction services object it hands out is
                    // kept.
                    factory.GetCorrectionServices(out oCorrectionServicesClass);
                    oCorrectionServicesClass.OnNotifyTextGingered += oCorrectionServicesClass_OnNotifyTextGingered;
                    oCorrectionServicesClass.OnNotifyGingerTheTextFailed += oCorrectionServicesClass_OnNotifyGingerTheTextFailed;
                    oCorrectionServicesClass.OnNotifyGingerTheTextFailed2 += oCorrectionServicesClass_OnNotifyGingerTheTextFailed2;
                }
            }
            catch (Exception e)
            {
                // A failure partway leaves the objects created before it in place, and the next
                // call retries only those still null.
                Log.Main.WarnException("Failed to create the correction services.", e);
            }
        }

        /// <summary>
        /// Unsubscribes and drops the service objects; the next CreateInstances creates them again.
        /// </summary>
        public void Cleanup()
        {
            Log.Main.Debug("Enter.");
            try
            {
                if (controller != null)
                    controller.OnDisableProduct -= OnBeforeShutdownEventHandlerEvent;
                if (oCorrectionServicesClass != null)
                {
                    oCorrectionServicesClass.OnNotifyTextGingered -= oCorrectionServicesClass_OnNotifyTextGingered;
                    oCorrectionServicesClass.OnNotifyGingerTheTextFailed -= oCorrectionServicesClass_OnNotifyGingerTheTextFailed;
                    oCorrectionServicesClass.OnNotifyGingerTheTextFailed2 -= oCorrectionServicesClass_OnNotifyGingerTheTextFailed2;
                }
            }
            catch (Exception e)
            {
                Log.Main.WarnException("Failed to unsubscribe from the correction services.", e);
            }
            // The fields are cleared outside the try, so they are dropped even when unsubscribing
            // threw.
            controller = null;
            user_mgmt = null;
            tracking = null;
            oCorrectionServicesClass = null;
        }
    }
}
