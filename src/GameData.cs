using System;
using System.Collections.Generic;
using CommonEngine;

/// <summary>
/// What the game keeps between sessions, saved under "data": premium and the songs.
/// </summary>
[Serializable]
public class GameData {
    static GameData instance;

    public bool premiumEnabled;
    public List<Song> Songs { get; } = new List<Song>();
    // Every song ever added: deleting a song does not lower it.
    public int TotalSongsCounter { get; private set; }

    public static GameData Instance {
        get {
            if (instance == null) {
                instance = GameDataHandler.Load<GameData>("data") ?? new GameData();
            }
            return instance;
        }
    }

    public void AddSong(Song song) {
        Songs.Add(song);
        TotalSongsCounter++;
    }

    public void RemoveSong(Song song) {
        Songs.Remove(song);
    }
}
