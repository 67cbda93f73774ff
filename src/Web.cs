/*
 * Posts JSON data to a server with a keyed hash signature and checks the signature on responses.
 * Call turns Hashtable or ArrayList data into JSON, signs it with CalcSignature and sends it as
 * the form fields "data" and "signature". ParseRequest turns a finished WWW into RESPONSE_FAIL,
 * RESPONSE_SUCCESS or decoded JSON. It recomputes the signature over the response's data field and
 * compares it with the one the server sent. lastParsedText is shared static state that holds the
 * raw error or body from the most recent parse.
 */
using System.Collections;
using System;
using System.Text;
using UnityEngine;

// a static WWW wrapper class that includes content signing
// dependency: Encryption, JSON
public static class Web {
    public const string RESPONSE_SUCCESS = "RESPONSE_SUCCESS";
    public const string RESPONSE_FAIL = "RESPONSE_FAIL";
    
    private const string HASH_KEY = "YOUR_HASH_KEY";
    
    /// <summary>
    /// CalcSignature passes this algorithm to Encryption.Encrypt, so changing it changes every
    /// signature that is sent and every signature ParseRequest expects.
    /// </summary>
    public static Encryption.Type encryptionType = Encryption.Type.SHA256; 
    
    public static string baseUrl = string.Empty;
    
    public static string lastParsedText { get; private set; }
    
    public static WWW Call(string url) {
        return new WWW(url);
    }

    public static WWW Call(string url, Hashtable data) {
        string jsonData = JSON.JsonEncode(data);
        return Call(url, jsonData);
    }

    public static WWW Call(string url, ArrayList data) {
        string jsonData = JSON.JsonEncode(data);
        return Call(url, jsonData);
    }

    public static WWW Call(string url, string data) {
        string signature = CalcSignature(data);
        
        WWWForm request = new WWWForm();
        request.AddField("data", data);
        request.AddField("signature", signature);
        
        return new WWW(url, request);
    }

    public static object ParseRequest(WWW request) {
        // Transport errors return before any JSON parsing, and the error text is kept in
        // lastParsedText.
        if (!string.IsNullOrEmpty(request.error)) {
            lastParsedText = request.error;
            return RESPONSE_FAIL;
        }

        try {
            lastParsedText = request.text;
            Hashtable hashtable = (Hashtable)JSON.JsonDecode(request.text);
            
            // A missing or non-numeric code throws, and the catch below turns that into
            // RESPONSE_FAIL.
            int code = int.Parse(hashtable["code"].ToString());
            
            // non-error without data
            if (code >= 0 && !hashtable.ContainsKey("data"))
                return RESPONSE_SUCCESS;
            
            // A negative code with no data makes hashtable["data"] null, so ToString throws and
            // the result is RESPONSE_FAIL.
            string data = hashtable["data"].ToString();
            string signature = hashtable["signature"].ToString();
            
            string expectedSignature = CalcSignature(data);
    
            if (expectedSignature != signature) {
                Debug.LogError("Corrupt server response detected!");
                return RESPONSE_FAIL; // data may have been corrupted
            }

            // An empty data string counts as success; any other data is itself JSON and is decoded
            // a second time.
            return string.IsNullOrEmpty(data) ? RESPONSE_SUCCESS : JSON.JsonDecode(data);
        } catch (Exception e) {
            Debug.LogError("Invalid server response!\n" + e.Message);
            return RESPONSE_FAIL;
        }
    }
    
    // signature = hash(data + hash_key), sha256 by default
    public static string CalcSignature(string data) {
        StringBuilder signatureBuilder = new StringBuilder();
        signatureBuilder.Append(data);
        signatureBuilder.Append(HASH_KEY);

        byte[] bytes = Encoding.Default.GetBytes(signatureBuilder.ToString());
        byte[] encryptedBytes = Encryption.Encrypt(bytes, encryptionType);

        // The cleared builder is reused to write the hash as two lowercase hex characters per
        // byte, so the bytes 0x0A and 0xFF become "0aff".
        signatureBuilder.Length = 0;
        for (int i = 0; i < encryptedBytes.Length; i++)
            signatureBuilder.Append(encryptedBytes[i].ToString("x2"));

        return signatureBuilder.ToString();
    }
}
