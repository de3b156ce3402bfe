/*
 * Checks the store scene (2) and the menu scene (0) through Play's helpers. The store tests cover
 * paging through the characters, buying with tokens, equipping and leaving. The menu tests cover
 * the sound and vibration switches, sign-in, and the leaderboard that the Play Games stub keeps in
 * memory. Restart is used after each change to show that the value was saved, not only set in
 * GameValues.
 */
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Xunit;

public class StoreAndMenu : Play
{
    static Store Shop => Scenes.Store;

    // NEXT OR BACK, THEN THE PAGE ANIMATION AND THE BUTTONS' PAUSE
    static void Page(int pages)
    {
        // Each click is followed by 20 frames, the time the next and back buttons stay disabled
        // while the page animates.
        for (int i = 0; i < System.Math.Abs(pages); i++)
        {
            if (pages > 0) Shop.NextButtonClick(); else Shop.BackButtonClick();
            Frames(20);
        }
    }

    [Fact]
    public void Next_and_back_step_through_the_15_characters_with_their_names_and_prices()
    {
        GameValues.Token = 5;
        GameValues.Pink = 1;
        Load(2);
        Assert.Equal("5", Shop.TokenText.text);
        Assert.Equal("EQUiPPED", Shop.BuyandEquiptText.text);
        Shop.NextButtonClick();
        Assert.All(Shop.NextBackButton, b => Assert.False(b.GetComponent<Button>().enabled));
        Frames(20);
        Assert.All(Shop.NextBackButton, b => Assert.True(b.GetComponent<Button>().enabled));
        // Paging puts the character's material object itself on the preview renderer, not a copy.
        Assert.Same(Shop.CharactersMaterials[1], Shop.Characters.GetComponent<Renderer>().material);
        var pages = new[] { (Shop.CharacterNameText.text, Shop.CharacterTokenText.text, Shop.BuyandEquiptText.text) }.ToList();
        // Pages 1 to 14 are read, then one more Next: on the last character it stays, so ALiEN is
        // read twice, and the starting, equipped character is not in the list.
        for (int i = 0; i < 14; i++)
        {
            Page(1);
            pages.Add((Shop.CharacterNameText.text, Shop.CharacterTokenText.text, Shop.BuyandEquiptText.text));
        }
        Assert.Equal(new[] { "BLUE", "PiNK", "GHOST", "BLUE BEAR", "PANDA", "SUSHi", "STAR", "SPONGE", "RAiNBOW", "MUSHROOM", "SKULL", "ROBOT", "PENGUiN", "ALiEN", "ALiEN" }, pages.Select(p => p.Item1));
        // PiNK shows no price and offers EQUiP because Pink is owned; ALiEN is not owned and
        // offers BUY.
        Assert.Equal("1,,1,1,1,2,2,2,2,2,3,3,3,3,3", string.Join(",", pages.Select(p => p.Item2)));
        Assert.Equal("EQUiP", pages[1].Item3);
        Assert.Equal("BUY", pages[13].Item3);
        Page(-1);
        Assert.Equal("PENGUiN", Shop.CharacterNameText.text);
    }

    [Fact]
    public void Buying_takes_the_price_when_the_tokens_are_enough_and_otherwise_plays_no_money()
    {
        GameValues.Token = 3;
        Load(2);
        // Six pages on is SUSHi at 2 tokens: 3 tokens buy it, leaving 1, and Restart shows both
        // were saved. Five more pages is SKULL at 3, too dear for the 1 left.
        Page(6);
        Assert.Contains("sound Collect", Log(Shop.BuyEquipButton));
        Assert.Equal("EQUiP", Shop.BuyandEquiptText.text);
        Restart();
        Assert.Equal(1, GameValues.Sushi);
        Assert.Equal(1, GameValues.Token);
        Page(5);
        Assert.Contains("sound NoMoney", Log(Shop.BuyEquipButton));
        Assert.Equal("BUY", Shop.BuyandEquiptText.text);
        Assert.Equal(0, GameValues.Skull);
        Assert.Equal(1, GameValues.Token);
    }

    [Fact]
    public void Equipping_an_owned_character_saves_it_and_the_game_rocket_is_that_character()
    {
        GameValues.Panda = 1;
        Load(2);
        // Page 5 is the owned PANDA; equipping saves Players 5, and the next game builds Character
        // 5 as the rocket.
        Page(5);
        Shop.BuyEquipButton();
        Frames(1);
        Assert.Equal("EQUiPPED", Shop.BuyandEquiptText.text);
        Restart();
        Assert.Equal(5, GameValues.Players);
        Load(1);
        Assert.Equal("Character 5(Clone)", Game.PlayerTransform.transform.GetChild(0).name);
    }

    [Fact]
    public void Exit_goes_back_to_the_menu()
    {
        Load(2);
        Shop.Exit();
        Frames(1);
        Assert.NotNull(Scenes.Settings);
    }

    [Fact]
    public void Sound_on_and_off_is_saved_and_shown_and_turning_it_on_clicks()
    {
        Load(0);
        // SoundOf turns sound off, saved as 1; SoundOn saves 0 and plays the Sound clip.
        Scenes.Settings.SoundOf();
        Assert.False(Scenes.Settings.SoundButton[0].activeSelf);
        Assert.True(Scenes.Settings.SoundButton[1].activeSelf);
        Restart();
        Assert.Equal(1, GameValues.Sound);
        Assert.Contains("sound Sound", Log(Scenes.Settings.SoundOn));
        Assert.True(Scenes.Settings.SoundButton[0].activeSelf);
        Assert.False(Scenes.Settings.SoundButton[1].activeSelf);
        Restart();
        Assert.Equal(0, GameValues.Sound);
    }

    [Fact]
    public void Vibration_on_and_off_is_saved_and_shown_and_turning_it_on_vibrates()
    {
        Load(0);
        // As with sound, 1 saves vibration off, and turning it back on vibrates for 25 ms.
        Scenes.Settings.VibrationOf();
        Assert.False(Scenes.Settings.VibrationButton[0].activeSelf);
        Assert.True(Scenes.Settings.VibrationButton[1].activeSelf);
        Restart();
        Assert.Equal(1, GameValues.Vib);
        Assert.Contains("vibrate 25 ms", Log(Scenes.Settings.VibrationOn));
        Assert.True(Scenes.Settings.VibrationButton[0].activeSelf);
        Restart();
        Assert.Equal(0, GameValues.Vib);
    }

    [Fact]
    public void The_menu_signs_in_at_start_and_a_failed_sign_in_is_not_retried()
    {
        // The menu signs in on load; with islogin set to 1, the reloaded menu leaves the new
        // session signed out.
        Load(0);
        Assert.True(Social.localUser.authenticated);
        GameValues.islogin = 1;
        Load(0);
        Assert.False(Social.localUser.authenticated);
    }

    [Fact]
    public void The_leaderboard_shows_only_when_signed_in()
    {
        Load(0);
        string shown = Log(Scenes.ScoreBoard.OnShowLeaderBoard);
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID", shown);
        Assert.Single(shown.Split('\n'), line => line.Contains("leaderboard"));
        GameValues.islogin = 1;
        Load(0);
        // The stub's signed-out message also contains "leaderboard", so this passes only if the
        // button never reaches ShowLeaderboardUI.
        Assert.DoesNotContain("leaderboard", Log(Scenes.ScoreBoard.OnShowLeaderBoard));
    }

    [Fact]
    public void The_best_score_is_posted_from_the_button_and_from_PostHighScore()
    {
        Load(0);
        GameValues.BestScore = 4321;
        // The button both posts the best score and shows the board; PostHighScore's 5000 then
        // replaces 4321 as the kept best.
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 4321", Log(Scenes.ScoreBoard.OnAddScoreToLeaderBorad));
        GameValues.BestScore = 5000;
        ScoreBoard.PostHighScore();
        Assert.Contains("leaderboard YOUR_LEADERBOARD_ID: 5000", Log(Scenes.ScoreBoard.OnShowLeaderBoard));
    }
}
