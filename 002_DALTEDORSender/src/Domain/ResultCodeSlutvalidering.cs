/*
 * Unlike the other result enums, 0 here is FileAlmostTooLarge, not a success value.
 */
namespace DALTEDOR.Sender.Domain
{
    public enum ResultCodeSlutvalidering
    {
        FileAlmostTooLarge = 0,
        GiltigStamkoordinatSaknas = 1,
        GiltigAvleggskoordinatSaknas = 2,
        SlutvalideringKlar = 3
    }
}
