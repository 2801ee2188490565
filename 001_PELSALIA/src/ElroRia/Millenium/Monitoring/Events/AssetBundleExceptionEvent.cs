/*
 * Splunk event for an asset bundle download error; it packs the bundle name and error text into
 * one errorMessage field.
 */
using System.Collections.Generic;

namespace ElroRia.Millenium.Monitoring.Events
{
    public class AssetBundleExceptionEvent : BaseSplunkEvent
    {
        public AssetBundleExceptionEvent(string error, string assetBundleName) : base(4000)
        {
            ErrorMessage = error;
            AssetBundleName = assetBundleName;
        }

        public string ErrorMessage { get; set; }
        public string AssetBundleName { get; set; }

        protected override Dictionary<string, string> Serialize()
        {
            var result = base.Serialize();
            // The two values are joined with a comma, for example "bundleA" and "timeout" become
            // "bundleA,timeout".
            result[SplunkParamConstants.ParamErrorMessage] = AssetBundleName + "," + ErrorMessage;
            return result;
        }
    }
}
