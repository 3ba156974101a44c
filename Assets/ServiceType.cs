using System;

/// <summary>
/// Byte constants naming the service a packet is for. BaseNet.Send shifts the chosen value into the
/// top 8 bits of the frame header, so every value must fit in 0 to 255. The values are not in
/// numeric order, and each must stay unique.
/// </summary>
public class ServiceType
{
	/// <summary>
	/// 서비스Type : Memory
	/// </summary>
	public const byte OCFEXT_EXT_SERVICETYPE_MEMORY = 1;
	
	/// <summary>
	/// 서비스Type : Layer
	/// </summary>
	public const byte OCFEXT_EXT_SERVICETYPE_LAYER = 2;
	
	/// <summary>
	/// 서비스Type : DB
	/// </summary>
	public const byte OCFEXT_EXT_SERVICETYPE_DB = 5;

	/// <summary>
	/// 서비스Type : Login 서버
	/// </summary>
	public const byte OCFEXT_EXT_SERVICETYPE_LOGIN = 30;

	/// <summary>
	/// 서비스Type : Gateway 서버
	/// </summary>
	public const byte OCFEXT_EXT_SERVICETYPE_GATEWAY = 32;

	/// <summary>
	/// 서비스Type : Room 서버
	/// </summary>
	public const byte OCFEXT_EXT_SERVICETYPE_ROOM = 40;
	public const byte OCFEXT_EXT_SERVICETYPE_ROOMFRM = 41;
	
	/// <summary>
	/// 서비스Type : FCM-FB Packet
	/// </summary>
	public const byte OCFEXT_EXT_SERVICETYPE_FCM_PACKET = 3;

	/// <summary>
	/// 서비스Type : FCM-login
	/// </summary>
	public const byte OCFEXT_EXT_SERVICETYPE_FCM_LOGIN = 100;

    /// <summary>
    /// 서비스Type :FCM-game
    /// </summary>
    public const byte OCFEXT_EXT_SERVICETYPE_FCM_GAME = 120;

    /// <summary>
    /// 서비스Type :FCM-league
    /// </summary>
    public const byte OCFEXT_EXT_SERVICETYPE_FCM_LEAGUE = 110;

    /// <summary>
    /// 서비스Type :FCM-match
    /// </summary>
    public const byte OCFEXT_EXT_SERVICETYPE_FCM_MATCH = 111;

    /// <summary>
    /// 서비스Type :FCM-chatting
    /// </summary>
    public const byte OCFEXT_EXT_SERVICETYPE_FCM_CHATTING = 130;

    /// <summary>
    /// 서비스Type :FCM-shop
    /// </summary>
    public const byte OCFEXT_EXT_SERVICETYPE_FCM_SHOP = 121;
}
