/*
 * End-to-end tests that launch the game through Start.Run, feed it a semicolon-separated command
 * script and match the text it prints. The show command prints panel texts, bar fills and object
 * positions, which the tests read with regular expressions. Level1 opens the first level and waits
 * a frame, Shot charges and fires at a fixed screen point, and Win builds a script that keeps
 * firing at the boss until show no longer lists it.
 */
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

//one test for each thing the game does, through the start as a user types it
public class PlayTests
{
    const string Level1 = "click btn_Start;click btn_level1;wait 1";

    /// <summary>
    /// Shot(80) waits 79 frames between the press and the release.
    /// </summary>
    static string Shot(int charge)
    {
        return "mouse 352 540;down;wait " + (charge - 1) + ";up";
    }

    //where a shell fired at 45° after charging n frames comes down (forceSpeed 300, from ShotPos to the ground)
    static double Landing(int n)
    {
        // v is each of the horizontal and vertical components of a launch speed of n*0.1; the
        // flight time down to ground 4.15 below is (v + sqrt(v²+2g·4.15))/g, and the range v·t is
        // added to the start x of -6. Landing(80): v≈5.66, range≈9.40, so x≈3.40.
        double v = n * 0.1 / Math.Sqrt(2);
        return -6 + v * (v + Math.Sqrt(v * v + 2 * 9.81 * 4.15)) / 9.81;
    }

    //fires at the boss until it falls: each shot is aimed at where the boss stands, in a new run of the same commands
    static string Win()
    {
        string script = Level1;
        for (int shot = 0; shot < 12; shot++)
        {
            // Each pass replays the whole script so far in a fresh process and reads the boss's x
            // from the first Boss line.
            Match boss = Regex.Match(Start.Run(script + ";show"), @"Boss (\S+),");
            if (!boss.Success)
            {
                break;
            }
            float x = float.Parse(boss.Groups[1].Value, CultureInfo.InvariantCulture);
            // Tries charges 20 to 120 and keeps the one landing nearest the boss;
            // Landing(20)≈-4.48 and Landing(120)≈12.05 bound the reach, and a boss at x 3.4 gets
            // charge 80.
            script += ";" + Shot(Enumerable.Range(20, 101).MinBy(n => Math.Abs(Landing(n) - x))) + ";wait 150";
        }
        return script + ";wait 300";
    }

    static string[] Positions(string output, string name)
    {
        // Each match is the name plus the following non-space text, such as its coordinate pair; a
        // leading \n in name counts only lines that start with it.
        return Regex.Matches(output, name + @" \S+").Select(m => m.Value).ToArray();
    }

    [Fact]
    public void StartShowsTheMenuWithTheSavedRankList()
    {
        string data = Start.Data();
        // Rank records are stored one JSON object per line in byJson.json inside the run's data
        // folder.
        File.WriteAllText(data + "byJson.json", "{\"name\":\"Ann\",\"gameTime\":30,\"score\":900,\"level\":\"简单\"}\n");
        Assert.Contains("RankPanel/Rank/control_Rank/rankGrid/Name: Ann", Start.Run("click btn_Rank;show", data));
    }

    [Fact]
    public void MainMenuTeachGoAndQuit()
    {
        //Close shuts the teach panel on top, so the level panel under it still starts a level
        Assert.Contains("GamePanel", Start.Run("click btn_Start;click btn_Teach;click btn_Close;click btn_level1;wait 1;show"));
        string output = Start.Run("click btn_Go;click btn_Quit;" + Level1 + ";show");
        Assert.Contains("OpenURL https://creator.example/space", output);
        Assert.DoesNotContain("GamePanel", output);
    }

    [Fact]
    public void ALevelSetsItsNumbersAndClosing()
    {
        string output = Start.Run("click btn_Start;click btn_level3;wait 1;show");
        Assert.Contains("GamePanel/txt_level: 困难", output);
        Assert.Contains("GamePanel/BossHeathBar/Text: 10/10", output);
        Assert.Contains("GamePanel/txt_EnemyNum: 2/10", output);
        Assert.DoesNotContain("GamePanel", Start.Run("click btn_Start;click btn_Close;click btn_level1;wait 1;show"));
    }

    [Fact]
    public void BattleHud()
    {
        string output = Start.Run(Level1 + ";show");
        Assert.Contains("GamePanel/PlayerHeathBar/Text: 10/10\nGamePanel/BossHeathBar/Text: 3/3\nGamePanel/txt_level: 简单\nGamePanel/txt_EnemyNum: 2/5\nGamePanel/LevelAnimText/Text: 简单难度", output);
        Assert.Contains("GamePanel/PlayerHeathBar/Value: fill 1", output);
        Assert.Contains("play Motion Beat Music [MBM] - 战争前线 - War Frontier volume 1 loop", output);
        Assert.Single(Positions(output, "\nEnemy"));
        Assert.Single(Positions(output, "Enemy_UP"));
    }

    [Fact]
    public void AimChargeFireAndCoolDown()
    {
        //a second press within the cooldown does not fire
        string output = Start.Run(Level1 + ";mouse 352 540;down;wait 29;show;up;wait 10;show;down;up;wait 60;down;up");
        // Down plus 29 waits gives a fill of 0.25, and only the show taken while still holding
        // reads that value.
        Assert.Single(Regex.Matches(output, "GamePanel/ShotPanel/Image: fill 0.25"));
        Match bullet = Regex.Match(output, @"Bullet (\S+),(\S+)");
        Assert.True(float.Parse(bullet.Groups[1].Value) > -6 && float.Parse(bullet.Groups[2].Value) > 0);
        // Two plays of that sound match two shots fired: the press 10 frames after the first
        // release is dropped, the one 60 frames later is not.
        Assert.Equal(2, Regex.Matches(output, "play 爆炸 volume").Count);
    }

    [Fact]
    public void AShellExplodesOnTheGroundAndBombsTheEnemies()
    {
        // A charge of 80 lands near x 3.4, and within 110 frames both starting enemies are gone
        // and no bullet is left.
        string output = Start.Run(Level1 + ";" + Shot(80) + ";wait 110;show");
        Assert.Contains("play 炸弹爆炸 volume 1", output);
        Assert.Contains("GamePanel/txt_EnemyNum: 0/5", output);
        Assert.Empty(Positions(output, "Bullet"));
    }

    [Fact]
    public void EnemiesComeAndShoot()
    {
        //no more than the level's maximum come; the first ones stand at their spots near the wall
        string output = Start.Run(Level1 + ";wait 1200;show");
        Assert.Contains("GamePanel/txt_EnemyNum: 5/5", output);
        Assert.Equal(5, Positions(output, "\nEnemy").Length + Positions(output, "Enemy_UP").Length);
        // Splitting on space and comma gives the name then x, so index 1 is the x of each of the
        // first two Enemy_UP objects.
        Assert.All(Positions(output, "Enemy_UP").Take(2), position => Assert.InRange(float.Parse(position.Split(' ', ',')[1]), -2.1f, 0.1f));
        Assert.True(int.Parse(Regex.Match(output, @"PlayerHeathBar/Text: (\d+)/10").Groups[1].Value) < 10);
        Assert.Contains("play 开枪 volume 1", output);
    }

    [Fact]
    public void TheBossWalksAndLosesHpWhenHit()
    {
        string output = Start.Run(Level1 + ";" + Shot(80) + ";wait 110;show;wait 400;show");
        Assert.Contains("GamePanel/BossHeathBar/Text: 2/3", output);
        Assert.Contains("GamePanel/BossHeathBar/Value: fill 0.67", output);
        Assert.NotEqual(Positions(output, "Boss")[0], Positions(output, "Boss")[1]);
    }

    [Fact]
    public void WinSaveAndNextLevel()
    {
        string data = Start.Data();
        string output = Start.Run(Win() + ";show;click btn_Save;set InputField Bob;click btn_Save;click btn_NextLevel;wait 1;show", data);
        Assert.Contains("WinPanel/txt_Level: 简单", output);
        Assert.Matches(@"WinPanel/txt_Score: \d{4}\nWinPanel/txt_Time: \d+", output);
        Assert.Contains("\"name\":\"Bob\"", File.ReadAllText(data + "byJson.json"));
        Assert.Contains("GamePanel/txt_level: 普通", output);
    }

    [Fact]
    public void LoseStopsTimeRestartAndQuit()
    {
        // 4000 idle frames bring HP to 0; the boss has not moved 100 frames later, and ReStart
        // brings HP back to 10/10.
        string output = Start.Run(Level1 + ";wait 4000;show;wait 100;show;click btn_ReStart;wait 1;show");
        Assert.Contains("GamePanel/PlayerHeathBar/Text: 0/10", output);
        string[] boss = Positions(output, "Boss");
        Assert.Equal(boss[0], boss[1]);
        Assert.Contains("GamePanel/PlayerHeathBar/Text: 10/10", output);
        Assert.DoesNotContain("GamePanel", Start.Run(Level1 + ";wait 4000;click btn_Quit;wait 1;show"));
    }

    [Fact]
    public void PauseStopsTimeAndCloseResumes()
    {
        // Of four shows, the two while paused print the same ground enemy position, the one after
        // Close a different one, and the one after Quit no GamePanel, hence three txt_level lines.
        string output = Start.Run(Level1 + ";wait 200;click btn_Pause;wait 100;show;wait 100;show;click btn_Close;wait 100;show;click btn_Pause;click btn_Quit;wait 1;show");
        string[] enemies = Positions(output, "\nEnemy");
        Assert.Equal(3, enemies.Length);
        Assert.Equal(enemies[0], enemies[1]);
        Assert.NotEqual(enemies[1], enemies[2]);
        Assert.Equal(3, Regex.Matches(output, "GamePanel/txt_level").Count);
    }

    [Fact]
    public void RankListBestFirstAndClear()
    {
        string data = Start.Data();
        File.WriteAllText(data + "byJson.json", "{\"name\":\"Low\",\"gameTime\":30,\"score\":100,\"level\":\"简单\"}\n{\"name\":\"High\",\"gameTime\":20,\"score\":900,\"level\":\"困难\"}\n");
        string output = Start.Run("click btn_Rank;show;click btn_Clear;show;click btn_Back", data);
        // The higher score comes first though its record is second in the file; two Name lines in
        // all means the show after Clear lists none.
        Assert.Contains("rankGrid/Name: High\nRankPanel/Rank/control_Rank/rankGrid/Score: 900\nRankPanel/Rank/control_Rank/rankGrid/Time: 20\nRankPanel/Rank/control_Rank/rankGrid/Level: 困难\nRankPanel/Rank/control_Rank/rankGrid/Name: Low", output);
        Assert.Equal(2, Regex.Matches(output, "rankGrid/Name").Count);
        Assert.False(File.Exists(data + "byJson.json"));
    }

    [Fact]
    public void VolumeSlidersChangeWhatPlays()
    {
        string output = Start.Run("click btn_Setting;set Slider_MusicValue 0.5;set Slider_ClipValue 0.3;click btn_Close;" + Level1 + ";" + Shot(5));
        Assert.Contains("War Frontier volume 0.5 loop", output);
        Assert.Contains("play 开炮！！ volume 0.3", output);
    }

    [Fact]
    public void LikeGivesHpOnceThenSaysSo()
    {
        // The first btn_DianZan click makes the next level start at 15/15, and the BuyPanel hint
        // appears in only one of the two shows.
        string output = Start.Run("click btn_Buy;click btn_DianZan;show;click btn_DianZan;show;click btn_Close;" + Level1 + ";show");
        Assert.Single(Regex.Matches(output, "BuyPanel/txt_提示"));
        Assert.Contains("GamePanel/PlayerHeathBar/Text: 15/15", output);
    }
}
