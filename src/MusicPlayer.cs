using System.Collections;
using CommonEngine;
using CommonEngine.ScriptableObjects;
using CommonEngine.Utils;
using UnityEngine;

public class MusicPlayer : MonoBehaviourSingleton<MusicPlayer> {
    [SerializeField] AudioSource clickSource;
    [SerializeField] AudioSource noteSource;
    [SerializeField] AudioObject clickSound;
    [Tooltip("The sound that saved songs are played with")]
    [SerializeField] AudioObject songSound;

    public void PlayClickSound() {
        clickSound.Play(clickSource);
    }

    public void PlayNote(AudioObject sound, float pitch) {
        noteSource.clip = sound.Clip;
        noteSource.pitch = pitch;
        noteSource.Play();
    }

    public void PlaySong(Song song) {
        StopAllSongs();
        StartCoroutine(PlaySongCoroutine(song));
    }

    public void StopAllSongs() {
        StopAllCoroutines();
    }

    IEnumerator PlaySongCoroutine(Song song) {
        float startTime = MonoBehaviourSingleton<TimeManager>.Instance.Time;
        foreach (NoteTimePitchTuple note in song.notes) {
            yield return new WaitUntil(() => MonoBehaviourSingleton<TimeManager>.Instance.Time - startTime >= note.time);
            PlayNote(songSound, note.pitch);
        }
    }
}
