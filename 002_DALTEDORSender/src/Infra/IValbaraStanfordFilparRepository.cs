/*
 * Loads the ValbaraStanfordFilpar set; the interface offers no save operation.
 */
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public interface IValbaraStanfordFilparRepository
    {
        ValbaraStanfordFilpar Load();
    }
}
