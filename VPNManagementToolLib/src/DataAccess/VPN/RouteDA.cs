/*
 * Manages IPv4 routes by running the route command with print, add and delete arguments, and finds
 * the interface number those commands need. The *Execute methods only format arguments and return
 * the exit code and output. GetNicIFNumber reads the interface number from route print output,
 * while GetNicIFNumberByAPI reads it from the .NET network interface list. AddRoute and
 * DeleteRoute turn a non-zero exit code into RouteException. AddRouteRetry repeats AddRoute using
 * the retry count and interval held in the VPN access info.
 */
using System;
using System.Linq;
using System.Net.NetworkInformation;
using System.Text;
using System.Threading;
using VPNManagementToolLib.DataModel.VPN;
using VPNManagementToolLib.Util;

namespace VPNManagementToolLib.DataAccess.VPN
{
	/// <summary>
	/// Routeコマンドのデータアクセス処理クラス
	/// </summary>
	internal class RouteDA : DataAccessBase
	{
		/// <summary>
		/// デフォルトコンストラクタ
		/// </summary>
		/// <param name="vpnAccessInfo">VPN接続情報</param>
		public RouteDA(clsVpnAccessInfo vpnAccessInfo) : base(vpnAccessInfo)
		{
		}
		
		/// <summary>
		/// Routeコマンド実行(print)
		/// </summary>
		/// <param name="Output">標準出力</param>
		/// <returns>終了コード</returns>
		public int RoutePrintExecute(out string Output)
		{
			string strArguments = string.Format("print");
			string strOutput, strError;
			int ExitCode = this.RouteExecute(strArguments, out strOutput, out strError);
			Output =strOutput;
			return ExitCode;
		}
		
		/// <summary>
		/// Routeコマンド実行(add)
		/// </summary>
		/// <param name="RouteInfo">ルーティング情報</param>
		/// <param name="Output">標準出力</param>
		/// <param name="Error">標準エラー出力</param>
		/// <returns>終了コード</returns>
		public int RouteAddExecute(clsVpnConnectInfo.clsRouteInfo RouteInfo, out string Output, out string Error)
		{
			// Example: destination D, netmask M, gateway G and interface 12 give "add D MASK M G
			// IF 12".
			string strArguments = string.Format("add {0} MASK {1} {2} IF {3}", 
				RouteInfo.GetNetworkDestination(), RouteInfo.Netmask, RouteInfo.Gateway, RouteInfo.NicIFNumber);
			string strOutput, strError;
			int ExitCode = this.RouteExecute(strArguments, out strOutput, out strError);
			Output =strOutput;
			Error = strError;
			return ExitCode;
		}
		
		/// <summary>
		/// Routeコマンド実行(delete)
		/// </summary>
		/// <param name="RouteInfo">ルーティング情報</param>
		/// <param name="Output">標準出力</param>
		/// <returns>終了コード</returns>
		public int RouteDeleteExecute(clsVpnConnectInfo.clsRouteInfo RouteInfo, out string Output)
		{
			// Unlike add, no gateway is given; the route is identified by destination, mask and
			// interface.
			string strArguments = string.Format("delete {0} MASK {1} IF {2}", 
				RouteInfo.GetNetworkDestination(), RouteInfo.Netmask, RouteInfo.NicIFNumber);
			string strOutput, strError;
			int ExitCode = this.RouteExecute(strArguments, out strOutput, out strError);
			Output =strOutput;
			return ExitCode;
		}
		
		/// <summary>
		/// 仮想ネットワークアダプタのインストール済み情報取得
		/// </summary>
		/// <param name="MACAddress">仮想ネットワークアダプタのMACアドレス</param>
		/// <returns>仮想ネットワークアダプタインターフェース番号</returns>
		/// <remarks>Windows標準のRoute.exeでの処理を使用する版</remarks>
		public int GetNicIFNumber(string MACAddress)
		{
			string strOutput;
			int ExitCode;
			int NicIFNumber = -1;
			
			ExitCode = this.RoutePrintExecute(out strOutput);
			if (ExitCode != 0)
			{
				throw new RouteException(string.Format("[RoutePrint]Exit code is invalid.(ExitCode={0},Output={1})", ExitCode, strOutput));
			}
			// The MAC is rewritten into the spaced lower-case form used in route print's interface
			// list, so "AA-BB-CC-DD-EE-FF" becomes "aa bb cc dd ee ff". The text before the first
			// dot of the line found, such as "12" in "12...aa bb cc dd ee ff ......", is taken as
			// the interface number.
			string[] arrayLines = Common.GetLineSearchString(strOutput, MACAddress.Replace("-", " ").Replace(":", " ").ToLower()).Split('.');
			// If that leading text is not an integer, RouteException is thrown with the full route
			// print output.
			if ((arrayLines.Length== 0) ||
				(!int.TryParse(arrayLines[0].Trim(), out NicIFNumber)))
			{
				throw new RouteException(string.Format("[RoutePrint]It was not possible to get the NicIFNumber.(MACAddress={0},Output={1})", MACAddress, strOutput));
			}
			return NicIFNumber;
		}
		/// <summary>
		/// Gets the same interface number from the system's network interface list instead of route
		/// print. It matches adapters by physical address and returns the IPv4 interface index.
		/// </summary>
		public int GetNicIFNumberByAPI(string MACAddress)
		{
			int NicIFNumber = -1;
			NetworkInterface[] NICAry = NetworkInterface.GetAllNetworkInterfaces();
			PhysicalAddress pAddress = null;
			StringBuilder debugOutNICAry = new StringBuilder();
			try
			{
				pAddress = PhysicalAddress.Parse(MACAddress);
			}
			catch (FormatException e)
			{
				throw new RouteException(string.Format("[GetNicIFNumberByAPI]Mac address is invalid.(MACAddress={0})", MACAddress), e);
			}
			if (NICAry != null)
			{
				foreach (NetworkInterface nic in NICAry)
				{
					// Each adapter examined is added to the debug text. That text appears only in
					// the not-found message, and in that case the loop has covered every adapter,
					// so the message lists them all.
					debugOutNICAry.AppendFormat("{0}, MAC = {1}", nic.Description, nic.GetPhysicalAddress().ToString()).Append(Environment.NewLine);
					if (nic.Supports(NetworkInterfaceComponent.IPv4) && nic.GetPhysicalAddress().Equals(pAddress))
					{
						var prop = nic.GetIPProperties().GetIPv4Properties();
						// An adapter without IPv4 properties does not stop the search, so later
						// adapters with the same address are still tried.
						if (prop != null)
						{
							NicIFNumber = prop.Index;
							break;
						}
					}
				}
			}
			if (NicIFNumber < 0)
			{
				throw new RouteException(string.Format("[GetNicIFNumberByAPI]It was not possible to get the NicIFNumber.(MACAddress={0},Output={1})", MACAddress, debugOutNICAry.ToString()));
			}
			return NicIFNumber;
		}
		
		/// <summary>
		/// ルート情報追加
		/// </summary>
		/// <param name="RouteInfo">ルーティング情報</param>
		/// <returns>true=成功/false=失敗(※警告)</returns>
		/// <remarks>
		/// 失敗時の出力のみの場合は、Falseで戻り、警告を返す
		/// </remarks>
		public bool AddRoute(clsVpnConnectInfo.clsRouteInfo RouteInfo)
		{
			string strOutput, strError;
			int ExitCode;
			
			ExitCode = this.RouteAddExecute(RouteInfo, out strOutput, out strError);
			if (ExitCode != 0)
			{
				throw new RouteException(string.Format("[RouteAdd]Exit code is invalid.(ExitCode={0},Output={1})", ExitCode, strOutput));
			}
			// A zero exit code with text on standard error counts as a warning. The method returns
			// false instead of throwing, so the retry loop does not repeat it.
			if ((strError != null) && (strError.Trim().Length > 0))
			{
				// Warning。
				// ADD route ルートの作成に失敗しました。
				return false;
			}
			return true;
		}
		
		/// <summary>
		/// ルート情報削除
		/// </summary>
		/// <param name="RouteInfo">ルート情報</param>
		public void DeleteRoute(clsVpnConnectInfo.clsRouteInfo RouteInfo)
		{
			string strOutput;
			int ExitCode = this.RouteDeleteExecute(RouteInfo, out strOutput);
			if (ExitCode != 0)
			{
				throw new RouteException(string.Format("[RouteDelete]Exit code is invalid.(ExitCode={0},Output={1})", ExitCode, strOutput));
			}
		}
		
		/// <summary>
		/// ルート情報追加(リトライ処理付き)
		/// </summary>
		/// <param name="RouteInfo">ルーティング情報</param>
		/// <returns>true=成功/false=失敗(※警告)</returns>
		/// <remarks>
		/// 失敗時の出力のみの場合は、Falseで戻り、警告を返す
		/// </remarks>
		public bool AddRouteRetry(clsVpnConnectInfo.clsRouteInfo RouteInfo)
		{
			bool bRC = false;
			int RetryCount = _vpnAccessInfo.CommandRetryCount;
			int RetryInterval = _vpnAccessInfo.CommandRetryIntervalMS;
			// The loop makes RetryCount + 1 attempts. Example: with RetryCount 2 and a 500 ms
			// interval, failures on the first two attempts log "(1/2 500ms)" and "(2/2 500ms)" and
			// sleep, and a third failure throws AccountConnectException. A negative count runs no
			// attempt and returns false.
			for (int i = 0; i <= RetryCount; i ++)
			{
				try
				{
					bRC = this.AddRoute(RouteInfo);
					break;
				}
				catch (Exception e)
				{
					if (i >= RetryCount)
					{
						throw new AccountConnectException(string.Format("[Connect]Routing failed.(RetryCount={0},RetryInterval={1})", RetryCount, RetryInterval), e);
					}
					else
					{
						HandleLog4Net.WriteWarn(string.Format("[WARNING]RouteDA.AddRoute Retry.({0}/{1} {2}ms)", (i + 1), RetryCount, RetryInterval), e);
						// An exception from the sleep is ignored, so the next attempt still runs.
						try
						{
							Thread.Sleep(RetryInterval);
						}
						catch
						{
						}
					}
				}
			}
			return bRC;
		}
	}
}
