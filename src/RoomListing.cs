/*
 * Shows one room in the lobby list with its name and player count; its button joins the room named
 * in the text through LobbyCanvas.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class RoomListing : MonoBehaviour
{
    public Button joinBtn;
    
    public Text roomNameTekst;
    public Text roomPlayerCountText;

    public string RoomName; // Room Name.
    /// <summary>
    /// RoomLayoutGroup sets this on each refresh that still lists the room and clears it
    /// afterwards; a listing still false at that point is destroyed.
    /// </summary>
    public bool Updated; // Has been updated

    private void Start() {
        var canvasObj = MainCanvasManager.Instance.lobbyCanvas.gameObject;

        if (canvasObj == null) {
            return;
        }
        
        var lobbyCanvas = canvasObj.GetComponent<LobbyCanvas>();

        joinBtn.onClick.AddListener(() => lobbyCanvas.OnClickJoinRoom(roomNameTekst.text));       
    }

    private void OnDestroy() {
        joinBtn.onClick.RemoveAllListeners();
    }

    public void SetRoomNameText(string _text, string _players) {
        roomPlayerCountText.text = _players;
        roomNameTekst.text = _text;
        RoomName = _text;
    }
}
