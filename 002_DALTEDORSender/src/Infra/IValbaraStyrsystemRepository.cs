/*
 * Loads the ValbaraStyrsystem set; the interface offers no save operation.
 */
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public interface IValbaraStyrsystemRepository
    {
        ValbaraStyrsystem Load();
    }
}
