/*
 * Runs a character shop screen where the player steps through fifteen characters by index, sees
 * each one's name, price and ownership, buys characters with tokens and picks one to use. The
 * private characterCount index (0–14) is the shared state: the next and back coroutines move it,
 * CharacterStatus rewrites the labels from it, and BuyEquipButton branches on it. Ownership flags,
 * the token balance and the chosen index are held in GameValues and written to PlayerPrefs as soon
 * as they change. Update runs every frame to apply the material for the current index and to
 * overwrite the token and equipped labels.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Button = UnityEngine.UI.Button;

public class Store : MonoBehaviour {


    /// <summary>
    /// Driven through the bool parameters Next-Page and Back-Page while a page turn runs.
    /// </summary>
    public Animator CharacterListAnim;
    /// <summary>
    /// Its Buy bool is pulsed for 0.1 seconds by PlayBuyAnim after each purchase or equip.
    /// </summary>
    public Animator PlayerAnim;

    /// <summary>
    /// Every entry needs a Button component, because both page-turn coroutines disable and
    /// re-enable that component on each one.
    /// </summary>
    public GameObject[] NextBackButton;

    public GameObject Characters;
    /// <summary>
    /// Indexed directly by characterCount, so it needs an entry for every index from 0 through 14
    /// that the page buttons can reach, or Update throws.
    /// </summary>
    public Material[] CharactersMaterials;

    /// <summary>
    /// Index of the character on show. It starts at 0, and the bounds checks in NextPage and
    /// BackPage keep it between 0 and 14.
    /// </summary>
    private int characterCount;

    public Text CharacterNameText;
    /// <summary>
    /// Shows BUY, EQUiP or EQUiPPED, depending on ownership and on whether the shown index is the
    /// saved choice.
    /// </summary>
    public Text BuyandEquiptText;
    /// <summary>
    /// Shows the token price. It is empty for index 0 and for any character already owned.
    /// </summary>
    public Text CharacterTokenText;
    public Text TokenText;

    /// <summary>
    /// Plays every clip below through PlayOneShot, so sounds can overlap rather than cut each other
    /// off.
    /// </summary>
    public AudioSource AS;
    public AudioClip Collect;
    public AudioClip NoMoney;
    public AudioClip Equip;
    public AudioClip ClickSound;

    // Use this for initialization
    private void Start ()
	{
        
	    // Fills the labels for index 0 once. After this, the labels change only on page turns and
	    // purchases, apart from what Update overwrites every frame.
	    CharacterStatus();

    }

    /// <summary>
    /// Runs every frame, after any label change made by CharacterStatus, so the text set here wins
    /// whenever both write the same label.
    /// </summary>
    private void Update()
    {
        
        // Reassigning the material every frame keeps the preview in step with characterCount, so
        // the coroutines never have to touch the renderer.
        Characters.GetComponent<Renderer>().material = CharactersMaterials[characterCount];

       if(characterCount==0)
        {
            CharacterNameText.text = "RED";
        }
        // Concatenating with an empty string turns the integer balance into text.
        TokenText.text = GameValues.Token + string.Empty;

        // Overrides the EQUiP text from CharacterStatus while the shown index is the saved choice.
        // Because CharacterStatus writes BuyandEquiptText for every index, paging away restores
        // the normal text.
        if(characterCount==GameValues.Players)
        {
            BuyandEquiptText.text = "EQUiPPED";
        }
       

    }

    /// <summary>
    /// Wired to the next button. The work runs in a coroutine because it waits between steps.
    /// </summary>
    public void NextButtonClick()
    {
        StartCoroutine(NextPage());
    }

    private IEnumerator NextPage()
    {
        // Index 14 is the last character, so a press there does nothing, not even the click sound.
        if (characterCount < 14)
        {
            CharacterListAnim.SetBool("Next-Page", true);

            foreach (var button in NextBackButton)
            {
                // The buttons are disabled before the first yield, so a second press cannot start
                // an overlapping page turn while this one is waiting.
                button.GetComponent<Button>().enabled = false;
            }

            AS.PlayOneShot(ClickSound);
            yield return new WaitForSeconds(0.1f);


            // Next-Page stays true for 0.1 seconds, then is cleared so it can be set again on the
            // next press.
            CharacterListAnim.SetBool("Next-Page", false);

            characterCount = characterCount + 1;

            
            // Refreshes the labels only after the index moves, so they describe the new character.
            CharacterStatus();

            // The buttons come back 0.3 seconds in total after the press.
            yield return new WaitForSeconds(0.2f);

            foreach (var button in NextBackButton)
            {
                button.GetComponent<Button>().enabled = true;
            }

        }
    }



    /// <summary>
    /// Wired to the back button and mirrors NextButtonClick.
    /// </summary>
    public void BackButtonClick()
    {
        StartCoroutine(BackPage());
    }

    private IEnumerator BackPage()
    {
        // Mirrors NextPage with 0 as the lower bound. Here the index changes and the labels
        // refresh before Back-Page is cleared, rather than after.
        if (characterCount > 0)
        {
            CharacterListAnim.SetBool("Back-Page", true);

            foreach (var button in NextBackButton)
            {
                button.GetComponent<Button>().enabled = false;
            }

            AS.PlayOneShot(ClickSound);
            yield return new WaitForSeconds(0.1f);

            characterCount = characterCount - 1;

            CharacterStatus();
            CharacterListAnim.SetBool("Back-Page", false);

            yield return new WaitForSeconds(0.2f);

            foreach (var button in NextBackButton)
            {
                button.GetComponent<Button>().enabled = true;
            }
        }
    }

    /// <summary>
    /// Maps the index to its name. For indices 1–14 it also shows BUY with the token price when the
    /// matching GameValues flag is 0, or EQUiP with an empty price otherwise. The prices shown are
    /// 1 for indices 1–5, 2 for 6–10 and 3 for 11–14, the same amounts BuyEquipButton checks and
    /// BuyNowButton deducts. An index outside 0–14 leaves every label unchanged.
    /// </summary>
    private void CharacterStatus()
    {
        // Index 0 has no ownership flag, so it always shows EQUiP with no price.
        if (characterCount == 0)
        {
            CharacterNameText.text = "RED";
            BuyandEquiptText.text = "EQUiP";
            CharacterTokenText.text = string.Empty;
        }
        else if (characterCount == 1)
        {
            CharacterNameText.text = "BLUE";
            if (GameValues.Blue == 0)
            {
                BuyandEquiptText.text = "BUY";
                CharacterTokenText.text = "1";
            }
            else
            {
                CharacterTokenText.text = string.Empty;
                BuyandEquiptText.text = "EQUiP";

            }

        }
        else if (characterCount == 2)
        {
            CharacterNameText.text = "PiNK";
            if (GameValues.Pink == 0)
            {
                BuyandEquiptText.text = "BUY";
                CharacterTokenText.text = "1";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 3)
        {
            CharacterNameText.text = "GHOST";
            if (GameValues.Ghost == 0)
            {
                BuyandEquiptText.text = "BUY";
                CharacterTokenText.text = "1";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 4)
        {
            CharacterNameText.text = "BLUE BEAR";
            if (GameValues.BlueBear == 0)
            {
                BuyandEquiptText.text = "BUY";
                CharacterTokenText.text = "1";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 5)
        {
            CharacterNameText.text = "PANDA";
            if (GameValues.Panda == 0)
            {
                BuyandEquiptText.text = "BUY";
                CharacterTokenText.text = "1";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 6)
        {
            CharacterNameText.text = "SUSHi";
            if (GameValues.Sushi == 0)
            {
                BuyandEquiptText.text = "BUY";
                CharacterTokenText.text = "2";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 7)
        {
            CharacterNameText.text = "STAR";
            if (GameValues.Star == 0)
            {
                CharacterTokenText.text = "2";
                BuyandEquiptText.text = "BUY";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 8)
        {
            CharacterNameText.text = "SPONGE";
            if (GameValues.Sponge == 0)
            {
                CharacterTokenText.text = "2";
                BuyandEquiptText.text = "BUY";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 9)
        {
            CharacterNameText.text = "RAiNBOW";
            if (GameValues.Rainbow == 0)
            {
                CharacterTokenText.text = "2";
                BuyandEquiptText.text = "BUY";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 10)
        {
            CharacterNameText.text = "MUSHROOM";
            if (GameValues.Mushroom == 0)
            {
                CharacterTokenText.text = "2";
                BuyandEquiptText.text = "BUY";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 11)
        {
            CharacterNameText.text = "SKULL";
            if (GameValues.Skull == 0)
            {
                CharacterTokenText.text = "3";
                BuyandEquiptText.text = "BUY";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 12)
        {
            CharacterNameText.text = "ROBOT";
            if (GameValues.Robot == 0)
            {
                CharacterTokenText.text = "3";
                BuyandEquiptText.text = "BUY";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 13)
        {
            CharacterNameText.text = "PENGUiN";
            if (GameValues.Penguin == 0)
            {
                CharacterTokenText.text = "3";
                BuyandEquiptText.text = "BUY";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
        else if (characterCount == 14)
        {
            CharacterNameText.text = "ALiEN";
            if (GameValues.Alien == 0)
            {
                CharacterTokenText.text = "3";
                BuyandEquiptText.text = "BUY";
            }
            else
            {
                BuyandEquiptText.text = "EQUiP";
                CharacterTokenText.text = string.Empty;
            }
        }
    }

    /// <summary>
    /// Handles the single action button. If the shown character is unowned, it buys it when the
    /// balance covers the price. If the character is already owned, it equips it. Buying and
    /// equipping take separate presses, because a purchase leaves GameValues.Players unchanged.
    /// </summary>
    public void BuyEquipButton()
    {
        // Index 0 cannot be bought, so a press equips it straight away.
        if(characterCount==0)
        {
            SaveCharacters();
        }
        else if (characterCount == 1)
        {
            if (GameValues.Blue == 0)
            {
                // The balance is checked against the price here, but BuyNowButton picks the amount
                // to take from the index range, so the two must stay in agreement.
                if (GameValues.Token >= 1)
                {
                    // Sets and saves the flag first, so that the CharacterStatus call inside
                    // BuyNowButton already sees the character as owned.
                    GameValues.Blue = 1;
                    PlayerPrefs.SetInt("Blue", GameValues.Blue);
                    BuyNowButton();
                }
                else
                {
                    // When the balance is short, nothing is changed and only the NoMoney clip
                    // plays.
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 2)
        {
            if (GameValues.Pink == 0)
            {
                if (GameValues.Token >= 1)
                {
                    GameValues.Pink = 1;
                    PlayerPrefs.SetInt("Pink", GameValues.Pink);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 3)
        {
            if (GameValues.Ghost == 0)
            {
                if (GameValues.Token >= 1)
                {
                    GameValues.Ghost = 1;
                    PlayerPrefs.SetInt("Ghost", GameValues.Ghost);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 4)
        {
            if (GameValues.BlueBear == 0)
            {
                if (GameValues.Token >= 1)
                {
                    GameValues.BlueBear = 1;
                    PlayerPrefs.SetInt("BlueBear", GameValues.BlueBear);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 5)
        {
            if (GameValues.Panda == 0)
            {
                if (GameValues.Token >= 1)
                {
                    GameValues.Panda = 1;
                    PlayerPrefs.SetInt("Panda", GameValues.Panda);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 6)
        {
            if (GameValues.Sushi == 0)
            {
                // Indices 6–10 cost 2 tokens.
                if (GameValues.Token >= 2)
                {
                    GameValues.Sushi = 1;
                    PlayerPrefs.SetInt("sushi", GameValues.Sushi);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 7)
        {
            if (GameValues.Star == 0)
            {
                if (GameValues.Token >= 2)
                {
                    GameValues.Star = 1;
                    PlayerPrefs.SetInt("Star", GameValues.Star);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 8)
        {
            if (GameValues.Sponge == 0)
            {
                if (GameValues.Token >= 2)
                {
                    GameValues.Sponge = 1;
                    PlayerPrefs.SetInt("Sponge", GameValues.Sponge);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 9)
        {
            if (GameValues.Rainbow == 0)
            {
                if (GameValues.Token >= 2)
                {
                    GameValues.Rainbow = 1;
                    PlayerPrefs.SetInt("Rainbow", GameValues.Rainbow);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 10)
        {
            if (GameValues.Mushroom == 0)
            {
                if (GameValues.Token >= 2)
                {
                    GameValues.Mushroom = 1;
                    PlayerPrefs.SetInt("Mushroom", GameValues.Mushroom);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 11)
        {
            CharacterNameText.text = "SKULL";
            if (GameValues.Skull == 0)
            {
                // Indices 11–14 cost 3 tokens.
                if (GameValues.Token >= 3)
                {
                    GameValues.Skull = 1;
                    PlayerPrefs.SetInt("Skull", GameValues.Skull);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 12)
        {
            CharacterNameText.text = "ROBOT";
            if (GameValues.Robot == 0)
            {
                if (GameValues.Token >= 3)
                {
                    GameValues.Robot = 1;
                    PlayerPrefs.SetInt("Robot", GameValues.Robot);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 13)
        {
            CharacterNameText.text = "PENGUiN";
            if (GameValues.Penguin == 0)
            {
                if (GameValues.Token >= 3)
                {
                    GameValues.Penguin = 1;
                    PlayerPrefs.SetInt("Penguin", GameValues.Penguin);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
        else if (characterCount == 14)
        {
            CharacterNameText.text = "ALiEN";
            if (GameValues.Alien == 0)
            {
                if (GameValues.Token >= 3)
                {
                    GameValues.Alien = 1;
                    PlayerPrefs.SetInt("Alien", GameValues.Alien);
                    BuyNowButton();
                }
                else
                {
                    AS.PlayOneShot(NoMoney);
                }

            }
            else
            {
                SaveCharacters();
            }
        }
    }

    /// <summary>
    /// Deducts the price chosen by index range, then saves the new balance. For example, with Token
    /// at 5 on index 12, BuyEquipButton passes the check of at least 3, this method sets Token to 2
    /// and stores it under Token, and CharacterStatus then shows EQUiP with an empty price. Index 0
    /// matches no branch, so nothing happens for it.
    /// </summary>
    private void BuyNowButton()
    {
        if (characterCount >= 1 && characterCount <= 5)
        {
            GameValues.Token = GameValues.Token - 1;
            PlayerPrefs.SetInt("Token", GameValues.Token);
            AS.PlayOneShot(Collect);
            // Runs after the flag was set, so the labels switch from BUY to EQUiP.
            CharacterStatus();
            StartCoroutine(PlayBuyAnim());
        }
        else if (characterCount >= 6 && characterCount <= 10)
        {
            GameValues.Token = GameValues.Token - 2;
            PlayerPrefs.SetInt("Token", GameValues.Token);
            AS.PlayOneShot(Collect);
            CharacterStatus();
            StartCoroutine(PlayBuyAnim());
        }
        else if (characterCount >= 11 && characterCount <= 14)
        {
            GameValues.Token = GameValues.Token - 3;
            PlayerPrefs.SetInt("Token", GameValues.Token);
            AS.PlayOneShot(Collect);
            CharacterStatus();
            StartCoroutine(PlayBuyAnim());
        }

    }

    /// <summary>
    /// Stores the shown index as the chosen character. On the next frame, Update finds it equal to
    /// GameValues.Players and shows EQUiPPED.
    /// </summary>
    private void SaveCharacters()
    {
        GameValues.Players = characterCount;
        PlayerPrefs.SetInt("Players", GameValues.Players);
        AS.PlayOneShot(Equip);
        // Uses the same Buy animation pulse as a purchase.
        StartCoroutine(PlayBuyAnim());
    }

    /// <summary>
    /// Plays the click and then loads the scene at build index 0.
    /// </summary>
    public void Exit()
    {
        AS.PlayOneShot(ClickSound);
        SceneManager.LoadScene(0);
    }

    /// <summary>
    /// Sets Buy to true, then back to false after 0.1 seconds, giving a short pulse rather than a
    /// lasting state.
    /// </summary>
    private IEnumerator PlayBuyAnim()
    {
        PlayerAnim.SetBool("Buy", true);

        yield return new WaitForSeconds(0.1f);

        PlayerAnim.SetBool("Buy", false);
    }
}
