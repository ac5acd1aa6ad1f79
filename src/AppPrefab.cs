/*
 * Shows one list row: SetAppPrefab writes the name, the integer value turned into text with
 * ToString, and the second string straight into the three UI text labels.
 */
using UnityEngine;
using UnityEngine.UI;

public class AppPrefab : MonoBehaviour
{
    public GameObject m_RedLine;
    public GameObject m_PurpleLine;
    public GameObject m_GrayLine;
    public GameObject m_AlphaLine;

    public Text m_NameText;
    public Text m_ValueText;
    public Text m_Value2Text;

    public void SetAppPrefab(string name_ , int value1_, string value2_)
    {
        m_NameText.text = name_;
        m_ValueText.text = value1_.ToString();
        m_Value2Text.text = value2_;
    }

    public void Click()
    {
    }
}
