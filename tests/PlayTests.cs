/*
 * Runs the game end to end. A server process and several Player processes are started through
 * Proc. Every step is a console command followed by polling a player's printed screen or output
 * until it shows the expected state. Item lines read as `N. kind Name: "text"`, so Shown pulls the
 * quoted text of a named item and Cards pulls the quoted icons after a card's name. Disposing the
 * server kills every player it started.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

// The jobs, each Player a process against the server stand-in, driven through the console.
public class PlayTests {
    /// <summary>
    /// Each player prints this text on reaching the lobby; the tests wait for it to know the lobby
    /// is up, and a second occurrence marks a return there.
    /// </summary>
    private const string Lobby = "JOINED THAT ĹOBBY YO!";

    // the text shown by the item of that name
    private static string Shown(string[] _screen, string _item) =>
        Regex.Match(string.Join("\n", _screen), $"text {_item}: \"(.*)\"").Groups[1].Value;

    /// <summary>
    /// Gives empty text when nothing matches, because an unmatched group's value is empty, so an
    /// empty slot and a missing one read the same; Slot(s, 2) reads the line for Slot2.
    /// </summary>
    private static string Slot(string[] _screen, int _slot) => Shown(_screen, "Slot" + _slot);

    /// <summary>
    /// For a line such as `9. button CodeCard(Clone): "0" "1" "" "2"` this keeps what follows the
    /// first colon and space, the card's four quoted icons, with "" for an unplaced one.
    /// </summary>
    private static string[] Cards(string[] _screen) =>
        _screen.Where(l => l.Contains("button CodeCard")).Select(l => l.Split(": ")[1]).ToArray();

    /// <summary>
    /// Only a and c wait for the lobby first; b's first Do waits by itself until the room name
    /// input is on screen.
    /// </summary>
    [Fact]
    public void CreateListJoinAndLeaveRooms() {
        using var server = Proc.Server();
        var (a, b, c) = (server.Player(), server.Player(), server.Player());
        a.WaitFor(Lobby);
        c.WaitFor(Lobby);

        a.Do("type", "RoomNameInput", "r1");
        a.Do("click", "CreateRoomButton");
        a.WaitFor("Joined room: r1");
        Assert.Contains("Made a room with name: r1\nRoom created successfuly\nJoined room: r1", a.Output);
        var nameA = Slot(a.Screen(s => s[0].StartsWith("== Room")), 1);
        Assert.Matches(@"^Name\d{5}$", nameA);

        b.Do("type", "RoomNameInput", "r1");
        b.Do("click", "CreateRoomButton");
        // A second room with the same name is refused, while c's lobby list shows r1 with one of
        // six places taken.
        b.WaitFor("Create room failed: A room named r1");
        c.Screen(s => s.Any(l => l.EndsWith("\"r1\" \"1/6\"")));

        b.Do("click", "RoomListing(Clone)");
        var nameB = Slot(b.Screen(s => Slot(s, 2) != ""), 2);
        Assert.Equal(nameA, Slot(b.Show(), 1));
        a.Screen(s => Slot(s, 2) == nameB);
        c.Screen(s => s.Any(l => l.EndsWith("\"r1\" \"2/6\"")));

        b.Do("click", "Leave");
        // The lobby text was printed once at start, so waiting for two occurrences means b is back
        // in the lobby.
        b.WaitFor(Lobby, 2);
        b.Screen(s => s.Any(l => l.EndsWith("\"r1\" \"1/6\"")));
        a.Screen(s => Slot(s, 2) == "");

        a.Do("click", "Leave");
        // Once the last player leaves, r1 leaves the list, and b's lobby screen is down to its
        // header and two items.
        b.Screen(s => s.Length == 3 && s[0].StartsWith("== Lobby"));
        c.Screen(s => !s.Any(l => l.Contains("RoomListing")));
    }

    [Fact]
    public void SixPlayersPlayRounds() {
        using var server = Proc.Server();
        var p = Enumerable.Range(0, 6).Select(_ => server.Player()).ToArray();
        var master = p[0];
        master.Do("type", "RoomNameInput", "g");
        master.Do("click", "CreateRoomButton");
        // Slot 1 holds the master and slot i the i-th player to join, so waiting for slot i before
        // p[i] clicks keeps the joins in order; Start stays off meanwhile.
        for (int i = 1; i < 6; i++) {
            Assert.Contains("7. button Start: \"Start\" (off)", master.Screen(s => Slot(s, i) != ""));
            p[i].Do("click", "RoomListing(Clone)");
        }
        // This is an exact line match, so it holds only once Start no longer shows (off).
        master.Screen(s => s.Contains("7. button Start: \"Start\""));
        foreach (var other in p.Skip(1)) {
            Assert.Contains("7. button Start: \"Start\" (off)", other.Screen(s => Slot(s, 6) != ""));
        }
        master.Do("click", "Start");

        // teams and roles, and one grid everywhere
        var screens = p.Select(x => x.Screen(s => Cards(s).Length == 9 && !s.Contains("11. text Team: \"\""))).ToArray();
        // Sorted names and teams give one player per digit and two players per team.
        Assert.Equal("012345", string.Concat(screens.Select(s => Shown(s, "PlayerName")).OrderBy(x => x)));
        Assert.Equal("001122", string.Concat(screens.Select(s => Shown(s, "Team")).OrderBy(x => x)));
        var grid = Cards(screens[0]);
        Assert.Equal(9, grid.Length);
        Assert.All(grid, card => Assert.Matches("^(\"[0-2]\" ?){4}$", card));
        Assert.All(screens, s => Assert.Equal(grid, Cards(s)));
        Assert.Contains("12. button Cycle: \"Cycle\"", screens[0]);
        // Only the master's Cycle button is on.
        Assert.All(screens.Skip(1), s => Assert.Contains("12. button Cycle: \"Cycle\" (off)", s));

        // a right guess by a player who is not the master deals a new grid to all
        do {
            // If the first card tried is right, no wrong guess is printed, so the loop deals again
            // until p[1] has made at least one wrong guess. Each pass waits for a grid that
            // differs from the last one and checks that all six players show it.
            Guess(p[1]);
            var again = Cards(p[0].Screen(s => Cards(s).Length == 9 && !Cards(s).SequenceEqual(grid)));
            Assert.All(p, x => x.Screen(s => Cards(s).SequenceEqual(again)));
            grid = again;
        } while (!p[1].Output.Contains("Incorrect card, Index: "));

        // each round the role-0 players show one clue card and no grid, the others the grid
        int[] seers = null;
        for (int round = 0; round < 3; round++) {
            master.Do("click", "Cycle");
            string[][] now = null;
            // Seers are the players showing one card. A round counts only when there are three of
            // them, none was a seer last round, and the other three show the grid.
            Proc.Until(() => {
                now = p.Select(x => x.Show()).ToArray();
                var ones = Enumerable.Range(0, 6).Where(i => Cards(now[i]).Length == 1).ToArray();
                bool swapped = ones.Length == 3 && (seers == null || !ones.Intersect(seers).Any());
                if (swapped) seers = ones;
                return swapped && now.Count(s => Cards(s).Length == 9) == 3;
            }, () => string.Join("\n", now.SelectMany(s => s)));
            // Clue cards are checked in the first round only.
            if (round > 0) continue;
            var right = grid[Guess(p.Where((x, i) => !seers.Contains(i)).First())].Split(' ');
            foreach (int i in seers) {
                var clue = Cards(now[i])[0].Split(' ');
                // Each clue card places two of four icons, and exactly one of them matches the
                // right card at the same position. For example, the clue "0" "" "" "2" against the
                // right card "0" "1" "1" "1" matches only at position 0.
                var placed = Enumerable.Range(0, 4).Where(k => clue[k] != "\"\"").ToArray();
                Assert.Equal(2, placed.Length);
                Assert.Single(placed, k => clue[k] == right[k]);
            }
            // A click on a seer's clue card must not lead to any Error output, which is checked
            // once all rounds are done.
            p[seers[0]].Do("click", "CodeCard(Clone)");
        }
        Assert.All(p, x => Assert.DoesNotContain("Error", x.Output));
    }

    // clicks the shown cards in turn until the right one, and returns its index
    private static int Guess(Proc _player) {
        // Screen array indexes equal item numbers, with the header at 0, so first + i clicks card
        // i. With cards starting at index 3, card 0 is item 3.
        int first = Array.FindIndex(_player.Screen(s => Cards(s).Length == 9), l => l.Contains("button CodeCard"));
        for (int i = 0; ; i++) {
            // The answers are counted before the click, so the wait below sees only this click's
            // answer.
            int said = Regex.Matches(_player.Output, "card, Index: ").Count;
            _player.Send("click " + (first + i));
            _player.WaitFor("card, Index: ", said + 1);
            var line = _player.Output.Split('\n').Last(l => l.Contains("card, Index: "));
            if (line == "Correct card, Index: " + i) return i;
            // The answer must name the card that was clicked, whether it was correct or not.
            Assert.Equal("Incorrect card, Index: " + i, line);
        }
    }
}
