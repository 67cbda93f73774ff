/*
 * Returns the 32-byte SHA-256 hash of the input; SHA256 is the only Type.
 */
using System.Security.Cryptography;

public static class Encryption
{
	public enum Type
	{
		SHA256
	}

	public static byte[] Encrypt(byte[] bytes, Type type)
	{
		using (SHA256 sha = SHA256.Create())
			return sha.ComputeHash(bytes);
	}
}
