using UnityEngine;

/// <summary>
/// Alert the scenes in our timeline.
/// Our first scene will be house LobbyCanvas
/// </summary>
public class LobbyCanvas : MonoBehaviour {
    
    public RoomLayoutGroup roomLayoutGroup;

    /// <summary>
    /// The result arrives through the OnJoinedRoom callback in PlayerNetwork.
    /// </summary>
    public void OnClickJoinRoom(string roomName) {
        PhotonNetwork.JoinRoom(roomName);
        Debug.Log("Joining room: " + roomName);
    }
    
}
