/*
 * A command with no data, so its type alone is the message.
 */
namespace Sender.Contracts.Commands
{
    public class ResetIoTConnectionCommand
    {
        public ResetIoTConnectionCommand()
        {
        }
    }
}
