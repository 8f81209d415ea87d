using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;

public static class MD5Hash
{
    public static string Get(string input)
    {
        // UTF-8, so non-ASCII text hashes the same on every device.
        return Get(System.Text.Encoding.UTF8.GetBytes(input));
    }

    /// <summary>
    /// Returns 32 lowercase hex characters, two per byte of the 16-byte digest.
    /// </summary>
    public static string Get(byte[] input)
    {
        using MD5 md5Hash = MD5.Create();

        // Compute the hash.
        byte[] data = md5Hash.ComputeHash(input);

        // Create a new Stringbuilder to collect the bytes
        // and create a string.
        StringBuilder sBuilder = new StringBuilder();

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string.
        return sBuilder.ToString();
    }

    // 获得数据流的MD5摘要。
    public static string Get(Stream stream)
    {
        using MD5 md5Hash = MD5.Create();

        // Compute the hash.
        byte[] data = md5Hash.ComputeHash(stream);

        // Create a new Stringbuilder to collect the bytes
        // and create a string.
        StringBuilder sBuilder = new StringBuilder();

        // Loop through each byte of the hashed data 
        // and format each one as a hexadecimal string.
        for (int i = 0; i < data.Length; i++)
        {
            sBuilder.Append(data[i].ToString("x2"));
        }

        // Return the hexadecimal string.
        return sBuilder.ToString();
    }

    // Verify a hash against a string.
    public static bool Verify(string input, string hash)
    {
        // Hash the input.
        string hashOfInput = Get(input);

        // Create a StringComparer an compare the hashes.
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        // The comparison ignores case, so an uppercase hex digest also matches.
        return (0 == comparer.Compare(hashOfInput, hash));
    }

    // Verify a hash against a byte array.
    public static bool Verify(byte[] input, string hash)
    {
        // Hash the input.
        string hashOfInput = Get(input);

        // Create a StringComparer an compare the hashes.
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        return (0 == comparer.Compare(hashOfInput, hash));
    }

    // Verify a hash against a stream.
    public static bool Verify(Stream input, string hash)
    {
        // Hash the input.
        string hashOfInput = Get(input);

        // Create a StringComparer an compare the hashes.
        StringComparer comparer = StringComparer.OrdinalIgnoreCase;

        return (0 == comparer.Compare(hashOfInput, hash));
    }
}
