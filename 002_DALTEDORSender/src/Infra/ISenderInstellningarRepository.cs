/*
 * Loads and saves the SenderInstellningar object as a whole.
 */
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public interface ISenderInstellningarRepository
    {
        SenderInstellningar Load();

        void Save(SenderInstellningar senderInstellningar);
    }
}
