/*
 * A command with no fields; sending it is the whole request.
 */
namespace Sender.Contracts.Commands
{
    public class SendLogsToSelneraCommand
    {
        public SendLogsToSelneraCommand()
        {
        }
    }
}
