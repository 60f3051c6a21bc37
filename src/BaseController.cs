using System;
using UnityEngine;

/// <summary>
/// Drives the player's car with the steering and speed that GameUI sets, while the race is in Play.
/// </summary>
public class BaseController : MonoBehaviour
{
    public GamePlay gamePlay;
    public float steering = 0;
    public float speed = 0;
    public float steerSpeed = 3;
    public float normalSpeed = 20;
    public float fastSpeed = 30;
    public float slowSpeed = 10;
    public float roadHalfWidth = 4;

    public void MoveLeft()
    {
        steering = -steerSpeed;
    }

    public void MoveRight()
    {
        steering = steerSpeed;
    }

    public void MoveStraight()
    {
        steering = 0;
    }

    public void MoveFast()
    {
        speed = fastSpeed;
    }

    public void MoveSlow()
    {
        speed = slowSpeed;
    }

    public void MoveNormal()
    {
        speed = normalSpeed;
    }

    void Update()
    {
        if (gamePlay.gameState != GamePlay.GameState.Play)
        {
            return;
        }
        transform.Translate(steering * Time.deltaTime, 0, speed * Time.deltaTime);
        // The score is the whole units of road driven.
        GameUI.Score = (int)transform.position.z;
        if (Math.Abs(transform.position.x) > roadHalfWidth)
        {
            gamePlay.gameState = GamePlay.GameState.Crashing;
        }
    }
}
