// Stand-in for UiEffect's UiEffectObjectPool: keeps released objects and hands them out again before making new ones.
using System.Collections.Generic;
using UnityEngine.Events;

namespace UiEffect
{
	public class UiEffectObjectPool<T> where T : new()
	{
		readonly Stack<T> free = new Stack<T>();
		readonly UnityAction<T> onGet, onRelease;

		public UiEffectObjectPool(UnityAction<T> onGet, UnityAction<T> onRelease)
		{
			this.onGet = onGet;
			this.onRelease = onRelease;
		}

		public T Get()
		{
			T item = free.Count > 0 ? free.Pop() : new T();
			onGet?.Invoke(item);
			return item;
		}

		public void Release(T item)
		{
			onRelease?.Invoke(item);
			free.Push(item);
		}
	}
}
