using UnityEngine;

// Generates the grid as well as the clue card
public class GridController : Photon.MonoBehaviour
{
    public int GridSize = 9; // default size
    public int IconCount = 3;
    public int RightCard;
    public GameObject CardPrefab;
    public CodeCard[] gridCards;
    private GameObject[] gridObjects;
    public int CorrectCardIndex;
    public Transform GridParent; // grid transform

    /// <summary>
    /// Only the master rolls the grid and the answer, so every client builds the same cards from
    /// one RPC. A right guess elsewhere asks the master for it by RPC.
    /// </summary>
    [PunRPC]
    private void GenerateGrid()
    {
        if (PhotonNetwork.isMasterClient)
        {
            // generate and send parameters
            int[][] cardArray = new int[GridSize][];
            // The upper bound is exclusive, so the index is always a valid grid slot.
            CorrectCardIndex = UnityEngine.Random.Range(0, GridSize);

            //represent cards in int[]
            for (int i = 0; i < GridSize; i++)
            {
                cardArray[i] = GetRandomCard();
            }

            photonView.RPC("OnGenerateGrid", PhotonTargets.All, new object[] { cardArray });
        }
    }
    
    [PunRPC]
    public void OnGenerateGrid(int[][] _cardArray)
    {
        // gridObjects = card prefab instances | gridCards = their CodeCard components

        gridCards = new CodeCard[GridSize];
        
        for (int i = 0; i < GridSize; i++)
        {
            // gridObjects is sized in Awake from GridSize, so GridSize must not change after
            // Awake.
            gridObjects[i] = Instantiate(
                    Singleton<DisplayManager>.Instance.CardPrefab,
                    Vector3.zero,
                    Quaternion.identity,
                    GridParent);
            gridCards[i] = gridObjects[i].GetComponent<CodeCard>();
        }
        
        for (int i = 0; i < GridSize; i++)
        {
            gridCards[i].PopulateCard(_cardArray[i], i, this);
        }
        
        if (PhotonNetwork.isMasterClient)
        {
            // Sent after the grid is built so that gridCards[_index] exists when it arrives.
            photonView.RPC("OnSetCorrectCardIndex", PhotonTargets.All, new object[] { CorrectCardIndex });
        }

    }
    [PunRPC]
    public void OnSetCorrectCardIndex(int _index) {
        Singleton<DisplayManager>.Instance.CorrectCard = gridCards[_index];
    }

    // Destroys all child objects from the card parent
    private void ClearGrid()
    {
        // The byte argument carries no meaning; the call is sent to all clients.
        photonView.RPC("OnClearGrid", PhotonTargets.All, new object[] {(byte)1});
    }

    [PunRPC]
    public void OnClearGrid(byte myParameter)
    {
        foreach (Transform cardTransform in GridParent)
        {
            Destroy(cardTransform.gameObject);
        }
    }

    // --- Generating card functions
    private int[] GetRandomCard()
    {
        int[] icons = new int[4];
        for (int i = 0; i < icons.Length; i++)
        {
            // Each icon value is in 0 to IconCount-1, e.g. 0 to 2 with the default of 3.
            icons[i] = UnityEngine.Random.Range(0, IconCount);
        }

        return icons;
    }
    
    void Awake()
    {
        // Must come before GenerateGrid so the array exists when the grid RPC arrives.
        gridObjects = new GameObject[GridSize];
        
        GenerateGrid();
    }

    public void ValidateCard(int _index, CodeCard _card) {
        // Compared by reference, so it only matches the exact instance set by
        // OnSetCorrectCardIndex.
        if (_card == Singleton<DisplayManager>.Instance.CorrectCard) {
            Debug.Log("Correct card, Index: " + _index);

            ClearGrid();
            
            photonView.RPC("GenerateGrid", PhotonTargets.MasterClient);
        }
        else {
            Debug.Log("Incorrect card, Index: " + _index);
        }
    }
}
