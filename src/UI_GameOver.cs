using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;



/// <summary>
/// 
/// 게임 오버의 모든 기능 클래스
/// 
/// </summary>
public class UI_GameOver : MonoBehaviour
{

   //플레이어 점수
   [Tooltip("점수 텍스트")]
   public Text m_Score;

   //플레이어 최고 점수
   [Tooltip("최고 점수 텍스트")]
   public Text m_BestScore;


   //최고점수 이펙트
   [Tooltip("최고점수 이펙트")]
   public GameObject m_HighScoreEffect;

   //최고점수 텍스트 이미지
   [Tooltip("최고점수 이미지")]
   public Image m_HighScoreImg;

   //날개 텍스트
   [Tooltip("날개 갯수 텍스트")]
   public Text m_WingCountText;


   //로켓 텍스트
   [Tooltip("로켓 갯수 텍스트")]
   public Text m_RocketCountText;

   //사다리 갯수 텍스
   [Tooltip("사다리 갯수 텍스트")]
   public Text m_LadderCountText;

   //날개 아이콘 border 추가 이미지
   [Tooltip("날개 선택 이미지")]
   public Image m_SelectWingImg;

   //로켓 아이콘 border 추가 이미지
   [Tooltip("로켓 선택 이미지")]
   public Image m_SelectRocketImg;

   //사다리 아이콘 border 추가 이미지
   [Tooltip("사다리 선택  이미지")]
   public Image m_SelectLadderImg;


   //날개 아이콘 border 삭제 이미지
   [Tooltip("날개 비선택 이미지")]
   public Image m_idleWingImg;

   //로켓 아이콘 border 삭제 이미지
   [Tooltip("로켓 비선택 이미지")]
   public Image m_IdleRocketImg;

   //발판 아이콘 border 삭제 이미지
   [Tooltip("사다리 비선택 이미지")]
   public Image m_IdleLadderImg;


   //화면가리개
   [Tooltip("가림막")]
   public Image m_SplashBack;


   //비디오 광고보기 버튼
   [Tooltip("비디오 광고 보기 버튼")]
   public Button m_VideoBtn;

   //코인 이미지
   [Tooltip("비디오 시청시 얻는 코인 이미지")]
   public Image m_VideoCoinImg;
   //코인 양
   [Tooltip("비디오 시청시 얻는 코인 텍스트")]
   public Text m_VideoResultText;



   //광고 정보
   AdverData m_AdverData;


   //아이템 아이콘 그룹
   [Tooltip("아이템 아이콘 그룹")]
   public GameObject m_IconGroup;


   //게임 시작 그룹
   [Tooltip("게임 시작 그룹")]
   public GameObject m_StartGroup;


	//광고후 텍스트
	[Tooltip("광고 종료후 텍스트")]
	public GameObject m_TextAfterAd;

	//광고 말고 보상 텍스트
	[Tooltip("설명 텍스트")]
	public GameObject m_TextVideoExplain;

	//게임오버에서 얻는 코인량
	[Tooltip("설명 텍스트2")]
	public GameObject m_GetCoinFromPlay;

	int random;

   //인게임에서 얻은 코인량
   int _getGold = 0;

   int m_MovieAdverCount;
   bool m_AdverFlag;

   //게임오버 셋팅함수
   public void Open(int controlcount_, int getgold_)
   {

		// Texts switched by AdCallBack on an earlier game over are put back to their pre-ad state.
		// The window itself is still off here, so the after-ad text is checked by its own state.
		if(m_TextAfterAd.activeSelf)
		{
			m_TextAfterAd.gameObject.SetActive(false);
		}
		m_VideoResultText.gameObject.SetActive(false);
		m_VideoCoinImg.gameObject.SetActive(false);

		if(!m_TextVideoExplain.gameObject.activeInHierarchy)
		{
			m_TextVideoExplain.gameObject.SetActive(true);
		}

		if(!m_GetCoinFromPlay.gameObject.activeInHierarchy)
		{
			m_GetCoinFromPlay.gameObject.SetActive(true);
		}


      //게임오버 배너 광고 보이기
      AdsManager.Instance.ShowBannerAD();


      // The splash blocks the screen until the Direct coroutine hides it. That takes
      // 0.5+0.5+0.5+0.25 = 1.75 s with the video button and 1.25 s without it.
      m_SplashBack.gameObject.SetActive(true);

      //게임오버 사운드
      RPGSoundManager.Instance.PlayBgm(RPGSoundManager.eSoundBGM.GameOver);
      //자기 자신이 꺼지고 켜지고 함
      this.gameObject.SetActive(true);

      //내장 최고 점수 설정
      m_BestScore.text = DataManager.GetInstance.m_UserData.m_BestScore.ToString();

      StartCoroutine(ScoreDirect(controlcount_));

      // SetScore returning true means a new best. Only then do the best-score count-up, the sound
      // and the leaderboard submit run.
      if (DataManager.GetInstance.m_UserData.SetScore(controlcount_))
      {
         //점수가 갱신되었다면
         StartCoroutine(HighScoreDirect(controlcount_));

         //최고점수 사운드 출력
         RPGSoundManager.Instance.PlayUISound(2);

         //리더보드 점수 갱신
         AndroidManager.Instance.SubmitLeaderboard(controlcount_);
      }

      //영상보고 얻을 코인
      m_VideoResultText.text = "X" + getgold_.ToString();

      // Kept for the ad popup message, ShowVideo and GoMain.
      _getGold = getgold_;

      // This must run before the m_AdverFlag check below, because it is what sets the flag for
      // this screen.
      AdvertisingCheck();

	

	  if(m_AdverFlag)
	  {
           StartCoroutine(VideoDirect());
	  }
	  else
	  {
           StartCoroutine(NoVideoDirect());
	  }

      //아이템 갯수수 세팅
      m_WingCountText.text = "x" + DataManager.GetInstance.m_UserData.m_WingCount.ToString();
      m_LadderCountText.text = "x" + DataManager.GetInstance.m_UserData.m_LadderCount.ToString();
      m_RocketCountText.text = "x" + DataManager.GetInstance.m_UserData.m_RocketCount.ToString();

      //인게임 UI 닫기
      UIManager.GetInstance.m_Game.Close();

		//이전 게임 점수 저장
      DataManager.GetInstance.m_UserData.m_beforeScore = controlcount_;

		// This counter changes before SaveCloudData so the saved data includes it.
		DataManager.GetInstance.m_UserData.m_GameOverCount++;

      //데이터 저장    
      GameManager.GetInstance.SaveCloudData();
   }


   //0.5초 후 재생 버튼 애니매이션 재생
   IEnumerator VideoDirect()
   {
      //코인 보상 주는 광고 버튼

      yield return new WaitForSeconds(0.5f);

      m_VideoBtn.gameObject.SetActive(true);

      m_VideoBtn.GetComponent<BoxDirect>().Play();

      yield return new WaitForSeconds(0.5f);

      m_IconGroup.gameObject.SetActive(true);

      yield return new WaitForSeconds(0.5f);


      m_StartGroup.gameObject.SetActive(true);

      yield return new WaitForSeconds(0.25f);

      m_SplashBack.gameObject.SetActive(false);

   }

	IEnumerator NoVideoDirect()
	{
		yield return new WaitForSeconds(0.5f);

		m_IconGroup.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.5f);


		m_StartGroup.gameObject.SetActive(true);

		yield return new WaitForSeconds(0.25f);

		m_SplashBack.gameObject.SetActive(false);

	}



	//점수가 0에서 잡은 갯수만큼 올라가는 에니메이션
	IEnumerator ScoreDirect(int score_)
	{
		float maxtime = 0.25f;
		float time = 0.0f;

		while(true)
		{
			time += Time.deltaTime;
			float t = time / maxtime;

			// Mathf.Lerp clamps t to 0..1, so the last pass shows exactly score_, even when
			// deltaTime overshoots maxtime.
			int num = (int)Mathf.Lerp(0, score_, t);
			m_Score.text = num.ToString();

			// Each step waits 0.05 s between text updates, but time only advances by the frame's
			// deltaTime.
			yield return new WaitForSeconds(0.05f);

			if(time >= maxtime)
			{
				break;
			}
		}

		yield return null;
	}


   //점수가 0에서 갯수만큼 올라가는 에니메이션
   IEnumerator HighScoreDirect(int score_)
   {
      // This starts the count from 0, replacing the old best written by Open.
      m_BestScore.text = "0";
      float maxtime = 0.25f;

      float time = 0.0f;

      while (true)
      {
         time += Time.deltaTime;
         float t = time / maxtime;

         int num = (int)Mathf.Lerp(0, score_, t);
         m_BestScore.text = num.ToString();

         yield return new WaitForSeconds(0.05f);

         if (time >= maxtime)
         {
            // The effect turns on only once the count has reached the full score, and the image
            // follows 0.2 s later.
            m_HighScoreEffect.SetActive(true);
            break;
         }
      }

      yield return new WaitForSeconds(0.2f);

      m_HighScoreImg.gameObject.SetActive(true);
   }





   //게임오버 종료 함수
   public void Close()
   {
      // The BoxDirect animation is stopped before the button is hidden, so a reopened screen does
      // not resume it.
      m_VideoBtn.GetComponent<BoxDirect>().Stop();
      m_VideoBtn.gameObject.SetActive(false);

      //아이템 iocn border 이미지 삭제
      m_SelectWingImg.gameObject.SetActive(false);
      m_SelectRocketImg.gameObject.SetActive(false);
      m_SelectLadderImg.gameObject.SetActive(false);

      //기본 이미지 세팅
      m_IdleLadderImg.gameObject.SetActive(true);
      m_idleWingImg.gameObject.SetActive(true);
      m_IdleRocketImg.gameObject.SetActive(true);

      m_HighScoreImg.gameObject.SetActive(false);

      //이후 인게임 광고만 시청할수 있도록 하기 위해 false 처리
      AdsManager.Instance.Watch = false;
      //자기 자신이 꺼진다.
      this.gameObject.SetActive(false);
   }



   //게임 재시작
   public void GameRestart()
	{


		// Range(0, 3) yields 0, 1 or 2, so an interstitial is requested on about one restart in
		// three.
		random = Random.Range(0, 3);

		if (random == 0)
		{
			AdsManager.Instance.CallInterstitial();
		}

		
		
		// Close runs before Release, CreateCharacter and GameStartSetting, and the in-game UI
		// opens last.
		Close();

      GameManager.GetInstance.Release();

      GameManager.GetInstance.CreateCharacter();

      GameManager.GetInstance.GameStartSetting();

      //UI에 글자 넣어주기 전에 오차를 방지하기 위해 해야한다.
      DataManager.GetInstance.m_UserData.PlayCountUp();

      // PlayCountUp has already run, so the in-game UI shows the updated play count.
      UIManager.GetInstance.m_Game.Open();

		


	}




   //게임 메인 가기
   public void GoMain()
   {

      //비디오를 안보고 홈으로 돌아갔다면
      if (!AdsManager.Instance.Watch)
      {
         //현재 gold에서 차감만큼 넣어주어 원래 값으로 돌아오게 한다.
         DataManager.GetInstance.m_UserData.SetGold(_getGold);
         //리워드 보고 원상복귀는 false
      }

      // Release runs before the main UI opens with the current gold and item counts.
      GameManager.GetInstance.Release();

      //UI 끄기
      UIManager.GetInstance.m_Clear.Close();

		UIManager.GetInstance.m_Market.Close();

      UIManager.GetInstance.m_Option.Close();

      UIManager.GetInstance.m_Board.Close();

      UIManager.GetInstance.m_Main.Open( DataManager.GetInstance.m_UserData.m_Gold, DataManager.GetInstance.m_UserData.m_WingCount, DataManager.GetInstance.m_UserData.m_RocketCount, DataManager.GetInstance.m_UserData.m_LadderCount);


      //이 클래스 끄기
      Close();


      // The main BGM replaces the game-over BGM started in Open.
      RPGSoundManager.Instance.PlayBgm(RPGSoundManager.eSoundBGM.MainBGM);

   }



   //날개 ON/OFF
   public void WingClick()
   {

      //갯수가 0 이상이면
      if (DataManager.GetInstance.m_UserData.m_WingCount > 0)
      {
         //토글
         GameManager.GetInstance.m_WingUse = !GameManager.GetInstance.m_WingUse;

         //사용 상태이면
         if (GameManager.GetInstance.m_WingUse)
         {
            m_idleWingImg.gameObject.SetActive(false);
            m_SelectWingImg.gameObject.SetActive(true);
            // The preview shows one item fewer while the item is selected. The stored count itself
            // is not changed here.
            int getnum = DataManager.GetInstance.m_UserData.m_WingCount - 1;
            m_WingCountText.text = "x" + getnum.ToString();
         }
         else
         {
            m_idleWingImg.gameObject.SetActive(true);
            m_SelectWingImg.gameObject.SetActive(false);


            // Deselecting shows the stored count again.
            int getnum = DataManager.GetInstance.m_UserData.m_WingCount;
            m_WingCountText.text = "x" + getnum.ToString();
         }

      }

   }


   //로켓 ON / OFF
   public void RocketClick()
   {
      //갯수가 0 이상이면
      if (DataManager.GetInstance.m_UserData.m_RocketCount > 0)
      {
         // The toggle is ignored while the count is 0, so a power-up cannot be selected with no
         // stock.
         GameManager.GetInstance.m_RocketUse = !GameManager.GetInstance.m_RocketUse;

         //사용상태면
         if (GameManager.GetInstance.m_RocketUse)
         {
            m_IdleRocketImg.gameObject.SetActive(false);
            m_SelectRocketImg.gameObject.SetActive(true);
            // As with wings, the preview subtracts one and leaves the stored count untouched.
            int getnum = DataManager.GetInstance.m_UserData.m_RocketCount - 1;
            m_RocketCountText.text = "x" + getnum.ToString();
         }
         else
         {
            m_IdleRocketImg.gameObject.SetActive(true);
            m_SelectRocketImg.gameObject.SetActive(false);
            int getnum = DataManager.GetInstance.m_UserData.m_RocketCount;
            m_RocketCountText.text = "x" + getnum.ToString();
         }
      }
   }


   //발판 ON/OFF
   public void LadderClick()
   {
      //갯수가 0 이상이면
      if (DataManager.GetInstance.m_UserData.m_LadderCount > 0)
      {
         // The toggle is ignored while the count is 0.
         GameManager.GetInstance.m_LadderUse = !GameManager.GetInstance.m_LadderUse;

         //사용상태면
         if (GameManager.GetInstance.m_LadderUse)
         {
            m_SelectLadderImg.gameObject.SetActive(true);
            m_IdleLadderImg.gameObject.SetActive(false);
            // As with wings, the preview subtracts one and leaves the stored count untouched.
            int getnum = DataManager.GetInstance.m_UserData.m_LadderCount - 1;
            m_LadderCountText.text = "x" + getnum.ToString();
         }
         else
         {
            m_IdleLadderImg.gameObject.SetActive(true);
            m_SelectLadderImg.gameObject.SetActive(false);
            int getnum = DataManager.GetInstance.m_UserData.m_LadderCount;
            m_LadderCountText.text = "x" + getnum.ToString();
         }

      }
   }




   //광고 확률
   void AdvertisingCheck()
   {
      List<AdverData> list = DataManager.GetInstance.m_AdverDataList;

      int maxRate = 0;
      //최대 확률을 알아낸다.
      for (int i = 0; i < list.Count; i++)
      {
         maxRate += list[i].Rate;
      }


      //최대확률에서 랜덤값을 뽑는다.
      int selectNum = Random.Range(0, maxRate + 1);
      int rateCount = 0;

      // The first entry whose running total reaches selectNum is chosen. The flag is cleared
      // first, so only a POPUP drawn for this game over shows the video button.
      m_AdverFlag = false;
      for (int i = 0; i < list.Count; i++)
      {
         rateCount += list[i].Rate;

         if (rateCount >= selectNum)
         {
            //광고 보이기
            ShowAdver(list[i]);
            break;
         }
      }
   }



   //광고 세팅
   void ShowAdver(AdverData data_)
   {
      // Only "POPUP" sets the flag and stores the data. Any other type is ignored here.
      switch (data_.AdverType)
      {
            //팝업일때
         case "POPUP":
            m_AdverData = data_;

            //팝업 출력
            m_AdverFlag = true;
            break;
      }
   }


   /// <summary>
   /// 팝업 광고 광고 종료후 보상 + 화면 복귀 처리
   /// </summary>
   public void AdCallBack()
   {
      // AdverEnd hides the splash first, then the explanation texts are swapped for the after-ad
      // text.
      AdverEnd();
		m_TextVideoExplain.gameObject.SetActive(false);
		m_TextAfterAd.gameObject.SetActive(true);
		m_VideoResultText.gameObject.SetActive(true);
		m_VideoCoinImg.gameObject.SetActive(true);
		m_VideoBtn.GetComponent<BoxDirect>().Stop();
      m_VideoBtn.gameObject.SetActive(false);
      m_GetCoinFromPlay.gameObject.SetActive(false);

      print("DataManager.GetInstance.m_UserData.m_Gold ==> " + DataManager.GetInstance.m_UserData.m_Gold);

      // This shows the player's total gold after the ad, replacing the "X" + reward text set in
      // Open.
      m_VideoResultText.text = "X" + DataManager.GetInstance.m_UserData.m_Gold.ToString();
   }



   /// <summary>
   /// 총 정해진 코인량정보와 함께 광고시청 안내 팝업을 띄워준다.
   /// </summary>
   public void ShowVideo()
   {
      // Sheet text 553 is formatted with the reward amount. The amount is also passed to the
      // popup.
      string message_ = DataManager.GetInstance.GetSheetText("553", _getGold.ToString());

      UIManager.GetInstance.m_PopupMessage.Open(DataManager.GetInstance.GetSheetText(552), message_, _getGold, false);
   }

   public void ShowadList()
   {
   }




   //광고 종료
   public void AdverEnd()
   {
      // 광고후 광고화면 가리개 삭제
      m_SplashBack.gameObject.SetActive(false);

   }




	//아이템 갯수 갱신
	public void IconRefresh()
	{
	   //아이템 갯수수 세팅
      m_WingCountText.text = "x" + DataManager.GetInstance.m_UserData.m_WingCount.ToString();
      // This mirrors the item count setup in Open, for use after counts change elsewhere.
      m_LadderCountText.text = "x" + DataManager.GetInstance.m_UserData.m_LadderCount.ToString();
      m_RocketCountText.text = "x" + DataManager.GetInstance.m_UserData.m_RocketCount.ToString();
	}

   public void FreeCoinClick()
	{
     
	}

}
