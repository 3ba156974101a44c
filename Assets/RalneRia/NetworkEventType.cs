/*
 * Enumerations naming network events, grouped by blank lines, and a connection state whose three
 * values have fixed numbers.
 */
namespace RalneRia
{
    public enum NetworkEventType
    {
        START_SERVER,
        COMPLETE_ACCEPT_CLIENT,
        DISCONNECT_CLIENT,
        SHOUT_DOWN_SERVER,

        START_CONNECT_SERVER,
        COMPLETE_CONNECT_SERVER,
        DISCONNECT_SERVER,

        PLAY_LOCAL,
    }

    public enum NetworkStateType
    {
        START = 0,
        CONNECTED = 1,
        END = 2,
    }
}
