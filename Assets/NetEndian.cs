using System;

/// <summary>
/// Byte order of the wire. CIn and COut convert with BitConverter in the host's order and the
/// packets travel little-endian, so a big-endian host swaps each value.
/// </summary>
public static class NetEndian
{
	public static readonly bool IsBigEndian = !BitConverter.IsLittleEndian;

	public static Int16 SwapInt16(Int16 v) { return (Int16)SwapUInt16((UInt16)v); }
	public static UInt16 SwapUInt16(UInt16 v) { return (UInt16)((v >> 8) | (v << 8)); }
	public static Int32 SwapInt32(Int32 v) { return (Int32)SwapUInt32((UInt32)v); }
	public static UInt32 SwapUInt32(UInt32 v) { return ((UInt32)SwapUInt16((UInt16)v) << 16) | SwapUInt16((UInt16)(v >> 16)); }
	public static Int64 SwapInt64(Int64 v) { return (Int64)SwapUInt64((UInt64)v); }
	public static UInt64 SwapUInt64(UInt64 v) { return ((UInt64)SwapUInt32((UInt32)v) << 32) | SwapUInt32((UInt32)(v >> 32)); }
}
