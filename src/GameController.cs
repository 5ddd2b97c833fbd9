using UnityEngine;
using System.Collections.Generic;

public class GameController : MonoBehaviour {

    public static GameController instance;

    public enum GameState { Playing, Paused, GameOver }
    public GameState gameState = GameState.Playing;

    public Transform playerTransform;

    // Ids of the traffic cars that have been switched off behind the player.
    public List<int> carIdsNoActive = new List<int>();

    void Awake() {
        instance = this;
    }

    // Time keeps running while paused, so the resume countdown can count down.
    public void SetPaused(bool paused) {
        gameState = paused ? GameState.Paused : GameState.Playing;
    }
}
