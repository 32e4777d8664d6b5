/*
 * Stock panel that shows the coin total and the combined profit of the stock charts and opens or
 * closes them. Child StockAnimationHandlers call RefreshInterface after price or trade changes,
 * which rewrites both texts.
 */
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class StockViewHandler : MonoBehaviour {

    public StockAnimationHandler[] stockAnimations;
    public GameObject group;
    public Text coinText;
    public Text profitText; // 获得

    private void OnRefreshSec()
    {
        coinText.text = new UnitValue(GameData.displayCoin).value;
        // Only the first two charts count toward the total, so the array needs at least two
        // entries; the text is white at zero, green for a gain and red for a loss.
        ObscuredInt _int = stockAnimations[0].getProfitValue() + stockAnimations[1].getProfitValue();
        if(_int == 0)
        {
            profitText.color = Color.white;
        } else if (_int > 0)
        {
            profitText.color = Color.green;
        } else {
            profitText.color = Color.red;
        }
        profitText.text = _int.ToString();
    }

    public void RefreshInterface()
    {
        OnRefreshSec();
    }

    public void RefreshStock()
    {
        for (int i = 0; i < stockAnimations.Length; i++)
        {
            stockAnimations[i].RefreshStockValue();
        }
    }

    private void Refresh()
    {
        for (int i = 0; i < stockAnimations.Length; i++)
        {
            stockAnimations[i].Refresh();
        }
    }

    public void OpenButton()
    {
        // Children are refreshed before the panel shows, so the first open seeds their charts;
        // opening a panel that is already shown does nothing.
        if (!this.gameObject.activeSelf)
        {
            SoundHandler.SelectButtonSound();
            Refresh();
            this.gameObject.SetActive(true);
            LeanTween.cancel(group);
            LeanTween.scale(group, Vector3.one * 0.2f, 0.5f).setEase(LeanTweenType.punch);
        }
    }

    public void CloseButton()
    {
        SoundHandler.CloseButtonSound();
        this.gameObject.SetActive(false);
    }
}
