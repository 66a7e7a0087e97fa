// Part of the Prime31 stand-in (Google Play billing and Play Games): Prime31's managers are
// objects kept across levels that receive the store's answers a frame after the call, as the
// native plugin sends them; this base holds and delivers those answers.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public class AbstractManager : MonoBehaviour
	{
		readonly Queue<Action> answers = new Queue<Action>();

		internal static T Instance<T>(ref T manager) where T : AbstractManager
		{
			if (!manager)
			{
				GameObject go = new GameObject(typeof(T).Name);
				DontDestroyOnLoad(go);
				manager = go.AddComponent<T>();
			}
			return manager;
		}

		internal void Answer(Action answer) { answers.Enqueue(answer); }

		public void Update()
		{
			int count = answers.Count;
			for (int i = 0; i < count; i++) answers.Dequeue()();
		}
	}
}
