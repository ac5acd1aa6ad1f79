/*
 * Shows one store product's description and price; Click starts an in-app purchase of that product
 * through AndroidManager, setting its Google flag first.
 */
using UnityEngine;
using UnityEngine.UI;
using SA.Android.Vending.Billing;

public class CoinPrefab : MonoBehaviour
{
    public Text m_RealCount;
    public Text m_CoinCount;

    /// <summary>
    /// Set by SetCoinPrefab; Click reads its ProductId, so setup must come first.
    /// </summary>
    AN_Product gData;

    public void SetCoinPrefab(AN_Product data_)
    {
        gData = data_;

        m_CoinCount.text = data_.Description;
        m_RealCount.text = data_.Price;
    }

    // 버튼클릭
    public void Click()
    {
        AndroidManager.Instance._isGoogle = true;
        AndroidManager.Instance.ProductPurchase(gData.ProductId.ToString());
    }

    public void BuyOk()
    {
    }

    public void BuyCallBack()
    {
    }
    public void BuySuccessCallBack()
    {
    }
}
