/*
 * Wraps Android sign-in, leaderboard and billing calls. InitBilling turns the inapp rows into
 * store products; ProductPurchase opens the load window, and the store's callback closes it, then
 * on payment adds the matching row's coins to the saved gold and refreshes the main window's gold.
 */
using System.Collections.Generic;
using UnityEngine;
using RPG;
using SA.Android.GMS.Auth;
using SA.Android.GMS.Games;
using SA.Android.Vending.Billing;

/// <summary>
/// Google sign-in, the leaderboard and the coin store. _isGoogle is true while a Google screen is
/// opened from the game.
/// </summary>
public class AndroidManager : MonoBehaviour
{
    const string LEADERBOARD_ID = "leaderboard_best_score";

    public static AndroidManager Instance { get; private set; }

    public bool _isGoogle;

    void Awake()
    {
        Instance = this;
    }

    public void InitGooglePlay()
    {
        // _isGoogle is cleared when the sign-in callback returns, whatever account it gives.
        AN_GoogleSignIn.SignIn(account_ => _isGoogle = false);
    }

    // 인앱 시트의 상품으로 스토어 연결
    public void InitBilling()
    {
        List<AN_Product> products_ = new List<AN_Product>();
        foreach (InAppData data_ in DataManager.GetInstance.m_InAppDataList)
        {
            // The coin count is shown with thousands grouped, 1000 giving "1,000" under the
            // invariant culture.
            products_.Add(new AN_Product(data_.ProductId, data_.Coin.ToString("N0"), data_.Price));
        }
        AN_Billing.Connect(products_);
    }

    public void ProductPurchase(string productId_)
    {
        UIManager.GetInstance.m_Load.Open(string.Empty);
        AN_Billing.Purchase(productId_, paid_ =>
        {
            UIManager.GetInstance.m_Load.Close();
            _isGoogle = false;
            if (!paid_) return;

            // The coins come from the inapp row whose ProductId equals the one bought.
            InAppData data_ = DataManager.GetInstance.m_InAppDataList.Find(each_ => each_.ProductId == productId_);
            DataManager.GetInstance.m_UserData.m_Gold += data_.Coin;
            DataManager.GetInstance.m_UserData.Save();
            UIManager.GetInstance.m_Main.RefreshGold();
        });
    }

    public void ShowLeaderBoard()
    {
        AN_Leaderboards.ShowLeaderboard(LEADERBOARD_ID);
        _isGoogle = false;
    }

    public void SubmitLeaderboard(int score_)
    {
        AN_Leaderboards.SubmitScore(LEADERBOARD_ID, score_);
    }
}
