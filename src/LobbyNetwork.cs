using UnityEngine;

/// <summary>
/// Photon Network has cloud services we can use.
/// </summary>
public class LobbyNetwork : MonoBehaviour {
    
    private void Start() {
        // Clients with a different version string are kept apart from each other.
        PhotonNetwork.ConnectUsingSettings("version.1.0"); // cloud creation version 1.0, 2.0, 3.0
    }

    private void OnConnectedToMaster() {
        // Copies the name picked in PlayerNetwork.Awake onto the connection before entering the
        // lobby.
        PhotonNetwork.playerName = Singleton<PlayerNetwork>.Instance.Name; // player name

        // what lobby do we go to of the list.
        PhotonNetwork.JoinLobby(TypedLobby.Default);
    }

    private void OnJoinedLobby() {
        Debug.Log("JOINED THAT ĹOBBY YO!");
    }

}
