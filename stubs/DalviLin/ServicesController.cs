// Stands in for the local correction service (a COM server that can't be had here): its
// controller. The licence answer always refuses, as a licence server that knows no licence would.
using System;
using System.Runtime.InteropServices;
using Interop.DalviLin;

namespace DalviLin
{
    /// <summary>
    /// DisableProduct stores the flag and takes a snapshot of the subscribers under the lock on the
    /// type, then calls them with the same value after releasing it, so a handler already sees
    /// IsProductDisabled report the new value. The remaining methods return fixed values or do
    /// nothing.
    /// </summary>
    [ComVisible(true)]
    [ProgId("DalviLin.ServicesController")]
    public class ServicesController : Interop.DalviLin.ServicesController
    {
        /// <summary>
        /// The one service serves every client in the process: its state and its OnDisableProduct
        /// subscribers are shared by all instances.
        /// </summary>
        static bool product_disabled;
        static _IServicesControllerEvents_OnDisableProductEventHandler disable_product;

        public event _IServicesControllerEvents_OnLicenseStatusChangedEventHandler OnLicenseStatusChanged;
        public event _IServicesControllerEvents_OnBeforeShutdownEventHandler OnBeforeShutdown;
        public event _IServicesControllerEvents_OnNotifyMessageEventHandler OnNotifyMessage;
        public event _IServicesControllerEvents_OnNotifyAddToDictionaryEventHandler OnNotifyAddToDictionary;
        public event _IServicesControllerEvents_OnNotifyResetDictionaryEventHandler OnNotifyResetDictionary;
        public event _IServicesControllerEvents_OnNotifyResetLanguageEventHandler OnNotifyResetLanguage;

        public event _IServicesControllerEvents_OnDisableProductEventHandler OnDisableProduct
        {
            add { lock (typeof(ServicesController)) disable_product += value; }
            remove { lock (typeof(ServicesController)) disable_product -= value; }
        }

        public void GetLicenseStatus(bool bRefreshCash, out bool bValid, out bool bIsTrial, out int DaysLeftToExpiry, out int LicenseDurationInDays)
        {
            bValid = false;
            bIsTrial = false;
            DaysLeftToExpiry = 0;
            LicenseDurationInDays = 0;
        }

        public void LicenseEvaluate(bool bForceShowLicenseStatus)
        {
        }

        public void GetBuyURL(out string bstrBuyURL)
        {
            bstrBuyURL = "http://localhost/buy";
        }

        public void IsCorrectionServerOnline(out bool varResult)
        {
            varResult = true;
        }

        public void ValidateConnectionState()
        {
        }

        public void DisableProduct(bool varDisable)
        {
            _IServicesControllerEvents_OnDisableProductEventHandler handlers;
            lock (typeof(ServicesController))
            {
                product_disabled = varDisable;
                handlers = disable_product;
            }
            if (handlers != null)
                handlers(varDisable);
        }

        public void IsProductDisabled(out bool pvarDisable)
        {
            pvarDisable = product_disabled;
        }

        public void IsSignatureEnabled(out bool pvarEnabled)
        {
            pvarEnabled = true;
        }

        /// <summary>
        /// The signature carries the marker span by which the add-in finds it in a mail body.
        /// </summary>
        public void GetGingerHTMLSignature(out string pvarSignatureID, out string pBstrSignatue)
        {
            pvarSignatureID = "local-signature-1";
            pBstrSignatue = "<div id=\"signature\">Checked before sending.<span title=\"Ginger Signature\"></span></div>";
        }

        public void ShowTrayMessage(string bstrMessage, string bstrMessageType)
        {
            Console.WriteLine("[service] tray message ({0}): {1}", bstrMessageType, bstrMessage);
        }

        public void GetLearningTopics(out string bstrTopicsJSON)
        {
            bstrTopicsJSON = "[]";
        }

        public void GetProductType(out ushort ProductType)
        {
            ProductType = 0;
        }

        public void ReportGinger(string bstrReport)
        {
        }

        public void Shutdown()
        {
        }

        public void FlushLog()
        {
        }

        public void ReportErrors()
        {
        }
    }
}
