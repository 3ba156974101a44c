using System;
using System.Collections.Concurrent;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;

/// <summary>
/// Plays the game server's side for a test on 127.0.0.1, with the game's own framing: a 32-bit
/// header (service in the top byte, the length of what follows in the low 24 bits), a 2-byte
/// protocol id, then the fields, written with the game's COut and read with its CIn.
/// </summary>
public sealed class ServerSide : IDisposable
{
	readonly TcpListener _listener;
	// Every connection the game opens (the patch's, the login's ...); their frames come in one queue.
	readonly BlockingCollection<(TcpClient client, byte service, ushort protocol, CIn fields)> _frames = new BlockingCollection<(TcpClient, byte, ushort, CIn)>();
	readonly ConcurrentQueue<TcpClient> _clients = new ConcurrentQueue<TcpClient>();
	volatile TcpClient _newest;
	TcpClient _asking;

	public ServerSide(int port = 0)
	{
		_listener = new TcpListener(IPAddress.Loopback, port);
		_listener.Start();
		// Threads of their own, not the pool's: the game's own work (WWW, sockets) runs on the pool.
		Background(() =>
		{
			while (true)
			{
				TcpClient client;
				try
				{
					client = _listener.AcceptTcpClient();
				}
				catch (Exception)
				{
					return;
				}
				_clients.Enqueue(client);
				_newest = client;
				Background(() => Receive(client));
			}
		});
	}

	static void Background(ThreadStart run)
	{
		new Thread(run) { IsBackground = true }.Start();
	}

	void Receive(TcpClient client)
	{
		try
		{
			var reader = new BinaryReader(client.GetStream());
			while (true)
			{
				int header = reader.ReadInt32();
				byte[] body = reader.ReadBytes(header & 0x00ffffff);
				var kIn = new CIn(body);
				kIn.Pop(out ushort protocol);
				_frames.Add((client, (byte)(header >> 24), protocol, kIn));
			}
		}
		catch (Exception)
		{
			// The game closed this connection.
		}
	}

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

	/// <summary>The next frame the game sent on any connection: its service, protocol id and fields; replies go back on that connection.</summary>
	public (byte service, ushort protocol, CIn fields) Read()
	{
		if (!_frames.TryTake(out var frame, 10000))
			throw new TimeoutException("the game sent nothing");
		_asking = frame.client;
		return (frame.service, frame.protocol, frame.fields);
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

	/// <summary>A reply on the connection of the last frame read, else on the newest connection.</summary>
	public void Send(byte service, ushort protocol, Action<COut> fields)
	{
		Write(Frame(service, protocol, fields));
	}

	/// <summary>Bytes as they are, on the connection a reply goes to.</summary>
	public void Write(byte[] bytes)
	{
		TcpClient client = _asking;
		if (client == null)
		{
			TestRun.Until(() => _newest != null);
			client = _newest;
		}
		client.GetStream().Write(bytes, 0, bytes.Length);
	}

	/// <summary>Closes the connection a reply would go to, as a server that drops the game does.</summary>
	public void Drop()
	{
		(_asking ?? _newest).Close();
		_asking = null;
		_newest = null;
	}

	/// <summary>A reply of the cache service, which answers most requests.</summary>
	public void Send(ushort protocol, Action<COut> fields)
	{
		Send(Defines.E_SERVICE.CACHE, protocol, fields);
	}

	public void Dispose()
	{
		_listener.Stop();
		foreach (TcpClient client in _clients)
			client.Close();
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
