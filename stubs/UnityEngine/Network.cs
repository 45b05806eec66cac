// Stand-in for Unity's legacy networking (UnityEngine.Network, MasterServer); not Unity.
// In-process only: one server or client state, a master server list of the hosts this process registered.
using System;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
    public enum NetworkConnectionError { NoError, ConnectionFailed, AlreadyConnectedToServer }
    public enum NetworkDisconnection { LostConnection, Disconnected }

    public struct NetworkPlayer
    {
        readonly int index;
        public NetworkPlayer(int index) { this.index = index; }
        public override string ToString() { return index.ToString(); }
    }

    public class HostData
    {
        public string gameType, gameName, comment;
        public string[] ip;
        public int port;
    }

    public static class Network
    {
        static int nextPlayer;
        static readonly List<KeyValuePair<GameObject, NetworkPlayer>> spawned = new List<KeyValuePair<GameObject, NetworkPlayer>>();
        public static bool isServer { get; private set; }
        public static bool isClient { get; private set; }
        internal static NetworkPlayer player;
        public static float sendRate = 15f;

        static Network() { Engine.OnReset += () => { isServer = isClient = false; player = default; nextPlayer = 0; sendRate = 15f; spawned.Clear(); }; }

        /// <summary>
        /// The connections and useNat arguments are ignored and nothing listens on any port, unlike
        /// a Unity server; listenPort only becomes the port of the host that
        /// MasterServer.RegisterHost lists.
        /// </summary>
        public static NetworkConnectionError InitializeServer(int connections, int listenPort, bool useNat)
        {
            if (isServer || isClient) return NetworkConnectionError.AlreadyConnectedToServer;
            isServer = true;
            player = new NetworkPlayer(0);
            MasterServer.port = listenPort;
            Engine.SendToAll("OnServerInitialized", null);
            return NetworkConnectionError.NoError;
        }

        public static NetworkConnectionError Connect(HostData host) { return Connect(host == null ? null : host.ip[0] + ":" + host.port); }

        // address: "ip" or "ip:port" of a host registered on the master server in this process.
        public static NetworkConnectionError Connect(string address)
        {
            NetworkConnectionError error = NetworkConnectionError.NoError;
            if (isServer || isClient) error = NetworkConnectionError.AlreadyConnectedToServer;
            else if (!MasterServer.hosts.Any(h => address == h.ip[0] || address == h.ip[0] + ":" + h.port)) error = NetworkConnectionError.ConnectionFailed;
            if (error != NetworkConnectionError.NoError)
            {
                Engine.SendToAll("OnFailedToConnect", error);
                return error;
            }
            isClient = true;
            player = new NetworkPlayer(++nextPlayer);
            Engine.SendToAll("OnConnectedToServer", null);
            return error;
        }

        public static Object Instantiate(Object prefab, Vector3 position, Quaternion rotation, int group)
        {
            if (!isServer && !isClient)
            {
                Debug.LogError("Failed Network.Instantiate because we are not connected.");
                return null;
            }
            Object o = Object.Instantiate(prefab, position, rotation);
            GameObject go = o as GameObject ?? ((Component)o).gameObject;
            spawned.Add(new KeyValuePair<GameObject, NetworkPlayer>(go, player));
            return o;
        }

        /// <summary>
        /// Destroys the object only in this process and sends nothing to other peers, unlike
        /// Unity's Network.Destroy, which removes it across the network; its entry also stays in
        /// the spawned list.
        /// </summary>
        public static void Destroy(GameObject go) { Object.Destroy(go); }

        public static void DestroyPlayerObjects(NetworkPlayer owner)
        {
            foreach (var s in spawned.Where(s => s.Value.Equals(owner)).ToList())
            {
                Object.Destroy(s.Key);
                spawned.Remove(s);
            }
        }

        // The scripts send no legacy RPCs, so no buffered RPC of any player exists to remove.
        public static void RemoveRPCs(NetworkPlayer owner) { }

        public static void Disconnect()
        {
            if (!isServer && !isClient) return;
            isServer = isClient = false;
            Engine.SendToAll("OnDisconnectedFromServer", NetworkDisconnection.Disconnected);
        }

        // Host hook: a remote client with this player number leaves the server (OnPlayerDisconnected).
        public static void HostRemotePlayerLeft(int playerNumber)
        {
            if (isServer) Engine.SendToAll("OnPlayerDisconnected", new NetworkPlayer(playerNumber));
        }
    }

    public static class MasterServer
    {
        // Hosts stay listed after their server disconnects, as a master server keeps them until it times out.
        internal static readonly List<HostData> hosts = new List<HostData>();
        internal static int port;
        static HostData[] received = new HostData[0];

        static MasterServer() { Engine.OnReset += () => { hosts.Clear(); received = new HostData[0]; port = 0; }; }

        public static void RegisterHost(string gameTypeName, string gameName, string comment)
        {
            if (!Network.isServer)
            {
                Debug.LogError("It's not possible to register a host on the master server before a server has been initialized.");
                return;
            }
            hosts.RemoveAll(h => h.port == port);
            hosts.Add(new HostData { gameType = gameTypeName, gameName = gameName, comment = comment, ip = new[] { "127.0.0.1" }, port = port });
        }

        public static void RequestHostList(string gameTypeName) { received = hosts.Where(h => h.gameType == gameTypeName).ToArray(); }

        public static HostData[] PollHostList() { return received; }
    }
}
