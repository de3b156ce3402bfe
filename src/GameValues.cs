/*
 * Holds the game's saved progress and settings as static ints, each read from PlayerPrefs by its
 * own key when the class's static initializers run, which is no later than the first access to any
 * field. After that, the fields and PlayerPrefs are separate: a later PlayerPrefs.SetInt does not
 * change a field, and changing a field stores nothing by itself. A key that was never set reads as
 * 0.
 */
using UnityEngine;

public class GameValues
{
    // OYUN AÇILIRKEN KAYITLI DEĞERLER PLAYERPREFS İLE OKUNUR
    public static int Level = PlayerPrefs.GetInt("Level");
    public static int Score = PlayerPrefs.GetInt("Score");
    public static int BestScore = PlayerPrefs.GetInt("BestScore");
    public static int RewardLevel = PlayerPrefs.GetInt("RewardLevel"); // HER 10 LEVELDE BİR TOKEN
    public static int Token = PlayerPrefs.GetInt("Token");
    public static int Players = PlayerPrefs.GetInt("Players"); // SEÇİLEN KARAKTER, 0 RED
    public static int Sound = PlayerPrefs.GetInt("Sound"); // 0 AÇIK 1 KAPALI
    public static int Vib = PlayerPrefs.GetInt("Vib"); // 0 AÇIK 1 KAPALI
    public static int islogin; // KAYDEDİLMEZ, SCOREBOARD AYARLAR

    // KARAKTERLER 0 ALINMADI 1 ALINDI
    public static int Blue = PlayerPrefs.GetInt("Blue");
    public static int Pink = PlayerPrefs.GetInt("Pink");
    public static int Ghost = PlayerPrefs.GetInt("Ghost");
    public static int BlueBear = PlayerPrefs.GetInt("BlueBear");
    public static int Panda = PlayerPrefs.GetInt("Panda");
    public static int Sushi = PlayerPrefs.GetInt("sushi");
    public static int Star = PlayerPrefs.GetInt("Star");
    public static int Sponge = PlayerPrefs.GetInt("Sponge");
    public static int Rainbow = PlayerPrefs.GetInt("Rainbow");
    public static int Mushroom = PlayerPrefs.GetInt("Mushroom");
    public static int Skull = PlayerPrefs.GetInt("Skull");
    public static int Robot = PlayerPrefs.GetInt("Robot");
    public static int Penguin = PlayerPrefs.GetInt("Penguin");
    public static int Alien = PlayerPrefs.GetInt("Alien");
}
