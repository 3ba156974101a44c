using UnityEngine;
using System;

namespace RalneRia
{
/// <summary>
/// Plain holder for the device description sent in a system info reply.
/// </summary>
public class SystemInfoData
{
	public SystemInfoData()
	{
        operatingSystem = string.Empty;
        deviceModel = string.Empty;
        processorCount = 0;
        systemMemorySize = 0;
        graphicsDeviceName = string.Empty;
        graphicsMemorySize = 0;
        maxTextureSize = 0;
        isDevelopmentBuild = false;
	}
	
	public string operatingSystem { get; set; }
	public string deviceModel { get; set; }
	public int processorCount { get; set; }
	public int systemMemorySize { get; set; }
	public string graphicsDeviceName { get; set; }
	public int graphicsMemorySize { get; set; }
	public int maxTextureSize { get; set; }
	public bool isDevelopmentBuild { get; set; }
}

/// <summary>
/// isRequest is always serialized first; a request carries only that flag, while a reply also
/// carries the device fields.
/// </summary>
class SystemInfoPacket : AbstractPacket
{
	public SystemInfoPacket()
	{
		// A fresh data object is made per packet, so reading into it does not touch another
		// packet's data.
		data = new SystemInfoData();
		
        data.operatingSystem = string.Empty;
        data.deviceModel = string.Empty;
		data.processorCount = 0;
		data.systemMemorySize = 0;
		data.graphicsDeviceName = string.Empty;
		data.graphicsMemorySize = 0;
		data.maxTextureSize = 0;		
	}
	
	public bool isRequest { get; set; }
	public SystemInfoData data { get; set; }
	
	
	public override Type type { get { return Type.SYSTEM_INFO; } }
	/// <summary>
	/// OnWrite and OnRead must keep the same field order, since the bytes carry no field names.
	/// </summary>
	protected override void OnWrite()
	{
		_WriteBool(isRequest);
		
		if(isRequest == false)
		{
			_WriteString(data.operatingSystem);
			_WriteString(data.deviceModel);
			_WriteInt32(data.processorCount);
			_WriteInt32(data.systemMemorySize);
			_WriteString(data.graphicsDeviceName);
			_WriteInt32(data.graphicsMemorySize);
			_WriteInt32(data.maxTextureSize);
			_WriteBool(data.isDevelopmentBuild);
		}
	}
	
	protected override void OnRead()
	{
		isRequest = _ReadBool();
		
		// For a request the fields keep their constructor defaults.
		if(isRequest == false)
		{
			data.operatingSystem = _ReadString();
			data.deviceModel = _ReadString();
			data.processorCount = _ReadInt32();
			data.systemMemorySize = _ReadInt32();
			data.graphicsDeviceName = _ReadString();
			data.graphicsMemorySize = _ReadInt32();
			data.maxTextureSize = _ReadInt32();
			data.isDevelopmentBuild = _ReadBool();
		}
	}
}

/// <summary>
/// Carries one text message describing network state.
/// </summary>
class SystemLogPacket : AbstractPacket
{
	public SystemLogPacket()
	{
        stateDescription = string.Empty;
	}
	
	public string stateDescription { get; set; }
	
	public override Type type { get { return Type.SYSTEM_LOG; } }
	
	protected override void OnWrite()
	{
		_WriteString(stateDescription);
	}
	
	protected override void OnRead()
	{
		stateDescription = this._ReadString();
	}
}
} //end namespace
