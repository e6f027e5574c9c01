using System.Net.Http;
using System.Threading;
using UnityEngine;
using Xunit;

public class LeaderboardTests
{
    static readonly HttpClient s_http = new HttpClient();

    // A score server on a free port holding these (name, score) pairs, as the game stores them
    // (times negated); the scenes' leaderboards point at it.
    static ScoreServer Server(params object[] scores)
    {
        ScoreServer server = new ScoreServer();
        MenuScene.scoreAddress = server.BaseAddress;
        for (int i = 0; i < scores.Length; i += 2) Get(server, "createScore?username=" + scores[i] + "&score=" + scores[i + 1]);
        return server;
    }

    static string Get(ScoreServer server, string query) { return s_http.GetStringAsync(server.BaseAddress + query).Result; }

    static ScoreServer FullBoard() { return Server("Ann", -95, "Bob", -300, "Cid", -61, "Dee", -600, "Eve", -125, "Fay", -3000); }

    // The leaderboard menu shows the best five names and times (mm:ss), best first; B goes back.
    [Fact]
    public void LeaderboardShowsTheBestFive()
    {
        using (FullBoard())
        {
            Game.Start();
            Game.WaitWeb();
            Pad.Send("down", "down", "a");
            string[] best = { "Cid 01:01", "Ann 01:35", "Eve 02:05", "Bob 05:00", "Dee 10:00" };
            for (int i = 0; i < 5; i++)
                Assert.Equal(best[i], Game.Text("LeadBoard/Rank" + (i + 1) + "/RankName") + " " + Game.Text("LeadBoard/Rank" + (i + 1) + "/RankTime"));
            Pad.Send("b");
            Assert.True(Game.Shown("StartMenu"));
        }
    }

    // After the curtain the end menu opens with the ending's title; continue reloads the level;
    // a clear with no hit shows full health, and any time on Insame beats a board short of five.
    [Fact]
    public void EndMenuShowsTheEndingAndContinues()
    {
        using (Server("Ann", -95, "Bob", -300))
        {
            S_GameManager gm = Game.Start();
            Pad.Send("a", "down", "a");
            Game.WaitWeb();
            gm.EndGame(1);
            Pad.Send("wait 1");
            Assert.False(Game.Shown("EndMenu"));
            Pad.Send("wait 1.2");
            Assert.True(Game.Shown("EndMenu"));
            Assert.Equal("Aegis was compromised...", Game.Text("EndMenu/Title"));
            Pad.Send("a");
            Assert.Equal(new[] { 1, 1 }, EngineHost.LoadedLevels);

            Game.WaitWeb();
            gm.StartTimeCounting();
            Pad.Send("wait 2");
            gm.EndGame(0);
            Pad.Send("wait 2.5");
            Assert.Equal("Congratulation!!\nyou finish the Insame Mode in 00:04", Game.Text("EndMenu/Title"));
            Assert.Contains("Hero's left health:100\n", Game.Text("EndMenu/Tip"));
            Assert.Equal("Leave Your Name", Game.Text("EndMenu/Button1"));
            Pad.Send("a");
            Assert.True(Game.Shown("NameMenu"));
        }
    }

    // A types the lit letter, B deletes one, the grid moves by rows and wraps; submit stores the
    // name and time on the server and restarts at scene 0.
    [Fact]
    public void NameEntrySubmitsTheTime()
    {
        using (ScoreServer server = Server())
        {
            S_GameManager gm = Game.Start();
            Pad.Send("a", "a");
            gm.SetTimeCounting(95);
            gm.GameStatusMove(e_gameStatus.MENU);
            gm.MenuStateTransation(S_MenuName.S);
            Pad.Send("a", "right", "a", "b", "down", "a");
            Assert.Equal("AL", Game.Text("NameMenu/Name"));
            Pad.Send("up", "up");
            Assert.Equal(41, Game.Lit("NameMenu"));
            Pad.Send("a");
            Assert.Equal(new[] { 1, 0 }, EngineHost.LoadedLevels);
            string expected = "<scores><player username=\"AL\"><score score=\"-95\"/></player></scores>";
            Assert.True(SpinWait.SpinUntil(() => Get(server, "getBestScores") == expected, 5000));
        }
    }

    // The server's error answer (an empty name): nothing is stored and the board stays as it was.
    [Fact]
    public void EmptyNameIsRefused()
    {
        using (ScoreServer server = Server("Ann", -95))
        {
            Game.Start();
            Game.WaitWeb();
            S_Leadboard.S.SendHighScore("", 61);
            Game.WaitWeb();
            Assert.Contains("error", Debug.s_log);
            Assert.Equal("Ann", S_Leadboard.S.topPlayers[0].name);
            Assert.Equal("<scores><player username=\"Ann\"><score score=\"-95\"/></player></scores>", Get(server, "getBestScores"));
        }
    }
}
