using System;
using System.Collections;
using System.Collections.Generic;

namespace RPG
{
    /// <summary>
    /// The gamedata sheet: one row of settings for the run and a new player's start.
    /// </summary>
    public class GameData
    {
        public float ControlDirectionalPercent;   // 조작 블럭이 왼쪽으로 놓일 확률
        public float Speed;                       // 초당 이동 블럭 수
        public int RoadCount;                     // 깔려 있는 블럭 수
        public int StartBlock;                    // 시작 일반 블럭 수
        public int WingBlock;                     // 날개로 넘는 블럭 수
        public int RocketBlock;                   // 로켓으로 넘는 블럭 수
        public int FeverBlock;                    // 보너스 구간 블럭 수
        public long StartGold;
        public int StartWing;
        public int StartRocket;
        public int StartLadder;

        public GameData(object data_)
        {
            Dictionary<string, object> dic_ = (data_ as ArrayList)[0] as Dictionary<string, object>;

            ControlDirectionalPercent = Convert.ToSingle(dic_["ControlDirectionalPercent"]);
            Speed = Convert.ToSingle(dic_["Speed"]);
            RoadCount = Convert.ToInt32(dic_["RoadCount"]);
            StartBlock = Convert.ToInt32(dic_["StartBlock"]);
            WingBlock = Convert.ToInt32(dic_["WingBlock"]);
            RocketBlock = Convert.ToInt32(dic_["RocketBlock"]);
            FeverBlock = Convert.ToInt32(dic_["FeverBlock"]);
            StartGold = Convert.ToInt64(dic_["StartGold"]);
            StartWing = Convert.ToInt32(dic_["StartWing"]);
            StartRocket = Convert.ToInt32(dic_["StartRocket"]);
            StartLadder = Convert.ToInt32(dic_["StartLadder"]);
        }
    }
}
