/*
 * Holds the six-player table of id, team and role, plus this client's own entry, and lets other
 * scripts reach them through the static Instance.
 */
using System.Collections.Generic;
using UnityEngine;

public class NetworkPlayerManager : MonoBehaviour {

    public static NetworkPlayerManager Instance;

    public PlayerData thisPlayer;
    public PlayerData[] playersData;

    public PhotonPlayer[] Players;

    private void Awake() {
        Instance = this;
    }

    public void SetSelf(int _index) {
        // PlayerData is a struct, so this copies the entry, and SwapRole then changes only
        // thisPlayer, not playersData.
        thisPlayer = playersData[_index];
    }

    /// <summary>
    /// Row 0 of _data gives player ids, row 1 teams and row 2 roles; each row needs at least six
    /// entries.
    /// </summary>
    public void SetPlayerData(int[][] _data) {
        playersData = new PlayerData[6];
        //initialize six players
        for (int i = 0; i < 6; i++) {
            playersData[i].playerId = _data[0][i];
            playersData[i].team = _data[1][i];
            playersData[i].role = _data[2][i];
        }

    }

    public void SwapRoles() {
        // Any role other than 0 becomes 0, so roles 0, 1, 2 become 1, 0, 0.
        for (int i = 0; i < 6; i++) {
            if(playersData[i].role == 0) {
                playersData[i].role = 1;
            } else {
                playersData[i].role = 0;
            }
        }
    }

    public void SwapRole() {
        if(thisPlayer.role == 0) {
            thisPlayer.role = 1;
        } else {
            thisPlayer.role = 0;
        }
    }

    public int[] GetSeers() {
        List<int> seers = new List<int>();
        for (int i = 0; i < 6; i++) {
            if(playersData[i].role == 0) {
                seers.Add(i);
            }
        }
        return seers.ToArray();
    }

}
