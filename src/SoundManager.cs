/*
 * Plays game sound effects and toggles sound and music. Effects are loaded by Resources path and
 * played as one-shots on OnePlay. The Soundon and Musicon toggles flip a flag, either mute OnePlay
 * through its volume or pause and resume Fon, and grey out or restore the matching button in
 * objectmanager. strt must be set before a toggle is used.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;

public class SoundManager : MonoBehaviour 
{
    public StartManager strt;

    public AudioSource Fon;

    public AudioSource OnePlay;

    /// <summary>
    /// Resources paths; SoundAttack picks one at random, so the list must not be empty.
    /// </summary>
    public List<string> patchAttack;

    /// <summary>
    /// Indexed directly by Soundbrik's id, which must be within range.
    /// </summary>
    public List<string> patchWeaponAttack;



    public string patchBuy;

    public string patchTap;

    public string weapon1;



    bool soundvolume = true;

    bool musicvolume = true;

	// Use this for initialization
	void Start ()
    {
	
	}
	
	// Update is called once per frame
	void Update ()
    {
	
	}

    public void SoundAttack()
    {

        OnePlay.PlayOneShot(Resources.Load<AudioClip>(patchAttack[Random.Range(0, patchAttack.Count)]));
    }

    public void SoundBuy()
    {

        OnePlay.PlayOneShot(Resources.Load<AudioClip>(patchBuy));
    }

    public void SoundTap()
    {
        OnePlay.PlayOneShot(Resources.Load<AudioClip>(patchTap));
    }

    public void Soundbrik(int id)
    {

        OnePlay.PlayOneShot(Resources.Load<AudioClip>(patchWeaponAttack[id]));
    }


    





    public void Soundon()
    {
        soundvolume = !soundvolume;
        if (soundvolume == false)
        {
            OnePlay.volume = 0;
            Debug.Log(" 0 = "+OnePlay.volume);
            // A half-grey tint marks the button and its first child image as off; white restores
            // them.
            strt.objectmanager.sound.color = new Color(0.5f, 0.5f, 0.5f);
            strt.objectmanager.sound.transform.GetChild(0).GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            OnePlay.volume = 1.0f;
            Debug.Log(OnePlay.volume);
            strt.objectmanager.sound.color = new Color(1, 1, 1);
            strt.objectmanager.sound.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1);
        }
    }

    public void Musicon()
    {
        musicvolume = !musicvolume;
        Debug.Log(musicvolume);
        if (musicvolume == false)
        {
            // Pause rather than Stop, so the music resumes where it left off when it is toggled
            // back on.
            Fon.Pause();
            strt.objectmanager.music.color = new Color(0.5f, 0.5f, 0.5f);
            strt.objectmanager.music.transform.GetChild(0).GetComponent<Image>().color = new Color(0.5f, 0.5f, 0.5f);
        }
        else
        {
            Fon.Play();
            strt.objectmanager.music.color = new Color(1, 1, 1);
            strt.objectmanager.music.transform.GetChild(0).GetComponent<Image>().color = new Color(1, 1, 1);
        }
    }
}
