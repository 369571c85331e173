using System.Collections.Generic;

public static class MusicSave {
    /// <summary>
    /// The note line as a song's notes, each timed from the line's first note.
    /// </summary>
    public static NoteTimePitchTuple[] GetNotesArray(List<NoteUI> noteUIList) {
        NoteTimePitchTuple[] notes = new NoteTimePitchTuple[noteUIList.Count];
        for (int i = 0; i < noteUIList.Count; i++) {
            notes[i] = new NoteTimePitchTuple(noteUIList[i].time - noteUIList[0].time, noteUIList[i].pitch);
        }
        return notes;
    }
}
