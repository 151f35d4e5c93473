/*
 * Keeps a round counter; the coroutine waits the given seconds, adds one to round, then calls
 * BeginRound with it.
 */
using System.Collections;
using UnityEngine;
using Random = UnityEngine.Random;

public class RoundController : Photon.MonoBehaviour {

    public int round;

    public void EndCurrentRound() {
    }

    IEnumerator StartNewRoundWithDelay(float _delay) {
        yield return new WaitForSeconds(_delay);
        round += 1;
        BeginRound(round);
    }

    public void BeginRound(int _round) {

    }
}
