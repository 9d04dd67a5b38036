/*
 * One 9.75-point Microsoft Sans Serif font, created once and shared.
 */
using System.Drawing;

namespace DALTEDOR.Sender.Pres
{
    public static class ListViewManagerConstants
    {
        public static readonly Font BiggerFont = new Font("Microsoft Sans Serif", 9.75F);
    }
}
