// The type T3Lua registers (as null) into Lua under "_Aes"; the game's hidden data is not decoded here.
namespace DrmCrypto
{
	public class Aes
	{
	}
}
