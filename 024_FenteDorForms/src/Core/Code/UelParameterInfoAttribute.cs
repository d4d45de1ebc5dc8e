using System;

namespace FenteDor.Forms.Core.Code
{
    /// <summary>
    /// This attribute is used to define the attributes of a method.  This class is used by routines
    /// implementing IUelMethod. This attribute can be defined once for each parameter to which the
    /// method has, allowing the method to be called with different numbers of parameters and
    /// signatures. If this attribute is not defined for a parameter, that parameter is considered
    /// to be input output.
    /// </summary>
    /// <seealso cref="UelModule">UelModule uses IUelMethod</seealso>
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true, Inherited = false)]
    public sealed class UelParameterInfoAttribute : Attribute
    {
        /// <summary>
        /// The sequence number is stored as given. The rule in the documentation (greater than zero
        /// and one more than the previous attribute) is not checked by this constructor.
        /// </summary>
        private int _sequenceNumber;
        private UelStackDataTypes _dataType;
        private UelParameterAttributes _attributes;

        /// <summary>
        /// Constructor used by methods to specify the base data type of the sequenceNumberth parameter of a module.  
        /// The sequence number must be greater than zero, and be one greater than the sequence number of
        /// the previous UelParameterInfo attribute defined for the method.  If no parameter attributes are
        /// defined, then the parameter is considered to be Input Output.
        /// </summary>
        /// <param name="sequenceNumber">Sequence number of the parameter in the method's parameter list.
        /// Must be greater than zero and one greater than the previous UelParameterInfo attribute to
        /// which the method has been decorated.</param>
        /// <param name="dataType">One of the basic data types the method will accept.</param>
        /// <param name="attributes">UelParameterAttributes parameter flags.</param>
        public UelParameterInfoAttribute(int sequenceNumber, UelStackDataTypes dataType, UelParameterAttributes attributes)
        {
            // Several instances may decorate the same method. Each one describes one parameter,
            // identified by its sequence number.
            _sequenceNumber = sequenceNumber;
            _dataType = dataType;
            _attributes = attributes;
        }

        /// <summary>
        /// sequence number of the parameter in the method's parameter list.
        /// Must be greater than zero and one greater than the previous UelParameterInfo attribute to
        /// which the method has been decorated.
        /// </summary>
        /// <value>The sequence number.</value>
        public int SequenceNumber
        {
            get
            {
                return _sequenceNumber;
            }
        }

        /// <summary>
        /// One of the basic data types the method will accept.
        /// </summary>
        /// <value>The type of data element the method will use for this parameter.</value>
        public UelStackDataTypes DataType
        {
            get
            {
                return _dataType;
            }
        }

        /// <summary>
        /// A <see cref="UelParameterAttributes">UelParameterAttributes</see> enumeration that defines
        /// the things that are done by with the parameter during either an input to or output from
        /// the method.
        /// </summary>
        /// <value>The attributes specified for this parameter.</value>
        public UelParameterAttributes Attributes
        {
            get
            {
                return _attributes;
            }
        }
    }
}
