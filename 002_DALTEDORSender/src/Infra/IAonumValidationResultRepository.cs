/*
 * Declares removal of stored Aonum validation results for one filename.
 */
namespace DALTEDOR.Sender.Infra
{
    public interface IAonumValidationResultRepository
    {
        void DeleteByFilename(string filename);
    }
}
