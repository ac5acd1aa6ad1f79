/*
 * Pulses the object's scale between 1.1 and 1 every half second; Play restarts the loop and Stop
 * always leaves the scale at one.
 */
using System.Collections;
using UnityEngine;

/// <summary>
/// The video button's pulse.
/// </summary>
public class BoxDirect : MonoBehaviour
{
    Coroutine m_Direct;

    public void Play()
    {
        // Stopping first keeps only one pulse coroutine running.
        Stop();
        m_Direct = StartCoroutine(Direct());
    }

    public void Stop()
    {
        if (m_Direct != null)
        {
            StopCoroutine(m_Direct);
            m_Direct = null;
        }
        transform.localScale = Vector3.one;
    }

    IEnumerator Direct()
    {
        while (true)
        {
            transform.localScale = new Vector3(1.1f, 1.1f, 1.1f);
            yield return new WaitForSeconds(0.5f);
            transform.localScale = Vector3.one;
            yield return new WaitForSeconds(0.5f);
        }
    }
}
