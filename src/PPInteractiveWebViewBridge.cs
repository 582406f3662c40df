/*
 * Declares an empty Unity component whose virtual Main does nothing unless overridden.
 */
using UnityEngine;

[System.Serializable]
public class PPInteractiveWebViewBridge : MonoBehaviour {
    public virtual void Main() {
    }
}
