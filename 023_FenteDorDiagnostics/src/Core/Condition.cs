/*
 * Boolean conditions over an untyped context object, built into trees. Leaf conditions derive from
 * Condition and implement Evaluate, while AndCondition, OrCondition and NotCondition combine other
 * conditions. A tree is built once and then evaluated by calling Evaluate on its root, and the
 * same context is passed down to every node. Children are evaluated in the order of the array
 * given to the constructor. The And and Or forms stop at the first child that settles the result,
 * so later children may never run.
 */
using System;

namespace FenteDor.Diagnostics.Core
{
	public abstract class Condition
	{
		#region Declarations...
		#endregion
		
		#region Constructors & destructors...
		
		protected Condition ()
		{
		}
		#endregion

		#region Gegerators...
		#endregion

		#region Setters...
		#endregion
		
		#region Overrides...		
		#endregion

		#region Inherited parts...
		#endregion
		
		#region Publics to use in derived classes...
		
		/// <summary>
		/// Implementations receive the context exactly as the caller passed it. Any casting to a
		/// concrete context type, and any null check, is up to each subclass.
		/// </summary>
		public abstract bool Evaluate (object context);

		#endregion

		#region Publics to use internally...
		#endregion
		
		#region Internals & privates...
		#endregion

	}

	/// <summary>
	/// Logical AND of one or more child conditions, evaluated left to right with early exit.
	/// </summary>
	public class AndCondition : Condition
	{
		#region Declarations...

		private Condition[] _expressions;
		#endregion
		
		#region Constructors & destructors...
		/// <summary>
		/// Being private, this constructor cannot be called from outside. Outside callers must go
		/// through the array constructor and its non-empty check.
		/// </summary>
		private AndCondition ()
		{
		}

		/// <summary>
		/// A null or empty array is rejected with ArgumentException, so Evaluate always has at
		/// least one child to consult. The array reference is stored rather than copied, so later
		/// changes to the caller's elements change what Evaluate sees.
		/// </summary>
		public AndCondition (Condition[] expressions)
		{
			if (expressions == null || expressions.Length == 0)
				throw new ArgumentException ("expressions");

			_expressions = expressions;
		}

		#endregion

		#region Gegerators...
		#endregion

		#region Setters...

		#endregion
		
		#region Overrides...		
		#endregion

		#region Inherited parts...
		#endregion
		
		#region Publics to use in derived classes...

		public override bool Evaluate (object context)
		{
			bool ret = true;

			// Example: children yielding true, false, then anything. ret stays true after the
			// first child, turns false at the second, and the loop breaks, so the third child is
			// never evaluated.
			foreach (Condition expression in _expressions)
			{
				ret = ret && expression.Evaluate (context);
				if (!ret) break;	// break if any condition is not satified
			}
			
			return ret;
		}
		#endregion

		#region Publics to use internally...
		#endregion
		
		#region Internals & privates...
		#endregion
	}

	/// <summary>
	/// Logical negation of a single child condition.
	/// </summary>
	public class NotCondition : Condition
	{
		#region Declarations...
		private Condition _expression;
		#endregion
		
		#region Constructors & destructors...

		/// <summary>
		/// A null child is rejected here, so Evaluate can call it without checking.
		/// </summary>
		public NotCondition (Condition expression)
		{
			if (expression == null)
				throw new ArgumentNullException ("expression");

			_expression = expression;
		}

		#endregion

		#region Gegerators...
		#endregion

		#region Setters...
		#endregion
		
		#region Overrides...		
		#endregion

		#region Inherited parts...
		#endregion
		
		#region Publics to use in derived classes...
		
		public override bool Evaluate (object context)
		{
			// Unlike AndCondition and OrCondition, a null context is refused here before the inner
			// condition is consulted.
			if (context == null)
				throw new ArgumentNullException ("context");

			return !_expression.Evaluate (context);
		}
		#endregion

		#region Publics to use internally...
		#endregion
		
		#region Internals & privates...
		#endregion

	}

	/// <summary>
	/// Logical OR of one or more child conditions, evaluated left to right with early exit.
	/// </summary>
	public class OrCondition : Condition
	{
		#region Declarations...

		private Condition[] _expressions;
		#endregion
		
		#region Constructors & destructors...
		private OrCondition ()
		{
		}

		/// <summary>
		/// This follows the same non-empty rule as AndCondition, and the array is likewise kept by
		/// reference.
		/// </summary>
		public OrCondition (Condition[] expressions)
		{
			if (expressions == null || expressions.Length == 0)
				throw new ArgumentException ("expressions");

			_expressions = expressions;
		}

		#endregion

		#region Gegerators...
		#endregion

		#region Setters...

		#endregion
		
		#region Overrides...		
		#endregion

		#region Inherited parts...
		#endregion
		
		#region Publics to use in derived classes...

		public override bool Evaluate (object context)
		{
			bool ret = false;;

			// Example: children yielding false, true, then anything. The first leaves ret false,
			// the second sets it true and the loop breaks, so the third is skipped.
			foreach (Condition expression in _expressions)
			{
				ret = ret || expression.Evaluate (context);
				if (ret) break;	// break if any condition is satified
			}
			
			return ret;
		}
		#endregion

		#region Publics to use internally...
		#endregion
		
		#region Internals & privates...
		#endregion
	}

}
