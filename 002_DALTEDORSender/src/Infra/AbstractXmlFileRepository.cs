using System.IO;
using System.Xml.Serialization;

namespace DALTEDOR.Sender.Infra
{
    /// <summary>
    /// Base of the XML file repositories. A missing file throws FileNotFoundException and XML that
    /// does not fit T throws InvalidOperationException, as the callers expect.
    /// </summary>
    public abstract class AbstractXmlFileRepository<T>
    {
        private static readonly XmlSerializer Serializer = new XmlSerializer(typeof(T));

        protected T LoadFromFile(string path)
        {
            using (var stream = File.OpenRead(path))
            {
                return (T)Serializer.Deserialize(stream);
            }
        }

        protected void SaveToFile(string path, T value)
        {
            using (var stream = File.Create(path))
            {
                Serializer.Serialize(stream, value);
            }
        }
    }
}
