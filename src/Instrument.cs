using CommonEngine;
using CommonEngine.ScriptableObjects;
using CommonEngine.Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// An instrument of the main screen: each of its key buttons plays one pitch and puts the note on
/// the NoteLine. A premium instrument does neither for a user without premium.
/// </summary>
public class Instrument : MonoBehaviour {
    [SerializeField] Sprite icon;
    [SerializeField] AudioObject sound;
    [Tooltip("Empty for a free instrument")]
    [SerializeField] string premiumTextKey;
    [Tooltip("The pitch of each key button, in the order of the buttons")]
    [SerializeField] float[] pitches;

    void Start() {
        Button[] keys = GetComponentsInChildren<Button>();
        for (int i = 0; i < keys.Length; i++) {
            float pitch = pitches[i];
            keys[i].onClick.AddListener(() => { PlayKey(pitch); });
        }
    }

    public void Enable(bool enable) {
        gameObject.SetActive(enable);
        if (!enable) {
            return;
        }

        MainScreenState mainScreenState = StateManager.Instance.GetState<MainScreenState>();
        if (IsLocked()) {
            mainScreenState.EnablePremiumInstrumentPanel(premiumTextKey);
        } else {
            mainScreenState.DisablePremiumInstrumentPanel();
        }
    }

    public Sprite GetIcon() {
        return icon;
    }

    bool IsLocked() {
        return !string.IsNullOrEmpty(premiumTextKey) && !GameData.Instance.premiumEnabled;
    }

    void PlayKey(float pitch) {
        if (IsLocked()) {
            return;
        }
        MonoBehaviourSingleton<MusicPlayer>.Instance.PlayNote(sound, pitch);
        NoteLine.Instance.AddNote(pitch);
    }
}
