/*
 * Drives the example's scenes through the same text commands the console takes, then checks the
 * engine's static state directly. Every test begins with Game.Start, which empties and rebuilds
 * the scene. Play then sets every spawn count and puts the mouse in the middle of the screen,
 * which maps to the player's starting point, so the player stays put. It also runs one frame so
 * that each script's Start has run. Tests run one at a time because the scene, input, screen and
 * quit flag are all static.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each job of the game through the example's own scenes and commands.
/// </summary>
public class GameTests
{
    static void Do(params string[] commands)
    {
        foreach (string command in commands)
        {
            Game.Do(command);
        }
    }

    /// <summary>
    /// Main after its first frame, with only the spawns asked for and the mouse on the player.
    /// </summary>
    static void Play(int enemy1 = 0, int enemy2 = 0, int enemy3 = 0, int meat = 0, int veg = 0)
    {
        Game.Start("Main");
        // The counts are set before the first frame, so that frame spawns only what the test asked
        // for; bacteria is always zero.
        Do($"set EnemyController.enemy1SpawnAmount {enemy1}", $"set EnemyController.enemy2SpawnAmount {enemy2}", $"set EnemyController.enemy3SpawnAmount {enemy3}",
            $"set FoodController.foodMeatSpawnAmount {meat}", $"set FoodController.foodVegSpawnAmount {veg}", "set FoodController.foodBacteriaSpawnAmount 0",
            $"mouse {Screen.width / 2} {Screen.height / 2}", "run 1");
    }

    static T Script<T>(string name) => GameObject.Find(name).GetComponent<T>();

    static bool Shown(string name) => GameObject.Find(name) != null;

    static string ShownNames() => string.Join(",", Engine.objects.Where(o => o.activeSelf).Select(o => o.name));

    static string Text(string name) => Script<Text>(name).text;

    static UIAndMenuScript Ui => Script<UIAndMenuScript>("EventSystem");

    /// <summary>
    /// Prefabs are kept out of the scene, so only spawned copies carry the tag here. The first
    /// active copy is moved, and its z is set to 0 by the Vector2 conversion.
    /// </summary>
    static Transform Place(string tag, float x, float y)
    {
        Transform placed = GameObject.FindGameObjectWithTag(tag).transform;
        placed.position = new Vector2(x, y);
        return placed;
    }

    static float Speed(string tag) => GameObject.FindGameObjectWithTag(tag).GetComponent<enemyAI>().enemyMoveSpeed;

    [Fact]
    public void MenuSetsTheScreenShowsCreditsAndPlaysMain()
    {
        Game.Start("Menu");
        Do("run 1", "click creditsbutton");
        // The menu's first frame switches the screen to 1280x720 full screen.
        Assert.Equal((1280, 720, true), (Screen.width, Screen.height, Screen.fullScreen));
        Assert.True(Shown("Credits"));
        Do("click creditsexit");
        Assert.False(Shown("Credits"));
        Do("click playbutton", "run 1");
        Assert.Equal("Main", Engine.scene);
        Assert.NotNull(GameObject.FindGameObjectWithTag("Enemy_1"));
    }

    [Fact]
    public void MainSpawnsEnemiesAndFoodAroundTheCamera()
    {
        Game.Start("Main");
        Do("run 1");
        var spawned = Engine.objects.Where(o => o.name.EndsWith("(Clone)")).ToList();
        Assert.Equal("Bacteria 10000, Enemy_1 10, Enemy_2 10, Enemy_3 1, Meat 3500, Veg 3500",
            string.Join(", ", spawned.GroupBy(o => o.tag).OrderBy(g => g.Key).Select(g => $"{g.Key} {g.Count()}")));
        Assert.All(spawned, o => Assert.True(Math.Abs(o.transform.position.x) <= 400 && Math.Abs(o.transform.position.y) <= 400));
    }

    [Fact]
    public void PlayerFollowsTheMouseAndTheCameraFollowsThePlayer()
    {
        Play();
        // The mouse sits 540 pixels right of centre, which at 10/1080 world units per pixel is 5
        // units right. With PlayerSpeed 1 and 0.02 s per frame, 50 frames move the player 1 unit
        // toward it, facing along x.
        Do($"mouse {Screen.width / 2 + Screen.height / 2} {Screen.height / 2}", "run 50");
        Transform player = GameObject.Find("Player").transform;
        Assert.Equal(1f, player.position.x, 3);
        Assert.Equal(1f, player.up.x, 3);
        Assert.Equal(new Vector3(1, 0, -10).ToString(), Camera.main.transform.position.ToString());
    }

    [Fact]
    public void EatingMeatAndVegGivesPointsHealthAndMovesTheRank()
    {
        Play(meat: 1, veg: 1);
        PlayerController player = Script<PlayerController>("Player");
        // At (0, 0) the food lies less than 1 unit from the player, so they overlap. Meat takes
        // FoodEaten from 0 to 1, rank from 0 to 10 and health from 1 to 4. Veg then brings rank
        // back to 0 and health up to 7.
        Place("Meat", 0, 0);
        Do("run 1");
        Assert.Equal((1, 10, 4f), (player.FoodEaten, player.PredatorRank, Ui.HealthShow));
        Assert.Null(GameObject.FindGameObjectWithTag("Meat"));
        Place("Veg", 0, 0);
        Do("run 1");
        Assert.Equal((2, 0, 7f), (player.FoodEaten, player.PredatorRank, Ui.HealthShow));
    }

    [Fact]
    public void HudShowsPointsHealthAndStatus()
    {
        Play();
        Do("set Player.FoodEaten 5", "run 2");
        Assert.Equal(("DNA Points: 5", "1", "Neutral"), (Text("DNAPointsUI"), Text("NerveText"), Text("PredatorOrPrey")));
    }

    [Fact]
    public void StatusThresholdsPickTheSkillTreePanel()
    {
        Play();
        // Ranks of 160 and -160 pick a side while 150 and -150 stay Neutral, so each threshold
        // lies between 150 and 160 in size.
        foreach ((int rank, string status, string panel) in new[] { (160, "Predator", "SkillTreePanelPredator"), (-160, "Prey", "SkillTreePanelPrey"),
            (150, "Neutral", "SkillTreePanelBase"), (-150, "Neutral", "SkillTreePanelBase") })
        {
            Do($"set Player.PredatorRank {rank}", "run 2", "click SkillTreeButton");
            Assert.Equal(status, Text("PredatorOrPrey"));
            Assert.True(Shown(panel), panel);
        }
    }

    [Fact]
    public void SkillTreeOpensAndCloses()
    {
        Play();
        Do("click SkillTreeButton");
        Assert.True(Shown("SkillTrees") && Shown("SkillTreePanelBase"));
        Do("click SkillTreeExitButton");
        Assert.False(Shown("SkillTrees"));
    }

    [Fact]
    public void UpgradesSpendPointsShowPartsAndRevealTheNextTier()
    {
        Play();
        // 53 points is exactly the six costs together: 1 + 3 + 4 + 5 + 20 + 20.
        Do("set Player.FoodEaten 53", "set EventSystem.HealthShow 50", "run 1");
        foreach ((string upgrade, int cost, string part, string button) in new[] { ("EyeUpgrade", 1, "Eyes", "EyeButton"), ("NerveUpgrade", 3, "Nerves", "NervesButton"),
            ("BrainUpgrade", 4, "Brain", "BrainButton"), ("TentacleUpgrade", 5, "Tentacles", "TentaclesButton"), ("SkinUpgrade", 20, "Player", "HardenedSkinButton"),
            ("FinsUpgrade", 20, "Player", "FinsButton") })
        {
            int points = Ui.DNAPointsValue;
            Assert.True(Shown(button), button);
            Do("click " + upgrade, "run 1");
            Assert.Equal(points - cost, Ui.DNAPointsValue);
            Assert.True(Shown(part) && !Shown(button), upgrade);
        }
        // Together the upgrades raise speed from 1 to 6 and health from 50 to 60.
        Assert.Equal((6f, 60f), (Ui.PlayerSpeed, Ui.HealthShow));
    }

    [Fact]
    public void UpgradesAreRefusedWhenPointsAreShort()
    {
        Play();
        // Each count is one point short of that upgrade's cost, so nothing is spent and the set of
        // shown objects stays the same.
        foreach ((string upgrade, int points) in new[] { ("EyeUpgrade", 0), ("NerveUpgrade", 2), ("BrainUpgrade", 3), ("TentacleUpgrade", 4), ("SkinUpgrade", 19), ("FinsUpgrade", 19) })
        {
            Do($"set Player.FoodEaten {points}", "run 1");
            string shown = ShownNames();
            Do("click " + upgrade, "run 1");
            Assert.Equal(points, Ui.DNAPointsValue);
            Assert.Equal(shown, ShownNames());
        }
        Assert.Equal((1f, 1f), (Ui.PlayerSpeed, Ui.HealthShow));
    }

    [Fact]
    public void EnemiesMatchTheSpeedOfTentaclesAndFins()
    {
        Play(1, 1, 1);
        // Each enemy sits within its range of the player, at the same distances that make them
        // move in EnemiesChaseOrFleeWithinTheirRange.
        Place("Enemy_1", 6, 0);
        Place("Enemy_2", 0, 4);
        Place("Enemy_3", -8, 0);
        Do("set Player.FoodEaten 25", "run 1", "click TentacleUpgrade", "run 2");
        Assert.Equal((1.6f, 1.8f, 1.8f), (Speed("Enemy_1"), Speed("Enemy_2"), Speed("Enemy_3")));
        Do("click FinsUpgrade", "run 2");
        Assert.Equal((4.8f, 5f, 5f), (Speed("Enemy_1"), Speed("Enemy_2"), Speed("Enemy_3")));
    }

    [Fact]
    public void RedTurnsThePlayerRed()
    {
        Play();
        Do("click Red");
        Assert.Equal(new Color(1, 0, 0, 1), Script<SpriteRenderer>("Player").color);
    }

    [Fact]
    public void EnemiesChaseOrFleeWithinTheirRange()
    {
        Play(1, 1, 1);
        // After one frame of 0.02 s each enemy has moved 0.04 units. Enemy_1 and Enemy_3 move
        // toward the player at the origin, and Enemy_2 moves away from it.
        Transform enemy1 = Place("Enemy_1", 6, 0), enemy2 = Place("Enemy_2", -4, 0), enemy3 = Place("Enemy_3", 0, 8);
        Do("run 1");
        Assert.Equal((5.96, -4.04, 7.96), (Math.Round(enemy1.position.x, 2), Math.Round(enemy2.position.x, 2), Math.Round(enemy3.position.y, 2)));
    }

    [Fact]
    public void EnemiesStandStillOutOfRange()
    {
        Play(1, 1, 1);
        // Each enemy is 1.5 units farther out than in the chasing test. So the ranges end between
        // 6 and 7.5, 4 and 5.5, and 8 and 9.5 units.
        Transform enemy1 = Place("Enemy_1", 7.5f, 0), enemy2 = Place("Enemy_2", 0, -5.5f), enemy3 = Place("Enemy_3", -9.5f, 0);
        Do("run 1");
        Assert.Equal((7.5f, -5.5f, -9.5f), (enemy1.position.x, enemy2.position.y, enemy3.position.x));
    }

    [Fact]
    public void EnemyContactHurtsOrFeedsThePlayer()
    {
        Play(1, 1, 1);
        Do("set EventSystem.HealthShow 100");
        Place("Enemy_1", 0, 0);
        Place("Enemy_2", 0, 0);
        Place("Enemy_3", 0, 0);
        // With all three enemies on the player at once, health drops by 34 net, three points are
        // gained and Enemy_2 is removed.
        Do("run 1");
        Assert.Equal((66f, 3), (Ui.HealthShow, Script<PlayerController>("Player").FoodEaten));
        Assert.Null(GameObject.FindGameObjectWithTag("Enemy_2"));
    }

    [Fact]
    public void TouchingEnemiesHitAgainEveryHalfSecond()
    {
        Play(enemy1: 1, enemy3: 1);
        Do("set EventSystem.HealthShow 1000");
        Place("Enemy_1", 0, 0);
        Place("Enemy_3", 0, 0);
        // The first overlap hits for 44 at once, and frames 2 to 25 of touching do nothing. Frame
        // 26, 25 frames or 0.5 s after the first hit, hits again, and 25 frames later a third hit
        // follows.
        Do("run 1");
        Assert.Equal(956f, Ui.HealthShow);
        Do("run 24");
        Assert.Equal(956f, Ui.HealthShow);
        Do("run 1");
        Assert.Equal(912f, Ui.HealthShow);
        Do("run 25");
        Assert.Equal(868f, Ui.HealthShow);
    }

    [Fact]
    public void DeathPrintsAndReloadsMain()
    {
        Play();
        GameObject player = GameObject.Find("Player");
        StringWriter output = new StringWriter();
        Console.SetOut(output);
        // Health 0 prints the message and reloads Main. That brings a new Player object and puts
        // FoodController back to its default meat count, where Play had set 0.
        Do("set EventSystem.HealthShow 0", "run 2");
        Assert.Contains("Deaded!", output.ToString());
        Assert.NotSame(player, GameObject.Find("Player"));
        Assert.Equal(3500, Script<FoodController>("FoodController").foodMeatSpawnAmount);
    }

    [Fact]
    public void HoldingEscapeQuits()
    {
        Play();
        // The key is held for this one frame only.
        Do("key escape", "run 1");
        Assert.True(Application.quitRequested);
    }
}
