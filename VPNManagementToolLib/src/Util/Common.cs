/*
 * Static helpers for text extraction, AES encryption and XML persistence. The string helpers find
 * or replace a span between two markers, a regex match, or the first matching line, and return
 * null or the input unchanged when nothing is found. Every AES helper builds the same CBC and
 * PKCS7 setup from UTF-8 IV and key strings, so data encrypted by one helper decrypts with its
 * counterpart given the same pair of strings. The XML methods write and read UTF-8 without a BOM,
 * either directly or through an AES CryptoStream; encrypted writing rethrows errors, while
 * encrypted reading logs them and returns null.
 */
using System;
using System.IO;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Xml.Serialization;

namespace VPNManagementToolLib.Util
{
    public static class Common
    {
        public static string pv;
        public static string pk;
        public static string ai;
        public static string ak;

        /// <summary>
        /// targetString内のstartStringとendStringにはさまれた文字列を取得します。<br/>
        /// startString, endStringは共に含まれません。<br/>
        /// 見つからない場合はnullが返されます。<br/>
        /// </summary>
        /// <param name="targetString">指定文字列</param>
        /// <param name="startString">開始文字</param>
        /// <param name="endString">終了文字</param>
        public static string GetStringBetweenTwoStrings(string targetString, string startString, string endString)
        {
            string retStr = null;

            int index = targetString.IndexOf(startString);
            if (index >= 0)
            {
                // index now points just past startString. An empty startString matches at 0, so
                // the span then begins at the start of targetString.
                index += startString.Length;

                // The search for endString starts one character after that point, and Math.Min
                // keeps that start within 0..Length, which IndexOf accepts. Example: "a[x]b" with
                // "[" and "]" gives index 2 and a search from 3, finds "]" at 3, and returns "x".
                // For "a[]b" the "]" at 2 is passed over, and the result is null unless a later
                // "]" exists.
                int endIndex = targetString.IndexOf(endString, Math.Min(index + 1, targetString.Length));
                if (endIndex >= 0)
                {
                    // Only the first startString and the first endString after it are used; later
                    // pairs are ignored.
                    retStr = targetString.Substring(index, endIndex - index);
                }
            }

            return retStr;
        }

        /// <summary>
        /// targetString内のpatternStringを含む文字列を正規表現で取得します。<br/>
        /// 見つからない場合はnullが返されます。<br/>
        /// </summary>
        /// <param name="targetString">指定文字列</param>
        /// <param name="patternString">正規表現パターン文字列</param>
        public static string GetStringByRegex(string targetString, string patternString)
        {
            // Null input returns null instead of throwing, but an invalid pattern still throws
            // ArgumentException from Regex.
            if (targetString == null || patternString == null)
            {
                return null;
            }

            Match match = Regex.Match(targetString, patternString);
            if (match.Success)
            {
                // Value is the whole text of the first match, not a capture group, so the pattern
                // must match exactly the wanted text.
                return match.Value;
            }

            return null;
        }

        /// <summary>
        /// targetString内のstartStringとendStringにはさまれた文字列を置き換えます。<br/>
        /// 置き換え対象にstartString, endStringは含まれません。<br/>
        /// 見つからない場合はtargetStringが返されます。<br/>
        /// </summary>
        /// <param name="targetString">指定文字列</param>
        /// <param name="startString">開始文字</param>
        /// <param name="endString">終了文字</param>
        /// <param name="replaceString">置き換え文字</param>
        public static string ReplaceStringBetweenTwoStrings(string targetString, string startString, string endString, string replaceString)
        {
            // Returned unchanged when either marker is missing.
            string retStr = targetString;

            int index = targetString.IndexOf(startString);
            if (index >= 0)
            {
                index += startString.Length;

                int endIndex = targetString.IndexOf(endString, Math.Min(index + 1, targetString.Length));
                if (endIndex >= 0)
                {
                    // Keeps everything up to and including startString, and everything from
                    // endString on, swapping only what lies between. Example: "<a>1</a>" with
                    // "<a>", "</a>" and "2" gives "<a>2</a>". The same one-character search offset
                    // as in GetStringBetweenTwoStrings applies, and only the first pair is
                    // replaced.
                    retStr = targetString.Substring(0, index) + replaceString + targetString.Substring(endIndex);
                }
            }

            return retStr;
        }

        /// <summary>
        /// targetString内のpatternStringを含む文字列をreplaceStringと正規表現で置き換えます。<br/>
        /// </summary>
        /// <param name="targetString">指定文字列</param>
        /// <param name="patternString">正規表現パターン文字列</param>
        /// <param name="replaceString">置き換え文字列</param>
        public static string ReplaceStringByRegex(string targetString, string patternString, string replaceString)
        {
            // Any null argument returns targetString as it is.
            if (targetString == null || patternString == null || replaceString == null)
            {
                return targetString;
            }

            // Every match is replaced, and replaceString is read as a substitution pattern, so
            // "$1" inserts group 1 and a literal dollar sign must be written "$$".
            return Regex.Replace(targetString, patternString, replaceString);
        }

        /// <summary>
        /// targetString内のsearchStringを含む行の文字列を取得します。<br/>
        /// 見つからない場合はnullが返されます。<br/>
        /// </summary>
        /// <param name="targetString">指定文字列</param>
        /// <param name="searchString">検索対象文字列</param>
        public static string GetLineSearchString(string targetString, string searchString)
        {
            string retStr = null;

            // A null targetString throws from the StringReader constructor; an empty one ends the
            // loop at once and gives null.
            using (StringReader sr = new StringReader(targetString))
            {
                while (sr.Peek() > -1)
                {
                    // ReadLine splits on \r, \n or \r\n and strips the terminator, so the returned
                    // line holds no line break.
                    string str = sr.ReadLine();
                    // An empty searchString matches the first line, since IndexOf of an empty
                    // string returns 0; a null one throws.
                    if (str.IndexOf(searchString) >= 0)
                    {
                        retStr = str;
                        break;
                    }
                }
                sr.Close();
            }

            return retStr;
        }

        /// <summary>
        /// targetString内のpatternStringを含む行の文字列を正規表現で取得します。<br/>
        /// 見つからない場合はnullが返されます。<br/>
        /// </summary>
        /// <param name="targetString">指定文字列</param>
        /// <param name="patternString">正規表現パターン文字列</param>
        public static string GetLineSearchStringByRegex(string targetString, string patternString)
        {
            if (targetString == null || patternString == null)
            {
                return null;
            }

            string retStr = null;

            using (StringReader sr = new StringReader(targetString))
            {
                while (sr.Peek() > -1)
                {
                    string str = sr.ReadLine();
                    // The pattern is tested against each line separately, so ^ and $ refer to that
                    // line's start and end.
                    if (Regex.IsMatch(str, patternString))
                    {
                        retStr = str;
                        break;
                    }
                }
                sr.Close();
            }

            return retStr;
        }

        /// <summary>
        /// 指定文字列をAES暗号化します。<br/>
        /// 暗号化した文字列をBase64変換します。<br/>
        /// </summary>
        /// <param name="text">指定文字列</param>
        /// <param name="AesIV">初期化ベクトル</param>
        /// <param name="AesKey">キー</param>
        public static string AesEncrypt(string text, string AesIV, string AesKey)
        {
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.BlockSize = 128;
                aes.KeySize = 128;
                // Assigning Key replaces the KeySize set above. The UTF-8 bytes of AesKey must be
                // 16, 24 or 32 long and those of AesIV exactly 16, or CryptographicException is
                // thrown; a non-ASCII character takes more than one byte.
                aes.IV = Encoding.UTF8.GetBytes(AesIV);
                aes.Key = Encoding.UTF8.GetBytes(AesKey);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                byte[] encrypted;
                byte[] toEncryptArray = Encoding.UTF8.GetBytes(text);

                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    // PKCS7 always adds 1 to 16 bytes, so the output is the next multiple of 16
                    // above the input length: 5 bytes give 16, and 16 bytes give 32.
                    encrypted = encryptor.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                }

                // Example: 16 encrypted bytes become a 24-character Base64 string.
                return Convert.ToBase64String(encrypted);
            }
        }

        /// <summary>
        /// 指定文字列をAES暗号化し、バイト配列で返します。<br/>
        /// </summary>
        /// <param name="text">指定文字列</param>
        /// <param name="AesIV">初期化ベクトル</param>
        /// <param name="AesKey">キー</param>
        public static byte[] AesEncryptToBytes(string text, string AesIV, string AesKey)
        {
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.IV = Encoding.UTF8.GetBytes(AesIV);
                aes.Key = Encoding.UTF8.GetBytes(AesKey);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                byte[] encrypted;
                byte[] toEncryptArray = Encoding.UTF8.GetBytes(text);

                using (ICryptoTransform encryptor = aes.CreateEncryptor())
                {
                    encrypted = encryptor.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                }

                // Same ciphertext as AesEncrypt before Base64, so AesDecryptFromBytes and
                // AesDecryptFromBytesToBytes accept it.
                return encrypted;
            }
        }

        /// <summary>
        /// 指定文字列をAES復号化します。<br/>
        /// 指定文字列はBase64形式でエンコードされている必要があります。<br/>
        /// </summary>
        /// <param name="text">指定文字列</param>
        /// <param name="AesIV">初期化ベクトル</param>
        /// <param name="AesKey">キー</param>
        public static string AesDecrypt(string text, string AesIV, string AesKey)
        {
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.IV = Encoding.UTF8.GetBytes(AesIV);
                aes.Key = Encoding.UTF8.GetBytes(AesKey);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                // Invalid Base64 throws FormatException before any decryption starts.
                byte[] toEncryptArray = Convert.FromBase64String(text);

                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    // A wrong key, or input that is not a multiple of 16 bytes, usually fails here
                    // with CryptographicException when padding is removed. In CBC a wrong IV
                    // changes only the first block, so it can return text with a garbled first 16
                    // bytes.
                    byte[] decrypted = decryptor.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

                    // Decoded as UTF-8, matching the encoding AesEncrypt used on the plaintext.
                    return Encoding.UTF8.GetString(decrypted);
                }
            }
        }

        /// <summary>
        /// 指定バイト配列をAES復号化します。<br/>
        /// </summary>
        /// <param name="bytes">指定バイト配列</param>
        /// <param name="AesIV">初期化ベクトル</param>
        /// <param name="AesKey">キー</param>
        public static string AesDecryptFromBytes(byte[] bytes, string AesIV, string AesKey)
        {
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.IV = Encoding.UTF8.GetBytes(AesIV);
                aes.Key = Encoding.UTF8.GetBytes(AesKey);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                byte[] toEncryptArray = bytes;

                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    // Expects the raw ciphertext, such as the output of AesEncryptToBytes, with no
                    // Base64 step.
                    byte[] decrypted = decryptor.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);

                    return Encoding.UTF8.GetString(decrypted);
                }
            }
        }

        /// <summary>
        /// 指定バイト配列をAES復号化し、バイト配列で返します。<br/>
        /// </summary>
        /// <param name="bytes">指定バイト配列</param>
        /// <param name="AesIV">初期化ベクトル</param>
        /// <param name="AesKey">キー</param>
        public static byte[] AesDecryptFromBytesToBytes(byte[] bytes, string AesIV, string AesKey)
        {
            using (AesCryptoServiceProvider aes = new AesCryptoServiceProvider())
            {
                aes.BlockSize = 128;
                aes.KeySize = 128;
                aes.IV = Encoding.UTF8.GetBytes(AesIV);
                aes.Key = Encoding.UTF8.GetBytes(AesKey);
                aes.Mode = CipherMode.CBC;
                aes.Padding = PaddingMode.PKCS7;

                byte[] toEncryptArray = bytes;

                using (ICryptoTransform decryptor = aes.CreateDecryptor())
                {
                    // Returns the plaintext bytes without text decoding, for payloads that are not
                    // UTF-8 text.
                    return decryptor.TransformFinalBlock(toEncryptArray, 0, toEncryptArray.Length);
                }
            }
        }

        /// <summary>
        /// XMLシリアライズを行います。<br/>
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="obj">オブジェクト</param>
        /// <param name="objType">オブジェクトタイプ</param>
        public static void XmlSerialize(string filePath, object obj, Type objType)
        {
            // The file is overwritten, and exceptions reach the caller, as in the encrypted
            // variant.
            XmlSerializer xs = new XmlSerializer(objType);

            // BOMなしUTF-8で作成
            using (StreamWriter sw = new StreamWriter(filePath, false, new System.Text.UTF8Encoding(false)))
            {
                // The XML goes through the BOM-less UTF-8 writer, so the declared encoding and the
                // bytes agree.
                xs.Serialize(sw, obj);
                sw.Close();
            }
        }

        /// <summary>
        /// AES暗号化してXMLシリアライズを行います。<br/>
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="obj">オブジェクト</param>
        /// <param name="objType">オブジェクトタイプ</param>
        public static void XmlSerializeWithAesEncrypt(string filePath, object obj, Type objType, string AesIV, string AesKey)
        {
            // An empty path, IV or key returns without writing and without any error, leaving an
            // existing file untouched.
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(AesIV) || string.IsNullOrEmpty(AesKey))
            {
                return;
            }

            // Not in a using block; the finally block disposes it on both the success and the
            // failure path.
            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.BlockSize = 128;
            aes.KeySize = 128;
            aes.IV = Encoding.UTF8.GetBytes(AesIV);
            aes.Key = Encoding.UTF8.GetBytes(AesKey);
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            FileStream fs = null;
            CryptoStream cs = null;
            try
            {
                ICryptoTransform encryptor = aes.CreateEncryptor();
                // FileMode.Create truncates an existing file or creates a new one.
                fs = File.Open(filePath, FileMode.Create);
                // Data flows from the serializer to the StreamWriter, then to the CryptoStream,
                // then to the FileStream, each stage encoding the output of the one before.
                cs = new CryptoStream(fs, encryptor, CryptoStreamMode.Write);

                XmlSerializer xs = new XmlSerializer(objType);
                using (StreamWriter sw = new StreamWriter(cs, new System.Text.UTF8Encoding(false)))
                {
                    xs.Serialize(sw, obj);
                    // Closing the writer closes the CryptoStream, which writes the padded final
                    // block, and then the file beneath it.
                    sw.Close();
                }
            }
            catch (Exception ex)
            {
                HandleLog4Net.WriteError("[ERROR]Common XmlSerializeWithAesEncrypt", ex);
                // The error is logged and then rethrown unchanged to the caller.
                throw;
            }
            finally
            {
                aes.Dispose();

                // The streams may already be closed through the writer, and closing them again has
                // no effect; the null checks cover a failure before they were opened.
                if (cs != null)
                {
                    cs.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }
        }

        /// <summary>
        /// XMLデシリアライズを行います。<br/>
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="objType">オブジェクトタイプ</param>
        public static object XmlDeserialize(string filePath, Type objType)
        {
            object retObj = null;

            XmlSerializer xs = new XmlSerializer(objType);
            // BOMなしUTF-8で読込み
            using (StreamReader sr = new StreamReader(filePath, new System.Text.UTF8Encoding(false)))
            {
                // The StreamReader still detects a byte order mark, so files saved with a BOM also
                // load.
                retObj = xs.Deserialize(sr);
                sr.Close();
            }

            return retObj;
        }

        /// <summary>
        /// AES暗号化ファイルをAES復号化してXMLデシリアライズを行います。<br/>
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="objType">オブジェクトタイプ</param>
        public static object XmlDeserializeWithAesDecrypt(string filePath, Type objType, string AesIV, string AesKey)
        {
            object retObj = null;

            // An empty path, IV or key returns null without logging anything.
            if (string.IsNullOrEmpty(filePath) || string.IsNullOrEmpty(AesIV) || string.IsNullOrEmpty(AesKey))
            {
                return retObj;
            }

            AesCryptoServiceProvider aes = new AesCryptoServiceProvider();
            aes.BlockSize = 128;
            aes.KeySize = 128;
            aes.IV = Encoding.UTF8.GetBytes(AesIV);
            aes.Key = Encoding.UTF8.GetBytes(AesKey);
            aes.Mode = CipherMode.CBC;
            aes.Padding = PaddingMode.PKCS7;

            FileStream fs = null;
            CryptoStream cs = null;
            try
            {
                ICryptoTransform decryptor = aes.CreateDecryptor();
                // FileMode.Open throws when the file is missing; that exception is caught below.
                fs = File.Open(filePath, FileMode.Open);
                cs = new CryptoStream(fs, decryptor, CryptoStreamMode.Read);

                XmlSerializer xs = new XmlSerializer(objType);
                using (StreamReader sr = new StreamReader(cs, new System.Text.UTF8Encoding(false)))
                {
                    // Decrypted bytes are decoded as UTF-8 while the serializer reads, so the file
                    // must have been written by XmlSerializeWithAesEncrypt with the same IV and
                    // key.
                    retObj = xs.Deserialize(sr);
                    sr.Close();
                }
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so a missing file, a wrong key or IV, or XML
                // that does not match objType all yield null, the same as empty arguments.
                HandleLog4Net.WriteError("[ERROR]Common XmlDeserializeWithAesDecrypt", ex);
            }
            finally
            {
                aes.Dispose();

                if (cs != null)
                {
                    cs.Close();
                }
                if (fs != null)
                {
                    fs.Close();
                }
            }

            // Null whenever deserialization did not complete.
            return retObj;
        }
    }
}
