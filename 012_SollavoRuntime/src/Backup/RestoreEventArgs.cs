/*
 * Carries restore event data together with the item's type and name and the action chosen for it.
 */
using System;

namespace Sollavo.Runtime.Backup
{
	public class RestoreEventArgs<T> : EventArgs<T>
	{
		public RestoreEventArgs(T data) : base(data)
		{
		}

		public string ItemType { get; set; }
		public string ItemName { get; set; }
		public ServiceAction Action { get; set; }
	}
}
