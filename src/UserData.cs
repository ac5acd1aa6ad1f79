/*
 * Keeps the player's profile in memory and in HPlayerPrefs as one JSON text under "userdata". The
 * constructor reads that text back; on a first run it takes the start values from DataManager's
 * GameData, stamps the local date and saves at once. Save writes every field as text except the
 * play time, which is only read from the plain PlayerPrefs key "time". Each method that changes a
 * value saves at once.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using RPG;
using RPG.AntiVariable;
using RPGCommon;

/// <summary>
/// The player's profile. A fresh install starts from the gamedata sheet's values; every change is
/// saved under "userdata". The play time is DataManager's stored total under "time".
/// </summary>
public class UserData
{
    const string SAVE_KEY = "userdata";

    public long m_Gold;
    public long m_UseGold;
    public long m_GetGold;
    public int m_WingCount;
    public int m_RocketCount;
    public int m_LadderCount;
    public int m_BestScore;
    public int m_beforeScore;
    public int m_AccureScore;
    public int m_AccureItemUse;
    public int m_GameOverCount;
    public int m_PlayCount;
    public long m_PlayTime;
    public string m_GameStartDay;

    public UserData()
    {
        if (HPlayerPrefs.HasKey(SAVE_KEY))
        {
            // Save writes numbers as strings, so the parsed cells arrive here as strings;
            // convertObjectToInt and long.Parse accept them, so "1500" gives 1500.
            Dictionary<string, object> dic_ = RPGDefine.JsonToDictionary(new JSONObject(HPlayerPrefs.GetString(SAVE_KEY)));
            // The gold totals are longs, so they go through long.Parse; a key missing from the
            // saved text throws KeyNotFoundException.
            m_Gold = long.Parse(dic_["gold"].ToString());
            m_UseGold = long.Parse(dic_["usegold"].ToString());
            m_GetGold = long.Parse(dic_["getgold"].ToString());
            m_WingCount = RPGDefine.convertObjectToInt(dic_["wingcount"]);
            m_RocketCount = RPGDefine.convertObjectToInt(dic_["rocketcount"]);
            m_LadderCount = RPGDefine.convertObjectToInt(dic_["laddercount"]);
            m_BestScore = RPGDefine.convertObjectToInt(dic_["bestscore"]);
            m_beforeScore = RPGDefine.convertObjectToInt(dic_["beforescore"]);
            m_AccureScore = RPGDefine.convertObjectToInt(dic_["accurescore"]);
            m_AccureItemUse = RPGDefine.convertObjectToInt(dic_["accureitemuse"]);
            m_GameOverCount = RPGDefine.convertObjectToInt(dic_["gameovercount"]);
            m_PlayCount = RPGDefine.convertObjectToInt(dic_["playcount"]);
            m_GameStartDay = dic_["gamestartday"].ToString();
        }
        else
        {
            // On a first run, DataManager must already hold its GameData, since the start counts
            // come from it; the spent and gained totals, the scores and the counters stay at zero.
            GameData data_ = DataManager.GetInstance.m_GameData;
            m_Gold = data_.StartGold;
            m_WingCount = data_.StartWing;
            m_RocketCount = data_.StartRocket;
            m_LadderCount = data_.StartLadder;
            m_GameStartDay = DateTime.Now.ToString("yyyy-MM-dd");
            Save();
        }

        if (PlayerPrefs.HasKey("time"))
        {
            // A missing key leaves the play time at zero; text that is not a whole number makes
            // long.Parse throw.
            m_PlayTime = long.Parse(PlayerPrefs.GetString("time"));
        }
    }

    public void Save()
    {
        JSONObject jsonObj_ = new JSONObject();
        jsonObj_.AddField("gold", m_Gold.ToString());
        jsonObj_.AddField("usegold", m_UseGold.ToString());
        jsonObj_.AddField("getgold", m_GetGold.ToString());
        jsonObj_.AddField("wingcount", m_WingCount.ToString());
        jsonObj_.AddField("rocketcount", m_RocketCount.ToString());
        jsonObj_.AddField("laddercount", m_LadderCount.ToString());
        jsonObj_.AddField("bestscore", m_BestScore.ToString());
        jsonObj_.AddField("beforescore", m_beforeScore.ToString());
        jsonObj_.AddField("accurescore", m_AccureScore.ToString());
        jsonObj_.AddField("accureitemuse", m_AccureItemUse.ToString());
        jsonObj_.AddField("gameovercount", m_GameOverCount.ToString());
        jsonObj_.AddField("playcount", m_PlayCount.ToString());
        jsonObj_.AddField("gamestartday", m_GameStartDay);

        HPlayerPrefs.SetString(SAVE_KEY, jsonObj_.print());
        HPlayerPrefs.Save();
    }

    // 게임 중 코인 획득: UI_Game이 보여주는 2와 같은 양
    public void GoldCountUp()
    {
        // Each call adds 2 to both the balance and the gained total, so after 3 calls each has
        // grown by 6.
        m_Gold += 2;
        m_GetGold += 2;
        Save();
    }

    public void PlayCountUp()
    {
        m_PlayCount++;
        Save();
    }

    // Keeps the higher of the best and this score; true on a new best.
    public bool SetScore(int score_)
    {
        // A tie keeps the old best and saves nothing: with a best of 120, a score of 120 returns
        // false, while 121 stores 121 and returns true.
        if (score_ <= m_BestScore)
        {
            return false;
        }

        m_BestScore = score_;
        Save();
        return true;
    }

    // 비디오 없이 홈으로: 이번 게임에서 얻은 코인을 되돌린다
    public void SetGold(int gold_)
    {
        // With 250 gold and 10 passed in, 240 is saved.
        m_Gold -= gold_;
        Save();
    }
}
