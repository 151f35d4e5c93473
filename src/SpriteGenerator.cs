/*
 * A component whose Start and Update methods have empty bodies.
 */
using UnityEngine;

public class SpriteGenerator : MonoBehaviour
{
    private void Start() {
    }

    private void Update() {
	}
}
