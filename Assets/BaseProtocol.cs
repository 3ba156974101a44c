using UnityEngine;

public class BaseProtocol
{
	/// <summary>
	/// Code page 949 is the Korean code page that string fields are converted with.
	/// </summary>
	public const int CODEPAGE = 949;

	public BaseProtocol()
	{
	}

	public static class ProtocolSize
	{
		/// <summary>
		/// Used as the byte multiplier for string fields; LOGIN_ID and LOGIN_PW are 96 = 32*3.
		/// </summary>
		public const int BASE_STRING_UNIT_SIZE	= 3;
		public const int PROTOCOL_NO_SIZE		= 2;
		public const int LOGIN_ID = 96;
		public const int LOGIN_PW = 96;
		public const int DATADB_AUTHKEY = 108;
	}

	#region Constants
	// Define Packet Constants.
	public static class Constants
	{
		//! Android Library의 OCFEXT_DEF_RECV_PKT_SIZE 값과 동일해야 한다.
		public const int	OCFEXT_DEFAULT_RECEIVEPAKCETSIZE	= 256;
		//! 패킷 최소 크기.
		public const int	CALVAVEX_PACKET_MINHEADSIZE		= 4;
		//! 패킷 최대 크기. 엔진에서 처리하는 패킷 크기.
		public const int	CALVAVEX_PACKET_MAXBODYSIZE		= 0x00ffffff;
		//! 패킷 최대 크기 비트.
		public const int	CALVAVEX_PACKET_SIZEBITMASK		= 0x00ffffff;

		//! 패킷의 길이를 나타내는 비트들이 패킷헤더에 차지하는 바이트 수.
		public const int	CALVAVEX_PACKET_HEAD_LEN_LENGTH	= sizeof( uint ) - sizeof( byte );
		//! 패킷의 구분값으로서 사용되는 비트들이 패킷헤더에 차지하는 바이트 수.
		public const int	CALVAVEX_PACKET_HEAD_LEN_SERVICETYPE	= sizeof( byte );
		//! 패킷헤더에서 서비스 구분 비트의 인덱스값. 워드의 MSB / LSB 란 개념에서는 0번째 바이트가 되고(빅엔디안) 그렇지 않은 경우는 마지막 바이트가 된다(리틀엔디안)
		public const int	CALVAVEX_PACKET_HEAD_IDX_SERVICETYPE	= CALVAVEX_PACKET_HEAD_LEN_LENGTH;
	
	}
	#endregion
}
