using System;
using System.Collections.Generic;

namespace Root
{
    public interface IDataService
    {
        void Save();
    }

    public interface IJsonService
    {
    }

    public interface ITimeService
    {
    }

    public interface IInAppPurchaseService
    {
        void ConnectInit();

        /// <summary>
        /// Each callback, keyed by product id, is told whether that product was purchased.
        /// </summary>
        void RestorePurchase(Dictionary<string, Action<bool>> callbacks);
    }
}
