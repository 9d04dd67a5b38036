/*
 * Outcome codes; 0 is IngetFelVidGrovvalidering, and 1–4 name distinct failures.
 */
namespace DALTEDOR.Sender.Domain
{
    public enum ResultCodeGrovvalideringOchKomplettering
    {
        IngetFelVidGrovvalidering = 0,
        FilenameTooLong = 1,
        FileTooLarge = 2,
        FilKorrupt = 3,
        Kompletteringsfel = 4
    }
}
