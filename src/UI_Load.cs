using System;
using UnityEngine;
using UnityEngine.UI;

public class UI_Load : MonoBehaviour
{
    public Text m_MessageText;

    /// <summary>
    /// 해당 창을 연다.
    /// </summary>
    /// <param name="message_"></param>
    public void Open(string message_)
    {
        // message_ must not be null because Equals is called on it. An empty string clears the
        // previous message.
        if (!message_.Equals(string.Empty))
        {
            this.m_MessageText.text = message_;
        }
        else
        {
            this.m_MessageText.text = string.Empty;
        }

        this.gameObject.SetActive(true);
    }

    /// <summary>
    /// 해당 창을 닫는다.
    /// </summary>
    public void Close()
    {
        this.gameObject.SetActive(false);
    }
}
