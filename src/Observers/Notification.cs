/*
 * Declares the notification and notifier contracts. Notification carries a name fixed at
 * construction plus a settable body and type.
 */
namespace Observers.Interfaces
{
	public interface INotification
	{
		string Name { get; }
		object Body { get; set; }
		string Type { get; set; }
	}

	public interface INotifier
	{
		void SendNotification(string name, object body = null, string type = null);
	}
}

namespace Observers
{
	using Observers.Interfaces;

	public class Notification : INotification
	{
		public Notification(string name, object body = null, string type = null)
		{
			Name = name;
			Body = body;
			Type = type;
		}

		/// <summary>
		/// The private setter fixes Name after construction, unlike Body and Type.
		/// </summary>
		public string Name { get; private set; }
		public object Body { get; set; }
		public string Type { get; set; }
	}
}

namespace Observers.FacadeExpand { }
