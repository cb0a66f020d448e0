/*
 * Empty MonoBehaviour whose Start and Update hooks do nothing.
 */
using UnityEngine;

public class ScoreRank : MonoBehaviour {
    void Start() {
    }

    void Update() {

    }
}
