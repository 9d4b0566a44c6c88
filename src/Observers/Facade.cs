/*
 * A process-wide observer registry keyed by name. RegisterObserver appends a callback to the list
 * for a name, and RemoveObserver drops it and deletes the name once its list is empty.
 * SendNotification wraps the body in a Notification and calls every callback for that name. The
 * boolean each callback returns is ignored.
 */
using System;
using System.Collections.Generic;
using Observers.Interfaces;

namespace Observers
{
	// Notifications by name: each observer registered under a name is called with the notification, in order of registration.
	public class Facade : INotifier
	{
		private static readonly Facade _instance = new Facade();
		private readonly Dictionary<string, List<Func<INotification, bool>>> _observers = new Dictionary<string, List<Func<INotification, bool>>>();

		public static Facade Instance
		{
			get { return _instance; }
		}

		public void RegisterObserver(string name, Func<INotification, bool> observer)
		{
			List<Func<INotification, bool>> list;
			if (!_observers.TryGetValue(name, out list))
			{
				list = new List<Func<INotification, bool>>();
				_observers[name] = list;
			}
			// The same callback may be added twice and is then called twice; each RemoveObserver
			// call takes out only one copy.
			list.Add(observer);
		}

		public void RemoveObserver(string name, Func<INotification, bool> observer)
		{
			List<Func<INotification, bool>> list;
			if (!_observers.TryGetValue(name, out list))
				return;
			list.Remove(observer);
			if (list.Count == 0)
				_observers.Remove(name);
		}

		public void SendNotification(string name, object body = null, string type = null)
		{
			List<Func<INotification, bool>> list;
			// A name with no observers returns before any Notification is created.
			if (!_observers.TryGetValue(name, out list))
				return;
			INotification note = new Notification(name, body, type);
			// Iterating a snapshot lets an observer register or remove observers during the call
			// without breaking the loop; such changes apply from the next notification.
			foreach (Func<INotification, bool> observer in list.ToArray())
				observer(note);
		}
	}
}
