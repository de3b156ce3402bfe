/*
 * Checks the game scene frame by frame through Play's helpers. It covers how the level shapes the
 * tower, how the rocket flies, and what breaking, dying, ads and the finish do to the panels, the
 * score and the saved values. It also checks where the panel buttons lead. Contacts come from
 * Host.Touch or from Break, Die and Finish.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class GameScene : Play
{
    static float RocketY => Game.transform.position.y;
    static float Yaw(Transform t) => t.rotation.eulerAngles.y;
    /// <summary>
    /// Gives the signed turn in [-180, 180): from 350 to 10 gives (-340 % 360 + 540) % 360 - 180 =
    /// 20, and from 10 to 350 gives -20; the +540 lifts C#'s negative remainder.
    /// </summary>
    static float Turn(float from, float to) => ((to - from) % 360 + 540) % 360 - 180;

    [Fact]
    public void Example_plays_a_level_to_its_end()
    {
        // Runs the example's top-level entry point with no arguments, so it plays seed 1.
        string output = Log(() => typeof(Scenes).Assembly.EntryPoint.Invoke(null, new object[] { new string[0] }));
        Assert.Contains("LEVEL UP panel: score 495, level 0, next level 1, stars 3, reward token yes", output);
    }

    [Fact]
    public void Tower_stacks_20_platforms_of_one_type_under_a_planet_and_its_skybox()
    {
        Load(1);
        Transform[] platforms = Host.Platforms();
        Assert.Equal(Enumerable.Range(5, 20).Select(y => (float)y), platforms.Select(p => p.position.y));
        Assert.Single(platforms.Select(p => p.name).Distinct());
        string planet = Scenes.Tower.Backgorund.transform.GetChild(0).name;
        // A spawned planet is named after its prefab plus "(Clone)"; its index in Planets must
        // pick the skybox at the same index.
        int background = Array.FindIndex(Scenes.Tower.Planets, p => p.name + "(Clone)" == planet);
        Assert.Same(Scenes.Tower.SkyBoxMaterial[background], RenderSettings.skybox);
    }

    // 200 + LEVEL PLATFORMS, 300 AT MOST, THEN THE FINISH; HIGHER LEVELS TURN MORE OF THEM 185°
    [Fact]
    public void Level_sets_the_platform_count_and_how_often_a_platform_turns_185()
    {
        // Breaks the bottom platform added times, each break adding one on top, then once more,
        // which must add the finish. It returns how many turns between successive made platforms
        // were 185°.
        int Turns185(int level, int added)
        {
            GameValues.Level = level;
            Load(1);
            var made = Host.Platforms().ToList();
            for (int i = 0; i < added; i++)
            {
                Break();
                made.Add(Host.Platforms().Last());
            }
            // The finish's y is the level's platform count. Level 0 takes 175 breaks and finishes
            // at y 200; level 150 takes 275 and finishes at 300, the cap.
            Assert.Equal(24f + added, made.Last().position.y);
            Assert.Null(Piece(made.Last(), "Finish"));
            Break();
            Transform finish = Host.Platforms().Last();
            Assert.NotNull(Piece(finish, "Finish"));
            Assert.Equal(25f + added, finish.position.y);
            // Each turn is brought into [0, 360) and rounded, so a -175 turn reads as 185.
            float[] turns = made.Zip(made.Skip(1), (a, b) => (float)Math.Round((Turn(Yaw(a), Yaw(b)) + 360) % 360, 2)).ToArray();
            Assert.All(turns, t => Assert.Contains(t, new[] { 5f, 185f }));
            return turns.Count(t => t == 185f);
        }
        // Level 150 has 294 turns against 194 at level 0, yet it must have more than twice as many
        // 185s.
        Assert.True(Turns185(0, 175) * 2 < Turns185(150, 275));
    }

    [Fact]
    public void Each_platform_keeps_the_colour_it_was_made_with_while_the_shared_materials_move_on()
    {
        Load(1);
        Color Of(Transform platform) => platform.GetChild(0).GetComponent<Renderer>().material.color;
        Transform[] platforms = Host.Platforms();
        Color a = Of(platforms[18]), b = Of(platforms[19]);
        float step = new[] { a.r - b.r, a.g - b.g, a.b - b.b }.Max(Math.Abs);
        // The two top platforms differ by one colour step in their most-changed channel; either
        // 1/200 or 0.5/200 passes.
        Assert.True(Math.Abs(step - 1f / 200) < 1e-4 || Math.Abs(step - 0.5f / 200) < 1e-4, "step " + step);
        Assert.Equal(b, Scenes.Tower.ColoredMat.color);
        Break();
        // The old top platform keeps colour b after the shared ColoredMat moves on, and the new
        // top platform takes the new shared colour.
        Assert.Equal(b, Of(platforms[19]));
        Assert.NotEqual(b, Scenes.Tower.ColoredMat.color);
        Assert.Equal(Scenes.Tower.ColoredMat.color, Of(Host.Platforms().Last()));
    }

    [Theory]
    [InlineData(99, new[] { -1.45f })]
    [InlineData(100, new[] { -1.45f, 1.25f })]
    public void Tower_turns_every_frame_and_from_level_100_reverses_within_30_seconds(int level, float[] turns)
    {
        GameValues.Level = level;
        Load(1);
        // Each frame's rounded yaw change is collected for 31 seconds. Level 99 shows only -1.45°,
        // and level 100 also shows 1.25°, the other way.
        var seen = new SortedSet<float>();
        for (int i = 0; i < 31 * 60; i++)
        {
            float yaw = Yaw(Scenes.Tower.transform);
            Frames(1);
            seen.Add((float)Math.Round(Turn(yaw, Yaw(Scenes.Tower.transform)), 2));
        }
        Assert.Equal(turns, seen);
    }

    [Fact]
    public void Holding_lifts_the_rocket_and_letting_go_after_a_flight_drops_it()
    {
        Load(1);
        float y = RocketY;
        // Five held frames lift the rocket 1.5, or 0.3 a frame. After 0.75 and 2 more held frames,
        // the last free frame leaves it at 1.35, a net 0.6.
        Frames(5, held: true);
        Assert.Equal(y + 1.5f, RocketY, 3);
        Frames(1);
        Assert.Equal(y + 0.75f, RocketY, 3);
        Frames(2, held: true);
        Frames(1);
        Assert.Equal(y + 1.35f, RocketY, 3);
    }

    [Fact]
    public void Meeting_a_friend_piece_breaks_its_platform_scores_and_asks_for_one_more()
    {
        // Score and best score start equal, so breaks raise both; Restart shows that 43 was saved.
        GameValues.Score = GameValues.BestScore = 41;
        Load(1);
        Transform platform = Host.Next();
        string log = Log(Break);
        Assert.DoesNotContain(platform, Host.Platforms());
        Assert.Equal("SCORE:42", Game.GamepanelScoreText.text);
        // Level 0 holds 200 platforms, so one break fills 1/200 of the bar. Vib 0 means vibration
        // is on.
        Assert.Equal(1f / 200, Game.LevelBar.fillAmount, 5);
        Assert.Equal(25f, Host.Platforms().Last().position.y);
        Assert.Contains("vibrate 25 ms", log);
        GameValues.Vib = 1;
        Assert.DoesNotContain("vibrate", Log(Break));
        Restart();
        Assert.Equal(43, GameValues.BestScore);
    }

    [Fact]
    public void Holding_long_fills_turbo_which_is_faster_and_breaks_enemy_pieces_for_3_5_seconds()
    {
        Load(1);
        Game.transform.position = new Vector3(0, 100, -2); // ABOVE THE TOWER, NOTHING TO MEET
        for (int i = 0; i < 3 * 60 && Players.isTurbo == 0; i++) Frames(1, held: true);
        Assert.Equal(1, Players.isTurbo);
        Assert.True(Game.TurboBarBackground.activeSelf);
        float y = RocketY;
        Frames(1, held: true);
        Assert.Equal(y + 0.4f, RocketY, 3);
        Transform platform = Host.Platforms()[0];
        // The rocket is far above, so the enemy piece is touched directly; turbo breaks it instead
        // of ending the run.
        Host.Touch(Piece(platform, "Enemy"));
        Frames(4, held: true);
        Assert.DoesNotContain(platform, Host.Platforms());
        Assert.Equal("SCORE:1", Game.GamepanelScoreText.text);
        Assert.False(Game.GameoverPanel.activeSelf);
        // Counting from the frame turbo began, it is still on at 1 + 4 + 170 = 175 frames and off
        // by 235, bracketing 3.5 seconds (210 frames).
        Frames(3 * 60 - 10);
        Assert.Equal(1, Players.isTurbo);
        Frames(60);
        Assert.Equal(0, Players.isTurbo);
        Assert.False(Game.TurboBarBackground.activeSelf);
    }

    [Fact]
    public void Meeting_an_enemy_piece_outside_turbo_ends_the_run()
    {
        GameValues.Score = 7;
        GameValues.BestScore = 9;
        Load(1);
        Transform platform = Host.Next();
        string log = Log(Die);
        Assert.True(Game.GameoverPanel.activeSelf);
        Assert.False(Game.GamePanel.activeSelf);
        Assert.Equal("7", Game.GameoverScoreText.text);
        Assert.Equal("9", Game.BestScoreText.text);
        Assert.False(Game.PlayerTransform.activeSelf);
        // With the collider off, Host.Step stops looking for contacts, and the platform that was
        // met stays.
        Assert.False(Game.GetComponent<BoxCollider>().enabled);
        Assert.Contains(platform, Host.Platforms());
        Assert.Contains("vibrate 100 ms", log);
    }

    [Fact]
    public void Every_fourth_game_over_shows_an_ad_and_continues_the_run()
    {
        // VideoAdsCount is static and survives Load. Three game overs only count; the fourth plays
        // the Videos ad, resumes the game and clears the count.
        for (int i = 1; i <= 3; i++)
        {
            Load(1);
            Die();
            Frames(2 * 60);
            Assert.Equal(i, Players.VideoAdsCount);
            Assert.True(Game.GameoverPanel.activeSelf);
        }
        Load(1);
        string log = Log(() => { Die(); Frames(2 * 60); });
        Assert.Contains("ad Videos played", log);
        Assert.True(Game.GamePanel.activeSelf);
        Assert.False(Game.GameoverPanel.activeSelf);
        Assert.Equal(0, Players.VideoAdsCount);
    }

    [Fact]
    public void Game_over_offers_a_rewarded_video_for_4_seconds_once_a_level()
    {
        Load(1);
        Button video = Game.VideoResetButton.GetComponent<Button>(), reset = Game.ResetLevelButton.GetComponent<Button>();
        Die();
        // At 3.5 seconds the video is offered and reset is not; 40 frames later that swaps.
        Frames(3 * 60 + 30);
        Assert.Equal(" NO THANKS", Game.ResetLevelTimeText.text);
        Assert.True(video.enabled);
        Assert.False(reset.enabled);
        Frames(40);
        Assert.False(video.enabled);
        Assert.True(reset.enabled);
        float y = RocketY;
        Game.ShowVideo();
        Assert.True(Game.GamePanel.activeSelf);
        Assert.True(Game.PlayerTransform.activeSelf);
        Assert.True(Game.GetComponent<BoxCollider>().enabled);
        Assert.Equal(y - 2, RocketY, 3);
        // A second death in the same level shows RESTART at once, with no video offered.
        Die();
        Frames(1);
        Assert.True(Game.GameoverPanel.activeSelf);
        Assert.Equal("RESTART", Game.ResetLevelTimeText.text);
        Assert.False(video.enabled);
        Assert.True(reset.enabled);
    }

    [Fact]
    public void Meeting_the_finish_opens_level_up_with_three_stars_300_points_and_the_reward_token()
    {
        // Level 20 is the reward level, so the token shows; Finish breaks fast enough for three
        // stars.
        GameValues.Level = GameValues.RewardLevel = 20;
        GameValues.Token = 4;
        Load(1);
        Host.Touch(Finish());
        int score = GameValues.Score;
        Assert.True(Game.LevelUpPanel.activeSelf);
        Assert.All(Game.Stars, s => Assert.True(s.activeSelf));
        Assert.True(Game.RevardToken.activeSelf);
        Frames(61);
        Assert.Equal("" + (score + 300), Game.LevelUpScore.text);
        Restart();
        // The next level, the reward level moved up by 10, and one more token were all saved.
        Assert.Equal(21, GameValues.Level);
        Assert.Equal(30, GameValues.RewardLevel);
        Assert.Equal(5, GameValues.Token);
    }

    [Theory]
    [InlineData(50, new[] { true, false, true }, 200)]
    [InlineData(70, new[] { true, false, false }, 100)]
    public void Slower_levels_show_fewer_stars_and_points_and_no_token_off_the_reward_level(int seconds, bool[] stars, int points)
    {
        // Finishing level 3 after 50 seconds lights stars 0 and 2 for 200 points; after 70
        // seconds, only star 0 for 100.
        GameValues.Level = 3;
        GameValues.RewardLevel = 10;
        Load(1);
        Frames(seconds * 60);
        Host.Touch(Finish());
        int score = GameValues.Score;
        Frames(61);
        Assert.Equal(stars, Game.Stars.Select(s => s.activeSelf));
        Assert.Equal("" + (score + points), Game.LevelUpScore.text);
        Assert.False(Game.RevardToken.activeSelf);
        Assert.Equal(0, GameValues.Token);
        Assert.Equal(4, GameValues.Level);
    }

    [Theory]
    [InlineData("NextLevelButtonClick", 1, 31)]
    [InlineData("StoreButtonClick", 1, 31)]
    [InlineData("ResetLevelButtonClick", 1, 0)]
    [InlineData("GameoverBack", 0, 0)]
    [InlineData("NormalBack", 0, 31)]
    public void Buttons_keep_or_reset_the_score_and_load_their_scene(string button, int scene, int score)
    {
        GameValues.Score = 31;
        Load(1);
        Players before = Game;
        // The button only records the requested scene, which Host.Step builds on the next frame.
        typeof(Players).GetMethod(button).Invoke(before, null);
        Assert.Equal(scene, SceneManager.requested);
        Frames(1);
        Assert.Equal(scene == 1, Game != null && Game != before);
        Assert.Equal(scene == 0, Scenes.Settings != null);
        Assert.Equal(score, GameValues.Score);
        if (button != "NormalBack") Assert.Equal(score, PlayerPrefs.GetInt("Score"));
    }

    [Theory]
    [InlineData(0, true)]
    [InlineData(1, false)]
    public void With_sound_off_the_extra_audio_sources_are_disabled_at_start(int sound, bool enabled)
    {
        // Sound 1 means off, which must disable every AS2 source at start.
        GameValues.Sound = sound;
        Load(1);
        Assert.All(Game.AS2, s => Assert.Equal(enabled, s.enabled));
    }
}
