/*
 * Finds the name and MAC address of a virtual network adapter by running the NicList command in
 * CSV mode against the local client. Execute builds the argument string and returns the exit code
 * and output without checking them. GetNicInfo requires exit code 0 and cuts the CSV table out of
 * the output. It then picks the enabled adapter whose name equals the configured vlanAdapterName,
 * or else the first enabled one. It throws NicListException unless both the name and the MAC are
 * non-empty.
 */
using System;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.VPN
{
	/// <summary>
	/// NicListコマンドのデータアクセス処理クラス
	/// </summary>
	internal class NicListDA : DataAccessBase
	{
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		/// <param name="vpnAccessInfo">VPN接続情報</param>
		public NicListDA(clsVpnAccessInfo vpnAccessInfo) : base(vpnAccessInfo)
		{
		}
		
		/// <summary>
		/// NicListコマンド実行
		/// </summary>
		/// <param name="Output">標準出力</param>
		/// <returns>終了コード</returns>
		public int Execute(out string Output)
		{
			string strPassword;
			string strArguments;
			string strOutput;
			// A null or empty password adds no /PASSWORD option. With password p the arguments
			// become "/CSV /CLIENT localhost /PASSWORD:p /cmd NicList".
			if ((this._vpnAccessInfo.vpnclientConnectionPassword != null) &&
				(this._vpnAccessInfo.vpnclientConnectionPassword.Length > 0))
			{
				// パスワード指定
				strPassword = string.Format(" /PASSWORD:{0}", this._vpnAccessInfo.vpnclientConnectionPassword);
			}
			else
			{
				// パスワード未指定
				strPassword = "";
			}
			strArguments = string.Format("/CSV /CLIENT localhost{0} /cmd NicList", strPassword);
			int ExitCode = VpnCmdExecute(strArguments, out strOutput);
			Output = strOutput;
			return ExitCode;
		}
		
		/// <summary>
		/// 仮想ネットワークアダプタのインストール済み情報取得
		/// </summary>
		/// <param name="NicName">仮想ネットワークアダプタ(NIC)名</param>
		/// <param name="MACAddress">仮想ネットワークアダプタMACアドレス</param>
		public void GetNicInfo(out string NicName, out string MACAddress)
		{
			NicName = null;
			MACAddress = null;
			
			string strOutput;
			int ExitCode = this.Execute(out strOutput);
			if (ExitCode != 0)
			{
				throw new NicListException(string.Format("[NicList]Exit code is invalid.(ExitCode={0},Output={1})", ExitCode, strOutput));
			}
			
			// The pattern is greedy, so it spans from the first blank line to the last one.
			// Removing the blank-line markers then leaves the CSV table without the text before
			// and after it.
			string strOutput2 = Common.ReplaceStringByRegex(Common.GetStringByRegex(strOutput, @"\r\n\r\n[\w\W]*\r\n\r\n"), "\r\n\r\n", "");
			if ((strOutput2 != null) && (strOutput2.Length > 0))
			{
				bool bSkipHeader = false;
				using (var parser = new TextFieldParser(new StringReader(strOutput2)))
				{
					parser.TextFieldType = FieldType.Delimited;
					parser.SetDelimiters(",");
					
					// 指定名のNICが見つからなかった場合に備えて、最初に見つかった有効なNICの情報を保持する
					string cachedName = null;
					string cachedMacAddress = null;
					while (parser.EndOfData == false)
					{
						var fields = parser.ReadFields();
						
						if (bSkipHeader == false)
						{
							// ヘッダ行
							bSkipHeader = true;
							continue;
						}
						
						// Only rows with at least three fields whose second field is exactly
						// "Enabled" count, and the first such row is kept as a fallback. Example:
						// with rows A Disabled, B Enabled and C Enabled, where C is the configured
						// name, C is chosen; if no row has the configured name, B is used.
						if ((fields != null) && (3 <= fields.Length) && (fields[1].Equals("Enabled")))
						{
							if (cachedName == null)
							{
								cachedName = fields[0];
							}
							if (cachedMacAddress == null)
							{
								cachedMacAddress = fields[2];
							}
							
							if (fields[0].Equals(this._vpnAccessInfo.vlanAdapterName))
							{
								NicName = fields[0];
								MACAddress = fields[2];
								break;
							}
						}
					}
					
					if ((NicName == null) || (NicName.Length <= 0) ||
						(MACAddress == null) || (MACAddress.Length <= 0))
					{
						NicName = cachedName;
						MACAddress = cachedMacAddress;
					}
				}
				
				
			}
			// This is also reached when the table was empty or had no enabled row. Both values
			// must be non-empty or the call throws.
			if ((NicName == null) || (NicName.Length <= 0) ||
					(MACAddress == null) || (MACAddress.Length <= 0))
			{
				throw new NicListException(string.Format("[NicList]It was not possible to get the NicName and MACAddress.(NicName={0},MACAddress={1},Output={2})", NicName, MACAddress, strOutput));
			}
		}
	}
}
