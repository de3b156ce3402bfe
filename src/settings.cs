/*
 * Toggles the sound and vibration settings, stores each choice in GameValues and PlayerPrefs, and
 * shows one of two buttons per setting to match, with 0 meaning on and 1 meaning off.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class settings : MonoBehaviour
{
    /// <summary>
    /// ButtonCheck shows index 0 while Sound is 0 and index 1 otherwise. VibrationButton follows
    /// the same rule with Vib.
    /// </summary>
    public GameObject [] SoundButton;
    public GameObject [] VibrationButton;
    public AudioSource AS;
    public AudioClip Sound;
   
	// Use this for initialization
	private void Start ()
	{
	    ButtonCheck();	
	}

    public void SoundOn()
    {
        GameValues.Sound = 0;
        PlayerPrefs.SetInt("Sound", GameValues.Sound);
        // Only SoundOn plays this clip, not SoundOf.
        AS.PlayOneShot(Sound);
        ButtonCheck();

    }

    public void SoundOf()
    {
        GameValues.Sound = 1;
        PlayerPrefs.SetInt("Sound", GameValues.Sound);
        ButtonCheck();
    }

    public void VibrationOn()
    {
        GameValues.Vib = 0;
        PlayerPrefs.SetInt("Vib", GameValues.Vib);
        // Only VibrationOn vibrates, not VibrationOf.
        Vibration.Vibrate(25);
        ButtonCheck();

    }

    public void VibrationOf()
    {
        GameValues.Vib = 1;
        PlayerPrefs.SetInt("Vib", GameValues.Vib);
        ButtonCheck();
    }

    /// <summary>
    /// Any value other than 0 counts as off, so each pair always ends with exactly one button
    /// active.
    /// </summary>
    private void ButtonCheck()
    {
        if (GameValues.Sound == 0)
        {
            SoundButton[0].SetActive(true);
            SoundButton[1].SetActive(false);
        }
        else
        {
            SoundButton[1].SetActive(true);
            SoundButton[0].SetActive(false);
        }
        if(GameValues.Vib==0)
        {
            VibrationButton[0].SetActive(true);
            VibrationButton[1].SetActive(false);

        }
        else
        {
            VibrationButton[1].SetActive(true);
            VibrationButton[0].SetActive(false);
        }
    }
}
