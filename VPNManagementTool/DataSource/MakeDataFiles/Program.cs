using System;
using System.IO;
using System.Text;
using VPNManagementToolLib;
using VPNManagementToolLib.Util;

namespace MakeDataFiles
{
    /// <summary>
    /// Encrypts the readable data sources into the .bin files read by ResponseMessageDA,
    /// LicenseTypeInfoDA, CountryCodeDA and UserAgreementDA (AES with Common.ai / Common.ak, the
    /// same keys the library sets up at start), and prints the default value of the
    /// VpnClientConnectPassword setting (an empty password encrypted with Common.pv / Common.pk).
    /// Usage: MakeDataFiles.exe &lt;source folder&gt; &lt;output folder&gt;
    /// </summary>
    class Program
    {
        static int Main(string[] args)
        {
            if (args.Length != 2)
            {
                Console.Error.WriteLine("usage: MakeDataFiles <source folder> <output folder>");
                return 1;
            }

            VPNManagementToolLibrary.InitializeFirst();
            VPNManagementToolLibrary.InitializeSecond();

            string src = args[0];
            string dst = args[1];
            Directory.CreateDirectory(dst);

            Write(src, "ResponseMessage.xml", dst, "ResponseMessage.bin");
            Write(src, "LicenseTypeInfo.xml", dst, "LicenseTypeInfo.bin");
            Write(src, "CountryCode.xml", dst, "CountryCode.bin");
            Write(src, "UserAgreement.txt", dst, "UserAgreement.bin");

            Console.WriteLine("VpnClientConnectPassword (empty password): " + Common.AesEncrypt("", Common.pv, Common.pk));
            return 0;
        }

        static void Write(string srcDir, string srcName, string dstDir, string dstName)
        {
            string text = File.ReadAllText(Path.Combine(srcDir, srcName), Encoding.UTF8);
            File.WriteAllBytes(Path.Combine(dstDir, dstName), Common.AesEncryptToBytes(text, Common.ai, Common.ak));
            Console.WriteLine(dstName);
        }
    }
}
