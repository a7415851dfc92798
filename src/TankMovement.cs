/*
 * Declares the inspector settings for one tank's movement, keyed by m_PlayerNumber: drive speed,
 * turn speed, pitch range and the engine clips with their audio source.
 */
using UnityEngine;

public class TankMovement : MonoBehaviour
{
    public AudioSource m_MovementAudio; 
    public AudioClip m_EngineIdling;            
    public AudioClip m_EngineDriving;    
    public int m_PlayerNumber = 1;
    public float m_Speed = 12f;
    public float m_TurnSpeed = 180f;
    public float m_PitchRange = 0.2f;

    private void Update()
    {
    }

    private void EngineAudio()
    {
    }

    private void FixedUpdate()
    {
    }

    private void Move()
    {
    } 


    private void Turn()
    {
    } 
}
