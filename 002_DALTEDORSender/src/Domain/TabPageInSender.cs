/*
 * Integer identifiers: 0–5 are consecutive, while 100–102 form a separate range that never
 * overlaps the first group.
 */
namespace DALTEDOR.Sender.Domain
{
    public static class TabPageInSender
    {
        public const int Skicka = 0;
        public const int Atgarda = 1;
        public const int Pagaende = 2;
        public const int Felmeddelanden = 3;
        public const int Feedback = 4;
        public const int Historik = 5;

        public const int Historik_Hemta = 100;
        public const int InvalidFiles = 101;
        public const int Grundinstellningar = 102;
    }
}
