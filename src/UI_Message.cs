/*
 * Shows a short message: Open sets the text, makes the background black and the text white, both
 * fully opaque, and restarts the timing coroutines. After the hold, Direct lowers both alphas by
 * 0.1 every 0.1 s, so a fade takes about ten steps, then plays the main BGM and deactivates the
 * panel.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class UI_Message : MonoBehaviour
{
    [Tooltip("메세지 텍스트")]
    public Text m_MessageText;
    [Tooltip("이미지")]
    public Image m_Image;

    public void Open(string message_)
    {
        gameObject.SetActive(true);
        m_MessageText.text = message_; 
        m_Image.color = new Color(0, 0, 0, 1f);       
        m_MessageText.color = new Color(1, 1, 1, 1f);
        // The message holds for 0.5 s, then Direct fades it out; a fade still running from an
        // earlier message is stopped first.
        StopAllCoroutines();
        StartCoroutine(Time());
    }

    private IEnumerator Time()
    {
        yield return new WaitForSeconds(0.5f);
        StartCoroutine(Direct());
    }

    private IEnumerator Direct()
    {
        while (true)
        {
            Color alpha = m_Image.color;
            Color textalpha = m_MessageText.color;
            alpha.a -= 0.1f;
            textalpha.a -= 0.1f;
            m_Image.color = alpha;
            m_MessageText.color = textalpha;
            // Checked before the wait, so the last step closes without an extra delay.
            if (m_Image.color.a <= 0f)
            {
                break;
            }
            yield return new WaitForSeconds(0.1f);
        }
        RPGSoundManager.Instance.PlayBgm(RPGSoundManager.eSoundBGM.MainBGM);
        Close();
        yield return null;
    }

    public void Close()
    {
        gameObject.SetActive(false);
    }

}
