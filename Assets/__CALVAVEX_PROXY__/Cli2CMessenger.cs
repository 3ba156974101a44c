/*
 * Holds a network link and an output writer but defines no requests.
 */
using System.Net.Sockets;

namespace __CALVAVEX_PROXY__
{
    public class Cli2CMessenger
    {
        BaseNet _kIf;
        COut _kOut = new COut();

        public Cli2CMessenger(BaseNet kNet) { _kIf = kNet; }
    }
}
