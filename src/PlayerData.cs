/// <summary>
/// Team, id and role of one player in the game.
/// </summary>
public struct PlayerData {
    public int team;
    public int playerId;
    public int role;
}
