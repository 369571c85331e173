using CommonEngine;
using CommonEngine.Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A saved song in the music list: its name, a play button and a delete button.
/// </summary>
public class MusicSlot : MonoBehaviour {
    [SerializeField] Text nameText;
    [SerializeField] Button playButton;
    [SerializeField] Button deleteButton;

    public void Init(Song song) {
        gameObject.name = song.name;
        nameText.text = song.name;
        playButton.onClick.AddListener(() => { MonoBehaviourSingleton<MusicPlayer>.Instance.PlaySong(song); });
        deleteButton.onClick.AddListener(() => { StateManager.Instance.GetState<MusicListState>().DeleteSong(song, this); });
    }
}
