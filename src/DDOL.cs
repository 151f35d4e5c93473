/*
 * Keeps the object this component sits on alive across scene loads.
 */
using UnityEngine;

public class DDOL : MonoBehaviour
{
    private void Awake() {
        DontDestroyOnLoad(this);
    }
}
