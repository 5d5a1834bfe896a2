// Stand-in for Unity's AndroidJavaClass, serving the one Java class the game names (com.midavik.valvirel.PurchaseHelper) as a store that never takes a payment.
namespace UnityEngine
{
	public class AndroidJavaClass
	{
		public AndroidJavaClass(string className) { }

		/// <summary>initSdk, checkOrders (there are no paid orders to report) and exit have nothing to do.</summary>
		public void CallStatic(string methodName, params object[] args)
		{
			// An order is answered as the Java side answers, by a message to the "ValvirelPurchase" object: not paid.
			if (methodName == "order") GameObject.Find("ValvirelPurchase")?.SendMessage("OnPurchaseFailed", args[0]);
		}

		/// <summary>getI18nPrice and getProductValue: no product has a price or a value here.</summary>
		public T CallStatic<T>(string methodName, params object[] args)
		{
			return typeof(T) == typeof(string) ? (T)(object)"" : default;
		}
	}
}
