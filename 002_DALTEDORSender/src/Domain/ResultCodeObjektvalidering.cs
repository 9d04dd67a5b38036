/*
 * Outcome codes; 0 is IngetFelVidObjektvalidering, and 1–3 name distinct failures.
 */
namespace DALTEDOR.Sender.Domain
{
    public enum ResultCodeObjektvalidering
    {
        IngetFelVidObjektvalidering = 0,
        Valideringsfel = 1,
        IngetSvarVidObjektvalidering = 2,
        ServerErrorVidObjektvalidering = 3
    }
}
