using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class TankHealth : MonoBehaviour
{
    public Slider m_Slider;                        // The slider to represent how much health the tank currently has.
    public Image m_FillImage;                      // The image component of the slider.
    public GameObject m_ExplosionPrefab;

    /// <summary>
    /// Default only; a value saved in the Inspector replaces it on each tank.
    /// </summary>
    public float m_StartingHealth = 100f;               // The amount of health each tank starts with.
    public Color m_FullHealthColor = Color.green;       // The color the health bar will be when on full health.
    public Color m_ZeroHealthColor = Color.red;         // The color the health bar will be when on no health.

    public void TakeDamage (float amount)
    {
    }

    private void SetHealthUI ()
    {
    }

    private void OnDeath ()
    {
    }
}
