/*
 * A generic lazy singleton: Instance finds an existing T in the scene, or creates a persistent
 * GameObject holding a new one, inside a lock; instance and Instance return the same object.
 */
using UnityEngine;

public class Singleton<T> : MonoBehaviour where T : MonoBehaviour
{
	private static T _instance;
	private static object _lock = new object();
	private static bool applicationIsQuitting = false;

	public static T instance
	{
		get
		{
			return Instance;
		}
	}
	public static T Instance
	{
		get
		{
			if (applicationIsQuitting) {
				return null;
			}
			
			lock(_lock)
			{
				if (_instance == null)
				{
					_instance = (T) FindObjectOfType(typeof(T));
					
					// When more than one T exists, the first one found is returned and no new
					// object is created.
					if (FindObjectsOfType(typeof(T)).Length > 1)
					{
						return _instance;
					}
					
					if (_instance == null)
					{
						GameObject singleton = new GameObject();
						_instance = singleton.AddComponent<T>();
						singleton.name = "(singleton) "+ typeof(T).ToString();
						DontDestroyOnLoad (singleton);
					}
				}
				
				return _instance;
			}
		}
	}

	public void OnDestroy() {
		// Destroying any instance sets this flag for this T, so after that Instance returns null.
		applicationIsQuitting = true;
	}
}
