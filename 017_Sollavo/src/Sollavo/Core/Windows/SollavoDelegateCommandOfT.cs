using System;

namespace Sollavo.Core.Windows
{
	/// <summary>
	/// Represents a command with generic parameter</summary>
	/// <typeparam name="T">The data type of the command parameter.</typeparam>
	public class SollavoDelegateCommand<T>:SollavoDelegateCommand
		where T:class
	{
		private readonly Action<T>   executeMethod    ;
		
		private readonly Func<T,bool> canExecuteMethod ;

		/// <summary>
		///  Initializes a new instance of the <see cref="SollavoDelegateCommand{T}"/> class.
		/// </summary>
		/// <param name="executeMethod">Delegate to execute when Execute is called on the command.</param>
		/// <param name="canExecuteMethod">Delegate to execute when CanExecute is called on the command.</param>
		public SollavoDelegateCommand (Action<T> executeMethod, Func<T,bool> canExecuteMethod = null)
		{
			// Only the execute delegate is required; a missing canExecute means the command can
			// always run.
			if(executeMethod == null)
				throw new ArgumentNullException("executeMethod", "Method to execute cannot be null.");

			this.executeMethod    = executeMethod    ;
		    this.canExecuteMethod = canExecuteMethod ;
		}


		/// <summary>See <see cref="SollavoDelegateCommand"/> for more information </summary>
		/// <param name="parameter">Data used by the command for determining whether or not the command can execute.</param>
		public override bool CanExecute (object parameter)
		{
			if(canExecuteMethod == null)
				return true;

			// A parameter that is null or not a T reaches the delegate as null, because the cast
			// uses "as".
			return canExecuteMethod(parameter as T);
		}
		
		/// <summary>See <see cref="SollavoDelegateCommand"/> for more information </summary>
		/// <param name="parameter">Data used by the command.</param>		
		public override void Execute (object parameter)
		{
			// Same "as" conversion as CanExecute, so Execute must accept a null argument.
			executeMethod (parameter as T);
		}
		
		/// <summary>See <see cref="SollavoDelegateCommand"/> for more information </summary>
		public override void RaiseCanExecuteChanged()
		{
			// Callers use this to make bound controls query CanExecute again after the state that
			// the predicate reads has changed.
			OnCanExecuteChanged();
		}
	}
}
