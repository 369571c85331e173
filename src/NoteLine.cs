using System.Collections.Generic;
using CommonEngine;
using CommonEngine.Utils;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// The line of notes played on the main screen, a NoteUI each, in the order they were played.
/// </summary>
public class NoteLine : MonoBehaviourSingleton<NoteLine> {
    List<NoteUI> notes = new List<NoteUI>();

    public List<NoteUI> GetNoteUIList() {
        return notes;
    }

    public void AddNote(float pitch) {
        GameObject noteObject = new GameObject("Note");
        noteObject.transform.parent = transform;
        noteObject.AddComponent<Text>().text = "♪" + pitch.ToString("0.##");
        NoteUI note = noteObject.AddComponent<NoteUI>();
        note.time = MonoBehaviourSingleton<TimeManager>.Instance.Time;
        note.pitch = pitch;
        notes.Add(note);
    }
}

public class NoteUI : MonoBehaviour {
    public float time;
    public float pitch;
}
