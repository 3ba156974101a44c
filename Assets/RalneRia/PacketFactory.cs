/*
 * Turns a packet type into a new, empty packet object of the matching class, ready to be filled by
 * reading. The comments group the types by the direction they travel.
 */
using System;
using System.Net.Sockets;
using UnityEngine;

using Object = UnityEngine.Object;

namespace RalneRia {
	internal static class PacketFactory {
		public static AbstractPacket Instance( AbstractPacket.Type _packetType ) {
			switch( _packetType ) {
			//	Server To Editor
			case AbstractPacket.Type.LOG:
				return new LogPacket();
			case AbstractPacket.Type.SYSTEM_LOG:
				return new SystemLogPacket();
			case AbstractPacket.Type.COMMAND:
				return new CommandPacket();
			case AbstractPacket.Type.REGIST_COMMAND:
				return new RegistCommandPacket();
			case AbstractPacket.Type.SYSTEM_INFO:
				return new SystemInfoPacket();
			case AbstractPacket.Type.PROFILE_INFO:
				return new ProfileInfoPacket();
			
			//	Editor To Server
			case AbstractPacket.Type.PREFERENCES:
				return new PreferencesPacket();
			case AbstractPacket.Type.PAUSE:
				return new PausePacket();
			}
			// Any type not listed above yields null, so callers must check before using the
			// result.
			return null;
		}
	}
}
