/*
 * Keeps a shared table of response messages, keyed by API URL and response code and loaded from
 * ResponseMessage.bin in a deploy folder. SetMessagePath sets the folder, loads the table through
 * LoadMessage and starts a FileSystemWatcher whose change events call LoadMessage again. The
 * public GetMessage overloads pack zero to three replacement values and call the private
 * GetMessage. That method looks up "url/code", formats the culture-dependent text and appends the
 * response code through the ShowResponseCode format, so ShowResponseCode must be set before any
 * GetMessage call. GetWarningCodeList reads the same table to list the codes marked as warnings.
 */
using System;
using System.Collections.Generic;
using VPNManagementToolLib.Util;
using System.IO;
using System.Xml;
using System.Globalization;
using System.Threading;

namespace VPNManagementToolLib.DataAccess
{
    /// <summary>
    /// エラーメッセージのリソースクラス
    /// </summary>
    public static class ResponseMessageDA
    {
        /// <summary> エラーメッセージのレベル</summary>
        public enum ErrorLevel
        {
            /// <summary> 情報</summary>
            info = 1,
            /// <summary> 警告</summary>
            warning,
            /// <summary> エラー</summary>
            error,
        }

        /// <summary>エラーメッセージファイル名フォーマット</summary>
        private const string FILE_PATH_FORMAT = @"{0}\ResponseMessage.bin";

        /// <summary>
        /// Absolute deploy folder without a trailing backslash. Only SetMessagePath sets it.
        /// </summary>
        private static string _deployPath = null;

        /// <summary>
        /// エラーコード表示制御
        /// </summary>
        public static string ShowResponseCode { get; set; }

        /// <summary>
        /// エラーメッセージファイル読み込み
        /// </summary>
        public static void SetMessagePath(string appPath, string strFilePath)
        {
            _deployPath = strFilePath;
            // One trailing backslash is removed, e.g. "msg\" becomes "msg", before the folder is
            // rooted against appPath.
            if (
                   _deployPath != null
                && _deployPath.Length > 0
                && (_deployPath[_deployPath.Length - 1] == '\\')
               )
            {
                _deployPath = _deployPath.Substring(0, _deployPath.Length - 1);
            }

            // With appPath "C:\app" and "msg", the folder becomes "C:\app\msg", which is also the
            // folder the watcher observes.
            if (!Path.IsPathRooted(_deployPath))
            {
                _deployPath = appPath + "\\" + _deployPath;
            }

            // Unlike the change handler, this call has no catch. A bad file or a missing
            // errorlevel attribute throws out of SetMessagePath before the watcher is created.
            LoadMessage();

            //ファイルが格納されるフォルダを監視し、更新時には再読み込みを行う

            //watcher作成
            FileSystemWatcher watcher = new FileSystemWatcher();
            // FileSystemWatcher.Path must name an existing directory; otherwise this assignment
            // throws ArgumentException.
            watcher.Path = _deployPath;
            //監視するファイルの種類を指定する
            watcher.Filter = @"*.xml";
            // Only LastWrite changes raise Changed, and only for names in this folder that match
            // the filter above.
            watcher.NotifyFilter = NotifyFilters.LastWrite;
            //サブディレクトリは監視しない
            watcher.IncludeSubdirectories = false;
            //イベントハンドラの追加
            watcher.Changed += new FileSystemEventHandler(watcher_Changed);
            //監視を開始する
            watcher.EnableRaisingEvents = true;
        }

        /// <summary>
        /// ファイルの更新を検知して再読み込みを行う
        /// </summary>
        /// <param name="source">更新したディレクトリ</param>
        /// <param name="e">引数から取得したデータ</param>
        private static void watcher_Changed(object source, FileSystemEventArgs e)
        {
            // Runs on a thread-pool thread raised by the watcher. A single write can raise several
            // Changed events, and each one reloads the whole table.
            try
            {
                LoadMessage();
            }
            catch (Exception)
            {
                // 書き込み中などで読み込めない場合は次回の更新通知で再読み込みする
            }
        }

        /// <summary>
        /// 辞書型リストの宣言
        /// </summary>
        private static Dictionary<string, ResponseMessageData> dicMessage = new Dictionary<string, ResponseMessageData>();


        /// <summary>
        /// エラーメッセージファイルを読込
        /// </summary>
        private static void LoadMessage()
        {
            //パス整形
            string strPath = string.Format(FILE_PATH_FORMAT, _deployPath);

            // dicMessage is cleared first. While loading, or after a failed load, lookups see an
            // empty or partial table and fall back to the "/" entry or "Unknown response.".
            XmlTextReader reader = null;
            //格納リストをリセット
            dicMessage.Clear();

            try
            {
                // A missing file leaves the table empty without any exception.
                if (File.Exists(strPath))
                {
                    // File bytes go through Common.AesDecryptFromBytesToBytes with Common.ai and
                    // Common.ak and are parsed from memory. The resolver is disabled so no
                    // external DTD or entity is fetched.
                    MemoryStream ms = new MemoryStream(Common.AesDecryptFromBytesToBytes(File.ReadAllBytes(strPath), Common.ai, Common.ak));
                    reader = new XmlTextReader(ms);
                    reader.XmlResolver = null;

                    while (reader.Read())
                    {
                        // Only nodes named "response" become entries.
                        if (reader.Name != "response")
                        {
                            continue;
                        }

                        ResponseMessageData newitem = new ResponseMessageData();
                        newitem.ApiURL = reader.GetAttribute("url");
                        newitem.ResponseCode = reader.GetAttribute("code");
                        newitem.Message = reader.GetAttribute("message");
                        newitem.JPMessage = reader.GetAttribute("jpmessage");
                        // The errorlevel attribute is required. If it is absent, GetAttribute
                        // returns null and this line throws NullReferenceException, which ends the
                        // load.
                        string strErrorLevel = reader.GetAttribute("errorlevel").ToString().ToLower();
                        // After lower-casing, "Warning" becomes "warning" and parses to
                        // ErrorLevel.warning. A numeric string such as "2" also parses; any other
                        // name throws ArgumentException.
                        newitem.ErrorLevel = (ErrorLevel)Enum.Parse(typeof(ErrorLevel), strErrorLevel);

                        // Example: url "api/x" and code "100" give the key "api/x/100". An entry
                        // whose url and code are both missing or empty gets the key "/", which
                        // GetMessage uses as its fallback.
                        string strKey = newitem.ApiURL + "/" + newitem.ResponseCode;
                        // When a key repeats, the first entry read is kept.
                        if (!dicMessage.ContainsKey(strKey))
                        {
                            dicMessage.Add(strKey, newitem);
                        }
                    }
                }
            }
            finally
            {
                // There is no catch here: the reader is closed and the exception passes on to the
                // caller.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// Warningのレスポンスコード一覧を取得する
        /// </summary>
        public static string[] GetWarningCodeList()
        {
            // Walks the current table, so the result reflects the last load and is empty before
            // SetMessagePath.
            List<ResponseMessageData> work = new List<ResponseMessageData>();
            foreach (ResponseMessageData data in dicMessage.Values)
            {
                if (data.ErrorLevel == ErrorLevel.warning)
                {
                    work.Add(data);
                }
            }

            // Codes are copied in dictionary enumeration order. The same code under two URLs
            // appears twice.
            string[] result = new string[work.Count];

            for (int i = 0; i < work.Count; i++)
            {
                result[i] = work[i].ResponseCode;
            }

            return result;
        }

        /// <summary>
        /// エラーメッセージを取得する（パラメータなし）
        /// </summary>
        public static string GetMessage(string strApiURL, string strResponseCode)
        {
            // The explicit cast selects the string[] overload. A null array makes the private
            // method skip string.Format on the message.
            return GetMessage(strApiURL, strResponseCode, (string[])null);
        }
        /// <summary>
        /// エラーメッセージを取得する（パラメータ1つ）
        /// </summary>
        public static string GetMessage(string strApiURL, string strResponseCode, string strReplaceParam)
        {
            // Even a single null parameter is wrapped in an array, so the message still goes
            // through string.Format and its braces must be valid placeholders.
            string[] replaceParams = new string[1] { strReplaceParam };

            return GetMessage(strApiURL, strResponseCode, replaceParams);
        }
        /// <summary>
        /// エラーメッセージを取得する（パラメータ2つ）
        /// </summary>
        public static string GetMessage(string strApiURL, string strResponseCode, string strReplaceParam1, string strReplaceParam2)
        {
            string[] replaceParams = new string[2] { strReplaceParam1, strReplaceParam2 };

            return GetMessage(strApiURL, strResponseCode, replaceParams);
        }
        /// <summary>
        /// エラーメッセージを取得する（パラメータ3つ）
        /// </summary>
        public static string GetMessage(string strApiURL, string strResponseCode, string strReplaceParam1, string strReplaceParam2, string strReplaceParam3)
        {
            string[] replaceParams = new string[3] { strReplaceParam1, strReplaceParam2, strReplaceParam3 };

            return GetMessage(strApiURL, strResponseCode, replaceParams);
        }

        /// <summary>
        /// エラーメッセージを取得する
        /// </summary>
        /// <param name="strApiURL">APIURL</param>
        /// <param name="strResponseCode">エラーコード</param>
        /// <param name="strReplaceParams">置換用文字列</param>
        private static string GetMessage(string strApiURL, string strResponseCode, string[] strReplaceParams)
        {
            // Example: GetMessage("api/x", "100") looks up "api/x/100".
            string strKey = strApiURL + "/" + strResponseCode;
            // A null strApiURL or strResponseCode is allowed: concatenation treats null as empty,
            // so the key is never null.
            if (dicMessage.ContainsKey(strKey))
            {
                // エラーコードあり
                if (strReplaceParams == null)
                {
                    // With ShowResponseCode "(Code:{0})" and code "100", the result is the
                    // message, a CRLF and "(Code:100)". A null ShowResponseCode makes
                    // string.Format throw ArgumentNullException.
                    return dicMessage[strKey].ToString()
                            + "\r\n"
                            + string.Format(ShowResponseCode, strResponseCode);
                }
                else
                {
                    // Placeholders {0} to {2} in the message take the values in order. A
                    // placeholder beyond the array length throws FormatException.
                    return string.Format(dicMessage[strKey].ToString(), strReplaceParams)
                            + "\r\n"
                            + string.Format(ShowResponseCode, strResponseCode);
                }
            }
            else
            {
                // 「上記以外」エラーコード
                strKey = "/";
                try
                {
                    // Any unknown key uses the "/" entry's text unformatted, even when replacement
                    // values were passed. If no "/" entry was loaded, the indexer throws
                    // KeyNotFoundException and the fixed English text is used instead.
                    return dicMessage[strKey].ToString()
                            + "\r\n"
                            + string.Format(ShowResponseCode, strResponseCode);
                }
                catch (System.Collections.Generic.KeyNotFoundException)
                {
                    // 「上記以外」テーブルを掘っていない場合
                    return "Unknown response.\r\n"
                            + string.Format(ShowResponseCode, strResponseCode);
                }
            }
        }


        /// <summary>
        /// エラーメッセージ情報
        /// </summary>
        public class ResponseMessageData
        {
            /// <summary>
            /// APIのURL
            /// </summary>
            public string ApiURL { get; set; }
            /// <summary>
            /// エラーコード
            /// </summary>
            public string ResponseCode { get; set; }
            /// <summary>
            /// エラー詳細
            /// </summary>
            public string JPMessage { get; set; }
            /// <summary>
            /// エラー詳細
            /// </summary>
            public string Message { get; set; }
            /// <summary>
            /// エラーレベル
            /// </summary>
            public ErrorLevel ErrorLevel { get; set; }

            /// <summary>
            /// 文字列に変換
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Only a UI culture equal to ja-JP, the specific culture created from "ja", gets
                // JPMessage; all others get Message.
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(
                    CultureInfo.CreateSpecificCulture(@"ja")))
                {
                    return this.JPMessage;
                }
                else
                {
                    return this.Message;
                }
            }
        }
    }

}
