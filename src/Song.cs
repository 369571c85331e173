using System;

[Serializable]
public class Song {
    public NoteTimePitchTuple[] notes;
    public string name;

    public Song(NoteTimePitchTuple[] notes, string name) {
        this.notes = notes;
        this.name = name;
    }
}

/// <summary>
/// A note of a song: its time in seconds from the song's first note, and its pitch.
/// </summary>
[Serializable]
public class NoteTimePitchTuple {
    public float time;
    public float pitch;

    public NoteTimePitchTuple(float time, float pitch) {
        this.time = time;
        this.pitch = pitch;
    }
}
