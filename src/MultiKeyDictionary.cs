/*
 * Two-level dictionary keyed first by T1, then by T2. Its indexer hides the base indexer and
 * creates an empty inner dictionary for a missing outer key, so even a read adds an entry. The
 * two-key ContainsKey checks without adding anything.
 */
using System.Collections.Generic;

public class MultiKeyDictionary<T1, T2, T3> : Dictionary<T1, Dictionary<T2, T3>> {

    public MultiKeyDictionary() : base() {
    }

    public new Dictionary<T2, T3> this[T1 key] {
        get {
            if (!base.ContainsKey(key)) {
                base.Add(key, new Dictionary<T2, T3>());
            }

            Dictionary<T2, T3> temp;
            base.TryGetValue(key, out temp);
            return temp;
        }
    }

    public bool ContainsKey(T1 key1, T2 key2) {
        Dictionary<T2, T3> temp;
        base.TryGetValue(key1, out temp);
        if (temp == null) {
            return false;
        }
        return temp.ContainsKey(key2);
    }
}
