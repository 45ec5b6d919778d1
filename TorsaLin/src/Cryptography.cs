/*
 * Hashes a byte array with SHA-256 or MD5 and returns the digest as lowercase hex.
 */
using System.Security.Cryptography;
using System.Text;

namespace TorsaLin
{
  public class Cryptography
  {
    public string ComputeHashSHA256(byte[] buffer)
    {
      using (SHA256 sha256 = SHA256.Create())
      {
        var result = sha256.ComputeHash(buffer);

        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < result.Length; i++)
        {
          // Two zero-padded hex digits per byte: byte 10 becomes "0a", so SHA-256 yields 64
          // characters and MD5 yields 32.
          builder.Append(result[i].ToString("x2"));
        }
        return builder.ToString();
      }
    }

    public string ComputeHashMD5(byte[] buffer)
    {
      using (var md5Hasher = MD5.Create())
      {
        var result = md5Hasher.ComputeHash(buffer);

        StringBuilder builder = new StringBuilder();
        for (int i = 0; i < result.Length; i++)
        {
          builder.Append(result[i].ToString("x2"));
        }
        return builder.ToString();
      }
    }
  }
}
