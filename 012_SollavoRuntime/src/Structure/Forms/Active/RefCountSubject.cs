/*
 * A ref-counted subject whose connect and disconnect steps are supplied as delegates. Callers can
 * start and stop an underlying source without subclassing.
 */
using System;
using System.Reactive.Subjects;
using Sollavo.Core;

namespace Sollavo.Runtime.Structure.Forms.Active {
	public class RefCountSubject<T> : RefCountSubjectBase<T> {

		public RefCountSubject( Action onConnect, Action onDisconnect ) {
			_onConnect = onConnect;
			_onDisconnect = onDisconnect;
		}

		protected override void OnConnect() {
			_onConnect();
		}

		protected override void OnDisconnect() {
			_onDisconnect();
		}

		private readonly Action _onConnect;
		private readonly Action _onDisconnect;
	}
}
