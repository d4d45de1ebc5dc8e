using System;
using System.Globalization;

namespace FenteDor.Forms.Core.Code
{
    /// <summary>
    /// This attribute is used to define the attributes of a UEL Method.  This class is used by routines
    /// implementing IUelMethod. This attribute can be defined once for each method to which it is
    /// applied, allowing the method to be called with different names and signatures, e.g. GetClosingBalance(min),
    /// GetClosingBalance(min,ind).
    /// </summary>
    /// <seealso cref="IUelMethod"/>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class UelMethodInfoAttribute : Attribute
    {
        private string _name;
        private int _id;
        private UelStackDataTypes _returnType;
        /// <summary>
        /// All three flags default to false unless set as named arguments on the attribute.
        /// </summary>
        private bool _usesVariableParameters = false;
        private bool _preventCalculationDeactivation = false;
        private bool _isStatementRoutine = false;

        /// <summary>
        /// Constructor used by names functions to specify the method name and the return type of the method.
        /// This is used for functions that have fixed parameter lists and do not require UsesVariableParameters.
        /// </summary>
        /// <param name="name">The name of the method in the script.</param>
        /// <param name="id">The Call purpose id used in the UEL code to call this method.</param>
        /// <param name="returnType">One of the basic data types the method will return.</param>
        /// <exception cref="System.ArgumentNullException"><c>name</c> is a null reference or an empty string.</exception>
        public UelMethodInfoAttribute(string name, int id, UelStackDataTypes returnType)
        {
            // An empty name is rejected with ArgumentNullException, the same as null.
            if (string.IsNullOrEmpty(name))
            {
                throw new ArgumentNullException("name");
            }
            // Stored upper-cased with the invariant culture, so "GetClosingBalance" is held as
            // "GETCLOSINGBALANCE". Name comparisons must use the upper-case form.
            _name = name.ToUpper(CultureInfo.InvariantCulture);
            // The id is stored without any check on its range.
            _id = id;
            _returnType = returnType;
        }

        /// <summary>
        /// Gets the name of the method in the script.
        /// </summary>
        /// <value>The name of the method.</value>
        public string Name
        {
            get
            {
                return _name;
            }
        }

        /// <summary>
        /// Gets the call purpose id that is used by the UEL code to call this method
        /// </summary>
        /// <value>The id of the method.</value>
        public int Id
        {
            get
            {
                return _id;
            }
        }

        /// <summary>
        /// Gets one of the basic data types the method returns.
        /// </summary>
        /// <value>The type of data element returned by the method.</value>
        public UelStackDataTypes ReturnType
        {
            get
            {
                return _returnType;
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets a <see cref="System.Boolean">Boolean</see> value that indicates whether the
        /// methods uses a variable number of parameters.
        /// </para>
        /// <para>
        /// If set to <c>false</c> the method has a fixed number of parameters,
        /// and the parameter list must be identical each time the method is called. False is
        /// the default value.
        /// </para>
        /// <para>
        /// If set to <c>true</c>, the parameter list after the required parameters is taken to be a
        /// stream of data, and every group of consecutive parameters of the required types in the
        /// required order is taken as a repetition of that group of parameters.  The number of
        /// repetitions can be determined by checking the parameter count in the method.
        /// </para>
        /// </summary>
        /// <value><c>true</c> if the method accepts a variable number of parameters;
        /// <c>false</c> if the method accepts only a fixed number of parameters.</value>
        public bool UsesVariableParameters
        {
            get
            {
                return _usesVariableParameters;
            }
            set
            {
                _usesVariableParameters = value;
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets a <see cref="System.Boolean">Boolean</see> value that indicates whether
        /// calculation output is prevented while this method is executing.
        /// </para>
        /// <para>
        /// If set to <c>false</c> the calculation will continue to evaluate and return output while
        /// the method is executing.  False is the default value.
        /// </para>
        /// <para>
        /// If set to <c>true</c>, as soon as the UML VM has evaluated the method and begun
        /// execution if that method. It will continue to run silently, producing no output values
        /// until the running thread finishes or Terminate is called.
        /// </para>
        /// </summary>
        /// <value><c>true</c> if calculation is to not return output while the thread is evaluating
        /// this method; <c>false</c> if calculation is to continue returning output while the
        /// thread is evaluating this method. The default value is <c>false</c>.</value>
        public bool PreventCalculationDeactivation
        {
            get
            {
                return _preventCalculationDeactivation;
            }
            set
            {
                _preventCalculationDeactivation = value;
            }
        }

        /// <summary>
        /// <para>
        /// Gets or sets a <see cref="System.Boolean">Boolean</see> value that indicates whether the
        /// methods works as a statement or an expression.
        /// </para>
        /// <para>
        /// When a CALL instruction is encountered in the UEL valuation code the call purpose id
        /// is used to find and run called method with the correct method id. The value of this
        /// property determines whether the call will result in 0 or 1 data elements being
        /// returned as the result of running the called method.
        /// </para>
        /// <para>
        /// For most called methods,this property should be set to <c>false</c> (the default),
        /// indicating that the called method will be returning a value (presumably based on
        /// parameters with which the called method was called.
        /// </para>
        /// <para>
        /// However, some called methods exist only to preform actions, modify parameters
        /// variables, or return values that are otherwise of no importance.  For such statement
        /// routines, this property should be set to <c>true</c> to prevent CALL instructions that
        /// call the method from returning an extraneous value on the stack.
        /// </para>
        /// </summary>
        /// <value><c>true</c> if the method is to be used as an UML statement, which does not
        /// return any value; <c>false</c> if the method is to be used as an expression, which
        /// needs to return a value. The default value is <c>false</c>.</value>
        public bool IsStatementRoutine
        {
            get
            {
                return _isStatementRoutine;
            }
            set
            {
                _isStatementRoutine = value;
            }
        }
    }
}
