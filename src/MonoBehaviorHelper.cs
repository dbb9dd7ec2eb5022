/*
 * Gives each MonoBehaviour subclass T a static Instance property that finds the scene object of
 * type T once under a lock and caches it.
 */
using UnityEngine;

public class MonoBehaviorHelper<T> : MonoBehaviour where T : MonoBehaviour
{
    private static readonly object Lock = new object ();

    private static T _instance;
    public static T Instance {
        get {
            lock (Lock) {
                // When no T exists in the scene, the field stays null, so the search runs again on
                // every access.
                if (_instance == null) {
                    _instance = (T)FindObjectOfType (typeof (T));

                    // If the scene holds more than one T, an error is logged but the found
                    // instance is still cached and returned.
                    if (FindObjectsOfType (typeof (T)).Length > 1) {
                        Debug.LogError ("[MonoBehaviorHelper] Something went really wrong  - there should never be more than 1 same script! Reopening the scene might fix it.");
                        return _instance;
                    }
                }

                return _instance;
            }
        }
    }
}
