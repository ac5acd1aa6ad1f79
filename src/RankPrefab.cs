/*
 * Fills one ranking row, printing the rank followed by a period (3 becomes "3.") next to the score
 * and name strings.
 */
using UnityEngine;
using UnityEngine.UI;

public class RankPrefab : MonoBehaviour
{
    public Text m_RankText;
    public Text m_ScoreText;
    public Text m_NameText;

    public void SetRankPrefab(uint rank_,string score_, string name_)
    {
        m_RankText.text = rank_.ToString()+".";
        m_ScoreText.text = score_;
        m_NameText.text = name_;
    }
}
