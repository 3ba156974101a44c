/*
 * Holds the default port and connection limit for the console sockets, and finds this host's IPv4
 * address for showing or connecting.
 */
using UnityEngine;
using System.Net;
using System.Net.Sockets;

namespace RalneRia
{
public static class SConsoleNetworkUtil
{
    public const int DEFAULT_PORT = 27889;
	public const int DEFAULT_MAX_CONNECTION = 10;
	

	//////////////////////////////
	public static string GetLocalIPAdress()
	{
		IPHostEntry hostEntry = Dns.GetHostEntry(Dns.GetHostName());
		string endPointAdress = string.Empty;
		
		// The last IPv4 address in the host entry wins; if there is none the result is an empty
		// string.
		for( int i = 0; i < hostEntry.AddressList.Length; i++ )
		{
			if( hostEntry.AddressList[i].AddressFamily == AddressFamily.InterNetwork)
			{
				endPointAdress = hostEntry.AddressList[i].ToString();
			}
		}
		
		return endPointAdress;
	}
}
} //end namespace
