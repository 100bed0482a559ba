/*
 * Holds a process-wide lookup from license code to display name, loaded from LicenseTypeInfo.bin.
 * SetLicenseInfoPath must run first: it trims and roots the deploy folder, stores it in the shared
 * static path and calls LoadInfo. LoadInfo clears the dictionary and refills it from the file's
 * "license" elements. GetInfo then answers from that dictionary without touching the file,
 * returning the culture-dependent name from LicenseTypeData.ToString. A later SetLicenseInfoPath
 * call replaces the whole dictionary.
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
    /// ライセンスの付加情報
    /// </summary>
    public static class LicenseTypeInfoDA
    {
        /// <summary>ライセンスの付加情報ファイル名フォーマット</summary>
        private const string FILE_PATH_FORMAT = @"{0}\LicenseTypeInfo.bin";
        /// <summary>
        /// Shared by every caller. It stays null until SetLicenseInfoPath runs.
        /// </summary>
        private static string _deployPath = null;


        /// <summary>
        /// ライセンスファイル読み込み
        /// </summary>
        /// <param name="appPath">アプリケーションパス</param>
        /// <param name="strFilePath">デプロイフォルダのパス</param>
        public static void SetLicenseInfoPath(string appPath, string strFilePath)
        {
            _deployPath = strFilePath;
            // One trailing backslash is dropped so the format string does not produce a doubled
            // separator.
            if (
                   _deployPath != null
                && _deployPath.Length > 0
                && (_deployPath[_deployPath.Length - 1] == '\\')
               )
            {
                _deployPath = _deployPath.Substring(0, _deployPath.Length - 1);
            }
            // A relative folder is resolved against appPath, e.g. appPath "C:\app" and strFilePath
            // "data\" give "C:\app\data".
            if (!Path.IsPathRooted(_deployPath))
            {
                _deployPath = appPath + "\\" + _deployPath;
            }
            // Loading happens here, on the caller's thread. Nothing in this class reloads the data
            // afterwards.
            LoadInfo();
        }

        /// <summary>
        /// 辞書型リスト
        /// </summary>
        private static Dictionary<string, LicenseTypeData> dicInfo = new Dictionary<string, LicenseTypeData>();


        /// <summary>
        /// 指定のライセンスコードに付加情報があるか確認し、あれば返す
        /// </summary>
        /// <param name="strLicenseCode">対象となるライセンスコードを指定</param>
        /// <returns>付加情報</returns>
        public static string GetInfo(string strLicenseCode)
        {
            //指定のライセンスコードの付加情報が格納されているか確認
            if (dicInfo.ContainsKey(strLicenseCode))
            {
                // Returns JPName or Name depending on the UI culture. The result can be null if
                // that attribute was missing in the file.
                return dicInfo[strLicenseCode].ToString();
            }
            // Also returned before SetLicenseInfoPath has run, since the dictionary starts empty.
            // strLicenseCode must not be null, because Dictionary.ContainsKey throws
            // ArgumentNullException for a null key.
            return string.Empty;
        }

        /// <summary>
        /// ライセンス情報を読込
        /// </summary>
        private static void LoadInfo()
        {
            //パス整形
            string strPath = string.Format(FILE_PATH_FORMAT, _deployPath);

            // The dictionary is cleared before the try block. If the file is missing or reading
            // fails, GetInfo therefore sees an empty or partly filled dictionary.
            XmlTextReader reader = null;
            //格納リストをリセット
            dicInfo.Clear();
            try
            {
                // A missing file leaves the dictionary empty without any exception.
                if (File.Exists(strPath))
                {
                    // File bytes go through Common.AesDecryptFromBytesToBytes with Common.ai and
                    // Common.ak before being parsed as XML. The resolver is disabled so no
                    // external DTD or entity is fetched.
                    MemoryStream ms = new MemoryStream(Common.AesDecryptFromBytesToBytes(File.ReadAllBytes(strPath), Common.ai, Common.ak));
                    reader = new XmlTextReader(ms);
                    reader.XmlResolver = null;

                    while (reader.Read())
                    {
                        // Only nodes named "license" are used. Code, name and jpname come from
                        // their attributes.
                        if (reader.Name != "license")
                        {
                            continue;
                        }

                        LicenseTypeData newitem = new LicenseTypeData();
                        //ライセンスコード・ライセンス付加情報を変数に格納
                        newitem.LicenseCode = reader.GetAttribute("code");
                        newitem.Name = reader.GetAttribute("name");
                        newitem.JPName = reader.GetAttribute("jpname");
                        // When a code appears more than once, the first entry read is kept and
                        // later ones are skipped.
                        if (!dicInfo.ContainsKey(newitem.LicenseCode))
                        {
                            dicInfo.Add(newitem.LicenseCode, newitem);
                        }
                    }
                }
            }
            catch { }
            finally
            {
                // The empty catch above swallows exceptions, and the reader is closed either way.
                if (reader != null)
                {
                    reader.Close();
                }
            }
        }

        /// <summary>
        /// ライセンスコード情報
        /// </summary>
        public class LicenseTypeData
        {
            /// <summary>
            /// ライセンスコード
            /// </summary>
            public string LicenseCode { get; set; }
            /// <summary>
            /// ライセンス日本語名
            /// </summary>
            public string JPName { get; set; }
            /// <summary>
            /// ライセンス名称
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 文字列に変換
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // Only a UI culture equal to ja-JP, the specific culture created from "ja", gets
                // JPName; all others get Name.
                if (System.Threading.Thread.CurrentThread.CurrentUICulture.Equals(
                    CultureInfo.CreateSpecificCulture(@"ja")))
                {
                    return this.JPName;
                }
                else
                {
                    return this.Name;
                }
            }
        }
    }

}
