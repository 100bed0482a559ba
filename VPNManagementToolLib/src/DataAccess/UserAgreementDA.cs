/*
 * Reads and writes per-culture agreement text. The text is stored as UserAgreement.<culture>.bin
 * in a deploy folder, with UserAgreement.bin as the culture-neutral fallback. LoadFile passes the
 * file bytes to Common.AesDecryptFromBytes, and SaveFile writes the text through
 * Common.AesEncryptToBytes; both pass Common.ai and Common.ak. Both methods swallow exceptions.
 */
using VPNManagementToolLib.Util;
using System.Threading;
using System.IO;

namespace VPNManagementToolLib.DataAccess
{
    /// <summary>
    /// 利用規約の情報
    /// </summary>
    public class UserAgreementDA
    {
        /// <summary>利用規約格納ファイル名フォーマット</summary>
        private const string FILE_PATH_FORMAT = @"{0}\UserAgreement.{1}.bin";
        /// <summary>規定の言語が対応しているファイルがない場合にデフォルトとして使用する</summary>
        private const string FILE_PATH_DEFAULT = @"{0}\UserAgreement.bin";

        private string _deployPath;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="deployPath">デプロイフォルダのパス</param>
        public UserAgreementDA(string deployPath)
        {
            _deployPath = deployPath;
            // Only one trailing backslash is dropped so the formats add exactly one separator.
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
        /// ファイルを読み込む
        /// </summary>
        /// <returns></returns>
        public string LoadFile()
        {
            string result = null;
            try
            {
                // With UI culture ja-JP this is "C:\deploy\UserAgreement.ja-JP.bin". Only the
                // exact culture name is tried, not a parent such as "ja".
                string path = string.Format(FILE_PATH_FORMAT, _deployPath, Thread.CurrentThread.CurrentUICulture.Name);
                if (!File.Exists(path))
                {
                    path = string.Format(FILE_PATH_DEFAULT, _deployPath);
                    if (!File.Exists(path))
                    {
                        // Neither file exists, so LoadFile returns null.
                        path = null;
                    }
                }
                if (path != null)
                {
                    // Read or transform failures are swallowed below, so null also means an
                    // unreadable file.
                    result = Common.AesDecryptFromBytes(File.ReadAllBytes(path), Common.ai, Common.ak);
                }
            }
            catch { }
            return result;
        }

        /// <summary>
        /// ファイルを保存する
        /// </summary>
        /// <returns></returns>
        public void SaveFile(string culture, string text)
        {
            try
            {
                string path;
                // A null culture writes the fallback file that LoadFile uses when no
                // culture-specific file exists.
                if (culture != null)
                {
                    path = string.Format(FILE_PATH_FORMAT, _deployPath, culture);
                }
                else
                {
                    path = string.Format(FILE_PATH_DEFAULT, _deployPath);
                }
                // Overwrites any existing file. Failures, such as a missing folder, are swallowed
                // and the caller gets no signal.
                File.WriteAllBytes(path, Common.AesEncryptToBytes(text, Common.ai, Common.ak));
            }
            catch { }
        }

    }
}
