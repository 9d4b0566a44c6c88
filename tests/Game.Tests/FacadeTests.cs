/*
 * Both tests use the shared Facade.Instance with observers keyed by a fresh name. They check the
 * call order, the body, name and type passed to each observer, and that an observer may unregister
 * itself in the middle of a send.
 */
using System;
using System.Collections.Generic;
using Observers;
using Observers.Interfaces;
using Xunit;

namespace Game.Tests
{
	// The notifications by name that carry every server message to the controllers that registered for it.
	public class FacadeTests
	{
		[Fact]
		public void Send_CallsObserversOfThatNameInOrderWithBodyAndType()
		{
			// A fresh Guid as the name keeps observers that other tests register on the same
			// shared instance out of these calls.
			string name = Guid.NewGuid().ToString();
			var calls = new List<string>();
			object body = new object();
			Facade.Instance.RegisterObserver(name, n => { calls.Add("a" + n.Type); Assert.Same(body, n.Body); return true; });
			Facade.Instance.RegisterObserver(name, n => { calls.Add("b" + (n.Name == name)); return false; });
			Facade.Instance.RegisterObserver(name + "x", n => { calls.Add("other"); return true; });
			Facade.Instance.SendNotification(name, body, "t");
			// The first observer returns true and the second still runs, so a true return does not
			// end the dispatch. The observer under name+"x" is never called.
			Assert.Equal(new[] { "at", "bTrue" }, calls);
		}

		[Fact]
		public void Observer_RemovingItselfDuringDispatch_LetsTheOthersRunAndIsNotCalledAgain()
		{
			string name = Guid.NewGuid().ToString();
			int once = 0, after = 0;
			// The variable is declared before the lambda is assigned so the lambda can pass itself
			// to RemoveObserver.
			Func<INotification, bool> self = null;
			self = n => { once++; Facade.Instance.RemoveObserver(name, self); return true; };
			Facade.Instance.RegisterObserver(name, self);
			Facade.Instance.RegisterObserver(name, n => { after++; return true; });
			Facade.Instance.SendNotification(name);
			Facade.Instance.SendNotification(name);
			// After removing itself, the observer is called once. The other observer ran on both
			// sends, so the removal did not skip the observer after it.
			Assert.Equal((1, 2), (once, after));
		}
	}
}
