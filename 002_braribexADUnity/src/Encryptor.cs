/*
 * Wraps a CBC-mode, PKCS7-padded Rijndael cipher around Serializer: objects are XML-serialized and
 * then encrypted, or decrypted and then deserialized. Decryption needs the same key and IV that
 * were used to encrypt.
 */
using System.IO;
using System.Linq;
using System.Security.Cryptography;
		
public class Encryptor
{
	private RijndaelManaged CryptoProvider;

	public Encryptor(byte[] key, byte[] iv)
	{
		var provider = new RijndaelManaged();
		// Block and key sizes follow the array lengths, so a 16-byte IV gives a 128-bit block.
		// Lengths that Rijndael rejects throw here, outside any try.
		provider.BlockSize = iv.Length * 8;
		provider.KeySize = key.Length * 8;
		provider.Key = key;
		provider.IV = iv;
		provider.Mode = CipherMode.CBC;
		provider.Padding = PaddingMode.PKCS7;

		this.CryptoProvider = provider;
	}

	/// <summary>
	/// Serializes the given object and returns it as encrypted data.
	/// Returns null if serialization or encryption fails.
	/// </summary>
	public byte[] Encrypt<TSource>( TSource encryptThis )
	{
		try
		{
			using (var destination = new MemoryStream())
			{
				using (var cs = new CryptoStream(destination, this.CryptoProvider.CreateEncryptor(),CryptoStreamMode.Write))
				{			
					byte[] hi = Serializer<TSource>.Serialize( encryptThis );
					
					cs.Write(hi,0,hi.Length);		
					cs.FlushFinalBlock();
		            return destination.ToArray();
				}
			}
		}
		catch
		{
			return null;
		}
	}

	/// <summary>
	/// Any failure, including a wrong key or a padding error, returns default(TSource), so for
	/// class types callers must treat null as a failed decrypt.
	/// </summary>
	public TSource Decrypt<TSource>( byte[] decryptThis )
	{
		try
		{
			using (MemoryStream destination = new MemoryStream(decryptThis))
			{
				using (CryptoStream cs = new CryptoStream(destination, this.CryptoProvider.CreateDecryptor(), CryptoStreamMode.Read))
				{
					MemoryStream plain = new MemoryStream();
					cs.CopyTo(plain);
					byte[] bytes = plain.ToArray();
					cs.Flush();
			
					return Serializer<TSource>.Deserialize( bytes );
				}
			}
		}
		catch
		{
			return default(TSource);
		}
	}
}
