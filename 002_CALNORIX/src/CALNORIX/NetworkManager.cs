/*
 * Holds the game's server connections by net id. Unload closes them all; the game manager calls it
 * first on shutdown so that no connection is used by an Update after its owner went away.
 */
using System.Collections.Generic;
using System.Net.Sockets;

namespace CALNORIX
{
    public class NetworkManager : MonoSingleton<NetworkManager>
    {
        private readonly Dictionary<uint, Socket> connections = new Dictionary<uint, Socket>();

        public void Unload()
        {
            foreach (Socket socket in connections.Values)
            {
                socket.Close();
            }
            connections.Clear();
        }

        protected override void OnDestroy()
        {
            Unload();
            base.OnDestroy();
        }
    }
}
