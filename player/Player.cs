// The start program's part of the Unity player: it builds the objects of the "Start" and
// "MainScene" scenes (Unity's scene files are not written), sets their serialized fields as Unity's
// loader does, runs frames on simulated time, clicks buttons by name and prints the screen as text.
using System;
using System.Linq;
using System.Reflection;
using System.Text;
using CommonEngine;
using CommonEngine.IAP;
using CommonEngine.Model;
using CommonEngine.ScriptableObjects;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Object = UnityEngine.Object;

public static class Player {
    public const float FrameTime = 0.05f;

    /// <summary>
    /// Registers the scenes, loads "Start" and plays until the loading screen has gone.
    /// </summary>
    public static void Start(string settingsURL, string translationsURL) {
        SceneManager.builders["Start"] = () => Add<StartGame>(new GameObject("StartGame"));
        SceneManager.builders["MainScene"] = () => BuildMainScene(settingsURL, translationsURL);
        SceneManager.LoadSceneAsync("Start", LoadSceneMode.Single);
        Wait(1);
        for (int i = 0; i < 30 && StateManager.Instance.GetActiveState() is LoadingState; i++) {
            Wait(1);
        }
    }

    public static void Wait(float seconds) {
        for (int i = 0; i < Math.Round(seconds / FrameTime); i++) {
            PlayerLoop.Frame(FrameTime);
        }
    }

    /// <summary>
    /// Clicks the visible, clickable button of that name (or "parent/name"), then lets a frame pass.
    /// </summary>
    public static bool Click(string name) {
        Button button = Object.FindObjectsOfType<Button>().FirstOrDefault(b => Clickable(b) && (Label(b) == name || b.transform.parent.name + "/" + b.name == name));
        bool found = button != null;
        button?.onClick.Invoke();
        Wait(FrameTime);
        return found;
    }

    /// <summary>
    /// The top state, then each visible view, Text, Button ([clickable] or (not)) and Image sprite.
    /// </summary>
    public static string Screen() {
        StringBuilder screen = new StringBuilder("== " + StateManager.Instance.GetActiveState().name + " ==\n");
        foreach (Behaviour shown in Object.FindObjectsOfType<Behaviour>()) {
            screen.Append(shown is StateView ? "-- " + shown.name + " --\n"
                : shown is Text text ? "  " + text.text + "\n"
                : shown is Button button ? (Clickable(button) ? "  [" + Label(button) + "]\n" : "  (" + Label(button) + ")\n")
                : shown is Image image && image.sprite != null ? "  <" + image.sprite.name + ">\n" : "");
        }
        return screen.ToString();
    }

    static bool Clickable(Button button) {
        for (Transform t = button.transform; t != null; t = t.parent) {
            if (t.GetComponent<CanvasGroup>()?.interactable == false) {
                return false;
            }
        }
        return true;
    }

    // A button's name, or "parent/name" where clickable buttons share the name (the songs' Play).
    static string Label(Button button) {
        bool shared = Object.FindObjectsOfType<Button>().Count(b => Clickable(b) && b.name == button.name) > 1;
        return shared ? button.transform.parent.name + "/" + button.name : button.name;
    }

    static void BuildMainScene(string settingsURL, string translationsURL) {
        GameObject managers = new GameObject("Managers");
        Add<ModelManager>(managers, "settingsURL", settingsURL, "translationsURL", translationsURL);
        Add<ModelDownloader>(managers);
        Add<ConnectionManager>(managers);
        Add<TimeManager>(managers);
        AudioObject piano = Sound("piano");
        Add<MusicPlayer>(managers, "clickSource", managers.AddComponent<AudioSource>(), "noteSource", managers.AddComponent<AudioSource>(),
            "clickSound", Sound("click"), "songSound", piano);
        Add<AdManager>(managers);
        Add<UnityAds>(managers);
        Add<AdMobAds>(managers, "appIdAndroid", "test-app", "adUnitIdAndroid", "test-interstitial");
        Add<AdDisplayManager>(managers);
        Add<IAPManager>(managers, "iapProducts", new[] { Asset<IAP_ProductObject>("Premium", "productID", "premium", "productType", ProductType.NonConsumable) });
        Add<PurchaseHandler>(managers);

        Transform states = new GameObject("StateManager").transform;
        Child(View<LoadingState, LoadingStateView>(states), "Loading").AddComponent<Text>().text = "Loading...";

        MainScreenStateView main = View<MainScreenState, MainScreenStateView>(states);
        Label(main, "title", CustomTextMode.ToUpper);
        GameObject premiumPanel = Child(main, "PremiumPanel");
        Label(premiumPanel.transform, "premiumPanel");
        Text premiumInstrument = Label(main, "premiumInstrument", active: false);
        Set(main, "premiumPanel", premiumPanel, "premiumPanelButton", Button(premiumPanel.transform, "GetPremium"),
            "premiumButton", Button(main, "Premium"), "premiumInstrumentPanel", premiumInstrument.gameObject,
            "premiumInstrumentCustomText", premiumInstrument.GetComponent<CustomText>(),
            "previousInstrumentButton", Button(main, "Previous"), "previousIcon", Child(main, "PreviousIcon").AddComponent<Image>(),
            "instruments", new[] { Instrument(main, "Piano", piano, ""), Instrument(main, "Guitar", Sound("guitar"), ""), Instrument(main, "Violin", Sound("violin"), "premiumInstrument") },
            "nextIcon", Child(main, "NextIcon").AddComponent<Image>(), "nextInstrumentButton", Button(main, "Next"));
        Add<NoteLine>(Child(main, "NoteLine"));
        Set(main, "saveButton", Button(main, "Save"), "musicSavedPanel", Label(main, "musicSaved", active: false).gameObject,
            "musicListButton", Button(main, "MusicList"));

        MusicListStateView list = View<MusicListState, MusicListStateView>(states,
            "adsManager", Asset<AdsManager>("AdsManager", "banner", Asset<AdMobBanner>("AdMobBanner", "adUnitId_Android", "test-banner")));
        Label(list, "musicList", CustomTextMode.EveryFirstCapital);
        GameObject slot = Child(list, "MusicSlot", false);
        Set(list, "noSongsText", Label(list, "noSongs").gameObject, "creditsButton", Button(list, "Credits"), "okButton", Button(list, "Close"),
            "musicSlotTemplate", Add<MusicSlot>(slot, "nameText", Child(slot.transform, "Name").AddComponent<Text>(),
                "playButton", Button(slot.transform, "Play"), "deleteButton", Button(slot.transform, "Delete")));

        Popup<CreditsState, CreditsStateView>(states, "credits", "Close");
        Popup<NoMoreSlotsState, NoMoreSlotsStateView>(states, "noMoreSlots", "OK");
        PremiumInfoStateView premiumInfo = Popup<PremiumInfoState, PremiumInfoStateView>(states, "premiumInfo", "Close");
        Set(premiumInfo, "buyButton", Button(premiumInfo, "Buy"));
        Popup<NoConnectionState, NoConnectionStateView>(states, "noConnection", "OK");
        PurchasePendingStateView pending = Popup<PurchasePendingState, PurchasePendingStateView>(states, "purchasePending", "OK");
        Set(pending, "infoText", pending.GetComponentInChildren<CustomText>(true));
        Add<StateManager>(states.gameObject, "stateToLoad", states.GetComponentInChildren<MainScreenState>());
    }

    static Instrument Instrument(Component parent, string name, AudioObject sound, string premiumTextKey) {
        GameObject instrument = Child(parent, name, false);
        Child(instrument.transform, "Name").AddComponent<Text>().text = name;
        foreach (string key in new[] { "C", "D", "E", "F", "G", "A", "B" }) {
            Button(instrument.transform, key);
        }
        return Add<Instrument>(instrument, "icon", new Sprite { name = name + "Icon" }, "sound", sound, "premiumTextKey", premiumTextKey,
            "pitches", new[] { 1f, 1.12f, 1.26f, 1.33f, 1.5f, 1.68f, 1.89f });
    }

    // A state under the StateManager and its inactive view, with the CanvasGroup that Freeze uses.
    static TView View<TState, TView>(Transform states, params object[] stateFields) where TState : State, new() where TView : StateView, new() {
        GameObject state = Child(states, typeof(TState).Name);
        Add<TState>(state, stateFields);
        GameObject view = Child(state.transform, typeof(TView).Name, false);
        view.AddComponent<CanvasGroup>();
        return view.AddComponent<TView>();
    }

    static TView Popup<TState, TView>(Transform states, string textKey, string buttonName) where TState : State, new() where TView : NoConnectionStateView, new() {
        TView view = View<TState, TView>(states);
        Label(view, textKey);
        view.okButton = Button(view, buttonName);
        return view;
    }

    static GameObject Child(Component parent, string name, bool active = true) {
        GameObject child = new GameObject(name);
        child.transform.parent = parent.transform;
        child.SetActive(active);
        return child;
    }

    static Button Button(Component parent, string name) {
        return Child(parent, name).AddComponent<Button>();
    }

    static Text Label(Component parent, string key, CustomTextMode mode = CustomTextMode.FirstCapital, bool active = true) {
        GameObject label = Child(parent, key, active);
        Text text = label.AddComponent<Text>();
        Add<CustomText>(label, "key", key, "mode", mode);
        return text;
    }

    static AudioObject Sound(string name) {
        return Asset<AudioObject>(name, "clip", new AudioClip { name = name, length = 1 });
    }

    static T Asset<T>(string name, params object[] fields) where T : ScriptableObject, new() {
        T asset = new T { name = name };
        Set(asset, fields);
        return asset;
    }

    static T Add<T>(GameObject gameObject, params object[] fields) where T : Component, new() {
        T component = gameObject.AddComponent<T>();
        Set(component, fields);
        return component;
    }

    // Sets serialized fields, private ones too, by name: pairs of name and value.
    static void Set(object target, params object[] fields) {
        for (int i = 0; i < fields.Length; i += 2) {
            Type type = target.GetType();
            while (type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic) == null) {
                type = type.BaseType;
            }
            type.GetField((string)fields[i], BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(target, fields[i + 1]);
        }
    }
}
