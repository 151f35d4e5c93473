/*
 * Gives the local player a random name and switches scenes as room events arrive: joining a room
 * loads RoomScene, leaving one loads LobbyScene, and StartGame loads GameScene.
 */
using Photon;
using UnityEngine;
using UnityEngine.SceneManagement;

/// <summary>
/// We give each player a username name.
/// </summary>
public class PlayerNetwork : Singleton<PlayerNetwork> {

    public string Name { get; private set; }
    
    public string RoomScene, LobbyScene, GameScene;

    private void Awake() {
        // The integer Random.Range excludes its upper bound, so names run from Name10000 to
        // Name99998.
        Name = "Name" + Random.Range(10000, 99999);
        PhotonNetwork.playerName = Name;
        SceneManager.sceneLoaded += OnLevelFinishedLoading;
    }

    private void OnJoinedRoom() {
        Debug.Log("Joined room: " + PhotonNetwork.room.Name);
        SceneManager.LoadScene(RoomScene);
    }

    private void OnLevelFinishedLoading(Scene scene, LoadSceneMode mode) {
        if (scene.name == RoomScene) {
            RoomManager.Instance.FindSpot();
        }
    }

    void OnLeftRoom() {
        SceneManager.LoadScene(LobbyScene);
    }

    public void StartGame() {
        SceneManager.LoadScene(GameScene);
    }
}
