using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The scripts themselves, in-process on the engine stand-in.
public class ScriptTests {
    [Fact]
    public void CodeCardFromThePrefabShowsItsIconsInChildOrder() {
        var card = Object.Instantiate(Singleton<DisplayManager>.Instance.CardPrefab).GetComponent<CodeCard>();
        // An icon of -1 shows as empty text.
        card.PopulateCard(new[] { 0, 1, -1, 2 }, 0, null);
        Assert.Equal(new[] { "0", "1", "", "2" }, card.GetComponentsInChildren<Text>().Select(t => t.text));
        // a card with no GridController, as a clue card, does nothing when clicked
        card.GetComponent<Button>().onClick.Invoke();
    }

    [Fact]
    public void PlayerDataRolesAndSeers() {
        var manager = new GameObject("NetworkPlayerManager").AddComponent<NetworkPlayerManager>();
        // The three arrays give each slot's player id, team and role; seers are the slots with
        // role 0, here slots 0, 1 and 3.
        manager.SetPlayerData(new[] { new[] { 3, 0, 5, 1, 4, 2 }, new[] { 0, 1, 2, 2, 1, 0 }, new[] { 0, 0, 1, 0, 1, 1 } });
        Assert.Equal(new[] { 3, 0, 5, 1, 4, 2 }, manager.playersData.Select(p => p.playerId));
        Assert.Equal(new[] { 0, 1, 2, 2, 1, 0 }, manager.playersData.Select(p => p.team));
        Assert.Equal(new[] { 0, 1, 3 }, manager.GetSeers());

        // Swapping flips each role between 0 and 1, so the seers become the other three slots.
        manager.SwapRoles();
        Assert.Equal(new[] { 1, 1, 0, 1, 0, 0 }, manager.playersData.Select(p => p.role));
        Assert.Equal(new[] { 2, 4, 5 }, manager.GetSeers());
    }

    [Fact]
    public void FewerThanSixPlayersAreDealtAndGetClueCards() {
        var manager = new GameObject("NetworkPlayerManager").AddComponent<NetworkPlayerManager>();
        manager.Players = Enumerable.Range(1, 5).Select(i => new PhotonPlayer { ID = i }).ToArray();
        var controller = new GameObject("DisplayController");
        controller.AddComponent<PhotonView>().viewID = 3;
        var display = controller.AddComponent<DisplayController>();
        // Five players still give six data slots.
        display.GeneratePlayers();
        Assert.Equal(6, manager.playersData.Length);

        // slot 5, with no player, is a seer
        manager.SetPlayerData(new[] { new[] { 0, 1, 2, 3, 4, 5 }, new[] { 0, 0, 1, 1, 2, 2 }, new[] { 0, 1, 0, 1, 1, 0 } });
        var card = Object.Instantiate(Singleton<DisplayManager>.Instance.CardPrefab).GetComponent<CodeCard>();
        card.PopulateCard(new[] { 0, 1, 2, 0 }, 0, null);
        // Clue cards are built against the correct card, so it has to be set first; the test
        // passes if no exception is thrown.
        Singleton<DisplayManager>.Instance.CorrectCard = card;
        display.GenerateClueCards();
    }
}
