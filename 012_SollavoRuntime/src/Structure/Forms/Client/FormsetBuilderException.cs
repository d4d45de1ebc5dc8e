/*
 * Defines the exception type for formset building errors; it only carries a message to the base
 * Exception.
 */
using System;

namespace Sollavo.Runtime.Structure.Forms.Client
{
    using Sollavo.Core.Collections;
    using Sollavo.Core.Matrix;
    using Sollavo.Core.Metadata;
    using Sollavo.Core.UniformId;
    using Sollavo.Core.Values;
    using Sollavo.Runtime.Calculation.Values;
    using Sollavo.Runtime.Structure.Forms.Data;
    using Sollavo.Runtime.Structure.Forms.Data.Delta;
    using Sollavo.Runtime.Structure.Forms.Data.Standard;

    public class FormsetBuilderException : Exception
    {
        /// <summary>
        /// Passes the message straight to Exception without adding data.
        /// </summary>
        public FormsetBuilderException(string message)
            : base(message)
        {
        }
    }
}
