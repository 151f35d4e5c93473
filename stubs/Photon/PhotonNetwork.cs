// Stand-in for PUN Classic's PhotonNetwork: the client's part, for real, over a line protocol to
// the Photon server stand-in (stubs/PhotonServer). The server is named by the setting
// PHOTON_SERVER, host:port, localhost:5055 when unset. Not PUN itself.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using UnityEngine;

public static class PhotonNetwork {
    private static StreamWriter server;
    private static bool connected;
    private static int masterId;
    private static string nickName = "";
    private static RoomInfo[] roomList = new RoomInfo[0];
    // what arrives, dispatched once a frame on the main thread by PhotonHandler
    internal static readonly ConcurrentQueue<string[]> inbox = new ConcurrentQueue<string[]>();
    internal static int actorId;

    public static Room room { get; private set; }
    public static PhotonPlayer[] playerList { get; private set; } = new PhotonPlayer[0];
    public static bool isMasterClient => room != null && masterId == actorId;

    public static string playerName {
        get => nickName;
        set {
            nickName = value;
            Send("name", value);
        }
    }

    public static bool ConnectUsingSettings(string _gameVersion) {
        var address = Environment.GetEnvironmentVariable("PHOTON_SERVER") ?? "localhost:5055";
        try {
            var client = new TcpClient(address.Split(':')[0], int.Parse(address.Split(':')[1]));
            var reader = new StreamReader(client.GetStream());
            server = new StreamWriter(client.GetStream()) { AutoFlush = true };
            new Thread(() => {
                try {
                    string line;
                    while ((line = reader.ReadLine()) != null) inbox.Enqueue(line.Split('\t'));
                } catch (IOException) { }
                inbox.Enqueue(new[] { "closed" });
            }) { IsBackground = true }.Start();
        } catch (SocketException e) {
            // A failed connection only logs and returns false in this stub, while PUN reports it
            // through the OnFailedToConnectToPhoton callback.
            Debug.LogError("Connection to the Photon server at " + address + " failed: " + e.Message);
            return false;
        }
        var handler = new GameObject("PhotonMono");
        handler.AddComponent<PhotonHandler>();
        UnityEngine.Object.DontDestroyOnLoad(handler);
        Send("name", nickName);
        return true;
    }

    /// <summary>
    /// The lobby argument is ignored in this stub, unlike PUN, which joins the given typed lobby.
    /// CreateRoom also ignores its lobby.
    /// </summary>
    public static bool JoinLobby(TypedLobby _lobby) => Send("lobby");

    public static bool CreateRoom(string _roomName, RoomOptions _options, TypedLobby _lobby) =>
        connected && room == null && Send("create", _roomName, Flag(_options.IsVisible), Flag(_options.IsOpen), _options.MaxPlayers.ToString());

    public static bool JoinRoom(string _roomName) => connected && room == null && Send("join", _roomName);

    public static bool LeaveRoom() => room != null && Send("leave");

    public static RoomInfo[] GetRoomList() => roomList;

    private static string Flag(bool _value) => _value ? "1" : "0";

    private static bool Send(params string[] _fields) {
        try {
            server?.WriteLine(string.Join("\t", _fields));
        } catch (IOException e) {
            Debug.LogError("Lost the Photon server: " + e.Message);
        }
        return server != null;
    }

    /// <summary>
    /// Only int, byte, int[] and int[][] arguments can be sent in this stub, while PUN also sends
    /// strings, floats, vectors and more.
    /// </summary>
    internal static void SendRpc(string _target, int _viewId, string _method, object[] _args) =>
        Send(new[] { "rpc", _target, _viewId.ToString(), _method }.Concat((_args ?? new object[0]).Select(Encode)).ToArray());

    // arguments keep their types: int, byte, int[] and int[][]
    private static string Encode(object _arg) => _arg switch {
        int i => "i" + i,
        byte b => "b" + b,
        int[] a => "a" + string.Join(",", a),
        int[][] m => "m" + string.Join(";", m.Select(a => string.Join(",", a))),
        _ => throw new ArgumentException("PUN stand-in can't send " + _arg)
    };

    private static object Decode(string _arg) {
        int[] Ints(string _list) => _list.Split(',', StringSplitOptions.RemoveEmptyEntries).Select(int.Parse).ToArray();
        var rest = _arg.Substring(1);
        return _arg[0] switch {
            'i' => int.Parse(rest),
            'b' => byte.Parse(rest),
            'a' => Ints(rest),
            _ => rest.Split(';').Select(Ints).ToArray()
        };
    }

    // runs a [PunRPC] method on the view's components, whether or not its object is active
    internal static void Execute(int _viewId, string _method, object[] _args) {
        var view = UnityEngine.Object.FindObjectsOfType<PhotonView>(true).FirstOrDefault(v => v.viewID == _viewId);
        var target = view?.GetComponents<UnityEngine.MonoBehaviour>()
            .FirstOrDefault(b => Engine.Method(b, _method)?.IsDefined(typeof(PunRPC), true) == true);
        if (target == null) {
            Debug.LogError($"RPC {_method} has no [PunRPC] method on view {_viewId}");
            return;
        }
        Engine.Send(target, _method, _args ?? new object[0]);
    }

    // a PUN callback, to every active MonoBehaviour that has it
    private static void Callback(string _name, object _arg = null) {
        foreach (var b in UnityEngine.Object.FindObjectsOfType<UnityEngine.MonoBehaviour>()) {
            if (b) Engine.Send(b, _name, _arg);
        }
    }

    internal static void Receive(string[] _message) {
        switch (_message[0]) {
            case "welcome":
                actorId = int.Parse(_message[1]);
                connected = true;
                Callback("OnConnectedToMaster");
                break;
            case "lobby":
                Callback("OnJoinedLobby");
                break;
            case "rooms": // then name, open, player count, max players a room
                roomList = Enumerable.Range(0, (_message.Length - 1) / 4).Select(i => new RoomInfo {
                    Name = _message[4 * i + 1], IsVisible = true, IsOpen = _message[4 * i + 2] == "1",
                    PlayerCount = int.Parse(_message[4 * i + 3]), MaxPlayers = int.Parse(_message[4 * i + 4])
                }).ToArray();
                Callback("OnReceivedRoomListUpdate");
                break;
            case "room": // event, actor, name, visible, open, max players, master, then id and name a player
                var before = playerList;
                playerList = Enumerable.Range(0, (_message.Length - 8) / 2)
                    .Select(i => new PhotonPlayer { ID = int.Parse(_message[8 + 2 * i]), NickName = _message[9 + 2 * i] }).ToArray();
                masterId = int.Parse(_message[7]);
                room = new Room {
                    Name = _message[3], IsVisible = _message[4] == "1", IsOpen = _message[5] == "1",
                    MaxPlayers = int.Parse(_message[6]), PlayerCount = playerList.Length
                };
                var actor = before.Concat(playerList).FirstOrDefault(p => p.ID.ToString() == _message[2]);
                if (_message[1] == "created") Callback("OnCreatedRoom");
                if (_message[1] == "created" || _message[1] == "joined") Callback("OnJoinedRoom");
                if (_message[1] == "entered") Callback("OnPhotonPlayerConnected", actor);
                if (_message[1] == "gone") Callback("OnPhotonPlayerDisconnected", actor);
                break;
            case "out":
                room = null;
                playerList = new PhotonPlayer[0];
                Callback("OnLeftRoom");
                Callback("OnConnectedToMaster");
                break;
            case "fail": // operation, code, message
                if (_message[1] == "create") {
                    Callback("OnPhotonCreateRoomFailed", new object[] { short.Parse(_message[2]), _message[3] });
                } else {
                    // A failed join only logs in this stub, while PUN calls OnPhotonJoinRoomFailed
                    // with the code and the message.
                    Debug.LogError("Join room failed: " + _message[3]);
                }
                break;
            case "rpc": // sender, view, method, then the arguments
                Execute(int.Parse(_message[2]), _message[3], _message.Skip(4).Select(Decode).ToArray());
                break;
            case "closed":
                connected = false;
                room = null;
                // A lost connection only logs in this stub, while PUN calls
                // OnDisconnectedFromPhoton.
                Debug.LogError("Disconnected from the Photon server");
                break;
        }
    }
}

// PUN's hidden handler: dispatches what arrived, once a frame, kept across scenes.
internal class PhotonHandler : MonoBehaviour {
    private void Update() {
        while (PhotonNetwork.inbox.TryDequeue(out var message)) PhotonNetwork.Receive(message);
    }
}
