/*
 * A command naming one file through a settable property, null until assigned.
 */
namespace Sender.Contracts.Commands
{
    public class SendOriginalFileToSelneraCommand
    {
        public string Filename { get; set; }
    }
}
