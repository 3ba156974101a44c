using System;
using System.IO;
using System.Text;

namespace RalneRia {
	/// <summary>
	/// A remote-console packet: a 4-byte type, a 4-byte total size, then the fields that the
	/// subclass writes in OnWrite and reads back in the same order in OnRead. Strings are a 4-byte
	/// byte count and UTF-8 bytes. Write fills _byteArrayBuffer and packetSize; CopyFrom takes the
	/// bytes of one received packet, and Read parses them.
	/// </summary>
	internal abstract class AbstractPacket {
		public enum Type {
			LOG,
			SYSTEM_LOG,
			COMMAND,
			REGIST_COMMAND,
			SYSTEM_INFO,
			PROFILE_INFO,
			PREFERENCES,
			PAUSE,
		}

		const int HEADER_SIZE = 8;

		public byte[] _byteArrayBuffer = new byte[0];
		public int packetSize { get; private set; }

		BinaryWriter _writer;
		BinaryReader _reader;

		public abstract Type type { get; }
		protected abstract void OnWrite();
		protected abstract void OnRead();

		public void Write() {
			var stream = new MemoryStream();
			_writer = new BinaryWriter( stream );
			_writer.Write( (int)type );
			_writer.Write( 0 );
			OnWrite();
			packetSize = (int)stream.Length;
			_writer.Seek( 4, SeekOrigin.Begin );
			_writer.Write( packetSize );
			_byteArrayBuffer = stream.ToArray();
			_writer = null;
		}

		/// <summary>
		/// The buffer may be longer than the packet (a socket's receive buffer): the size in the
		/// header says how much belongs to it.
		/// </summary>
		public void CopyFrom( byte[] byteArray_ ) {
			packetSize = BitConverter.ToInt32( byteArray_, 4 );
			_byteArrayBuffer = new byte[packetSize];
			Array.Copy( byteArray_, _byteArrayBuffer, packetSize );
		}

		public void Read() {
			_reader = new BinaryReader( new MemoryStream( _byteArrayBuffer, HEADER_SIZE, packetSize - HEADER_SIZE ) );
			OnRead();
			_reader = null;
		}

		protected void _WriteBool( bool value_ ) { _writer.Write( value_ ); }
		protected void _WriteFloat( float value_ ) { _writer.Write( value_ ); }
		protected void _WriteInt32( int value_ ) { _writer.Write( value_ ); }
		protected void _WriteUInt32( uint value_ ) { _writer.Write( value_ ); }
		protected void _WriteString( string value_ ) {
			byte[] bytes = Encoding.UTF8.GetBytes( value_ ?? string.Empty );
			_writer.Write( bytes.Length );
			_writer.Write( bytes );
		}

		protected bool _ReadBool() { return _reader.ReadBoolean(); }
		protected float _ReadFloat() { return _reader.ReadSingle(); }
		protected int _ReadInt32() { return _reader.ReadInt32(); }
		protected uint _ReadUInt32() { return _reader.ReadUInt32(); }
		protected string _ReadString() { return Encoding.UTF8.GetString( _reader.ReadBytes( _reader.ReadInt32() ) ); }
	}
}
