// Stand-in for the Android plugin's event types: named events with data, dispatched to the
// handlers added for that name.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace UnionAssets.FLE {
	public class CEvent {
		public string name;
		public object data;
		public EventDispatcher dispatcher;

		public CEvent(string name, object data, EventDispatcher dispatcher) {
			this.name = name;
			this.data = data;
			this.dispatcher = dispatcher;
		}
	}

	public class EventDispatcher : MonoBehaviour {
		private readonly Dictionary<string, List<Action<CEvent>>> listeners = new Dictionary<string, List<Action<CEvent>>>();

		public void addEventListener(string name, Action<CEvent> handler) {
			if (!listeners.TryGetValue(name, out var list)) listeners[name] = list = new List<Action<CEvent>>();
			list.Add(handler);
		}

		public void removeEventListener(string name, Action<CEvent> handler) {
			if (listeners.TryGetValue(name, out var list)) list.Remove(handler);
		}

		protected void dispatch(string name, object data) {
			if (!listeners.TryGetValue(name, out var list)) return;
			foreach (var handler in list.ToArray()) handler(new CEvent(name, data, this));
		}
	}
}
