// Stand-in for the Photon server: keeps the lobby and the rooms and relays between the clients of
// the PUN stand-in (stubs/Photon), one tab-separated message a line. Not Photon's server.
// Usage: PhotonServer [port], 5055 when none; it listens on 127.0.0.1.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;

internal class Client {
    public int Id;
    public string Nick = "";
    public StreamWriter Out;
    public GameRoom Room;
    public bool InLobby;
}

internal class GameRoom {
    public string Name;
    public bool Visible, Open;
    public int Max;
    // in join order; the first is the master client
    public readonly List<Client> Members = new List<Client>();
    /// <summary>
    /// Buffered calls are kept until the room is removed, even after their sender leaves, while
    /// Photon by default removes the cached events of a player who leaves.
    /// </summary>
    public readonly List<string> Buffered = new List<string>();
}

internal static class Server {
    private static readonly object gate = new object();
    private static readonly List<Client> clients = new List<Client>();
    private static readonly List<GameRoom> rooms = new List<GameRoom>();
    private static int lastId;

    private static void Main(string[] _args) {
        var listener = new TcpListener(IPAddress.Loopback, _args.Length > 0 ? int.Parse(_args[0]) : 5055);
        listener.Start();
        Console.WriteLine("Photon server stand-in listening on 127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
        while (true) {
            var tcp = listener.AcceptTcpClient();
            new Thread(() => Serve(tcp)) { IsBackground = true }.Start();
        }
    }

    private static void Serve(TcpClient _tcp) {
        var reader = new StreamReader(_tcp.GetStream());
        Client c;
        lock (gate) {
            // Ids count up across the whole server and are never reused, unlike Photon, which
            // numbers the actors within each room from 1.
            c = new Client { Id = ++lastId, Out = new StreamWriter(_tcp.GetStream()) { AutoFlush = true } };
            clients.Add(c);
            Send(c, "welcome", c.Id);
        }
        try {
            string line;
            while ((line = reader.ReadLine()) != null) {
                lock (gate) Handle(c, line.Split('\t'));
            }
        } catch (IOException) { }
        // a dropped connection leaves the room
        lock (gate) {
            Leave(c);
            clients.Remove(c);
        }
        _tcp.Close();
    }

    private static void Send(Client _to, params object[] _fields) {
        try {
            _to.Out.WriteLine(string.Join("\t", _fields));
        } catch (IOException) { }
    }

    private static void Handle(Client _c, string[] _m) {
        switch (_m[0]) {
            case "name":
                _c.Nick = _m[1];
                break;
            case "lobby":
                _c.InLobby = true;
                Send(_c, "lobby");
                Send(_c, RoomList());
                break;
            case "create" when _c.Room == null: // name, visible, open, max players
                var name = _m[1] != "" ? _m[1] : "Room" + Guid.NewGuid().ToString("N").Substring(0, 8);
                if (rooms.Any(r => r.Name == name)) {
                    Send(_c, "fail", "create", 32766, "A room named " + name + " already exists");
                } else {
                    var room = new GameRoom { Name = name, Visible = _m[2] == "1", Open = _m[3] == "1", Max = int.Parse(_m[4]) };
                    rooms.Add(room);
                    Enter(_c, room, "created");
                }
                break;
            case "join" when _c.Room == null:
                var found = rooms.FirstOrDefault(r => r.Name == _m[1]);
                if (found == null) {
                    Send(_c, "fail", "join", 32758, "No room named " + _m[1]);
                } else if (!found.Open) {
                    Send(_c, "fail", "join", 32764, "Room " + _m[1] + " is closed");
                } else if (found.Max > 0 && found.Members.Count >= found.Max) {
                    Send(_c, "fail", "join", 32765, "Room " + _m[1] + " is full");
                } else {
                    Enter(_c, found, "joined");
                }
                break;
            case "leave":
                Leave(_c);
                Send(_c, "out");
                break;
            case "rpc": // target (others, buffered, master or a player id), then the call
                Relay(_c, _m[1], string.Join("\t", new object[] { "rpc", _c.Id }.Concat(_m.Skip(2))));
                break;
        }
    }

    private static void Enter(Client _c, GameRoom _room, string _event) {
        _c.InLobby = false;
        _c.Room = _room;
        _room.Members.Add(_c);
        Send(_c, RoomState(_room, _event, _c));
        foreach (var other in _room.Members.Where(o => o != _c)) {
            Send(other, RoomState(_room, "entered", _c));
        }
        foreach (var rpc in _room.Buffered) {
            Send(_c, rpc);
        }
        UpdateLobby();
    }

    private static void Leave(Client _c) {
        var room = _c.Room;
        if (room == null) return;
        room.Members.Remove(_c);
        _c.Room = null;
        if (room.Members.Count == 0) rooms.Remove(room);
        foreach (var other in room.Members) {
            Send(other, RoomState(room, "gone", _c));
        }
        UpdateLobby();
    }

    private static void Relay(Client _from, string _target, string _rpc) {
        var room = _from.Room;
        if (room == null) return;
        if (_target == "buffered") room.Buffered.Add(_rpc);
        foreach (var to in room.Members) {
            bool wanted = _target == "master" ? to == room.Members[0]
                : _target == "others" || _target == "buffered" ? to != _from
                : to.Id.ToString() == _target;
            if (wanted) Send(to, _rpc);
        }
    }

    // event, actor, name, visible, open, max players, master, then id and name a player
    private static string RoomState(GameRoom _room, string _event, Client _actor) =>
        string.Join("\t", new object[] { "room", _event, _actor.Id, _room.Name, Flag(_room.Visible), Flag(_room.Open), _room.Max, _room.Members[0].Id }
            .Concat(_room.Members.SelectMany(m => new object[] { m.Id, m.Nick })));

    // name, open, player count, max players of each visible room
    private static string RoomList() =>
        string.Join("\t", new object[] { "rooms" }.Concat(rooms.Where(r => r.Visible)
            .SelectMany(r => new object[] { r.Name, Flag(r.Open), r.Members.Count, r.Max })));

    private static string Flag(bool _value) => _value ? "1" : "0";

    private static void UpdateLobby() {
        foreach (var c in clients.Where(c => c.InLobby)) {
            Send(c, RoomList());
        }
    }
}
