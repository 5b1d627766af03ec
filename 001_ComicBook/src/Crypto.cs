/*
 * Turns a string into its MD5 hash as text: UTF-8 bytes in, 32 lowercase hex characters out.
 */
using UnityEngine;
using System;
using System.Security.Cryptography;
using System.Text;

public class Crypto : MonoBehaviour {

	void Awake () {
		Debug.Log("sasas");
	}

    //function of generating hash
    public static string genHash(string toHash)
    {
        MD5CryptoServiceProvider hashProvider = new MD5CryptoServiceProvider();

        byte[] bytes = Encoding.UTF8.GetBytes(toHash);
        bytes = hashProvider.ComputeHash(bytes);

        StringBuilder sb = new StringBuilder();
        foreach (byte b in bytes)
        {
            // x2 keeps two digits per byte, so 10 becomes 0a.
            sb.Append(b.ToString("x2").ToLower());
        }
        string hash = sb.ToString();

        return hash;

    }
}
