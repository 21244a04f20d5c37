/*
 * Keeps one shared instance, set in Awake, through which other scripts play sound. Each named
 * effect method hands its clip to PlayEffect, which plays it once on effectsSource. PlayMusic puts
 * musics[i] on musicSource and starts it. Both read God._god.soundEnable on every call, so God
 * must exist before the first sound is asked for.
 */
using UnityEngine;

/// <summary>
/// Plays each effect once on the effects source and the music on its own source; nothing plays
/// while God's soundEnable is off.
/// </summary>
public class SoundManager : MonoBehaviour {

    public static SoundManager _soundManager;

    public AudioSource effectsSource;
    public AudioSource musicSource;

    [Header("Effects")]
    public AudioClip hit;
    public AudioClip bomb;
    public AudioClip loose;
    public AudioClip getPowerUp;
    public AudioClip openGift;
    public AudioClip unlockAnimal;
    public AudioClip unlockMombo;
    public AudioClip pop;
    public AudioClip levelUp;
    public AudioClip bestScore;

    [Header("Music")]
    public AudioClip[] musics;

    void Awake()
    {
        _soundManager = this;
    }

    void PlayEffect(AudioClip clip)
    {
        if (God._god.soundEnable)
            effectsSource.PlayOneShot(clip);
    }

    public void PlayMusic(int i)
    {
        // Returns without touching musicSource, so music that is already playing continues when
        // sound is turned off.
        if (!God._god.soundEnable)
            return;
        // Any i outside the musics array throws. Scene fills it with three clips, so 0 to 2 are
        // the valid values.
        musicSource.clip = musics[i];
        musicSource.Play();
    }

    public void Hit() { PlayEffect(hit); }
    public void Bomb() { PlayEffect(bomb); }
    public void Loose() { PlayEffect(loose); }
    public void GetPowerUp() { PlayEffect(getPowerUp); }
    public void OpenGift() { PlayEffect(openGift); }
    public void UnlockAnimal() { PlayEffect(unlockAnimal); }
    public void UnlockMombo() { PlayEffect(unlockMombo); }
    public void PlayPop() { PlayEffect(pop); }
    public void LevelUp() { PlayEffect(levelUp); }
    public void PlayBestScore() { PlayEffect(bestScore); }
}
