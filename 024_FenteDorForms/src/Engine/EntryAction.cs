/*
 * Keeps a process-wide registry of named actions. Each action is stored only as a type name and a
 * method name, and is bound to a delegate on its first Call. Actions enter the registry through
 * AddAction (the configuration loader uses it too) and leave through RemoveAction or ClearActions;
 * Read builds an action from a stream without registering it. EntryActionEventArgs carries the
 * binder, form, triggering entry, old value and a bag of named values into each call. Once a
 * handler sets CancelAdditionalActions, any later Call with the same args returns without running.
 */
namespace FenteDor.Forms.Engine {
	using System;
	using System.Collections.Generic;
	using System.IO;
	using System.Reflection;
	using FenteDor.Forms.Properties;

	public class EntryAction {
		/// <summary>
		/// Static, so every caller in the process sees the same entries; keys match
		/// case-insensitively, so "Default" and "default" are one action.
		/// </summary>
		private static Dictionary<string, EntryAction> _actions = new Dictionary<string, EntryAction>(StringComparer.OrdinalIgnoreCase);
		private Action<EntryActionEventArgs> _action;
		private string _typeName = String.Empty;
		private string _methodName = String.Empty;
		private string _name = String.Empty;

		/// <summary>
		/// Names are stored unchecked here; a wrong type or method name only fails at the first
		/// Call.
		/// </summary>
		private EntryAction(string name, string typeName, string methodName) {
			_name = name;
			_typeName = typeName;
			_methodName = methodName;
		}
		public EntryAction (string name, Type type, string methodName) {
			if (type == null) {
				throw new ArgumentNullException("type");
			}
			// The assembly-qualified name lets Type.GetType find the type later even when it lives
			// outside this assembly.
			_typeName = type.AssemblyQualifiedName;
			_methodName = methodName;
			_name = name;
		}

		/// <summary>
		/// The method must be public and must match Action&lt;EntryActionEventArgs&gt;, otherwise
		/// CreateDelegate throws; an overloaded name makes GetMethod throw AmbiguousMatchException.
		/// </summary>
		private void SetupDelegate(string typeName, string methodName) {
			Type type = Type.GetType (typeName);
			if (type == null) {
				throw new EngineException (Resources.TypeResolutionFailed, typeName);
			}
			MethodInfo mi = type.GetMethod (methodName);
			if (mi == null) {
				throw new EngineException (Resources.EntryActionMethodResolutionFailed, methodName, typeName);
			}
			_action = (Action<EntryActionEventArgs>)Delegate.CreateDelegate(typeof(Action<EntryActionEventArgs>), mi);
		}

		public string Name {
			get { return _name; }
		}

		public static EntryAction Default {
			get {
				// Re-added on demand, so "default" comes back on the next access even after
				// ClearActions or RemoveAction removed it.
				if (!_actions.ContainsKey("default"))
					_actions.Add("default", new EntryAction("default", typeof(EntryAction).FullName, "NullAction"));
				return _actions ["default"];
			}
		}

		public static EntryAction GetAction (string name) {
			EntryAction action = null;
			_actions.TryGetValue(name, out action);
			return action;
		}

		public static void ClearActions() {
			_actions.Clear();
		}

		public static void AddAction(string name, string typeName, string methodName) {
			// Dictionary.Add throws ArgumentException if the name, ignoring case, is already
			// registered.
			_actions.Add(name, new EntryAction (name, typeName, methodName));
		}

		public static void AddAction(string name, Type type, string methodName) {
			_actions.Add(name, new EntryAction(name, type, methodName));
		}

		public static void RemoveAction(string name) {
			// Removing a name that isn't registered does nothing.
			_actions.Remove (name);
		}

		public static bool IsDefined (string name) {
			return _actions.ContainsKey(name);
		}

		public void Call(EntryActionEventArgs args) {
			// Checked before anything else, so once an earlier handler cancels, later actions
			// sharing these args are skipped.
			if (args.CancelAdditionalActions) {
				return;
			}

			// Resolution happens once; the delegate is cached for every later Call on this
			// instance.
			if (_action == null)
				SetupDelegate (this._typeName, this._methodName);

			_action (args);
		}
		internal void Write(BinaryWriter writer) {
			// Read expects the same three strings in the same order: name, type name, method name.
			writer.Write (_name);
			writer.Write (_typeName);
			writer.Write (_methodName);
		}
		internal static EntryAction Read(BinaryReader reader) {
			string name = reader.ReadString ();
			string typeName = reader.ReadString ();
			string methodName = reader.ReadString ();
			return new EntryAction (name, typeName, methodName);
		}

		/// <summary>
		/// Does no work beyond rejecting null, which is why the default action can be called safely
		/// on any real args.
		/// </summary>
		public static void NullAction(EntryActionEventArgs args) {
			if(args == null) {
				throw new ArgumentNullException("args");
			}
		}
	}
	public class EntryActionEventArgs :
		EventArgs {
		private Binder _currentBinder;
		private Form _currentForm;
		private Entry _triggerEntry;
		private object _oldEntryValue;
		private bool _cancelAdditionalActions;
		/// <summary>
		/// Used only by the parameterless constructor; the other constructor replaces it.
		/// </summary>
		private Dictionary<string, object> _additionalValues = new Dictionary<string, object> (StringComparer.OrdinalIgnoreCase);
		private BinderUpdateResults _updateResults = new BinderUpdateResults();

		public EntryActionEventArgs () {}
		public EntryActionEventArgs(Binder currentBinder, Form currentForm, Entry triggerEntry, object oldValue, BinderUpdateResults updateResults, Dictionary<string, object> additionalValues) {
			_currentBinder = currentBinder;
			_currentForm = currentForm;
			_triggerEntry = triggerEntry;
			_updateResults = updateResults;
			_oldEntryValue = oldValue;
			// Copying into a new case-insensitive dictionary keeps AddValue from changing the
			// caller's dictionary. Keys that differ only in case make this copy throw.
			_additionalValues = new Dictionary<string, object>(additionalValues, StringComparer.OrdinalIgnoreCase);
		}

		public Binder CurrentBinder { get { return _currentBinder; } }
		public Form CurrentForm { get { return _currentForm; } }
		public Entry TriggerEntry { get { return _triggerEntry; } }
		public object OldEntryValue { get { return _oldEntryValue; } }
		public bool EntryIsEmpty {
			get {
				return _triggerEntry.IsDefaultValue;
			}
		}
		public bool CancelAdditionalActions {
			get { return _cancelAdditionalActions; }
			set { _cancelAdditionalActions = value; }
		}
		public BinderUpdateResults UpdateResults { get { return _updateResults; } }

		public void AddValue<T> (string valueName, T value) {
			// The indexer overwrites any value already stored under that name, ignoring case.
			_additionalValues[valueName] = value;
		}
		/// <summary>
		/// A missing name yields default(T); a stored value of another type throws
		/// InvalidCastException.
		/// </summary>
		public T GetValueOfType<T> (string valueName) {
			object value;
			if (_additionalValues.TryGetValue(valueName, out value))
				return (T)value;
			return default (T);
		}
		/// <summary>
		/// Null values and values not of type T are skipped; the order follows the dictionary's
		/// enumeration.
		/// </summary>
		public ICollection<T> GetValuesOfType<T> () {
			List<T> result = new List<T>();
			foreach (object o in _additionalValues.Values)
				if (o is T)
					result.Add ((T)o);
			return result;
		}
		public void AddResultItem(string name, object item) {
			UpdateResults.AddResultItem(name, item);
		}
	}
}
