/*
 * Plays effects through one source and UI clicks through another, and drives the music source
 * tagged "music". Volumes come from two sliders, default to 0.2 and are saved to PlayerPrefs.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.UI;

public class SoundMaster : MonoBehaviour
{
    public CreateNewWorld CNW;

    [SerializeField] private AudioSource music;
    [SerializeField] private AudioSource sound;
    [SerializeField] private AudioSource UI;

    [SerializeField] private Slider MusicSlider;
    [SerializeField] private Slider SoundSlider;

    public AudioClip StoneDistruct;
    public AudioClip BonusClip;
    public AudioClip GameOverClip;
    public AudioClip[] Musics;

    private void Awake()
    {
        music = GameObject.FindGameObjectWithTag("music").GetComponent<AudioSource>();
        StartCoroutine(WaitPlay());
        MusicSlider.value = PlayerPrefs.HasKey("Music") ? PlayerPrefs.GetFloat("Music") : 0.2f;
        SoundSlider.value = PlayerPrefs.HasKey("Sound") ? PlayerPrefs.GetFloat("Sound") : 0.2f;
    }

    public void MusicChange()
    {
        music.volume = MusicSlider.value;
        PlayerPrefs.SetFloat("Music", music.volume);
    }

    public void SoundChange()
    {
        sound.volume = SoundSlider.value;
        // UI clicks play 0.2 quieter only when that leaves more than 0.2: sound 0.8 gives 0.6,
        // while sound 0.3 stays 0.3.
        UI.volume = (sound.volume - 0.2f) > 0.2f ? (sound.volume - 0.2f) : sound.volume;
        PlayerPrefs.SetFloat("Sound", sound.volume);
    }

    public void WallDistruct()
    {
        sound.PlayOneShot(StoneDistruct);
    }

    public void BonusUp()
    {
        sound.PlayOneShot(BonusClip);
    }

    public void GameOver()
    {
        sound.PlayOneShot(GameOverClip);
    }

    public void MusicPlay(int WorldType)
    {
        music.Stop();
        music.clip = Musics[WorldType];
        music.Play();
    }

    public void PlaySound(AudioClip clip)
    {
        UI.PlayOneShot(clip);
    }

    /// <summary>
    /// A track starts only if the source has no clip, so music already playing on the surviving
    /// source continues. The half-second wait runs after the scene's Start methods have set
    /// WorldType.
    /// </summary>
    IEnumerator WaitPlay()
    {
        yield return new WaitForSeconds(0.5f);

        if (music.clip == null)
        {
            MusicPlay(CNW.WorldType);
        }
    }
}
