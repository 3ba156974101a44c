/*
 * Two-value enumeration marking a console's networking as remote or local.
 */
namespace RalneRia
{
    public enum SConsoleNetworkType
    {
        REMOTE,
        LOCAL,
    }
}
