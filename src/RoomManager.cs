/*
 * Runs the room screen. It fills the name slots from the player list and lets only the master
 * client start, and only while the room is full. Starting sends an RPC that loads the play scene
 * on every client. The slots and the start button are refreshed each time a player connects or
 * disconnects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class RoomManager : Photon.MonoBehaviour {

    public static RoomManager Instance;

    public RoomSlot[] slots;
    public Button startBtn, leaveBtn;
    
	private void Awake () {
        Instance = this;
        GetSpots();
        SetLeaveButton();
        // On a non-master client EnableButtons does nothing, so the start button stays in whatever
        // state it already has.
        EnableButtons(PhotonNetwork.room.PlayerCount == PhotonNetwork.room.MaxPlayers);
        startBtn.onClick.AddListener(() => StartGame());
	}

    private void OnPhotonPlayerConnected(PhotonPlayer _player) {
        if (PhotonNetwork.room.PlayerCount == PhotonNetwork.room.MaxPlayers) EnableButtons(true);
        GetSpots();
    }

    private void OnPhotonPlayerDisconnected(PhotonPlayer _player) {
        if (PhotonNetwork.room.PlayerCount != PhotonNetwork.room.MaxPlayers) {
            EnableButtons(false);
        }

        GetSpots();
    }
    
    // Unused
    public void FindSpot() {
    }

    /// <summary>
    /// Slots are filled in player-list order; slots past the player count are emptied.
    /// </summary>
    private void GetSpots() {
        // Players fill slots in player-list order, so slots.Length must be at least the room's
        // player count.
        int i = 0;

        foreach (var player in PhotonNetwork.playerList) {
            slots[i].SetSlot(player);
            i++;
        }

        // Blanks the remaining slots, so a player who left is no longer shown.
        for (; i < slots.Length; i++) {
            slots[i].PlayerNameText.text = string.Empty;
        }
    }
    private void EnableButtons(bool _enabled) {
        //Enable
        if (PhotonNetwork.isMasterClient) {
            startBtn.interactable = _enabled;
        }
    }

    void SetLeaveButton() {
        leaveBtn.onClick.AddListener(() => {
            PhotonNetwork.LeaveRoom();
        });
    }
    
    
    // PUN RPCs
    public void StartGame() {
        photonView.RPC("OnStartGameRPC", PhotonTargets.All, (byte)1);
    }

    
    [PunRPC]
    public void OnStartGameRPC(byte myParameter) {
        SceneManager.LoadScene("PlayGroundCardGenerator");
    }
    
    public void OnPhotonSerializeView(PhotonStream stream, PhotonMessageInfo info) {
        
    }
    
}
