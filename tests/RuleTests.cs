/*
 * Checks single rules that the jobs rest on, with xUnit. These cover sheet parsing by column in
 * TSV and CSV with quoting, Settings defaults, CustomText modes, GameDataHandler round trips, the
 * state stack and MultiKeyDictionary. Tests that need a running session reuse JobTests.Start with
 * a chosen translations sheet.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using CommonEngine;
using CommonEngine.Model;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The rules that the jobs rest on.
public class RuleTests {
    [Fact]
    public void SheetsGiveTheNamedColumnAndSkipIncompleteRows() {
        // Row "a" is kept. The row with an empty key is skipped, "c" keeps its German "C" despite
        // an empty English cell, and "d" lacks a German cell and is dropped.
        Dictionary<string, string> tsv = SheetParser.SheetToDictionary("Key\tEnglish\tGerman\na\tA\tÄ\n\tB\tB\nc\t\tC\nd\tD", "German");
        Assert.Equal(new[] { "a:Ä", "c:C" }, tsv.Select(p => p.Key + ":" + p.Value));
        // The quoted CSV field keeps its comma, and its doubled quotes become single ones.
        string csv = "Key,English,German\nd,\"D, \"\"E\"\"\",F";
        Assert.Equal("D, \"E\"", SheetParser.SheetToDictionary(csv, "English", SheetExtension.CSV)["d"]);
        Assert.Equal("F", SheetParser.SheetToDictionary(csv, "German", SheetExtension.CSV)["d"]);
        // A missing column throws, and a column name must match whole, so "Englishes" doesn't
        // count as English.
        Assert.Throws<Exception>(() => SheetParser.SheetToDictionary("Key\tEnglish", "Android"));
        Assert.Throws<Exception>(() => SheetParser.SheetToDictionary("Key\tEnglishes", "English"));
    }

    [Fact]
    public void SettingsFallBackOnlyForMissingKeys() {
        Settings settings = new Settings(new Dictionary<string, string> { { "slots", "5" }, { "rate", "1.5" } });
        Assert.Equal(5, settings.GetIntByKey("slots", 3));
        Assert.Equal(3, settings.GetIntByKey("other", 3));
        Assert.Equal(1.5f, settings.GetFloatByKey("rate", 0));
        // A Settings built without a dictionary falls back to the given default.
        Assert.Equal("x", new Settings().GetStringByKey("slots", "x"));
    }

    [Fact]
    public void CustomTextAppliesItsMode() {
        JobTests.Start(translationsURL: JobTests.Sheet("Key\tEnglish\nk\tthe dark  sky"));
        Text text = new GameObject("label").AddComponent<Text>();
        CustomText customText = text.gameObject.AddComponent<CustomText>();
        string[] shown = Enum.GetValues<CustomTextMode>().Select(mode => {
            // mode is private, so it is set through reflection for each enum value in turn.
            typeof(CustomText).GetField("mode", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).SetValue(customText, mode);
            customText.SetTextByKey("k");
            return text.text;
        }).ToArray();
        // One result per enum value in declaration order. The double space is kept in every mode.
        Assert.Equal(new[] { "the dark  sky", "The dark  sky", "The Dark  Sky", "the dark  sky", "THE DARK  SKY" }, shown);
        customText.SetTextByKey("missing");
        Assert.Equal("UNDEFINED TEXT", text.text);
    }

    [Fact]
    public void GameDataHandlerLoadsWhatItSavedAndNullWithoutAFile() {
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        // A fresh folder holds no save file, so Load gives null.
        Assert.Null(GameDataHandler.Load<GameData>("data"));
        GameData data = new GameData();
        data.AddSong(new Song(new[] { new NoteTimePitchTuple(0.5f, 2) }, "tune"));
        GameDataHandler.Save(data, "data");
        GameData loaded = GameDataHandler.Load<GameData>("data");
        Assert.Equal(2, loaded.Songs.Single().notes[0].pitch);
        // The song counter is stored along with the songs.
        Assert.Equal(1, loaded.TotalSongsCounter);
    }

    [Fact]
    public void StatesFreezeBelowAndPopBackToTheMainScreen() {
        JobTests.Start();
        Player.Click("MusicList");
        Player.Click("Credits");
        // The frozen state below shows its buttons in parentheses, while the top state shows
        // brackets.
        Assert.Contains("(Save)", Player.Screen());
        Assert.Contains("(Credits)", Player.Screen());
        StateManager.Instance.PopStateUntil<MainScreenState>();
        Assert.IsType<MainScreenState>(StateManager.Instance.GetActiveState());
        Assert.DoesNotContain("Made with", Player.Screen());
        Assert.Contains("[Save]", Player.Screen());
        // Asking to pop down to a state that is not on the stack leaves the main screen on top.
        StateManager.Instance.PopStateUntil<CreditsState>();
        Assert.IsType<MainScreenState>(StateManager.Instance.GetActiveState());
    }

    [Fact]
    public void MultiKeyDictionaryIndexerAddsTheOuterKeyButContainsKeyDoesNot() {
        MultiKeyDictionary<string, int, string> dictionary = new MultiKeyDictionary<string, int, string>();
        Assert.False(dictionary.ContainsKey("a", 1));
        Assert.False(dictionary.ContainsKey("a"));
        // Reading the outer key through the indexer adds it, so the inner assignment succeeds.
        dictionary["a"][1] = "one";
        Assert.True(dictionary.ContainsKey("a", 1));
        Assert.False(dictionary.ContainsKey("a", 2));
    }
}
