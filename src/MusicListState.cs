/*
 * Shows the saved songs. Init requests a banner ad, builds the view with close and credits
 * callbacks, and adds one slot per song from the GameData reached through the main screen state.
 * Deleting a song removes it from that GameData, saves under "data", destroys its slot and updates
 * the list. Closing destroys the banner, stops playback and pops this state.
 */
using UnityEngine;
using CommonEngine;
using CommonEngine.Utils;
using System;

public class MusicListState : State {
    [SerializeField] AdsManager adsManager;
    AudioSource audioSource;

    public MusicListState() {
    }

    public override void Init(StateInitParams initParams) {
        // The load success and failure callbacks are empty, so the list builds the same way
        // whatever the ad result.
        adsManager.Banner.RequestAd(OnAdLoaded, OnAdFailedToLoad);

        this.CreateView<MusicListStateView>();
        ((MusicListStateView)view).Init(
            onClose: () => { OnClose(); },
            onCredits: () => { OnCredits(); }
        );
        LoadSongs();
    }

    private void OnAdFailedToLoad(object sender, EventArgs e) {
    }

    private void OnAdLoaded(object sender, EventArgs e) {
    }

    public void DeleteSong(Song song, MusicSlot songSlot) {
        // Reads the same GameData instance the main screen saves into, so removals show up there
        // too.
        GameData gameData = StateManager.Instance.GetState<MainScreenState>().GameData;
        gameData.RemoveSong(song);
        GameDataHandler.Save<GameData>(gameData, "data");
        
        GameObject.Destroy(songSlot.gameObject);
        ((MusicListStateView)view).UpdateListView();
        CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.PlayClickSound();
    }

    void LoadSongs() {
        GameData gameData = StateManager.Instance.GetState<MainScreenState>().GameData;
        for (int i = 0; i < gameData.Songs.Count; i++) {
            ((MusicListStateView)view).AddMusicSlot(gameData.Songs[i]);
        }
    }

    void OnClose() {
        adsManager.Banner.DestroyBanner();
        CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.StopAllSongs();
        CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.PlayClickSound();
        StateManager.Instance.PopState();
    }

    void OnCredits() {
        CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.StopAllSongs();
        CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.PlayClickSound();
        StateManager.Instance.PushState<CreditsState>(null, true);
    }
}
