/*
 * Checks library rules that need no server: the keys the two initialisers set, AES round trips and
 * key mismatches, the encrypted save of clsVpnConnectInfo, the string helpers used on vpncmd and
 * route output, and ResponseMessageDA lookups. Each test gets its own temp folder, created in the
 * constructor after the initialisers run and deleted with its contents in Dispose. The message
 * test changes static state, namely the UI culture, ShowResponseCode and the message path, and
 * puts the culture and path back in a finally block.
 */
using System;
using System.Globalization;
using System.IO;
using System.Security.Cryptography;
using System.Threading;
using VPNManagementToolLib;
using VPNManagementToolLib.DataAccess;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;
using Xunit;

namespace VPNManagementTool.Tests
{
    /// <summary>Rules the jobs rest on that need no server: keys, encrypted files, vpncmd output helpers, messages.</summary>
    public class LibraryRulesTests : IDisposable
    {
        /// <summary>
        /// A GUID name keeps each test instance's folder apart from any other.
        /// </summary>
        private readonly string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));

        public LibraryRulesTests()
        {
            VPNManagementToolLibrary.InitializeFirst();
            VPNManagementToolLibrary.InitializeSecond();
            Directory.CreateDirectory(dir);
        }

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        [Fact]
        public void InitialisedKeysRoundTripAndAnotherKeyFails()
        {
            // Keys taken before a second round of initialisation must equal the keys after it, so
            // calling the initialisers again leaves them unchanged.
            string pv = Common.pv, pk = Common.pk, ai = Common.ai, ak = Common.ak;
            VPNManagementToolLibrary.InitializeFirst();
            VPNManagementToolLibrary.InitializeSecond();
            Assert.Equal(new[] { pv, pk, ai, ak }, new[] { Common.pv, Common.pk, Common.ai, Common.ak });

            // The saved client password is base64 AES(pv, pk); the program decrypts it at startup.
            string password = Common.AesEncrypt("client-pass", Common.pv, Common.pk);
            // A library instance decrypts what Common.AesEncrypt made with pv and pk, the same
            // decryption Boot applies to the saved setting.
            Assert.Equal("client-pass", new VPNManagementToolLibrary(false).DecryptVpnClientConnectPassword(password));
            // ThrowsAny accepts CryptographicException or any subclass of it.
            Assert.ThrowsAny<CryptographicException>(() => Common.AesDecrypt(password, Common.ai, Common.ak));

            // Data files are raw AES(ai, ak).
            byte[] data = Common.AesEncryptToBytes("<license code=\"1\" />", Common.ai, Common.ak);
            Assert.Equal("<license code=\"1\" />", Common.AesDecryptFromBytes(data, Common.ai, Common.ak));
            Assert.ThrowsAny<CryptographicException>(() => Common.AesDecryptFromBytes(data, Common.pv, Common.pk));
        }

        [Fact]
        public void VpnConnectInfoRoundTripsThroughTheEncryptedFile()
        {
            var info = new clsVpnConnectInfo { SubDomainId = "HeadOffice", UserId = "manager", NicName = "VPN", MACAddress = "02-FC-00-00-00-01" };
            info.RouteInfoList.Add(new clsVpnConnectInfo.clsRouteInfo { IsAddRoute = true, Destination = "192.168.10.0", Netmask = "255.255.255.0", Gateway = "10.1.0.11", NicIFNumber = 4 });
            string path = Path.Combine(dir, clsVpnConnectInfo.FILE_NAME);
            Common.XmlSerializeWithAesEncrypt(path, info, typeof(clsVpnConnectInfo), Common.ai, Common.ak);

            var read = (clsVpnConnectInfo)Common.XmlDeserializeWithAesDecrypt(path, typeof(clsVpnConnectInfo), Common.ai, Common.ak);
            Assert.Equal("HeadOffice", read.SubDomainId);
            // ProxyInfo was never set, and the round trip keeps it null rather than producing an
            // empty object.
            Assert.Null(read.ProxyInfo);
            var route = Assert.Single(read.RouteInfoList);
            Assert.True(route.IsAddRoute);
            Assert.Equal("10.1.0.11", route.Gateway);
            Assert.Equal(4, route.NicIFNumber);

            // Another key reads as "no saved connection".
            Assert.Null(Common.XmlDeserializeWithAesDecrypt(path, typeof(clsVpnConnectInfo), Common.pv, Common.pk));

            // A save that cannot be written (a folder stands at the path) fails to its caller.
            Assert.ThrowsAny<Exception>(() => Common.XmlSerializeWithAesEncrypt(dir, info, typeof(clsVpnConnectInfo), Common.ai, Common.ak));
        }

        [Fact]
        public void VpncmdOutputHelpersCutTheTableAndFindLines()
        {
            // NicListDA and AccountStatusGetDA keep the block between the first and the last blank line.
            string output = "Connected to VPN Client \"localhost\".\r\n\r\nItem,Value\r\nSession Status,Connection Completed\r\n\r\n";
            // Worked case: the greedy [\w\W]* runs from the first blank line to the last, which
            // gives \r\n\r\nItem,Value...Completed\r\n\r\n; the replace then strips both
            // delimiters, leaving the two CSV lines.
            string block = Common.ReplaceStringByRegex(Common.GetStringByRegex(output, @"\r\n\r\n[\w\W]*\r\n\r\n"), "\r\n\r\n", "");
            Assert.Equal("Item,Value\r\nSession Status,Connection Completed", block);
            // Output without a blank line matches nothing and gives null.
            Assert.Null(Common.GetStringByRegex("Error occurred.\r\n", @"\r\n\r\n[\w\W]*\r\n\r\n"));
            // Null input gives null back, so chaining the replace onto a failed match does not
            // throw.
            Assert.Null(Common.ReplaceStringByRegex(null, "\r\n\r\n", ""));

            // RouteDA.GetNicIFNumber finds the interface line by the MAC written as lowercase bytes.
            string print = "Interface List\r\n 12...5e 12 34 56 78 9a ......VPN Adapter\r\n  1...........Loopback\r\n";
            // Worked case: 5E-12-34-56-78-9A becomes 5e 12 34 56 78 9a, which occurs in the
            // adapter line; the whole line comes back, leading space included.
            Assert.Equal(" 12...5e 12 34 56 78 9a ......VPN Adapter", Common.GetLineSearchString(print, "5E-12-34-56-78-9A".Replace("-", " ").ToLower()));
            Assert.Null(Common.GetLineSearchString(print, "00 00"));
            // The ^ anchors at each line start: the 12... line fails because its 1 is followed by
            // 2, not a dot, so only the loopback line matches.
            Assert.Equal("  1...........Loopback", Common.GetLineSearchStringByRegex(print, @"^\s+1\.+"));
            Assert.Equal("xy", Common.GetStringBetweenTwoStrings("a[xy]b", "[", "]"));
            // The result is null when the end marker is missing, as here, or when nothing follows
            // the start marker, as on the next line.
            Assert.Null(Common.GetStringBetweenTwoStrings("a[xy", "[", "]"));
            Assert.Null(Common.GetStringBetweenTwoStrings("a[", "[", "]"));

            // route add takes the network address: destination AND mask.
            Assert.Equal("192.168.20.0", new clsVpnConnectInfo.clsRouteInfo { Destination = "192.168.20.77", Netmask = "255.255.255.0" }.GetNetworkDestination());
            // With no netmask the result is an empty string, not null.
            Assert.Equal("", new clsVpnConnectInfo.clsRouteInfo { Destination = "192.168.20.77" }.GetNetworkDestination());
        }

        [Fact]
        public void ResponseMessagesAreLookedUpWithWarningsAndFallbacks()
        {
            // The UI culture decides between message and jpmessage, so the caller's culture is
            // saved here for the finally block.
            CultureInfo culture = Thread.CurrentThread.CurrentUICulture;
            string empty = Path.Combine(dir, "empty");
            Directory.CreateDirectory(empty);
            try
            {
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");
                // The format is appended on its own line after each message, with the response
                // code as {0}.
                ResponseMessageDA.ShowResponseCode = "(Code: {0})";
                WriteMessages(dir,
                    "<response url=\"auth/login\" code=\"E0001000\" message=\"Wrong user {0}.\" jpmessage=\"JA {0}\" errorlevel=\"error\" />" +
                    "<response url=\"vpnterm/get\" code=\"E0085060\" message=\"No terminal.\" jpmessage=\"JA\" errorlevel=\"Warning\" />" +
                    "<response url=\"\" code=\"\" message=\"Server error.\" jpmessage=\"JA\" errorlevel=\"error\" />");
                // The message folder is absolute here, so the empty program folder plays no part
                // in the lookup.
                ResponseMessageDA.SetMessagePath(empty, dir);

                Assert.Equal("Wrong user manager.\r\n(Code: E0001000)", ResponseMessageDA.GetMessage("auth/login", "E0001000", "manager"));
                // There is no entry for user/get, so the entry with an empty url and code acts as
                // the catch-all, and the code shown is still the one asked for.
                Assert.Equal("Server error.\r\n(Code: E0001000)", ResponseMessageDA.GetMessage("user/get", "E0001000"));
                // Only the entry whose errorlevel is Warning is listed; the two error entries are
                // not.
                Assert.Equal(new[] { "E0085060" }, ResponseMessageDA.GetWarningCodeList());
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("ja-JP");
                Assert.StartsWith("JA manager\r\n", ResponseMessageDA.GetMessage("auth/login", "E0001000", "manager"));
                Thread.CurrentThread.CurrentUICulture = new CultureInfo("en-US");

                // Relative folders are taken under the program folder; no catch-all gives "Unknown response.".
                Directory.CreateDirectory(Path.Combine(dir, "msg"));
                WriteMessages(Path.Combine(dir, "msg"), "<response url=\"auth/login\" code=\"E0001000\" message=\"Wrong.\" jpmessage=\"JA\" errorlevel=\"error\" />");
                // msg\ is relative, so it resolves to dir\msg.
                ResponseMessageDA.SetMessagePath(dir, "msg\\");
                Assert.Equal("Unknown response.\r\n(Code: E0000001)", ResponseMessageDA.GetMessage("user/get", "E0000001"));
                Assert.Empty(ResponseMessageDA.GetWarningCodeList());
            }
            finally
            {
                Thread.CurrentThread.CurrentUICulture = culture;
                // Points the static message path at a folder with no message file, so later tests
                // do not read this test's files, which Dispose deletes.
                ResponseMessageDA.SetMessagePath(empty, empty);
            }
        }

        private static void WriteMessages(string folder, string responses)
        {
            // The XML is wrapped in a responses root and written as raw AES(ai, ak) bytes, the
            // same format the data files use.
            File.WriteAllBytes(Path.Combine(folder, "ResponseMessage.bin"),
                Common.AesEncryptToBytes("<?xml version=\"1.0\" encoding=\"utf-8\"?><responses>" + responses + "</responses>", Common.ai, Common.ak));
        }
    }
}
