/*
 * Deep-copies an object graph by serializing it with BinaryFormatter into memory and reading it
 * back; every type in the graph must be serializable, or Serialize throws.
 */
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;

namespace AcuClient
{
    public static class ObjectCloner
    {
        public static T DeepClone<T>(this T source)
        {
            using (var ms = new MemoryStream())
            {
                BinaryFormatter formatter = new BinaryFormatter();
                formatter.Serialize(ms, source);
                ms.Position = 0;
                var clone = (T)formatter.Deserialize(ms);
                return clone;
            }
        }
    }
}
