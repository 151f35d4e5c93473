using UnityEngine;

/// <summary>
/// Entire game state collapses a value shared across multiple scripts.
/// </summary>
public class MainCanvasManager : MonoBehaviour {
    public LobbyCanvas lobbyCanvas;

    /// <summary>
    /// Set in Awake; the last instance to wake wins.
    /// </summary>
    public static MainCanvasManager Instance; // public variable

    private void Awake() {
        Instance = this;
    }
}
