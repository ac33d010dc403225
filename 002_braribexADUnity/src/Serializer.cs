using System.IO;
using System.Xml;
using System.Xml.Serialization;

public class Serializer<TSource>
{
	private static XmlSerializer _Serializer;

	//serializes the input to a byte array, used for encryption.
	public static byte[] Serialize( TSource input )
	{
		try
		{
			using (MemoryStream ms = new MemoryStream())
			{
				_Serializer = new XmlSerializer(typeof(TSource));
				_Serializer.Serialize( ms, input );
				return ms.ToArray();
			}
		}
		catch
		{
			return null;
		}
	}


	/// <summary>
	/// deserializes from a byte array, used in the encrypted situation.
	/// </summary>
	/// <param name="input"></param>
	/// <returns></returns>
	public static TSource Deserialize( byte[] input )
	{
		try
		{
			using (MemoryStream ms = new MemoryStream( input ))
			{
				_Serializer = new XmlSerializer(typeof(TSource));
				XmlReaderSettings settings = new XmlReaderSettings();
				settings.ProhibitDtd = true;
				settings.XmlResolver = null;
				using (XmlReader reader = XmlReader.Create( ms, settings ))
				{
					return (TSource)_Serializer.Deserialize( reader );
				}
			}
		}
		catch
		{
			return default(TSource);
		}
	}
}
