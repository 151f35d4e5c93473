/*
 * Starts the server or a Player as a dotnet program from the test output folder. It collects the
 * program's standard output line by line and drives it by writing commands to its input. Every
 * wait polls that collected output through Until, so a caller blocks for up to 30 seconds and gets
 * the last seen text in the timeout message. A server Proc reads its address from its own output
 * and passes it to each Player it starts through PHOTON_SERVER. It kills those players when it is
 * disposed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;

// A server stand-in or Player process, driven through its console as a player would.
public sealed class Proc : IDisposable {
    private readonly Process process;
    /// <summary>
    /// The output event thread fills this list while the test thread reads it, so every access
    /// locks it.
    /// </summary>
    private readonly List<string> lines = new List<string>();
    /// <summary>
    /// Players started from this server, which are killed along with it.
    /// </summary>
    private readonly List<Proc> players = new List<Proc>();
    /// <summary>
    /// The address handed to players; it stays null for a player itself.
    /// </summary>
    private string server;

    private Proc(string _program, string _arguments, string _server) {
        var info = new ProcessStartInfo("dotnet", Path.Combine(AppContext.BaseDirectory, _program) + " " + _arguments) {
            RedirectStandardInput = true, RedirectStandardOutput = true, StandardOutputEncoding = Encoding.UTF8
        };
        info.Environment["PHOTON_SERVER"] = _server;
        process = Process.Start(info);
        // A null Data marks the end of the stream and is skipped.
        process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add(e.Data); };
        process.BeginOutputReadLine();
    }

    public static Proc Server() {
        var proc = new Proc("PhotonServer.dll", "0", null);
        proc.WaitFor("listening on");
        // The first colon followed by digits in the output gives the port.
        proc.server = "localhost:" + Regex.Match(proc.Output, @":(\d+)").Groups[1].Value;
        return proc;
    }

    public Proc Player() {
        var player = new Proc("Player.dll", "", server);
        players.Add(player);
        return player;
    }

    public string Output { get { lock (lines) return string.Join("\n", lines); } }

    public void Send(string _command) => process.StandardInput.WriteLine(_command);

    /// <summary>
    /// _times counts occurrences in all output so far; for example, 2 waits for the second time a
    /// text is printed.
    /// </summary>
    public void WaitFor(string _text, int _times = 1) =>
        Until(() => Regex.Matches(Output, Regex.Escape(_text)).Count >= _times, () => Output);

    // `show`, again until the screen fits; its first line is the header, then item 1, 2, ...
    public string[] Screen(Func<string[], bool> _fits) {
        string[] screen = null;
        Until(() => _fits(screen = Show()), () => string.Join("\n", screen));
        return screen;
    }

    public string[] Show() {
        int from;
        // Lines printed before the show command are skipped, so an older screen is not taken for
        // this one.
        lock (lines) from = lines.Count;
        Send("show");
        string[] screen = null;
        Until(() => {
            lock (lines) {
                int at = lines.FindIndex(from, l => l.StartsWith("== "));
                // The header ends in its item count in brackets, so `== Lobby (2)` gives the
                // header and two item lines, three in all.
                int count = at < 0 ? 0 : int.Parse(Regex.Match(lines[at], @"\((\d+)\)$").Groups[1].Value);
                if (at >= 0 && lines.Count > at + count) screen = lines.GetRange(at, count + 1).ToArray();
            }
            return screen != null;
        }, () => Output);
        return screen;
    }

    // clicks or types into the item of that name, once it is on the screen
    public void Do(string _command, string _item, string _text = "") {
        var screen = Screen(s => s.Any(l => l.Contains(" " + _item + ":")));
        // The item's index in the screen array is its number on the console.
        Send($"{_command} {Array.FindIndex(screen, l => l.Contains(" " + _item + ":"))} {_text}");
    }

    public static void Until(Func<bool> _done, Func<string> _seen) {
        var end = DateTime.Now.AddSeconds(30);
        while (!_done()) {
            if (DateTime.Now > end) throw new TimeoutException("timed out; last seen:\n" + _seen());
            Thread.Sleep(100);
        }
    }

    public void Dispose() {
        // The players are killed first, then this process.
        players.ForEach(p => p.Dispose());
        process.Kill();
    }
}
