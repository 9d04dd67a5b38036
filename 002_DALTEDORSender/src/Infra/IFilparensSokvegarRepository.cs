/*
 * Loads and saves lists of FilparetsSokvegar, kept as two separate sets: one for Skicka and one
 * for Hamta.
 */
using System.Collections.Generic;
using DALTEDOR.Sender.Domain;

namespace DALTEDOR.Sender.Infra
{
    public interface IFilparensSokvegarRepository
    {
        List<FilparetsSokvegar> LoadSokvegarForSkicka();
        List<FilparetsSokvegar> LoadSokvegarForHamta();

        void SaveSkicka(List<FilparetsSokvegar> filparensSokvegar);

        void SaveHamta(List<FilparetsSokvegar> filparensSokvegar);
    }
}
