using UnityEngine;

/// <summary>
/// Holds the game's sound sources; scripts play them through PlaySound.
/// </summary>
public class AudioManager : MonoBehaviour
{
    // game
    public AudioSource newClickSFX;
    public AudioSource mouseClickSFX;
    public AudioSource rightAnswerSFX;
    public AudioSource errorSFX;
    public AudioSource handClapSfx;
    public AudioSource coinCollectSFX;
    public AudioSource heartFill;
    public AudioSource star;

    // main menu
    public AudioSource mosquitoFly;
    public AudioSource elephant;
    public AudioSource boing;

    // levels
    public AudioSource[] punch;
    public AudioSource[] explosion;
    public AudioSource[] girlCrySounds;
    public AudioSource girlLaugh;
    public AudioSource appleDrop;
    public AudioSource boxPutObject;
    public AudioSource bugZapSFX;
    public AudioSource balloonBurstSFX;
    public AudioSource sizzle;
    public AudioSource elevator;
    public AudioSource eggCrack;
    public AudioSource babyCry;
    public AudioSource babyLaugh;
    public AudioSource moleHoleTap;
    public AudioSource moleHoleCrash;
    public AudioSource moleScape;
    public AudioSource startMatchWhistle;
    public AudioSource arrrArrr;
    public AudioSource gharGhar;
    public AudioSource ghodGhod;
    public AudioSource hopHop;
    public AudioSource maaaMaaa;
    public AudioSource meow;

    /// <summary>
    /// Plays the source from the start. Returns false when there is nothing to play.
    /// </summary>
    public bool PlaySound(AudioSource sound)
    {
        if (!sound || !sound.clip)
            return false;

        sound.Play();
        return true;
    }
}
