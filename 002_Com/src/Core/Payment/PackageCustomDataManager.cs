using System.Collections.Generic;

namespace Core.Payment
{
    /// <summary>
    /// The custom data kept for each product identifier; a purchase of the product carries it to
    /// the server.
    /// </summary>
    public class PackageCustomDataManager
    {
        public static readonly PackageCustomDataManager Instance = new PackageCustomDataManager();

        private readonly Dictionary<string, string> _customData = new Dictionary<string, string>();

        public void AddCustomData(string productIdentifier, string customData)
        {
            _customData[productIdentifier] = customData;
        }

        public string GetCustomData(string productIdentifier)
        {
            string customData;
            return _customData.TryGetValue(productIdentifier, out customData) ? customData : null;
        }
    }
}
