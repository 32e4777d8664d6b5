/*
 * Drives one stock's price chart and its buy and sell controls. The price is held in the shared
 * GameData.localStockMap entry picked by index, and every change goes through RandStockNumber, a
 * bounded random walk. Refresh seeds the chart once and syncs texts and buttons. While enabled,
 * OnRefreshSec is subscribed to TimeManager and advances the chart on every other call, reusing a
 * ring of point, line and frame slots indexed 0 to 7 while sliding the whole group left. Buying
 * and selling move coins, record the purchase in the same map entry and ask the parent
 * StockViewHandler to redraw its totals.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using CodeStage.AntiCheat.ObscuredTypes;

public class StockAnimationHandler : MonoBehaviour {

    /// <summary>
    /// Reads and writes go straight to the shared stock entry, so the price is kept there rather
    /// than in this component.
    /// </summary>
    private ObscuredInt _currentValue {
        get {
            return GameData.localStockMap[index].getCurrentValue();
        } set {
            GameData.localStockMap[index].setCurrentValue(value);
        }
    }
    public int index;
    public Color[] colors;
    public int boughtCount = 30;
    public int maxValue = 80;
    public int minValue = 1;
    public int volatility = 7;
    /// <summary>
    /// X coordinate for the next placed point; it grows by 60 per point and never resets, which is
    /// why allGroup slides left by 60 on each update.
    /// </summary>
    private int _pointX;
    public Text valueText;
    public Text boughtCountText;
    public Transform allGroup;
    public Transform pointGroup;
    public Button buyButton;
    public Button sellButton;

    private ObscuredBool _isDeepColor = true;
    /// <summary>
    /// Recent prices; Refresh fills it with seven, and each update removes the oldest and appends
    /// the newest, so its count stays at seven.
    /// </summary>
    public List<int> values = new List<int>();
    /// <summary>
    /// points, lines and colorFrames are parallel rings indexed by _currentIndex from _minIndex to
    /// _maxIndex, so each needs at least eight entries.
    /// </summary>
    public List<Transform> points = new List<Transform>();
    public List<Image> colorFrames = new List<Image>();
    public List<Image> lines = new List<Image>();
    /// <summary>
    /// Flipped on every OnRefreshSec call, so the chart moves only on every other call, starting
    /// with the first.
    /// </summary>
    private ObscuredBool _isUpdate = true;
    /// <summary>
    /// Slot the next point will use; after each placement it advances and wraps from 7 back to 0.
    /// </summary>
    private ObscuredInt _currentIndex = 0;
    private ObscuredInt _maxIndex = 7;
    private ObscuredInt _minIndex = 0;

    /// <summary>
    /// Subscribes only if TimeManager exists at enable time; a handler enabled before it exists
    /// gets no ticks until it is enabled again.
    /// </summary>
    void OnEnable()
    {
        if(TimeManager.instance != null)
        {
            TimeManager.instance.OnRefreshSec += OnRefreshSec;
        }       
    }

    void OnDisable()
    {
        if (TimeManager.instance != null)
        {
            TimeManager.instance.OnRefreshSec -= OnRefreshSec;
        }
    }

    public void Refresh()
    {
        // The chart is seeded only once; later calls keep the existing points and only re-sync
        // position, texts and buttons.
        if (values.Count == 0)
        {
            // Places seven points 60 apart, each at a height of 10 times its price, e.g. a price
            // of 40 sits at y = 400.
            for (int i = 0; i < _maxIndex; i++)
            {
                _currentValue = RandStockNumber(_currentValue);
                values.Add(_currentValue);
                Transform _targetTransform = lines[_currentIndex].transform;
                Vector3 _vector3 = new Vector3(_pointX, 10 * values[_currentIndex], 0);
                points[_currentIndex].localPosition = _vector3;
                _targetTransform.localPosition = _vector3;
                _pointX += 60;
                // The first point has no predecessor, so only from the second on is the previous
                // slot's line stretched to reach this point and turned toward it.
                if (i != 0)
                {
                    ObscuredInt _preIndex = getPreIndex();
                    lines[_preIndex].rectTransform.sizeDelta = new Vector2(Vector3.Distance(points[_currentIndex].transform.localPosition, points[_preIndex].transform.localPosition ), 10);
                    lines[_preIndex].transform.localEulerAngles = new Vector3(0, 0, (float)getLineAngle(points[_currentIndex], points[_preIndex]));
                }
                colorFrames[_currentIndex].color = getColorFrameColor();

                _currentIndex++;
                if (_currentIndex > _maxIndex)
                {
                    _currentIndex = _minIndex;
                }
            }
        }       
        // Shifts the point group vertically by the negative height of the slot at _currentIndex,
        // bringing that height to the group's origin.
        pointGroup.localPosition = new Vector3(0, 0 - points[_currentIndex].localPosition.y, 0);

        boughtCountText.text = GameLanguageManager.languageMap[2019] + ": " + boughtCount; // 购入数量

        RefreshValueText();
        TowerViewHandler.instance.stockViewHandler.RefreshInterface();
        RefreshButton();
    }

    private void RefreshValueText() // 刷新数字
    {
        if (GameData.localStockMap[index].getHasBought()) {
            valueText.text = "$ " + _currentValue + " ( " + (_currentValue - GameData.localStockMap[index].getBoughtValue()) + " )";
        } else {
            valueText.text = "$ " + _currentValue;
        }
    }

    /// <summary>
    /// Steps the price once without touching the chart or texts.
    /// </summary>
    public void RefreshStockValue()
    {
        _currentValue = RandStockNumber(_currentValue);
    }

    /// <summary>
    /// Profit is the bought count times the price difference, e.g. 30 bought at 40 with the price
    /// now 45 gives 30*45 - 30*40 = 150; it is 0 when nothing is held.
    /// </summary>
    public ObscuredInt getProfitValue()
    {
        if (GameData.localStockMap[index].getHasBought()) {
            return GameData.localStockMap[index].getBoughtCount() * _currentValue - GameData.localStockMap[index].getBoughtCount() * GameData.localStockMap[index].getBoughtValue();
        } else {
            return 0;
        }
    }

    private void RefreshButton()
    {
        if (GameData.localStockMap[index].getHasBought()) {
            buyButton.gameObject.SetActive(false);
            sellButton.gameObject.SetActive(true);
        } else {
            buyButton.gameObject.SetActive(true);
            sellButton.gameObject.SetActive(false);
        }
    }

    private void OnRefreshSec()
    {
        if (_isUpdate)
        {
            LeanTween.cancel(allGroup.gameObject);
            // Slides the chart left by one point spacing over one second, so the new point, placed
            // 60 further right, shows where the previous one was.
            LeanTween.moveLocalX(allGroup.gameObject, allGroup.localPosition.x - 60, 1.0f);
            // Dropping the oldest price before adding the new one keeps the list length fixed.
            values.RemoveAt(0);
            _currentValue = RandStockNumber(_currentValue);

            RefreshValueText();
            TowerViewHandler.instance.stockViewHandler.RefreshInterface();

            values.Add(_currentValue);
            // Reuses the ring slot: the point moves to the new position, gets a punch scale, and
            // its frame is repainted in the alternating color.
            points[_currentIndex].gameObject.SetActive(true);
            LeanTween.cancel(points[_currentIndex].gameObject);
            LeanTween.scale(points[_currentIndex].gameObject, Vector3.one * 0.2f, 1.0f).setEase(LeanTweenType.punch);
            Transform _targetTransform = lines[_currentIndex].transform;
            Vector3 _vector3 = new Vector3(_pointX, 10 * _currentValue, 0);
            points[_currentIndex].localPosition = _vector3;
            _targetTransform.localPosition = _vector3;
            colorFrames[_currentIndex].transform.localPosition = new Vector3(_pointX, 0, 0);
            colorFrames[_currentIndex].color = getColorFrameColor();

            _pointX += 60;
            // The new slot's line has zero length until the next point exists, while the previous
            // slot's line grows to the new point over half a second.
            lines[_currentIndex].rectTransform.sizeDelta = new Vector2(0, 10);
            ObscuredInt _preIndex = getPreIndex();
            LeanTween.cancel(lines[_preIndex].gameObject);
            LeanTween.value(lines[_preIndex].gameObject, 0, Vector3.Distance(points[_currentIndex].transform.localPosition, points[_preIndex].transform.localPosition), 0.5f).setOnUpdate((float in_float) => {
                lines[_preIndex].rectTransform.sizeDelta = new Vector2(in_float, 10);
            });
          

            lines[_preIndex].transform.localEulerAngles = new Vector3(0, 0, (float)getLineAngle(points[_currentIndex], points[_preIndex]));

            _vector3 = pointGroup.localPosition;
            // The group moves only when the new point's height leaves a 60-unit band, and then
            // just to the band's edge, e.g. a point at y = 500 with the group at -300 moves the
            // group to -440.
            if (_vector3.y > 0 - points[_currentIndex].localPosition.y + 60)
            {
                LeanTween.cancel(pointGroup.gameObject);
                LeanTween.moveLocalY(pointGroup.gameObject, 0 - points[_currentIndex].localPosition.y + 60, 0.5f);
            }
            else if (pointGroup.localPosition.y < 0 - points[_currentIndex].localPosition.y - 60)
            {
                LeanTween.cancel(pointGroup.gameObject);
                LeanTween.moveLocalY(pointGroup.gameObject, 0 - points[_currentIndex].localPosition.y - 60, 0.5f);
            }
            _currentIndex++;
            if (_currentIndex > _maxIndex)
            {
                _currentIndex = _minIndex;
            }
        }     
        _isUpdate = !_isUpdate;
    }

    public void BuyButton()
    {
        // Cost is boughtCount times the current price, e.g. 30 at 40 costs 1200; both the shown
        // coin total and the stored coin total are reduced.
        ObscuredLong _coin = boughtCount * _currentValue;
        if (GameData.HasEnoughCoin(_coin))
        {
            GameData.displayCoin -= _coin;
            GameData.AddCoin(-_coin);
            GameData.localStockMap[index].setHasBought(true);
            GameData.localStockMap[index].setBoughtCount(boughtCount);
            GameData.localStockMap[index].setBoughtValue(_currentValue);
            RefreshValueText();
            RefreshButton();
            SoundHandler.SelectButtonSound();
        }
        else
        {
            PopupMessageHandler.instance.PopupNotEnoughCoin();
        }
    }

    public void SellButton()
    {
        if (GameData.localStockMap[index].getHasBought())
        {
            ObscuredLong _coin = GameData.localStockMap[index].getBoughtCount() * _currentValue;
            GameData.displayCoin += _coin;
            GameData.AddCoin(_coin);
            // Profit must be read before the purchase is cleared below, because getProfitValue
            // returns 0 once hasBought is false.
            ObscuredInt _value = getProfitValue();
            VisualEffectManager.instance.TextEffect(sellButton.transform.position, new UnitValue(_value).value, InterfaceManager.getNumberValueColor(_value), this.transform, 100);
            GameData.AddCountingData(CountingDataType.StockRevenue, (long)_value);
            GameData.localStockMap[index].setHasBought(false);
            GameData.localStockMap[index].setBoughtCount(0);
            GameData.localStockMap[index].setBoughtValue(0);
            RefreshValueText();
            RefreshButton();
            TowerViewHandler.instance.stockViewHandler.RefreshInterface();
            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.StockMaster);
            AchievementManager.instance.UnlockNativeAchievement(NativeAchievementType.SuperGambler);
            SoundHandler.SelectButtonSound();
        }    
    }

    /// <summary>
    /// Returns the highest stored price, or 0 for an empty list.
    /// </summary>
    private ObscuredInt getMaxValues()
    {
        ObscuredInt _int = 0;
        for (int i = 0; i < values.Count; i++)
        {
            if (values[i] > _int)
            {
                _int = values[i];
            }
        }
        return _int;
    }

    /// <summary>
    /// Slot before _currentIndex, wrapping from 0 to 7; it holds the line that joins the previous
    /// point to the current one.
    /// </summary>
    private ObscuredInt getPreIndex()
    {
        ObscuredInt _preIndex = _currentIndex - 1;
        if (_preIndex < _minIndex)
        {
            _preIndex = _maxIndex;
        }
        return _preIndex;
    }

    /// <summary>
    /// Angle in degrees for a line anchored at in_pre to face in_current, e.g. pre at (0, 400) and
    /// current at (60, 460) give atan2(-60, -60) = -135, minus 180 = -315, the same heading as 45
    /// degrees when in_pre is unrotated.
    /// </summary>
    private ObscuredFloat getLineAngle(Transform in_current, Transform in_pre)
    {
        Vector3 direction = in_pre.localPosition - in_current.localPosition;
        var localSpaceForward = in_pre.transform.InverseTransformDirection(direction);
        return (ObscuredFloat)(Mathf.Atan2(localSpaceForward.y, localSpaceForward.x) * Mathf.Rad2Deg - 180);
    }

    /// <summary>
    /// Random.Range with ints excludes its upper bound, so the new price is uniform over in_int
    /// plus or minus volatility inclusive, then clamped, e.g. 78 with volatility 7 draws 71 to 85
    /// and anything above 80 becomes 80.
    /// </summary>
    private ObscuredInt RandStockNumber(ObscuredInt in_int)
    {
        ObscuredInt _int = UnityEngine.Random.Range(in_int - volatility, in_int + volatility + 1);
        if(_int < minValue)
        {
            _int = minValue;
        }
        if (_int > maxValue)
        {
            _int = maxValue;
        }
        return _int;
    }

    /// <summary>
    /// Flips before choosing, so starting from true the first call returns colors[1], then
    /// colors[0], alternating on each call.
    /// </summary>
    private Color getColorFrameColor()
    {
        _isDeepColor = !_isDeepColor;
        if (_isDeepColor)
        {
            return colors[0];
        } else {
            return colors[1];
        }
    }
}
