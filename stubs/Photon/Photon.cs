// Stand-in for Photon PUN (PhotonNetwork, PhotonView, [PunRPC]); not Photon. An in-process game server:
// a lobby of rooms held in this process; remote players exist only as the host adds them.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using UnityEngine;

[AttributeUsage(AttributeTargets.Method)]
public class PunRPC : Attribute { }

public enum PhotonTargets { All, Others }
public enum DisconnectCause { ExceptionOnConnect }

public class PhotonPlayer
{
    public int ID { get; internal set; }
    public string NickName;
    internal PhotonPlayer(int id, string nickName) { ID = id; NickName = nickName; }
    public override string ToString() { return "#" + ID.ToString("00") + " '" + NickName + "'"; }
}

public class RoomInfo
{
    internal readonly List<PhotonPlayer> players = new List<PhotonPlayer>();
    internal PhotonPlayer master;
    internal bool visible, open;
    public string name { get; internal set; }
    public int maxPlayers { get; internal set; }
    public int playerCount { get { return players.Count; } }
}

public class Room : RoomInfo { }

public static class PhotonNetwork
{
    class Spawned { public GameObject go; public string prefab; public PhotonPlayer holder; }

    static readonly List<Room> rooms = new List<Room>();
    static readonly List<Spawned> spawned = new List<Spawned>();
    static int lastPlayerId, lastViewId;

    // Host hook: while true, ConnectUsingSettings fails in the next frame (OnFailedToConnectToPhoton, then OnDisconnectedFromPhoton).
    public static bool HostServerUnreachable;

    public static bool connected { get; private set; }
    public static bool insideLobby { get; private set; }
    public static Room room { get; private set; }
    public static bool inRoom { get { return room != null; } }
    public static PhotonPlayer player { get; private set; } = new PhotonPlayer(0, "");
    public static bool isMasterClient { get { return room != null && room.master == player; } }

    static PhotonNetwork()
    {
        Engine.OnReset += () =>
        {
            rooms.Clear(); spawned.Clear(); lastPlayerId = lastViewId = 0;
            HostServerUnreachable = connected = insideLobby = false;
            room = null; player = new PhotonPlayer(0, "");
        };
    }

    public static bool ConnectUsingSettings(string gameVersion)
    {
        if (connected) return false;
        if (HostServerUnreachable)
        {
            Engine.nextFrame.Add(() =>
            {
                Engine.SendToAll("OnFailedToConnectToPhoton", DisconnectCause.ExceptionOnConnect);
                Engine.SendToAll("OnDisconnectedFromPhoton", null);
            });
            return true;
        }
        // In this stub the connection succeeds at once: connected is set and OnConnectedToPhoton
        // is sent before the call returns, and no lobby is joined. PUN connects asynchronously,
        // sends its callbacks later from its message dispatch and, with autoJoinLobby on, joins
        // the lobby by itself.
        connected = true;
        Engine.SendToAll("OnConnectedToPhoton", null);
        return true;
    }

    public static bool JoinLobby()
    {
        if (!connected || room != null) return false;
        insideLobby = true;
        Engine.SendToAll("OnJoinedLobby", null);
        Engine.SendToAll("OnReceivedRoomListUpdate", null);
        return true;
    }

    public static RoomInfo[] GetRoomList()
    {
        return insideLobby ? rooms.Where(r => r.visible).ToArray<RoomInfo>() : new RoomInfo[0];
    }

    static bool Ready(string operation)
    {
        if (connected && room == null) return true;
        Debug.LogError(operation + " failed. Client is not on Master Server or not yet ready to call operations.");
        return false;
    }

    public static bool CreateRoom(string roomName, bool isVisible, bool isOpen, int maxPlayers)
    {
        if (!Ready("CreateRoom")) return false;
        if (rooms.Any(r => r.name == roomName))
        {
            Engine.SendToAll("OnPhotonCreateRoomFailed", new object[] { (short)32766, "A game with the specified id already exist." });
            return true;
        }
        Room created = new Room { name = roomName, visible = isVisible, open = isOpen, maxPlayers = maxPlayers, master = player };
        rooms.Add(created);
        Enter(created);
        Engine.SendToAll("OnCreatedRoom", null);
        Engine.SendToAll("OnJoinedRoom", null);
        return true;
    }

    public static bool JoinRoom(string roomName)
    {
        if (!Ready("JoinRoom")) return false;
        Room r = rooms.FirstOrDefault(x => x.name == roomName);
        object[] fail = r == null ? new object[] { (short)32758, "Game does not exist" }
            : !r.open ? new object[] { (short)32764, "Game closed" }
            : r.maxPlayers > 0 && r.playerCount >= r.maxPlayers ? new object[] { (short)32765, "Game full" } : null;
        if (fail != null)
        {
            Engine.SendToAll("OnPhotonJoinRoomFailed", fail);
            return true;
        }
        Enter(r);
        Engine.SendToAll("OnJoinedRoom", null);
        return true;
    }

    static void Enter(Room r)
    {
        player.ID = ++lastPlayerId;
        r.players.Add(player);
        room = r;
        insideLobby = false;
    }

    // Takes a player out of its room: a new master client if it was the master, the room closes when empty.
    static void Remove(Room r, PhotonPlayer p)
    {
        r.players.Remove(p);
        if (r.master == p) r.master = r.players.OrderBy(x => x.ID).FirstOrDefault();
        if (r.players.Count == 0) rooms.Remove(r);
        if (insideLobby) Engine.SendToAll("OnReceivedRoomListUpdate", null);
    }

    public static bool LeaveRoom()
    {
        if (room == null) return false;
        foreach (Spawned s in spawned) UnityEngine.Object.Destroy(s.go);
        spawned.Clear();
        Remove(room, player);
        room = null;
        return true;
    }

    public static void Disconnect()
    {
        if (!connected) return;
        LeaveRoom();
        connected = insideLobby = false;
        Engine.SendToAll("OnDisconnectedFromPhoton", null);
    }

    /// <summary>
    /// This stub only loads the level; PUN's LoadLevel also pauses the network message queue while
    /// the scene loads.
    /// </summary>
    public static void LoadLevel(string levelName) { Application.LoadLevel(levelName); }

    // The scripts send no buffered RPCs, so the server holds none of any player to remove.
    public static void RemoveRPCs(PhotonPlayer targetPlayer) { }

    // Instantiates the prefab here (owned by the local player) and a copy for every remote player in the room.
    public static GameObject Instantiate(string prefabName, Vector3 position, Quaternion rotation, int group)
    {
        if (room == null)
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Client should be in a room.");
            return null;
        }
        if (!(Resources.Load(prefabName) is GameObject))
        {
            Debug.LogError("Failed to Instantiate prefab: " + prefabName + ". Verify the Prefab is in a Resources folder.");
            return null;
        }
        GameObject go = Spawn(prefabName, position, rotation, player, null);
        foreach (PhotonPlayer p in room.players.Where(p => p != player)) Spawn(prefabName, position, rotation, p, go);
        return go;
    }

    // Instantiates a prefab held by one client; a copy takes the view ids of original.
    static GameObject Spawn(string prefab, Vector3 position, Quaternion rotation, PhotonPlayer holder, GameObject original)
    {
        GameObject go = (GameObject)UnityEngine.Object.Instantiate(Resources.Load(prefab), position, rotation);
        PhotonView[] views = go.GetComponentsInChildren<PhotonView>(true);
        PhotonView[] from = original == null ? null : original.GetComponentsInChildren<PhotonView>(true);
        for (int i = 0; i < views.Length; i++)
        {
            views[i].viewID = from != null && i < from.Length ? from[i].viewID : player.ID * 1000 + ++lastViewId;
            views[i].owner = holder;
        }
        spawned.Add(new Spawned { go = go, prefab = prefab, holder = holder });
        return go;
    }

    // Host hook: a remote player joins the current room, gets a copy of each object this client instantiated
    // (same prefab and view ids, owner = that player, isMine false), then OnPhotonPlayerConnected(player) is sent.
    public static PhotonPlayer HostAddRemotePlayer(string nickName)
    {
        if (room == null) throw new InvalidOperationException("HostAddRemotePlayer: the local player is in no room.");
        PhotonPlayer p = new PhotonPlayer(++lastPlayerId, nickName);
        room.players.Add(p);
        spawned.RemoveAll(s => s.go == null);
        foreach (Spawned s in spawned.Where(s => s.holder == player).ToList())
            Spawn(s.prefab, s.go.transform.position, s.go.transform.rotation, p, s.go);
        Engine.SendToAll("OnPhotonPlayerConnected", p);
        return p;
    }

    // Host hook: a remote player leaves its room; its objects are destroyed and, in the current room,
    // OnPhotonPlayerDisconnected(player) is sent.
    public static void HostRemoveRemotePlayer(PhotonPlayer p)
    {
        Room r = rooms.FirstOrDefault(x => x.players.Contains(p));
        if (r == null || p == player) return;
        foreach (Spawned s in spawned.Where(s => s.holder == p).ToList())
        {
            UnityEngine.Object.Destroy(s.go);
            spawned.Remove(s);
        }
        Remove(r, p);
        if (r == room) Engine.SendToAll("OnPhotonPlayerDisconnected", p);
    }

    // Host hook: a remote player (returned) creates a visible, open room that the lobby lists.
    public static PhotonPlayer HostCreateRemoteRoom(string roomName, int maxPlayers, string ownerNickName)
    {
        PhotonPlayer p = new PhotonPlayer(++lastPlayerId, ownerNickName);
        Room r = new Room { name = roomName, visible = true, open = true, maxPlayers = maxPlayers, master = p };
        r.players.Add(p);
        rooms.Add(r);
        if (insideLobby) Engine.SendToAll("OnReceivedRoomListUpdate", null);
        return p;
    }
}

public class PhotonView : UnityEngine.MonoBehaviour
{
    public int viewID;
    public new PhotonPlayer owner { get; internal set; }
    public bool isMine { get { return owner == null ? PhotonNetwork.isMasterClient : owner == PhotonNetwork.player; } }

    public void RPC(string methodName, PhotonTargets target, params object[] parameters)
    {
        Send(methodName, parameters, v => target == PhotonTargets.All || v != this);
    }

    public void RPC(string methodName, PhotonPlayer targetPlayer, params object[] parameters)
    {
        Send(methodName, parameters, v => v.owner == targetPlayer);
    }

    // Delivers to this view and its copies (same viewID) that pass the target filter.
    void Send(string methodName, object[] args, Func<PhotonView, bool> target)
    {
        if (!PhotonNetwork.inRoom)
        {
            Debug.LogWarning("RPCs can only be sent in rooms. Call of \"" + methodName + "\" gets executed locally only, if at all.");
            return;
        }
        foreach (PhotonView v in Engine.All<PhotonView>().Where(v => (v == this || (viewID != 0 && v.viewID == viewID)) && target(v)))
            v.Execute(methodName, args ?? new object[0]);
    }

    // Invokes every [PunRPC] method of that name and matching parameters on this object's behaviours.
    void Execute(string methodName, object[] args)
    {
        bool found = false;
        foreach (UnityEngine.MonoBehaviour mb in GetComponents<UnityEngine.MonoBehaviour>())
            foreach (MethodInfo m in mb.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
            {
                ParameterInfo[] ps = m.GetParameters();
                if (m.Name != methodName || !m.IsDefined(typeof(PunRPC), true) || ps.Length != args.Length) continue;
                if (ps.Where((p, i) => args[i] != null && !p.ParameterType.IsInstanceOfType(args[i])).Any()) continue;
                found = true;
                Engine.Run(() => { if (m.Invoke(mb, args) is IEnumerator e) mb.StartCoroutine(e); });
            }
        if (!found) Debug.LogError("PhotonView with ID " + viewID + " has no method \"" + methodName + "\" marked with the [PunRPC] property that takes " + args.Length + " argument(s).");
    }
}
