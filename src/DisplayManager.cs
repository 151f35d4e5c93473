using UnityEngine;
using Random = UnityEngine.Random;

/// <summary>
/// Manager holds display data and references
/// </summary>
public class DisplayManager : Singleton<DisplayManager> {

    public CodeCard CorrectCard;
    public GameObject CardPrefab;

    protected DisplayManager() {}

    private void Awake() {
        // The prefab is loaded from Resources, so it must stay at Cards/CodeCard under a Resources
        // folder.
        CardPrefab = Resources.Load("Cards/CodeCard") as GameObject;
    }
}
