namespace Sollavo.Etl
{
    using System.Collections.Generic;
    using Sollavo.Core;

    /// <summary>
    /// Simple concrete implementation of an <see cref="IEtlError"/> type.
    /// </summary>
    /// <remarks>
    /// Provided as a mechanism to launch the session and provide convenience for most etl scenarios. 
    /// </remarks>
    public class EtlError : IEtlError
    {
        /// <summary>
        /// Detail starts empty, so AddDetail can be called at once.
        /// </summary>
        private IList<IEtlErrorDetail> _detail = new List<IEtlErrorDetail>();

        /// <summary>
        /// Initializes a new instance of the <see cref="EtlError"/> class.
        /// </summary>
        /// <param name="error">The error.</param>
        /// <param name="level">The level.</param>
        /// <param name="reference">The reference.</param>
        /// <param name="innerError">The inner error.</param>
        public EtlError(
            string error,
            string level,
            IErrorReference reference = null,
            IEtlError innerError = null )
        {
            this.Error = error;
            this.Level = level;
            this.Reference = reference;
            this.InnerError = innerError;
        }

        /// <summary>
        /// Parses a collection of errors with the specified converter.
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="error">The error.</param>
        /// <param name="converter">The converter.</param>
        /// <returns></returns>
        public static EtlError Parse<T>( T error, IConverter<T, EtlError> converter )
        {
            return converter.Convert( error );
        }

        /// <inheritdoc />
        public string Error { get; set; }

        /// <inheritdoc />
        public string Level { get; set; }

        /// <inheritdoc />
        public IErrorReference Reference { get; private set; }

        /// <inheritdoc />
        public IEtlError InnerError { get; private set; }

        /// <inheritdoc />
        public IEnumerable<IEtlErrorDetail> Detail { get { return _detail ?? new IEtlErrorDetail[0]; } }

        public void AddDetail( string name, string detail )
        {
            // Creates the list if it is null before adding.
            if ( _detail == null ) _detail = new List<IEtlErrorDetail>();
            _detail.Add( new EtlErrorDetail( name, detail ) );
        }

        /// <summary>
        /// Gathers this error's detail first, then the detail of each inner error down the chain.
        /// </summary>
        public IEnumerable<IEtlErrorDetail> GetAllDetail()
        {
            var result = new List<IEtlErrorDetail>( Detail );
            var inner = InnerError;

            while ( inner != null )
            {
                result.AddRange( inner.Detail );
                inner = inner.InnerError;
            }

            return result;
        }
    }
}
