// Plays the game scene as a player would: holds the screen, and lets go while the next piece to meet
// is an Enemy and turbo is off; stops on the level up or game over panel and prints what the game shows.
using System;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

int seed = args.Length > 0 ? int.Parse(args[0]) : 1;
UnityEngine.Random.InitState(seed);
SceneManager.LoadScene(1);
Host.Step(false);
Players game = Scenes.Players;
int frames = 1;
for (; frames < 60 * 120 && !game.LevelUpPanel.activeSelf && !game.GameoverPanel.activeSelf; frames++)
{
    Transform next = Host.Next();
    Host.Step(Players.isTurbo == 1 || next == null || Host.Facing(next).tag != "Enemy");
}
for (int i = 0; i < 90; i++) Host.Step(false); // THE STAR SCORE COMES A SECOND LATER

Console.WriteLine();
Console.WriteLine("seed " + seed + ", " + frames + " frames (" + frames / 60 + " s)");
if (game.LevelUpPanel.activeSelf)
{
    Console.WriteLine("LEVEL UP panel: score " + game.LevelUpScore.text + ", level " + game.LevelText[0].text
        + ", next level " + game.NextLevelText.text + ", stars " + game.Stars.Count(s => s.activeSelf)
        + ", reward token " + (game.RevardToken.activeSelf ? "yes" : "no"));
}
else if (game.GameoverPanel.activeSelf)
{
    Console.WriteLine("GAME OVER panel: score " + game.GameoverScoreText.text + ", best score " + game.BestScoreText.text
        + ", level " + game.LevelText[0].text);
}
else
{
    Console.WriteLine("no panel: " + game.GamepanelScoreText.text);
}
Console.WriteLine("saved: level " + GameValues.Level + ", best score " + GameValues.BestScore + ", tokens " + GameValues.Token);
