/*
 * Declares serializable command object and command type values and a WCF service contract whose
 * single operation receives a sender with command event arguments.
 */
using System;
using System.ServiceModel;

namespace Sollavo.Etl.Support.Mapping
{
    [Serializable]
    public enum CommandObjects
    {
        Transformation,

        Pool,

        DataSlot,

        Binding
    }

    [Serializable]
    public enum CommandTypes
    {
        Open,

        Close,

        Refresh,

        Select,
    }

    [ServiceContract]
    public interface ICommandProcessor
    {
        [OperationContract]
        void ProcessCommand(object sender, CommandEventArgs e);
    }
}
