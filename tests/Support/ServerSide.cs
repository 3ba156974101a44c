using System;
using System.IO;
using System.Net;
using System.Net.Sockets;

/// <summary>
/// Plays the game server's side for a test on 127.0.0.1, with the game's own framing: a 32-bit
/// header (service in the top byte, the length of what follows in the low 24 bits), a 2-byte
/// protocol id, then the fields, written with the game's COut and read with its CIn.
/// </summary>
public sealed class ServerSide : IDisposable
{
	readonly TcpListener _listener = new TcpListener(IPAddress.Loopback, 0);
	TcpClient _client;

	public ServerSide() { _listener.Start(); }

	public int Port { get { return ((IPEndPoint)_listener.LocalEndpoint).Port; } }

	/// <summary>A port free on 127.0.0.1 for a server of the test's own.</summary>
	public static int FreePort()
	{
		var listener = new TcpListener(IPAddress.Loopback, 0);
		listener.Start();
		int port = ((IPEndPoint)listener.LocalEndpoint).Port;
		listener.Stop();
		return port;
	}

	NetworkStream Stream
	{
		get
		{
			if (_client == null)
			{
				var accept = _listener.AcceptTcpClientAsync();
				if (!accept.Wait(10000))
					throw new TimeoutException("the game did not connect");
				_client = accept.Result;
				_client.ReceiveTimeout = 10000;
			}
			return _client.GetStream();
		}
	}

	/// <summary>The next frame the game sent: its service, protocol id and fields.</summary>
	public (byte service, ushort protocol, CIn fields) Read()
	{
		var reader = new BinaryReader(Stream);
		int header = reader.ReadInt32();
		byte[] body = reader.ReadBytes(header & 0x00ffffff);
		var kIn = new CIn(body);
		kIn.Pop(out ushort protocol);
		return ((byte)(header >> 24), protocol, kIn);
	}

	/// <summary>Reads frames until one with this protocol id comes, and gives its fields.</summary>
	public CIn ReadUntil(ushort protocol)
	{
		while (true)
		{
			var frame = Read();
			if (frame.protocol == protocol)
				return frame.fields;
		}
	}

	/// <summary>A frame as the game receives it.</summary>
	public static byte[] Frame(byte service, ushort protocol, Action<COut> fields)
	{
		var kOut = new COut();
		kOut.Push(protocol);
		fields?.Invoke(kOut);
		byte[] body = kOut.ToArray();
		var frame = new COut();
		frame.Push((service << 24) | body.Length).Push(body);
		return frame.ToArray();
	}

	/// <summary>Fields written with the game's COut, as the bytes of a reply's block.</summary>
	public static byte[] Bytes(Action<COut> fields)
	{
		var kOut = new COut();
		fields(kOut);
		return kOut.ToArray();
	}

	public void Send(byte service, ushort protocol, Action<COut> fields)
	{
		byte[] frame = Frame(service, protocol, fields);
		Stream.Write(frame, 0, frame.Length);
	}

	/// <summary>A reply of the cache service, which answers most requests.</summary>
	public void Send(ushort protocol, Action<COut> fields)
	{
		Send(Defines.E_SERVICE.CACHE, protocol, fields);
	}

	public void Dispose()
	{
		_client?.Close();
		_listener.Stop();
	}
}

public static class Wire
{
	/// <summary>A block as replies carry one: its length, then its fields.</summary>
	public static COut Block(this COut kOut, Action<COut> fields)
	{
		byte[] bytes = ServerSide.Bytes(fields);
		return kOut.Push(bytes.Length, bytes);
	}
}
