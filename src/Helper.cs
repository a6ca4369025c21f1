/*
 * Extension methods turn any object into an XML string with XmlSerializer and back again. T must
 * be a type XmlSerializer accepts, such as a public type with a parameterless constructor.
 */
using UnityEngine;
using System.Xml.Serialization;
using System.IO;

static public class Helper
{
    public static string Serialize<T>(this T toSerialize)
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
        StringWriter textWriter = new StringWriter();

        xmlSerializer.Serialize(textWriter, toSerialize);
        return textWriter.ToString();
    }

    public static T Deserialize<T>(this string toDeserialize)
    {
        XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
        StringReader textReader = new StringReader(toDeserialize);
        // Throws InvalidOperationException when the text is not valid XML for T.
        return (T)xmlSerializer.Deserialize(textReader);
    }
}
