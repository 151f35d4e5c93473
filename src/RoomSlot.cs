/*
 * Shows one player's nickname in a room slot's text field.
 */
using UnityEngine;
using UnityEngine.UI;

public class RoomSlot : MonoBehaviour {
    
    public Text PlayerNameText;

    public void SetSlot(PhotonPlayer _player) {
        PlayerNameText.text = _player.NickName;
    }
}
