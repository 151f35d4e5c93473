using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

/// <summary>
/// Pun handles RPC.
/// Send information from our master client to all clients
/// </summary>
public class DisplayController : Photon.MonoBehaviour {
    public Transform CardParent; // card prefab parent
    public Button CycleButton; // cycle to next round
    public Image[] PlayerIndicators;
    public Text team;
    public Text playerName;

    public GameObject GridParent;

    private CodeCard displayCard;

    /// <summary>
    /// Runs on every client; the target comes from CycleNextState, buffered, so clients joining
    /// later replay it.
    /// </summary>
    [PunRPC]
    private void OnEndCurrentRound() {

        //notify clients round has ended
        if (displayCard != null) {
            Destroy(displayCard.gameObject);
        }

        // Flips only this client's own copy of its role; the master's table is flipped separately
        // in SwapRoles.
        NetworkPlayerManager.Instance.SwapRole();

        // Role 0 shows the clue card area and role 1 the card grid; any other role value leaves
        // both panels as they were.
        if (NetworkPlayerManager.Instance.thisPlayer.role == 0) {
            CardParent.gameObject.SetActive(true);
            GridParent.gameObject.SetActive(false);
        } else if (NetworkPlayerManager.Instance.thisPlayer.role == 1) {
            CardParent.gameObject.SetActive(false);
            GridParent.gameObject.SetActive(true);
        }

    }

    /// <summary>
    /// Runs only on the seer it is addressed to; the card is built locally from the received icon
    /// values.
    /// </summary>
    [PunRPC]
    private void OnReceiveClueCard(int[] _card) {

        var cardObject = Instantiate(
            Singleton<DisplayManager>.Instance.CardPrefab,
            Vector3.zero,
            Quaternion.identity,
            this.CardParent);
        displayCard = cardObject.GetComponent<CodeCard>();
        // Index 0 and no grid controller are passed, so this card is for display and is not meant
        // to be picked.
        displayCard.PopulateCard(_card, 0, null);
    }

    private void Start() {
        // Filled on every client in the same order from PhotonNetwork.playerList, so a slot index
        // means the same player everywhere.
        NetworkPlayerManager.Instance.Players = PhotonNetwork.playerList;

        // Only the master client shuffles teams and drives rounds; everyone else gets a disabled
        // cycle button.
        if (PhotonNetwork.isMasterClient) {
            CycleButton.onClick.AddListener(() => CycleNextState());
            GeneratePlayers();
        } else {
            CycleButton.interactable = false;
        }
    }

    /// <summary>
    /// Deals six slots; with fewer players in the room, only the slots that have a player are sent.
    /// </summary>
    public void GeneratePlayers() {
        //generate teams with random indices

        System.Random rnd = new System.Random();

        int[] indexes = new int[] { 0, 1, 2, 3, 4, 5 };
        // Two players per team, three teams, so each team gets role ids 0 and 1.
        int[] teams = new int[] { 0, 0, 1, 1, 2, 2 };

        // Ordering by a fresh random key shuffles the values, e.g. {0..5} can become
        // {3,0,5,1,4,2}.
        int[] randomIndex = indexes.OrderBy(x => rnd.Next()).ToArray();
        int[] randomTeams = teams.OrderBy(x => rnd.Next()).ToArray();
        int[] roles = new int[6];

        int seerId = 0;
        int ancientId = 0;
        int thiefId = 0;

        // The first player drawn into a team gets role 0 and the second gets role 1, one of each
        // per team.
        for (int i = 0; i < 6; i++) {
            if (randomTeams[i] == 0) {
                roles[i] = seerId;
                seerId++;
            }
            if (randomTeams[i] == 1) {
                roles[i] = ancientId;
                ancientId++;
            }
            if (randomTeams[i] == 2) {
                roles[i] = thiefId;
                thiefId++;
            }
        }

        //move our arrays to an array for Photon RPC
        int[][] players = new int[3][];

        players[0] = new int[6];
        players[1] = new int[6];
        players[2] = new int[6];

        for (int i = 0; i < 6; i++) {
            players[0][i] = randomIndex[i];
            players[1][i] = randomTeams[i];
            players[2][i] = roles[i];
        }

        // Sent before SetPlayer so each client's playersData is filled before SetSelf reads it by
        // index.
        photonView.RPC("SetRandomPlayers", PhotonTargets.All, new object[] { players });

        // notify players for their player index
        for (int i = 0; i < NetworkPlayerManager.Instance.Players.Length; i++) {
            // Slot i is sent only to Players[i], so each client learns its own index in the
            // shuffled table.
            photonView.RPC("SetPlayer", NetworkPlayerManager.Instance.Players[i], new object[] { i });
        }
    }

    [PunRPC]
    public void SetPlayer(int _playerIndex) {
        NetworkPlayerManager.Instance.SetSelf(_playerIndex);
        playerName.text = NetworkPlayerManager.Instance.thisPlayer.playerId.ToString();
        team.text = NetworkPlayerManager.Instance.thisPlayer.team.ToString();
    }



    [PunRPC]
    public void SetRandomPlayers(int[][] _players) {
        NetworkPlayerManager.Instance.SetPlayerData(_players);
    }

    /// <summary>
    /// Each clue card keeps one true icon of CorrectCard and one other icon at a second position;
    /// the rest stay -1, shown blank.
    /// </summary>
    public void GenerateClueCards() {
        // generate clue cards for seers

        int[][] _clueCards = new int[3][];

        _clueCards[0] = new int[] { -1, -1, -1, -1 };
        _clueCards[1] = new int[] { -1, -1, -1, -1 };
        _clueCards[2] = new int[] { -1, -1, -1, -1 };

        for (int i = 0; i < _clueCards.Length; i++) {
            int randomNum = UnityEngine.Random.Range(0, 4);
            int randomNum2 = randomNum;
            int newRandom = Singleton<DisplayManager>.Instance.CorrectCard.icons[randomNum2].index;
            // Picks a second position different from the first; with four slots, this loop always
            // ends.
            while (randomNum2 == randomNum) {
                randomNum2 = UnityEngine.Random.Range(0, 4);
            }

            // The decoy value must differ from the correct icon at that position, so it cannot be
            // mistaken for a true clue.
            while (newRandom == Singleton<DisplayManager>.Instance.CorrectCard.icons[randomNum2].index) {
                newRandom = UnityEngine.Random.Range(0, 3);
            }
            _clueCards[i][randomNum] = Singleton<DisplayManager>.Instance.CorrectCard.icons[randomNum].index;
            _clueCards[i][randomNum2] = newRandom;

        }

        // get number of seers
        int[] seerIndex = NetworkPlayerManager.Instance.GetSeers();

        //populate clueCardPrefabs and pop one of them for each seer.
        for (int i = 0; i < _clueCards.Length; i++) {
            // Expects one seer per clue card, three in total, which matches role 0 given once per
            // team; a seer slot with no player in the room gets none.
            if (seerIndex[i] < NetworkPlayerManager.Instance.Players.Length) {
                photonView.RPC("OnReceiveClueCard", NetworkPlayerManager.Instance.Players[seerIndex[i]], new object[] { _clueCards[i] });
            }
        }

    }

    public PhotonPlayer[] GetRandomPlayers() {
        return NetworkPlayerManager.Instance.Players;
    }



    public void CycleNextState() {
        // Buffered so clients that join later still replay every round change in order.
        photonView.RPC("OnEndCurrentRound", PhotonTargets.AllBuffered, null);
        //if master client
        if (PhotonNetwork.isMasterClient) {
            //reroll network player data
            NetworkPlayerManager.Instance.SwapRoles();
        }
        //generate new clue cards
        GenerateClueCards();
    }
}
