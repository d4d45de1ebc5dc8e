/*
 * Computes its value by calling a delegate; the subclass covers delegates typed as object.
 */
using System;

namespace Sollavo.Etl.Model.Values
{
    public class LazyDataValue<T> : IDataValue
    {
        #region Fields

        private readonly Func<T> _valueFunc;

        #endregion

        #region Constructors

        public LazyDataValue(Func<T> valueFunc)
        {
            _valueFunc = valueFunc;
        }

        #endregion

        #region IDataValue Implementation

        /// <summary>
        /// The delegate runs on every read with no caching, and IsEmpty stays false whatever the
        /// delegate returns.
        /// </summary>
        public virtual object Value => _valueFunc();

        public virtual bool IsEmpty => false;

        #endregion
    }

    public class LazyDataValue : LazyDataValue<object>
    {
        #region Constructors

        public LazyDataValue(Func<object> valueFunc)
            : base(valueFunc)
        {
        }

        #endregion
    }
}
