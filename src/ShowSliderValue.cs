/*
 * Shows a 0–1 slider value as a rounded percentage, e.g. 0.256 becomes "26%".
 */
using UnityEngine;
using UnityEngine.UI;

[RequireComponent(typeof(Text))]
public class ShowSliderValue : MonoBehaviour
{
  public void UpdateLabel(float value)
  {
    Text m_Text = GetComponent<Text>();
    if (m_Text != null)
      m_Text.text = Mathf.RoundToInt(value * 100) + "%";
  }
}
