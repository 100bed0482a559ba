/*
 * Loads the country list from CountryCode.bin in a deploy folder and returns it as CountryCodeData
 * items. The constructor normalizes the folder path. getList reads the whole file, passes the
 * bytes through Common.AesDecryptFromBytesToBytes and parses the result as XML. Each "country"
 * element's code, name and jpname attributes become one item. Nothing is cached, so every getList
 * call reads the file again, and CountryCodeData.ToString chooses the Japanese or the other name
 * from the current thread's UI culture.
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
    /// 国コードリスト読み込みクラス
    /// </summary>
    public class CountryCodeDA
    {
        /// <summary>国コード一覧格納ファイル名フォーマット</summary>
        private const string FILE_PATH_FORMAT = @"{0}\CountryCode.bin";

        /// <summary>
        /// Deploy folder without a trailing backslash. If it is null, the formatted path becomes
        /// "\CountryCode.bin", because string.Format writes a null argument as nothing.
        /// </summary>
        private string _deployPath;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="deployPath">デプロイフォルダのパス</param>
        public CountryCodeDA(string deployPath)
        {
            _deployPath = deployPath;
            // Only one trailing backslash is removed, e.g. "C:\deploy\" becomes "C:\deploy". The
            // length check keeps an empty string from being indexed at -1.
            if (
                   _deployPath != null
                && _deployPath.Length > 0
                && (_deployPath[_deployPath.Length - 1] == '\\')
               )
            {
                _deployPath = _deployPath.Substring(0, _deployPath.Length - 1);
            }
        }

        /// <summary>
        /// CountryCodeファイルからCountryCode情報を読み込み一覧として取得する
        /// </summary>
        public List<CountryCodeData> getList()
        {
            List<CountryCodeData> ret = new List<CountryCodeData>();

            // With _deployPath "C:\deploy" this yields "C:\deploy\CountryCode.bin".
            string strPath = string.Format(FILE_PATH_FORMAT, _deployPath);

            XmlTextReader reader = null;

            try
            {
                // A missing file is not an error: the method returns an empty list.
                if (File.Exists(strPath))
                {
                    // The file is read whole and transformed in memory, and the resulting bytes
                    // are parsed as XML. Common.ai and Common.ak are passed as given.
                    MemoryStream ms = new MemoryStream(Common.AesDecryptFromBytesToBytes(File.ReadAllBytes(strPath), Common.ai, Common.ak));
                    reader = new XmlTextReader(ms);
                    // With XmlResolver set to null, the reader does not fetch external DTDs or
                    // entities named in the document.
                    reader.XmlResolver = null;

                    // Every node is visited and only those named "country" produce entries. An
                    // absent attribute leaves its property null.
                    while (reader.Read())
                    {
                        if (reader.Name != "country")
                        {
                            continue;
                        }
                        CountryCodeData newone = new CountryCodeData();
                        newone.CountryCode = reader.GetAttribute("code");
                        newone.Name = reader.GetAttribute("name");
                        newone.JPName = reader.GetAttribute("jpname");
                        ret.Add(newone);
                    }
                }
            }
            catch { }
            finally
            {
                // The empty catch swallows any exception thrown while reading, so the caller
                // receives the entries added before the failure. The reader is closed either way.
                if (reader != null)
                {
                    reader.Close();
                }
            }
            // Never null, but may be empty.
            return ret;
        }

        /// <summary>
        /// CountryCode情報
        /// </summary>
        public class CountryCodeData
        {
            /// <summary>
            /// CountryCode
            /// </summary>
            public string CountryCode { get; set; }
            /// <summary>
            /// CountryCode日本語名
            /// </summary>
            public string JPName { get; set; }
            /// <summary>
            /// CountryCode名称
            /// </summary>
            public string Name { get; set; }
            /// <summary>
            /// 文字列に変換
            /// </summary>
            /// <returns></returns>
            public override string ToString()
            {
                // CreateSpecificCulture("ja") yields ja-JP, so only a UI culture equal to ja-JP
                // returns JPName. Every other culture, including neutral "ja", returns Name.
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
