/*
 * Declares the inspector settings for one tank's firing, keyed by m_PlayerNumber: shell prefab,
 * fire point, aim slider, audio clips, and launch force from 15 to 30.
 */
using UnityEngine;
using UnityEngine.UI;

public class TankShooting : MonoBehaviour
{
    public Rigidbody m_Shell;
    public Transform m_FireTransform;
    public Slider m_AimSlider;
    public AudioSource m_ShootingAudio;
    public AudioClip m_ChargingClip;
    public AudioClip m_FireClip;
    public int m_PlayerNumber = 1;
    public float m_MinLaunchForce = 15f;
    public float m_MaxLaunchForce = 30f;
    public float m_MaxChargeTime = 0.75f;

    private void Update()
    {
    }

    private void Fire()
    {
    }
}
