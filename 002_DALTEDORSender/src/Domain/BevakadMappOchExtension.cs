/*
 * Pairs a chosen standard and file extension with a folder name.
 */
namespace DALTEDOR.Sender.Domain
{
    public class BevakadMappOchExtension
    {
        public Enums.Standards valdStandard;
        public string valdExtension;
        public string FolderName;
    }
}
