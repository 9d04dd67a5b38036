/*
 * Loads the ValbaraMaskintillverkare set; the interface offers no save operation.
 */
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public interface IValbaraMaskintillverkareRepository
    {
        ValbaraMaskintillverkare Load();
    }
}
