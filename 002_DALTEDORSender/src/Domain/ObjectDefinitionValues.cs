/*
 * Values of one ObjectDefinition; Index is its position among the file's ObjectDefinition
 * elements.
 */
namespace DALTEDOR.Sender.Domain
{
    public class ObjectDefinitionValues
    {
        public int Index;
        public string Objektnamn;
        public string Vonum;
        public string ObjektId;
        public string DelobjektId;
        public bool DelobjektIdElementSaknas;
    }
}
