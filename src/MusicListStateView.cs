using System;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The song list; okButton closes it. Init runs at every opening: it replaces the listeners and
/// removes the slots of the opening before.
/// </summary>
public class MusicListStateView : NoConnectionStateView {
    [SerializeField] Button creditsButton;
    [SerializeField] MusicSlot musicSlotTemplate;
    [SerializeField] GameObject noSongsText;

    public void Init(Action onClose, Action onCredits) {
        Init(onClose);
        creditsButton.onClick.RemoveAllListeners();
        creditsButton.onClick.AddListener(() => { onCredits(); });
        foreach (MusicSlot slot in GetComponentsInChildren<MusicSlot>()) {
            Destroy(slot.gameObject);
        }
        UpdateListView();
    }

    public void AddMusicSlot(Song song) {
        MusicSlot slot = Instantiate(musicSlotTemplate, musicSlotTemplate.transform.parent);
        slot.gameObject.SetActive(true);
        slot.Init(song);
        UpdateListView();
    }

    public void UpdateListView() {
        noSongsText.SetActive(GameData.Instance.Songs.Count == 0);
    }
}
