// The start: does the Unity player's part and the scene files' part, on the engine stand-in.
// It makes the objects the first scene keeps, registers the scenes by name and runs the frames.
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Builds the game's three scenes in code and then runs the frame loop. Main gives one GameObject
/// the DDOL, PlayerNetwork and LobbyNetwork components before any scene exists, hands PlayerNetwork
/// the scene names, registers a builder method under each of those names and loads the lobby.
/// Engine.Run then loops over frames until the console sends quit or its input closes. Each builder
/// creates one scene's objects with Make and MakeButton and fills in the fields and button
/// listeners that the game's scripts read.
/// </summary>
internal static class Program {

    private static void Main() {
        var network = new GameObject("PlayerNetwork");
        network.AddComponent<DDOL>();
        var playerNetwork = network.AddComponent<PlayerNetwork>();
        playerNetwork.RoomScene = "Room";
        playerNetwork.LobbyScene = "Lobby";
        playerNetwork.GameScene = "PlayGroundCardGenerator";
        network.AddComponent<LobbyNetwork>();

        Engine.AddScene("Lobby", Lobby);
        Engine.AddScene("Room", Room);
        Engine.AddScene("PlayGroundCardGenerator", PlayGround);
        SceneManager.LoadScene("Lobby");
        Engine.Run();
    }

    /// <summary>
    /// Creates a named GameObject under _parent, or at the root when _parent is null, and returns
    /// the single component of type T that it adds to it.
    /// </summary>
    private static T Make<T>(string _name, Transform _parent = null) where T : Component {
        var obj = new GameObject(_name);
        obj.transform.SetParent(_parent, false);
        return obj.AddComponent<T>();
    }

    // a button with a child Text as its label
    private static Button MakeButton(string _name, string _label, Transform _parent) {
        var btn = Make<Button>(_name, _parent);
        // The label is a child Text named after the button plus Label, and it is what the
        // console's show command prints for the button.
        Make<Text>(_name + "Label", btn.transform).text = _label;
        return btn;
    }

    private static void Lobby() {
        var canvas = Make<MainCanvasManager>("MainCanvas");
        canvas.lobbyCanvas = Make<LobbyCanvas>("LobbyCanvas", canvas.transform);
        var group = Make<RoomLayoutGroup>("RoomLayoutGroup", canvas.lobbyCanvas.transform);
        canvas.lobbyCanvas.roomLayoutGroup = group;
        // Resources.Load gives null when there is no RoomListing.prefab file, so this prefab field
        // can be left null.
        group.RoomListPrefab = Resources.Load("RoomListing") as GameObject;
        group.listParent = group.transform;
        group.roomListButtons = new List<RoomListing>();
        var create = Make<CreateRoom>("CreateRoom", canvas.transform);
        create.RoomNameInput = Make<InputField>("RoomNameInput", create.transform);
        MakeButton("CreateRoomButton", "Create Room", create.transform).onClick.AddListener(create.CreateRoomInstance);
    }

    private static void Room() {
        var obj = new GameObject("RoomManager");
        // An RPC finds its target view on the receiving client by this number, so 1, 2 and 3 keep
        // the three views of the scenes apart.
        obj.AddComponent<PhotonView>().viewID = 1;
        var manager = obj.AddComponent<RoomManager>();
        manager.slots = new RoomSlot[6];
        for (int i = 0; i < manager.slots.Length; i++) {
            manager.slots[i] = Make<RoomSlot>("Slot" + (i + 1), obj.transform);
            manager.slots[i].PlayerNameText = manager.slots[i].gameObject.AddComponent<Text>();
        }
        manager.startBtn = MakeButton("Start", "Start", obj.transform);
        // The console's click command refuses this button for as long as interactable stays false.
        manager.startBtn.interactable = false;
        manager.leaveBtn = MakeButton("Leave", "Leave", obj.transform);
    }

    private static void PlayGround() {
        new GameObject("NetworkPlayerManager").AddComponent<NetworkPlayerManager>();

        var gridObj = new GameObject("GridController");
        gridObj.AddComponent<PhotonView>().viewID = 2;
        var grid = gridObj.AddComponent<GridController>();
        grid.GridParent = new GameObject("Grid").transform;
        grid.GridParent.SetParent(gridObj.transform, false);

        var displayObj = new GameObject("DisplayController");
        displayObj.AddComponent<PhotonView>().viewID = 3;
        var display = displayObj.AddComponent<DisplayController>();
        display.playerName = Make<Text>("PlayerName", displayObj.transform);
        display.team = Make<Text>("Team", displayObj.transform);
        display.CycleButton = MakeButton("Cycle", "Cycle", displayObj.transform);
        display.CardParent = new GameObject("ClueCards").transform;
        display.CardParent.SetParent(displayObj.transform, false);
        // The display gets the same Grid object that the grid controller fills.
        display.GridParent = grid.GridParent.gameObject;
        display.PlayerIndicators = new Image[0];
    }
}
