using UnityEngine;

/// <summary>
/// The race's state and settings, shared by GameUI and the car's BaseController.
/// </summary>
public class GamePlay : MonoBehaviour
{
    public enum GameState
    {
        Play,
        Pause,
        Crashing,
        GameOver
    }

    public GameState gameState = GameState.Play;
    public GameSettings gameSettings = new GameSettings();
    public GameObject player;

    public void SetPaused(bool paused)
    {
        gameState = paused ? GameState.Pause : GameState.Play;
    }
}
