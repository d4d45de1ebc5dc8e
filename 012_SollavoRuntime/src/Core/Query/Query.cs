/*
 * Serves as the root of a query. Its expression is a constant that holds the query itself, so
 * operators composed on it build trees that start from this source. Enumerating it asks the
 * provider to run that tree.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Sollavo.Core.Query
{
    /// <summary>
    /// A queryable whose expression its provider executes: a new query stands for the whole
    /// source.
    /// </summary>
    public class Query<T> : IOrderedQueryable<T>
    {
        private readonly IQueryProvider _provider;
        private readonly Expression _expression;

        public Query(IQueryProvider provider)
        {
            _provider = provider;
            _expression = Expression.Constant(this);
        }

        public Expression Expression
        {
            get { return _expression; }
        }

        public Type ElementType
        {
            get { return typeof(T); }
        }

        public IQueryProvider Provider
        {
            get { return _provider; }
        }

        public IEnumerator<T> GetEnumerator()
        {
            // The provider's result must be an IEnumerable<T>; anything else fails the cast with
            // InvalidCastException.
            return ((IEnumerable<T>)_provider.Execute(_expression)).GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
