using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Room Layout Group holds information.
/// Garbage collection, removing the old rooms.
/// Collection of rooms.
/// </summary>
public class RoomLayoutGroup : MonoBehaviour {
    
    public GameObject RoomListPrefab;
    public List<RoomListing> roomListButtons;

    public Transform listParent;

    // This function only gets called when a room info is different
    public void OnReceivedRoomListUpdate() {
        var rooms = PhotonNetwork.GetRoomList();

        // Allow us to access rooms individually
        foreach (var r in rooms) {
            RoomReceived(r);
        }

        RemoveOldRooms();
    }
    
    
    private void RoomReceived(RoomInfo _room) {
        // Find index of room prefab that is about to be used
        var index = roomListButtons.FindIndex(x => x.RoomName == _room.Name);

        // Create new one
        if (index == -1) {
            // Full or hidden rooms get no new listing, but an existing listing is still updated.
            if (_room.IsVisible && _room.PlayerCount < _room.MaxPlayers) {
                GameObject roomListingObj = Instantiate(RoomListPrefab);
                roomListingObj.transform.SetParent(listParent,false);
                RoomListing roomListing = roomListingObj.GetComponent<RoomListing>();
                roomListButtons.Add(roomListing);
                
                index = roomListButtons.Count - 1;
            }
        }

        // Notify food that room is updated / no longer in list of rooms
        if (index != -1) {
            var roomListing = roomListButtons[index];
            var players = _room.PlayerCount + "/" + _room.MaxPlayers; // 3/6
            roomListing.SetRoomNameText(_room.Name, players);
            roomListing.Updated = true;
        }
    }

    /// <summary>
    /// Mark and sweep: a listing not refreshed since the last pass is removed, and survivors are
    /// reset for the next one.
    /// </summary>
    private void RemoveOldRooms() {
        var removeRooms = new List<RoomListing>();

        foreach (var roomListing in roomListButtons) {
            // Mark rooms for removal that aren't updated
            if (!roomListing.Updated) {
                removeRooms.Add(roomListing);
            }
            else {
                roomListing.Updated = false;
            }
        }

        // Removed in a second loop because the list cannot change while it is being looped over.
        foreach (var roomListing in removeRooms) {
            var gObj = roomListing.gameObject;

            roomListButtons.Remove(roomListing);
            Destroy(gObj);
        }
    }

}
