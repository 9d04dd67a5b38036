/*
 * Loads and saves the IntervalSettings object as a whole.
 */
using DALTEDOR.Sender.Domain.UserSettings;

namespace DALTEDOR.Sender.Infra.UserSettings
{
    public interface IIntervalSettingsRepository
    {
        IntervalSettings Load();
        void Save(IntervalSettings intervalSettings);
    }


}
