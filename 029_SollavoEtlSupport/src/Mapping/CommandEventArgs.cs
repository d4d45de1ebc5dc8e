/*
 * Event data carrying a command string together with its command type and target object kind, all
 * set once in the constructor and exposed read-only. The [Serializable] mark lets serializers that
 * honor it, including the one WCF can use, carry its private fields.
 */
using System;

namespace Sollavo.Etl.Support.Mapping
{
    [Serializable]
    public class CommandEventArgs : EventArgs
    {
        private readonly CommandTypes _commandType;
        private readonly CommandObjects _objectType;
        private readonly string _commandString;

        public CommandEventArgs(string command, CommandTypes newCommand, CommandObjects newObject)
        {
            _commandString = command;
            _commandType = newCommand;
            _objectType = newObject;
        }

        public string CommandString
        {
            get { return _commandString; }
        }

        public CommandTypes Command
        {
            get { return _commandType; }
        }

        public CommandObjects Object
        {
            get { return _objectType; }
        }
    }
}
