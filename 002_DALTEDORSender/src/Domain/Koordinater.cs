/*
 * Raw coordinate text; validators accept it when ParentExists is false.
 */
namespace DALTEDOR.Sender.Domain
{
    public class Koordinater
    {
        public bool ParentExists;
        public string Latitude;
        public string Longitude;
    }
}
