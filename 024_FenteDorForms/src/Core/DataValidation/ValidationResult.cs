#region Using...

using System.Collections.Generic;
using System.Globalization;

#endregion

namespace FenteDor.Forms.Core.DataValidation
{
    /// <summary>
    /// Represents the status of a <see cref="Validator"/> run.
    /// </summary>
    public class ValidationResult
    {
        object _originalValue,_value;
        bool _isValid = true;
        List<string> _messages = new List<string>();

        public ValidationResult()
        { }

        /// <summary>
        /// Once false, IsValid stays false. Setting it to true has no effect until Clear is called.
        /// </summary>
        public bool IsValid
        {
            get { return _isValid; }
            set  {_isValid = _isValid && value;}
        }

        public object OriginalValue
        {
            get { return _originalValue; }
            set { _originalValue = value; }
        }

        public object Value
        {
            get { return _value; }
            set { _value = value; }
        }

        public ICollection<string> Messages
        { get { return _messages; } }

        /// <summary>
        /// Newer messages are put at the front, so Messages lists the most recent first.
        /// </summary>
        public void InsertMessage(string message, params object[] args)
        {
            _isValid = false;  // Anytime a message is inserted the IsValid flag is automatically set to false.

            if (args != null && args.Length > 0)
                _messages.Insert(0, string.Format(CultureInfo.InvariantCulture, message, args));
            else
                _messages.Insert(0,message);
        }

        public void InsertMessage(string message)
        {
            InsertMessage(message,(object[])null );
        }

        /// <summary>
        /// Marks the result as failed even if the sequence is empty. Throws if messages is null.
        /// </summary>
        public void AddMessages(IEnumerable<string> messages)
        {
            _isValid = false; //Anytime messages are added the IsValid flag is automatically set to false.
            _messages.AddRange(messages);
        }

        /// <summary>
        /// Resets the messages and the flag, but leaves OriginalValue and Value as they are.
        /// </summary>
        public void Clear()
        {
            _messages.Clear();
            _isValid = true;
        }
    }
}
