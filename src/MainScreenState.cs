/*
 * Drives the main screen. It builds its view, gives the view callbacks for switching instruments,
 * premium info, the song list and saving, and tracks which instrument in the view's array is
 * enabled. Init must run before any callback fires, because it fills mainView, instruments and
 * adDisplayManager, which the callbacks use. Switching instruments wraps around both ends of the
 * array and refreshes the neighbour icons. Saving turns the current note line into a Song, adds it
 * to the shared GameData and writes everything under "data", unless the free slot limit stops it.
 */
using UnityEngine;
using CommonEngine;
using CommonEngine.Utils;
using UnityEngine.UI;

public class MainScreenState : State {
    Instrument[] instruments;
    /// <summary>
    /// Index into instruments of the one enabled instrument; it starts at 0, so Init enables the
    /// first entry.
    /// </summary>
    int activeInstrumentIndex = 0;
    AdDisplayManager adDisplayManager;

    public GameData GameData { get { return GameData.Instance; } }
    
    MainScreenStateView mainView;

    public MainScreenState() {
    }

    public override void Init(StateInitParams initParams) {
        this.CreateView<MainScreenStateView>();

        mainView = (MainScreenStateView)view;
        mainView.Init(
            nextInstrument: () => { NextInstrument(); },
            previousInstrument: () => { PreviousInstrument(); },
            onPremiumInfo: () => { OnPremiumInfo(); },
            onMusicList: () => { OnMusicList(); },
            onSave: () => { OnSave(); }
        );

        // Runs after mainView is assigned, so the null check in HandlePremiumActive passes and the
        // premium button and panel are set from the stored flag.
        HandlePremiumActive(GameData.Instance.premiumEnabled);

        instruments = mainView.GetInstruments();
        instruments[activeInstrumentIndex].Enable(true);
        SetButtonsIcons();

        // Found in the scene once here and told about every later instrument switch.
        adDisplayManager = FindObjectOfType<AdDisplayManager>();
    }
    
    public void EnablePremiumInstrumentPanel(string textKey) {
        ((MainScreenStateView)view).EnablePremiumInstrumentPanel(textKey);
    }
    
    public void DisablePremiumInstrumentPanel() {
        ((MainScreenStateView)view).DisablePremiumInstrumentPanel();
    }

    /// <summary>
    /// Calls made before Init has set mainView do nothing.
    /// </summary>
    public void HandlePremiumActive(bool premiumActive) {
        if (mainView != null) {
            mainView.HandlePremiumActive(premiumActive);
        }
    }

    void NextInstrument() {
        instruments[activeInstrumentIndex].Enable(false);
        // Wraps forward: with 3 instruments, index 2 goes back to 0.
        if (activeInstrumentIndex + 1 < instruments.Length) {
            activeInstrumentIndex++;
        } else {
            activeInstrumentIndex = 0;
        }
        instruments[activeInstrumentIndex].Enable(true);
        SetButtonsIcons();
        CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.PlayClickSound();

        adDisplayManager.OnInstrumentChange(instruments[activeInstrumentIndex]);
    }

    void PreviousInstrument() {
        instruments[activeInstrumentIndex].Enable(false);
        // Wraps backward: with 3 instruments, index 0 goes to 2.
        if (activeInstrumentIndex - 1 >= 0) {
            activeInstrumentIndex--;
        } else {
            activeInstrumentIndex = instruments.Length - 1;
        }
        instruments[activeInstrumentIndex].Enable(true);
        SetButtonsIcons();
        CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.PlayClickSound();

        adDisplayManager.OnInstrumentChange(instruments[activeInstrumentIndex]);
    }

    void OnSave() {
        // An empty note line saves nothing and plays no sound.
        if (NoteLine.Instance.GetNoteUIList().Count == 0) {
            return;
        }

        // Free users are limited by the "freeSongSlots" setting, with 3 passed as the fallback;
        // with 3 stored songs and a limit of 3, the no-more-slots state is pushed instead of
        // saving.
        if (!GameData.premiumEnabled && GameData.Songs.Count >= CommonEngine.Utils.MonoBehaviourSingleton<ModelManager>.Instance.Settings.GetIntByKey("freeSongSlots", 3)) {
            CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.PlayClickSound();
            CommonEngine.Utils.MonoBehaviourSingleton<StateManager>.Instance.PushState<NoMoreSlotsState>(null, false);
            return;
        }

        NoteTimePitchTuple[] notes = MusicSave.GetNotesArray(NoteLine.Instance.GetNoteUIList());
        // Name is the translated default name plus TotalSongsCounter + 1, so a counter of 4 gives
        // the suffix 5.
        string name = CommonEngine.Utils.MonoBehaviourSingleton<ModelManager>.Instance.Translations.GetTextByKey("defaultSongName") + " " + (GameData.TotalSongsCounter + 1);
        Song song = new Song(notes, name);
        GameData.AddSong(song);

        // Saves the whole GameData after the song is added and before the confirmation panel
        // shows.
        GameDataHandler.Save<GameData>(GameData, "data");
        mainView.ShowMusicSavedPanel();
    }

    void OnMusicList() {
        CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.StopAllSongs();
        CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.PlayClickSound();
        CommonEngine.Utils.MonoBehaviourSingleton<StateManager>.Instance.PushState<MusicListState>(null, true);
    }

    void SetButtonsIcons() {
        // Same wraparound as the next/previous handlers, so the icons show the instruments those
        // buttons would select.
        int nextIndex = activeInstrumentIndex + 1 < instruments.Length ? activeInstrumentIndex + 1 : 0;
        int previousIndex = activeInstrumentIndex - 1 >= 0 ? activeInstrumentIndex - 1 : instruments.Length - 1;
        mainView.SetNextInstrumentIcon(instruments[nextIndex].GetIcon());
        mainView.SetPreviousInstrumentIcon(instruments[previousIndex].GetIcon());
    }

    void OnPremiumInfo() {
        CommonEngine.Utils.MonoBehaviourSingleton<MusicPlayer>.Instance.PlayClickSound();
        CommonEngine.Utils.MonoBehaviourSingleton<StateManager>.Instance.PushState<PremiumInfoState>(null, true);
    }
}
