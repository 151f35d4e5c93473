using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Create an instance of the room.
/// Room includes information about the 
/// amount of people who have joined
/// and the players who are in the room.
/// </summary>
public class CreateRoom : MonoBehaviour {

    public InputField RoomNameInput;

    public void CreateRoomInstance() {
        // Six players fits the fixed six-slot team split used in the game scene.
        RoomOptions _roomOptions = new RoomOptions() { IsVisible = true, IsOpen = true, MaxPlayers = 6 };
        // lets the room function be called.
        if (PhotonNetwork.CreateRoom(RoomNameInput.text, _roomOptions, TypedLobby.Default)) {
            Debug.Log("Made a room with name: " + RoomNameInput.text);
        }
        else {
            Debug.Log("No Room Made");
        }
        
    }

    private void OnPhotonCreateRoomFailed(object[] codeAndMessage) {
        // Photon passes the error code first and the message second.
        Debug.Log("Create room failed: " + codeAndMessage[1]);
    }

    private void OnCreatedRoom() {
        Debug.Log("Room created successfuly");
    }
}
