/*
 * Service implementation that forwards each received command to the static ProcessReceivedCommand
 * handler, and drops commands that arrive while no handler is set. Because the handler is static,
 * every instance the host creates shares it.
 */
namespace Sollavo.Etl.Support.Mapping
{
    public class CommandProcessor : ICommandProcessor
    {
        public delegate void ProcessCommandEvent(object sender, CommandEventArgs e);
        public static ProcessCommandEvent ProcessReceivedCommand { get; set; }

        public void ProcessCommand(object sender, CommandEventArgs e)
        {
            if (ProcessReceivedCommand != null)
            {
                ProcessReceivedCommand(sender, e);
            }
        }
    }
}
