using System.Net.Sockets;
using System.Threading;

namespace OTSvr
{
    /// <summary>
    /// One connection of the pool: the client's socket and the thread that serves it.
    /// </summary>
    public class PoolEnt
    {
        public Socket Sock;
        public Thread WorkerThread;
    }
}
