/*
 * Plays the game end to end as xUnit tests, through the same scenes, frames and clicks the start
 * program uses. Each test calls Start, which unloads the previous MainScene, drops the GameData
 * singleton, points persistent data at a fresh temp folder unless asked to keep it, and captures
 * console output. The test then drives the screens with Player.Click and Player.Wait. It checks
 * Player.Screen, the top state, printed sounds and ad messages, and the saved data. Sheets are
 * written to temp files and passed in as file URLs. The engine stubs hold static state, so the
 * assembly turns off parallel test runs.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using CommonEngine;
using CommonEngine.IAP;
using UnityEngine;
using UnityEngine.Purchasing;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Each job as the start program plays it: the same scenes, frames and clicks.
public class JobTests {
    /// <summary>
    /// Replaced on every Start, so Printed only sees what the current session wrote.
    /// </summary>
    static StringWriter output;

    // A new session: the scene of the one before is unloaded and GameData read again, as after a restart.
    internal static void Start(string settingsURL = "", string translationsURL = "", bool offline = false, bool keepData = false) {
        // Without this, the last test's scene objects would stay among the roots and keep
        // receiving frames.
        SceneManager.UnloadSceneAsync("MainScene");
        // Nulling the private static instance field of GameData drops the last session's copy.
        typeof(GameData).GetField("instance", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);
        // keepData reuses the same folder, so saved songs and premium carry over to the next
        // session, as in the restart test.
        if (!keepData) {
            Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        }
        Application.internetReachability = offline ? NetworkReachability.NotReachable : NetworkReachability.ReachableViaLocalAreaNetwork;
        Console.SetOut(output = new StringWriter());
        Player.Start(settingsURL, translationsURL);
    }

    public static string Sheet(string text) {
        string path = Path.GetTempFileName();
        File.WriteAllText(path, text);
        return new Uri(path).AbsoluteUri;
    }

    static void Click(params string[] names) {
        foreach (string name in names) {
            // The screen dump in the message shows what could be clicked when a step fails.
            Assert.True(Player.Click(name), name + " is not clickable\n" + Player.Screen());
        }
    }

    static string Top => StateManager.Instance.GetActiveState().name;

    // Output printed since the last call.
    static string Printed() {
        string printed = output.ToString();
        // Clearing the buffer makes consecutive calls report only new output, which the
        // interstitial counting relies on.
        output.GetStringBuilder().Clear();
        return printed;
    }

    [Theory]
    [InlineData(true, false, "SHEET TITLE")]
    [InlineData(false, false, "MUSIC MAKER")]
    [InlineData(true, true, "MUSIC MAKER")]
    [InlineData(false, true, "MUSIC MAKER")]
    public void StartsOnTheMainScreenWithSheetsWithoutURLsOrOffline(bool urls, bool offline, string title) {
        // Only the online run with URLs shows the sheet's title in capitals. With no URLs, or
        // offline, the built-in MUSIC MAKER title shows.
        Start(urls ? Sheet("Key\tAndroid\nfreeSongSlots\t5") : "", urls ? Sheet("Key\tEnglish\ntitle\tsheet title") : "", offline);

        Assert.Equal("MainScreenState", Top);
        Assert.Contains(title + "\n", Player.Screen());
    }

    [Fact]
    public void ABadSheetURLFallsBackToTheLocalTranslations() {
        Start("http://127.0.0.1:9/settings", "http://127.0.0.1:9/translations");

        Assert.Equal("MainScreenState", Top);
        Assert.Contains("MUSIC MAKER", Player.Screen());
        Assert.Contains("Error while downloading translations", Printed());
    }

    [Fact]
    public void TextsComeInTheSystemLanguageElseInEnglish() {
        string sheet = Sheet("Key\tEnglish\tGerman\tSpanish (Mexico)\ntitle\tmusic maker\tmusikmacher\tcreador\nmusicList\tmy songs\t");
        // The language is set before Start and reset right after, so later sessions read English.
        Application.systemLanguage = SystemLanguage.German;
        Start(translationsURL: sheet);
        Application.systemLanguage = SystemLanguage.English;
        Click("MusicList");

        Assert.Contains("MUSIKMACHER", Player.Screen());
        // The German column lacks it: the key counts as unknown.
        Assert.Contains("UNDEFINED TEXT", Player.Screen());

        // No column bears the system language's name whole: English.
        Application.systemLanguage = SystemLanguage.Spanish;
        Start(translationsURL: sheet);
        Application.systemLanguage = SystemLanguage.English;
        Click("MusicList");
        Assert.Contains("MUSIC MAKER\n", Player.Screen());
        // The English value "my songs" shows as "My Songs", so this label is changed on display.
        Assert.Contains("My Songs\n", Player.Screen());
    }

    [Fact]
    public void InstrumentsWrapAroundAndFreeUsersSeeAnAdEveryThirdChange() {
        Start();
        Click("Previous");
        Assert.Contains("<GuitarIcon>\n  Violin", Player.Screen());
        Assert.Contains("<PianoIcon>", Player.Screen());
        Assert.Contains("The violin comes with premium", Player.Screen());
        // The violin is premium-only, so for a free user a key press adds no note.
        Click("C");
        Assert.Empty(NoteLine.Instance.GetNoteUIList());

        Click("Next");
        Assert.Contains("<ViolinIcon>\n  Piano", Player.Screen());
        Assert.DoesNotContain("The violin comes with premium", Player.Screen());
        string printed = Printed();
        Assert.Contains("(sound) click", printed);
        Assert.DoesNotContain("interstitial shows", printed);
        // Previous and the first Next were changes one and two. This third change shows the
        // interstitial, the next two don't, and the sixth shows it again.
        Click("Next");
        Assert.Contains("interstitial shows", Printed());
        Click("Next", "Next");
        Assert.DoesNotContain("interstitial shows", Printed());
        Click("Next");
        Assert.Contains("interstitial shows", Printed());
    }

    [Fact]
    public void KeysSoundTheirPitchAndGoOnTheNoteLine() {
        Start();
        Click("C", "E");

        // E gives 1.26 and, in later tests, D gives 1.12 and G gives 1.5. These match
        // equal-tempered steps above C at pitch 1, for example 2^(4/12) ≈ 1.2599.
        Assert.Contains("(sound) piano at pitch 1.26", Printed());
        Assert.Equal(new[] { 1f, 1.26f }, NoteLine.Instance.GetNoteUIList().Select(n => n.pitch));
        Assert.Contains("♪1\n  ♪1.26", Player.Screen());
    }

    [Fact]
    public void SavingStoresTheLineAsANumberedSongUpToTheFreeSlots() {
        Start(Sheet("Key\tAndroid\nfreeSongSlots\t2"));
        // Saving an empty note line stores no song.
        Click("Save");
        Assert.Empty(GameData.Instance.Songs);

        Click("C");
        Player.Wait(1);
        Click("G", "Save");
        Song song = GameDataHandler.Load<GameData>("data").Songs.Single();
        Assert.Equal("Song 1", song.name);
        // Note times are rounded to two places before comparing, and the first note sits at 0.
        Assert.Equal(new[] { 0f, 1.05f }, song.notes.Select(n => (float)Math.Round(n.time, 2)));
        Assert.Equal(1.5f, song.notes[1].pitch);
        Assert.Contains("Song saved", Player.Screen());

        // The first Save fills the second free slot, and the next one goes to NoMoreSlotsState
        // without storing anything.
        Click("Save", "Save");
        Assert.Equal("NoMoreSlotsState", Top);
        Assert.Equal(2, GameData.Instance.Songs.Count);
        Click("OK");
        Assert.Equal("MainScreenState", Top);

        // The number counts every song ever saved, deleted ones too.
        Click("MusicList", "Song 2/Delete", "Close", "Save");
        Assert.Equal(new[] { "Song 1", "Song 3" }, GameData.Instance.Songs.Select(s => s.name));
    }

    [Fact]
    public void TheMusicListPlaysDeletesAndClosesUnderABanner() {
        Start();
        Click("C", "Save", "D", "Save", "MusicList");
        Assert.Contains("a blank AdMob BannerView loads", Printed());
        // Splitting on "/Play]" counts the play buttons, one per listed song.
        Assert.Equal(2, Player.Screen().Split("/Play]").Length - 1);
        Assert.Equal("MusicListState", Top);
        // Buttons of the main screen below the list are not clickable while the list is on top.
        Assert.False(Player.Click("Save"));

        Click("Song 2/Play");
        Player.Wait(1);
        Assert.Contains("(sound) piano at pitch 1\n(sound) piano at pitch 1.12", Printed());

        Click("Song 1/Delete");
        Assert.Equal("Song 2", GameDataHandler.Load<GameData>("data").Songs.Single().name);
        Click("Credits");
        Assert.Contains("Made with CommonEngine", Player.Screen());
        Assert.False(Player.Click("Delete"));
        Click("Close");
        Assert.Equal("MusicListState", Top);
        Click("Close");
        Assert.Equal("MainScreenState", Top);
        Assert.Contains("BannerView is destroyed", Printed());

        // With one song left, an unqualified "Delete" hits that song's button.
        Click("MusicList", "Delete");
        Assert.Contains("No songs yet", Player.Screen());
        Click("Close", "MusicList");
        Assert.DoesNotContain("[Play]", Player.Screen());
        Click("Close");
        Assert.Equal("MainScreenState", Top);
    }

    [Fact]
    public void BuyingPremiumFailsAtTheStoreOrWithoutConnection() {
        Start(offline: true);
        // Offline, Buy leads to NoConnectionState. OK goes back to PremiumInfoState, and a second
        // Buy behaves the same way.
        Click("GetPremium", "Buy");
        Assert.Equal("NoConnectionState", Top);
        Click("OK", "Buy", "OK");
        Assert.Equal("PremiumInfoState", Top);

        Start();
        // Online, the stub store fails the purchase, and premium stays off.
        Click("Premium", "Buy");
        Assert.Equal("PurchasePendingState", Top);
        Assert.Contains("Purchase failed\n  [OK]", Player.Screen());
        Click("OK");
        Assert.Equal("PremiumInfoState", Top);
        Assert.False(GameData.Instance.premiumEnabled);
    }

    [Fact]
    public void ABoughtPremiumUnlocksEverythingAndComesBackAfterARestart() {
        Start(Sheet("Key\tAndroid\nfreeSongSlots\t1"));
        Click("Premium", "Buy");
        // The store's approval is simulated by calling ProcessPurchase directly with the "premium"
        // product id.
        IAPManager.Instance.ProcessPurchase(new PurchaseEventArgs { purchasedProduct = new Product { definition = new ProductDefinition { id = "premium" } } });
        Player.Wait(1);

        Assert.Equal("MainScreenState", Top);
        Assert.DoesNotContain("Premium]", Player.Screen());
        Assert.True(GameDataHandler.Load<GameData>("data").premiumEnabled);
        // With premium the violin plays, two saves pass the single free slot, and instrument
        // changes show no interstitial.
        Click("Previous", "C", "Save", "Save", "Next", "Next");
        Assert.Equal(2, GameData.Instance.Songs.Count);
        Assert.DoesNotContain("interstitial shows", Printed());

        Start(Sheet("Key\tAndroid\nfreeSongSlots\t1"), keepData: true);
        // Restarting with the same data folder counts as the second session.
        Assert.Equal(2, ModelManager.Instance.GetSessionNumber());
        Assert.DoesNotContain("Premium]", Player.Screen());
        Click("MusicList");
        Assert.Contains("Song 2", Player.Screen());
    }
}
